/*
 * When a collider carrying PlayerMovement enters the trigger, it picks a swing direction from
 * where this object sits relative to its parent and starts the matching RotateDiagonally
 * coroutine.
 */
using UnityEngine;

public class ChangePlayerDirectionOnTrigger : MonoBehaviour
{
    public RotateDiagonally rotator;

    private void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Only the sign of x decides: negative x gives 0 and positive x gives 1, while any point lying
    /// on an axis returns 4. For example, (-2, 3) gives 0.
    /// </summary>
    private int CheckQuadrant(Vector3 pos)
    {
        if (pos.x < 0.0f && pos.y > 0.0f)
            return 0;
        if (pos.x > 0.0f && pos.y > 0.0f)
            return 1;
        if (pos.x < 0.0f && pos.y < 0.0f)
            return 0;
        return pos.x > 0.0f && pos.y < 0.0f ? 1 : 4;
    }

    /// <summary>
    /// 1 swings open, 0 swings closed, and any other value, such as 4, starts nothing.
    /// </summary>
    private void RotateFromQuadrant(int quadrant)
    {
        if (quadrant == 1)
            this.StartCoroutine(this.rotator.SwingOpen());
        else
        {
            if (quadrant != 0)
                return;
            this.StartCoroutine(this.rotator.SwingClosed());
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (!col.GetComponent<PlayerMovement>())
            return;
        this.RotateFromQuadrant(this.CheckQuadrant(this.transform.localPosition));
    }
}
