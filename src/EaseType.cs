using UnityEngine;

/// <summary>
/// The easing curves the tweens use.
/// </summary>
public enum EaseType
{
    Linear,
    EaseIn,
    EaseOut,
    EaseInOut,
}

public static class EaseTypeExtensions
{
    /// <summary>
    /// Maps the share of a tween's time, 0 to 1, to the share of its change; every curve gives 0 at 0
    /// and exactly 1 at 1.
    /// </summary>
    public static float Evaluate(this EaseType ease, float t)
    {
        t = Mathf.Clamp01(t);
        switch (ease)
        {
            case EaseType.EaseIn:
                return t * t;
            case EaseType.EaseOut:
                return 1f - (1f - t) * (1f - t);
            case EaseType.EaseInOut:
                return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            default:
                return t;
        }
    }
}
