using UnityEngine;

/// <summary>
/// Eases the alpha of the SpriteRenderer on its object; a new change replaces the one under way.
/// </summary>
public class FadeTowards : MonoBehaviour
{
    private SpriteRenderer spr;

    private void Awake()
    {
        spr = GetComponent<SpriteRenderer>();
    }

    public void ChangeColor(float alpha, float duration)
    {
        StopAllCoroutines();
        StartCoroutine(spr.FadeSprite(spr.color.a, alpha, duration, 0f, null));
    }
}
