/// <summary>
/// Prizes earned in a cross-promoted game and waiting to be handed to this one.
/// </summary>
public class CrosspromoPrizes
{
    /// <summary>
    /// Plays waiting for the player; the main menu hands them over.
    /// </summary>
    public static int _consumables = 0;
}
