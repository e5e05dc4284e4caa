/// <summary>
/// Empty; TrailController uses it only as a field's type.
/// </summary>
public class BounceCoroutine
{
}
