using UnityEngine;

/// <summary>
/// Eases its transform's z angle to a target over a given time; Stop pauses the turn and Start
/// resumes it.
/// </summary>
public class RotateTowards : MonoBehaviour
{
    private float from, to, time, elapsed;
    private EaseType ease;
    private bool turning;

    /// <summary>
    /// Sets the angle at once and holds it; speed is the caller's rotation speed, which a set angle
    /// does not need.
    /// </summary>
    public void SetRotation(float angle, float speed)
    {
        from = to = angle;
        SetAngle(angle);
    }

    public void ChangeRotation(float angle, float time, EaseType ease = EaseType.EaseOut)
    {
        from = transform.localRotation.eulerAngles.z;
        to = angle;
        this.time = time;
        this.ease = ease;
        elapsed = 0f;
        turning = true;
    }

    public void Stop()
    {
        turning = false;
    }

    public void Start()
    {
        turning = true;
    }

    private void Update()
    {
        if (!turning)
            return;
        elapsed += Time.deltaTime;
        float k = elapsed >= time ? 1f : elapsed / time;
        SetAngle(Mathf.Lerp(from, to, ease.Evaluate(k)));
        turning = k < 1f;
    }

    private void SetAngle(float angle)
    {
        Vector3 euler = transform.localRotation.eulerAngles;
        euler.z = angle;
        transform.localRotation = Quaternion.Euler(euler);
    }
}
