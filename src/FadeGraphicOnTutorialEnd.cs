/*
 * When the tutorial ends, waits delay seconds, fades this Graphic's alpha to target over duration,
 * and then deactivates the object if disableAtEnd is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeGraphicOnTutorialEnd : MonoBehaviour
{
    private Graphic img;
    [Range(0.0f, 1f)]
    public float target;
    public float delay;
    public float duration = 0.3f;
    public bool disableAtEnd = true;

    private void Awake()
    {
        this.img = this.GetComponent<Graphic>();
        G.i.OnTutorial += this.HandleOnTutorial;
    }

    private void HandleOnTutorial(bool isStart)
    {
        if (isStart)
            return;
        this.StartCoroutine(Auto.Wait(this.delay, this.FadeOut));
    }

    /// <summary>
    /// Full alpha is restored whenever the object is disabled, including by DisableOnEnd, so it is
    /// opaque the next time it is shown.
    /// </summary>
    private void OnDisable()
    {
        Color color = this.img.color;
        color.a = 1f;
        this.img.color = color;
    }

    private void FadeOut()
    {
        if (this.img == null)
            return;
        this.StartCoroutine(this.img.FadeImageAlpha(this.img.color.a, this.target, this.duration, this.DisableOnEnd));
    }

    private void DisableOnEnd()
    {
        if (!this.disableAtEnd)
            return;
        this.gameObject.SetActive(false);
    }
}
