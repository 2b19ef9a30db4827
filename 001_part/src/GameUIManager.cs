using System;
using UnityEngine;

public partial class GameUIManager : UIPanelManager
{
    [Serializable]
    private class AndroidRemoveAdsDescription
    {
    }

    public class PulsatingTextCoroutineDataSet
    {
    }

    private void Awake()
    {
    }

    /// <summary>
    /// Must be called before update, since update reads the player, bonus and game state passed in
    /// each frame.
    /// </summary>
    public void init(GameBase game, Player player, LevelManager level_manager, PuzzleManager puzzle_manager, Action quit_to_main_action)
    {
        FindObjectOfType<PuzzleScreen>().init(puzzle_manager);
    }

    private void initialize_hud_offer_wall_button(Transform button_transform)
    {
    }

    public void initialize_mission_screens()
    {
    }

    public void update(Player player, BonusManager bonus_mgr, GameBase game, JoystickManager joystick_manager)
    {
    }

    /// <summary>
    /// Destroys the objects in gameobject_array, except any that also appear in objects_to_keep.
    /// </summary>
    private void destroy_gameobjects_in_array(GameObject[] gameobject_array, GameObject[] objects_to_keep)
    {
    }

    public void add_timer(float time, string title)
    {
    }

    /// <summary>
    /// The delegate is read as the time remaining, so the timer follows a value owned elsewhere.
    /// </summary>
    public void add_timer(TimerSystem.GetTimeDelegate get_time_delegate, string title)
    {
    }

    /// <summary>
    /// new_ratio is the fill of the experience bar for current_level.
    /// </summary>
    public void gain_xp(float new_ratio, LevelManager level_mgr, int current_level)
    {
    }

    public void turn_off_darkened_background()
    {
    }

    public void init_options_screen()
    {
    }

    public void show_achievement_wall()
    {
    }

    public void stop_mission_pulsating()
    {
    }

    public void set_options_panel_active(bool options_active)
    {
    }

    public void set_consider_main_panel_active(bool new_val)
    {
    }

    public void pulsate_consumable_text()
    {
    }

    public void pulsate_coin_count_text()
    {
    }

    public void end_pulsate_coin_count_text()
    {
    }

    public void pulsate_energy_text(bool use_time)
    {
    }

    public void end_pulsate_energy_count_text()
    {
    }

    public void pulsate_text(Transform pulsatee, PulsatingTextCoroutineDataSet data_set_to_use)
    {
    }

    /// <summary>
    /// is_pulsing reports whether the pulse should continue, which lets the caller end it from
    /// outside.
    /// </summary>
    public void pulsate_text(Transform pulsatee, PulsatingTextCoroutineDataSet data_set_to_use, GetIsPulsatingDelegate is_pulsing)
    {
    }

    public void set_coin_sprite_animating(bool animating)
    {
    }

    /// <summary>
    /// The delegate fires through activate_panel_change_delegate for the given panel change;
    /// unregister with the same delegate and panel change.
    /// </summary>
    public void register_panel_change_delegate(Action panel_delegate, PanelChange panel_that_activates_call)
    {
    }

    public void unregister_panel_change_delegate(Action panel_delegate, PanelChange panel_that_activates_call)
    {
    }

    public void activate_panel_change_delegate(PanelChange panel_that_activates_call)
    {
    }

    private void switched_to_panel(UIPanelBase new_panel)
    {
    }

    public void switched_to_sub_panel(UIPanelBase new_panel)
    {
    }

    public void blink_counter()
    {
    }

    public void display_help_message(HelpTipItem.HelpItemTypes help_item_type)
    {
    }

    public void display_help_message(HelpTipItem.HelpItemTypes help_item_type, float time)
    {
    }

    public void check_link_priorities()
    {
    }

    public void enable_grabs()
    {
    }

    public void disable_grabs()
    {
    }

    public void enable_ads()
    {
    }

    public void disable_ads()
    {
    }

    private void disable_mopub_ads()
    {
    }

    private void enable_mopub_ads()
    {
    }

    private void kill_banner()
    {
    }

    /// <summary>
    /// The flag marks whether ads stay off after this call, not just for the current session.
    /// </summary>
    public void set_ads_disabled(bool permanently_disable_ads)
    {
    }

    /// <summary>
    /// scene selects which scene's interface state is saved; load_instance_data takes the same
    /// index.
    /// </summary>
    public void save_instance_data(int scene)
    {
    }

    private void register_enable_ad_events()
    {
    }

    private void received_ad_event_handler()
    {
    }

    public void load_instance_data(int scene)
    {
    }

    /// <summary>
    /// Called when the game resumes after a pause.
    /// </summary>
    public void return_from_pause()
    {
    }

    private void set_can_show_external_ads()
    {
    }

    public void show_out_of_consumables_screen_after_pause()
    {
    }

    /// <summary>
    /// Shows the out-of-consumables screen that was held back while the game was paused.
    /// </summary>
    private void show_out_of_consumables_screen_return_from_pause()
    {
    }

    public void quit_to_main()
    {
    }

    public override void BringIn(UIPanelBase panel, MENU_DIRECTION dir)
    {
    }

    public void show_out_of_consumables_screen()
    {
    }

    public void wait_to_show_play_haven_interstitial()
    {
    }

    /// <summary>
    /// Takes an ItemBase so that it matches item callbacks; it leads to the same interstitial as
    /// the other callback.
    /// </summary>
    public void show_play_haven_interstitial_itembase_callback(ItemBase item)
    {
    }

    public void show_play_haven_interstitial_callback()
    {
    }

    public void show_play_haven_interstitial()
    {
    }

    private void interstitial_successful()
    {
    }

    public void show_tapjoy()
    {
    }

    public void show_playhaven()
    {
    }

    public void end_playhaven()
    {
    }

    private void reenable_playhaven_button()
    {
    }

    private void set_notification_objects_active(bool set_active)
    {
    }

    private void show_offer_wall_notification(bool show)
    {
    }

    public void display_no_internet_connection_message()
    {
    }

    public void hardware_button_pressed()
    {
    }

    public void bring_in_shop_panel()
    {
    }

    public void set_shop_panel_to_go_to(ShopItemUnlocked.UnlockTypes unlock_type)
    {
    }

    public void check_for_internet_connection()
    {
    }

    /// <summary>
    /// Receives the type of the help tip that was closed, so the same handler can serve more than
    /// one pop-up.
    /// </summary>
    private void internet_connection_pop_up_closed(HelpTipItem.HelpItemTypes help_tip_type)
    {
    }
}
