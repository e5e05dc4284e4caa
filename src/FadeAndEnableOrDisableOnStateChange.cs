/*
 * Shows gObj with a fade-in on onState, fades it out and then deactivates it on offState, and
 * deactivates it at once on immediateOffState. Awake picks either the UI Image or the
 * SpriteRenderer on gObj according to isImage, and each branch drives whichever one was found.
 * After a fade-out, deactivation runs through the fade's completion callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeAndEnableOrDisableOnStateChange : MonoBehaviour
{
    public GameState onState;
    public GameState offState;
    public GameState immediateOffState;
    public GameObject gObj;
    public float duration;
    public bool isImage;
    private SpriteRenderer spr;
    private Image img;

    private void Awake()
    {
        // At most one of img and spr is assigned, so the later null checks choose the path.
        if (this.isImage)
            this.img = this.gObj.GetComponent<Image>();
        else
            this.spr = this.gObj.GetComponent<SpriteRenderer>();
        G.i.OnStateChange += this.HandleOnStateChange;
    }

    private void OnDestroy()
    {
        if (G.i == null)
            return;
        G.i.OnStateChange -= this.HandleOnStateChange;
    }

    private void HandleOnStateChange(GameState nextState)
    {
        if (nextState == this.onState)
        {
            // A fade-out still running is stopped, so its callback cannot deactivate the object again.
            this.StopAllCoroutines();
            this.gObj.SetActive(true);
            if (this.img != null)
                this.StartCoroutine(this.img.FadeImageAlpha(this.img.color.a, 1f, this.duration, null));
            if (this.spr == null)
                return;
            this.StartCoroutine(this.spr.FadeSprite(0.0f, 1f, this.duration, 0.0f, null));
        }
        else if (nextState == this.offState)
        {
            if (this.img != null)
            {
                this.StartCoroutine(this.img.FadeImageAlpha(this.img.color.a, 0.0f, this.duration, this.DisableAfterImageFade));
            }
            else
            {
                if (this.spr == null)
                    return;
                this.StartCoroutine(this.spr.FadeSprite(this.spr.color.a, 0.0f, this.duration, 0.0f, this.DisableAfterSpriteFade));
            }
        }
        else
        {
            // A state matching none of the three configured states leaves gObj untouched.
            if (nextState != this.immediateOffState)
                return;
            this.gObj.SetActive(false);
        }
    }

    private void DisableAfterImageFade()
    {
        this.gObj.SetActive(false);
    }

    private void DisableAfterSpriteFade()
    {
        this.gObj.SetActive(false);
    }
}
