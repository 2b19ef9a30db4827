/*
 * Grants what a purchase bought. It turns a product identifier into InAppPurchaseInfo, stops with
 * a warning when the product is unknown, and reports a failure to the main menu when
 * GCProductManager does not mark it paid. Otherwise it unlocks the space machine, adds currency or
 * adds plays, then saves the profile. The main menu may be absent, since every call on it is
 * null-checked.
 */
using UnityEngine;

/// <summary>
/// Grants what a completed purchase bought.
/// </summary>
public static class GameIap
{
    public static void go(string product_id)
    {
        InAppPurchaseInfo info = InAppPurchaseInfo.from_str(product_id);

        if (info == null)
        {
            Debug.LogWarning("[GameIap] unknown product " + product_id);
            return;
        }

        // GRANTED ONLY WHEN BILLING CONFIRMS IT PAID; ELSE THE MENU SHOWS THE FAILURE //
        MainMenu main_menu = Object.FindObjectOfType<MainMenu>();
        if (!GCProductManager.is_paid(product_id))
        {
            if (main_menu != null)
                main_menu.purchase_failed(product_id);
            return;
        }

        Player player = Player.get_instance();

        if (info.UnitType == InAppPurchaseInfo.UNIT_TYPE.MACHINE)
        {
            // Read before the flag is set, so the menu learns whether this is the player's first
            // unlock.
            bool first_time_unlocked = !player.get_has_unlocked_space();
            player.set_has_unlocked_space(true);

            if (main_menu != null)
                main_menu.set_space_machine_lock(false, first_time_unlocked);
        }
        else if (info.UnitType == InAppPurchaseInfo.UNIT_TYPE.GEM)
        {
            player.add_currency(info.Amount, false);
        }
        else
        {
            // Any other unit type becomes plays for whichever machine is in use at that moment.
            player.AddGrabs(info.Amount);
        }

        player.SaveToDisk();
    }
}
