using UnityEngine;
using System.Collections;

/// <summary>
/// A gate that swings its z angle to the open or the closed angle; the caller runs the swing as a
/// coroutine.
/// </summary>
public class RotateDiagonally : MonoBehaviour
{
    public float openAngle = 45f;
    public float closedAngle = -45f;
    public float swingTime = 0.25f;
    public EaseType easer;

    public IEnumerator SwingOpen()
    {
        return Swing(openAngle);
    }

    public IEnumerator SwingClosed()
    {
        return Swing(closedAngle);
    }

    private IEnumerator Swing(float angle)
    {
        float from = transform.localRotation.eulerAngles.z;
        return Auto.Tween(swingTime, easer, k => transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.Lerp(from, angle, k)), null);
    }
}
