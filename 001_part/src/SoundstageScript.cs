/// <summary>
/// Names of the sound effects the game plays through SoundManagerScript.
/// </summary>
public class SoundstageScript
{
    public const string UI_BUTTON_SECONDARY = "ui_button_secondary";
    public const string MISSION_COMPLETE = "mission_complete";
}
