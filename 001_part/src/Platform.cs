/// <summary>
/// The two mobile platforms; Scenes lists both as a case study's affected platforms.
/// </summary>
public enum Platform
{
    IPHONE,
    ANDROID,
}
