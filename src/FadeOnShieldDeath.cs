/*
 * When the player's shield ends, makes this sprite opaque and fades it to transparent after delay.
 * It subscribes only while enabled.
 */
using UnityEngine;

public class FadeOnShieldDeath : MonoBehaviour
{
    public float duration;
    public float delay;
    public EaseType easer;
    private SpriteRenderer spr;
    public bool randomize;

    private void Awake()
    {
        this.spr = this.GetComponent<SpriteRenderer>();
    }

    private void OnEnable()
    {
        G.i.OnPlayerShield += this.HandleOnPlayerShield;
    }

    private void HandleOnPlayerShield(bool isStart)
    {
        if (!isStart)
        {
            Color color = this.spr.color;
            // Forcing alpha to 1 first makes every fade start from fully visible.
            color.a = 1f;
            this.spr.color = color;
            float duration = this.duration;
            // The 0.1 to 1.1 factor is applied to a local copy, so the configured duration stays
            // the same between shields.
            if (this.randomize)
                duration *= Random.value + 0.1f;
            this.StartCoroutine(this.spr.FadeSprite(this.spr.color.a, 0.0f, duration, this.delay, null));
        }
    }

    private void OnDisable()
    {
        if (G.i == null)
            return;
        G.i.OnPlayerShield -= this.HandleOnPlayerShield;
    }

    private void Update()
    {
    }
}
