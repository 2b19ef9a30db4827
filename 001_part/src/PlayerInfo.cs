/// <summary>
/// Shared values for player data.
/// </summary>
public class PlayerInfo
{
    /// <summary>
    /// Marks an int that was never set, told apart from a real 0.
    /// </summary>
    public const int kUNDEFINED_PLAYER_INFO_INT = -1;
}
