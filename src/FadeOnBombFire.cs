/*
 * Each time a bomb fires, fades this sprite from its current alpha to transparent after delay. It
 * listens only while enabled.
 */
using UnityEngine;

public class FadeOnBombFire : MonoBehaviour
{
    public float duration;
    public float delay;
    public bool randomize;
    private SpriteRenderer spr;

    private void Awake()
    {
        this.spr = this.GetComponent<SpriteRenderer>();
    }

    private void OnEnable()
    {
        G.i.OnFireBomb += this.HandleOnFireBomb;
    }

    private void HandleOnFireBomb()
    {
        float duration = this.duration;
        if (this.randomize)
            duration *= Random.value + 0.1f;
        if (this.spr == null)
            return;
        this.StartCoroutine(this.spr.FadeSprite(this.spr.color.a, 0.0f, duration, this.delay, null));
    }

    private void OnDestroy()
    {
        this.StopAllCoroutines();
        if (G.i == null)
            return;
        G.i.OnFireBomb -= this.HandleOnFireBomb;
    }

    private void OnDisable()
    {
        // Disabling stops any running fade and unsubscribes, so the sprite keeps whatever alpha it
        // had reached.
        this.StopAllCoroutines();
        if (G.i == null)
            return;
        G.i.OnFireBomb -= this.HandleOnFireBomb;
    }
}
