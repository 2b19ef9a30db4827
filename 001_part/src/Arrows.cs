/// <summary>
/// The heads-up display's tutorial arrows; indexes MainSubHUDManager's arrow objects.
/// </summary>
public enum Arrows
{
    SHOP,
    PRIZES,
    PUZZLE,
    MISSION,
}
