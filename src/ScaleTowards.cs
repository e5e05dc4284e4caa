using UnityEngine;

/// <summary>
/// Eases its transform's localScale to a target; a new change replaces the one under way.
/// </summary>
public class ScaleTowards : MonoBehaviour
{
    /// <summary>
    /// Sets the scale to start and eases it to target over time; original is the caller's rest
    /// scale, which it passes again to ChangeScale.
    /// </summary>
    public void SetScaleParams(Vector3 original, Vector3 start, Vector3 target, float time)
    {
        transform.localScale = start;
        ChangeScale(target, time, EaseType.Linear);
    }

    public void ChangeScale(Vector3 target, float time, EaseType ease)
    {
        StopAllCoroutines();
        Vector3 start = transform.localScale;
        StartCoroutine(Auto.Tween(time, ease, k => transform.localScale = Vector3.Lerp(start, target, k), null));
    }
}
