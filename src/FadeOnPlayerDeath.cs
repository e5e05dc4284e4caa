/*
 * Fades a sprite, a UI Graphic, or both to transparent when the player dies, and resets both to
 * full alpha when disabled. Awake finds the renderers on this object and, when isChild is set,
 * prefers those found on children. On death, each found target is first made opaque and then fades
 * after delay over half of duration. The image does this through a delayed callback, and the
 * sprite through the fade's own delay argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeOnPlayerDeath : MonoBehaviour
{
    public float duration;
    public float delay;
    public EaseType easer;
    public SpriteRenderer spr;
    private Graphic img;
    public bool isChild;
    public bool randomize;
    /// <summary>
    /// Halves every fade: a duration of 1 gives 0.5 seconds.
    /// </summary>
    private float factor = 0.5f;
    private Color tempCol = Color.white;

    private void Awake()
    {
        G.i.OnPlayerDeath += this.HandleOnPlayerDeath;
        if (this.GetComponent<SpriteRenderer>())
            this.spr = this.GetComponent<SpriteRenderer>();
        if (this.GetComponent<Graphic>())
            this.img = this.GetComponent<Graphic>();
        if (!this.isChild)
            return;
        if (this.GetComponentInChildren<SpriteRenderer>())
            this.spr = this.GetComponentInChildren<SpriteRenderer>();
        if (!this.GetComponentInChildren<Graphic>())
            return;
        this.img = this.GetComponentInChildren<Graphic>();
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        this.StopAllCoroutines();
        if (this.img != null)
        {
            this.tempCol = this.img.color;
            this.tempCol.a = 1f;
            this.img.color = this.tempCol;
        }
        if (this.spr == null)
            return;
        this.tempCol = this.spr.color;
        this.tempCol.a = 1f;
        this.spr.color = this.tempCol;
    }

    private void OnDestroy()
    {
        if (G.i == null)
            return;
        G.i.OnPlayerDeath -= this.HandleOnPlayerDeath;
    }

    private void HandleOnPlayerDeath()
    {
        // An inactive object ignores the death but stays subscribed.
        if (!this.gameObject.activeInHierarchy)
            return;
        if (this.randomize)
            this.duration *= Random.value + 0.3f;
        if (this.img != null)
        {
            this.tempCol = this.img.color;
            this.tempCol.a = 1f;
            this.img.color = this.tempCol;
            this.StartCoroutine(Auto.Wait(this.delay, this.FadeImage));
        }
        if (this.spr == null)
            return;
        this.tempCol = this.spr.color;
        this.tempCol.a = 1f;
        this.spr.color = this.tempCol;
        this.StartCoroutine(this.spr.FadeSprite(this.spr.color.a, 0.0f, this.duration * this.factor, this.delay, null));
    }

    private void Update()
    {
    }

    private void FadeImage()
    {
        this.StartCoroutine(this.img.FadeImageAlpha(this.img.color.a, 0.0f, this.duration * this.factor, null));
    }
}
