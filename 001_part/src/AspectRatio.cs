/// <summary>
/// An enum that declares no named values at all.
/// </summary>
public enum AspectRatio
{
}
