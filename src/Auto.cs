using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

/// <summary>
/// Coroutines for timed work: waits and tweens. Each tween ends exactly on its target, then calls
/// onComplete if given.
/// </summary>
public static class Auto
{
    public static IEnumerator Wait(float duration, Action onComplete = null)
    {
        yield return new WaitForSeconds(duration);
        if (onComplete != null)
            onComplete();
    }

    public static IEnumerator MoveTo(Transform transform, Vector3 target, float duration, EaseType ease, Action onComplete)
    {
        Vector3 start = transform.position;
        return Tween(duration, ease, k => transform.position = Vector3.Lerp(start, target, k), onComplete);
    }

    /// <summary>
    /// The point distance units from origin along angle, in degrees from the x axis; a negative
    /// distance points the other way.
    /// </summary>
    public static Vector3 GetPosByAngle(Vector3 origin, float distance, float angle)
    {
        float rad = angle * Mathf.Deg2Rad;
        return origin + new Vector3(Mathf.Cos(rad), Mathf.Sin(rad)) * distance;
    }

    public static IEnumerator FadeSprite(this SpriteRenderer spr, float from, float to, float duration, float delay, Action onComplete)
    {
        if (delay > 0f)
            yield return new WaitForSeconds(delay);
        IEnumerator fade = Tween(duration, EaseType.Linear, k =>
        {
            Color c = spr.color;
            c.a = Mathf.Lerp(from, to, k);
            spr.color = c;
        }, onComplete);
        while (fade.MoveNext())
            yield return fade.Current;
    }

    public static IEnumerator FadeImageAlpha(this Graphic img, float from, float to, float duration, Action onComplete)
    {
        return Tween(duration, EaseType.Linear, k =>
        {
            Color c = img.color;
            c.a = Mathf.Lerp(from, to, k);
            img.color = c;
        }, onComplete);
    }

    /// <summary>
    /// Calls step with the eased share of the change each frame, from 0 at once to exactly 1 once
    /// duration has passed.
    /// </summary>
    internal static IEnumerator Tween(float duration, EaseType ease, Action<float> step, Action onComplete)
    {
        for (float t = 0f; t < duration; t += Time.deltaTime)
        {
            step(ease.Evaluate(t / duration));
            yield return null;
        }
        step(1f);
        if (onComplete != null)
            onComplete();
    }
}
