using UnityEngine;

/// <summary>
/// Premium plays that a cross-promoted game left in PlayerPrefs for machine items and upgrades,
/// handed over once the machine reaches the level the promotion asks for.
/// </summary>
public class CrosspromoMachineConfig
{
    private const string ITEM_GRABS_KEY = "crosspromo_item_grabs";
    private const string UPGRADE_GRABS_KEY = "crosspromo_upgrade_grabs";
    private const string UNLOCK_LEVEL_KEY = "crosspromo_unlock_level";

    /// <summary>
    /// keep_pending leaves the plays waiting; otherwise they are taken and cleared.
    /// </summary>
    public static int getUnlockedItemPremiumGrabs(int machine_level, bool keep_pending)
    {
        return take_grabs(ITEM_GRABS_KEY, machine_level, keep_pending);
    }

    public static int getUnlockedUpgradePremiumGrabs(int machine_level, bool keep_pending)
    {
        return take_grabs(UPGRADE_GRABS_KEY, machine_level, keep_pending);
    }

    private static int take_grabs(string key, int machine_level, bool keep_pending)
    {
        if (machine_level < PlayerPrefs.GetInt(UNLOCK_LEVEL_KEY, 0))
            return 0;

        int grabs = PlayerPrefs.GetInt(key, 0);

        if (!keep_pending)
            PlayerPrefs.DeleteKey(key);

        return grabs;
    }
}
