/*
 * Runs the in-game HUD. Each frame, update copies the player's consumable, currency and energy
 * counts into text meshes, ticks the timers and sub-screens, and opens the out-of-consumables
 * popup when the count reaches zero. init must run once, after Awake and before anything else. It
 * hands this object to the popup and sub-HUD managers, which call back into it, and then brings in
 * the main panel. Every panel switch goes through the BringIn override, which records whether the
 * main panel counts as active, turns the grab button on or off, and fires the delegates registered
 * for that PanelChange. Ads depend on two flags: m_ads_enabled can be switched back and forth,
 * while m_ads_disabled is one-way and stored in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameUIManager : UIPanelManager
{
    /// <summary>
    /// PlayerPrefs key read by init and written by set_ads_disabled(true); any nonzero value makes
    /// init skip enable_ads.
    /// </summary>
    private const string ADS_DISABLED_KEY = "gui_ads_disabled";
    /// <summary>
    /// The scene index is appended, so scene 3 uses this prefix followed by "3" and each scene
    /// keeps its own shop sub-panel choice.
    /// </summary>
    private const string SHOP_PANEL_KEY = "gui_shop_panel_";
    /// <summary>
    /// Seconds that wait_to_show_play_haven_interstitial delays before the request.
    /// </summary>
    private const float TIME_BEFORE_INTERSTITIAL = 2f;
    /// <summary>
    /// Minimum seconds between successful interstitials, unless AdSpawner.ForceAdInterval is set.
    /// </summary>
    private const float TIME_BETWEEN_INTERSTITIALS = 180f;
    /// <summary>
    /// Default lifetime, in seconds, of a help tip.
    /// </summary>
    private const float HELP_MESSAGE_TIME = 4f;
    /// <summary>
    /// Each blink is two toggles of BLINK_TIME, so the blink runs 3 × 2 × 0.2 = 1.2 s in all.
    /// </summary>
    private const int NUMBER_OF_BLINKS = 3;
    private const float BLINK_TIME = 0.2f;

    /// <summary>
    /// The remove-ads description the Android build shows in place of the store's.
    /// </summary>
    [Serializable]
    private class AndroidRemoveAdsDescription
    {
        public TextMesh m_text_mesh;
        public string m_description;
    }

    /// <summary>
    /// A single shared instance, m_pulsate_data_set, drives the pulses of all three HUD counters.
    /// </summary>
    public class PulsatingTextCoroutineDataSet
    {
        public float m_scale = 1.3f;        // largest scale, relative to the text's own
        public float m_pulse_time = 0.5f;   // seconds for one pulse
        public int m_number_of_pulses = 3;  // used when no delegate ends the pulse
    }

    [SerializeField] private MainSubHUDManager m_main_sub_hud_manager;
    [SerializeField] private PopUpPanelManager m_pop_up_panel_manager;
    /// <summary>
    /// The panels whose bring-in raises a panel change, indexed by PanelChange.
    /// </summary>
    [SerializeField] private UIPanelBase[] m_panels;
    [SerializeField] private TextMesh m_consumable_text_mesh;
    [SerializeField] private TextMesh m_coin_count_text_mesh;
    [SerializeField] private TextMesh m_energy_text_mesh;
    [SerializeField] private PackedSprite m_coin_sprite;
    /// <summary>
    /// Enabled only while the main panel is in front with no options screen or popup over it.
    /// </summary>
    [SerializeField] private AutoSpriteControlBase m_grab_button;
    [SerializeField] private GameObject m_darkened_background;
    [SerializeField] private UIPanelBase m_quit_to_main_popup;
    [SerializeField] private OptionsScreen m_options_screen;
    [SerializeField] private OutOfConsumablesScreen m_out_of_consumables_screen;
    [SerializeField] private TimerSystem m_timer_system;
    [SerializeField] private LevelUpHUD m_level_up_hud;
    [SerializeField] private HelpTipItem m_help_tip_item;
    [SerializeField] private MissionHUD m_mission_hud;
    [SerializeField] private MissionInfoScreen m_mission_info_screen;
    [SerializeField] private MissionCompleteScreen m_mission_complete_screen;
    [SerializeField] private PrizesScreen m_prizes_screen;
    [SerializeField] private PuzzleScreen m_puzzle_screen;
    [SerializeField] private UIPanelManager m_shop_panel_manager;
    /// <summary>
    /// Shop panels, indexed by ShopItemUnlocked.UnlockTypes.
    /// </summary>
    [SerializeField] private UIPanelBase[] m_shop_sub_panels;
    [SerializeField] private Transform m_offer_wall_button;
    [SerializeField] private AutoSpriteControlBase m_playhaven_button;
    [SerializeField] private GameObject[] m_notification_objects;
    /// <summary>
    /// Destroyed when ads are turned off for good (the offer wall stays).
    /// </summary>
    [SerializeField] private GameObject[] m_ad_objects;
    [SerializeField] private AndroidRemoveAdsDescription m_android_remove_ads_description;

    private Player m_player;
    /// <summary>
    /// Called by quit_to_main, after the banner and the ad event handler have been cleaned up.
    /// </summary>
    private Action m_quit_to_main_action;
    /// <summary>
    /// Each value is a multicast delegate. A key can still be present holding null once every
    /// delegate for it has been unregistered.
    /// </summary>
    private Dictionary<PanelChange, Action> m_panel_change_delegates;
    private PulsatingTextCoroutineDataSet m_pulsate_data_set;
    /// <summary>
    /// True while a coin pulse runs. It stops a second coroutine from starting, and the coroutine
    /// polls it as its stop condition.
    /// </summary>
    private bool m_coin_count_text_pulsating;
    private bool m_energy_text_pulsating;
    /// <summary>
    /// True while the main panel shows with nothing over it. hardware_button_pressed uses it to
    /// choose between going back to the main panel and offering to quit.
    /// </summary>
    private bool m_consider_main_panel_active;
    private bool m_ads_enabled;
    /// <summary>
    /// One-way. Once it is true, enable_ads returns at once for the rest of the session, and init
    /// sets it again in later sessions.
    /// </summary>
    private bool m_ads_disabled;
    /// <summary>
    /// Tracks whether the banner exists, so that it is created once and destroyed once.
    /// </summary>
    private bool m_banner_created;
    /// <summary>
    /// Starting at minus the interval means Time.time − this is at least 180 from the very first
    /// frame, so the first interstitial is never held back.
    /// </summary>
    private float m_last_interstitial_time = -TIME_BETWEEN_INTERSTITIALS;
    private bool m_show_out_of_consumables_on_return;
    private bool m_no_internet_message_showing;
    /// <summary>
    /// Starts at −1, not 0, so that a player who begins with zero consumables still triggers the
    /// popup on the first update.
    /// </summary>
    private int m_last_consumables = -1;
    /// <summary>
    /// The shop sub-panel that bring_in_shop_panel opens. It is stored per scene by
    /// save_instance_data.
    /// </summary>
    private ShopItemUnlocked.UnlockTypes m_shop_panel_to_go_to;

    /// <summary>
    /// These are created here, not in init, so that delegates can be registered and text can pulse
    /// even before init runs.
    /// </summary>
    private void Awake()
    {
        m_panel_change_delegates = new Dictionary<PanelChange, Action>();
        m_pulsate_data_set = new PulsatingTextCoroutineDataSet();
    }

    /// <summary>
    /// The order of calls matters. The popup manager and the sub-HUD get this reference first,
    /// because the sub-HUD's init already brings in its panel, which calls back into
    /// switched_to_sub_panel. The prizes and puzzle screens are optional and may be null.
    /// </summary>
    public void init(GameBase game, Player player, LevelManager level_manager, PuzzleManager puzzle_manager, Action quit_to_main_action)
    {
        m_player = player;
        m_quit_to_main_action = quit_to_main_action;
        m_darkened_background.SetActive(false);
        m_pop_up_panel_manager.init(this);
        m_main_sub_hud_manager.init(this);
        initialize_mission_screens();
        init_options_screen();
        m_out_of_consumables_screen.init();
        m_timer_system.init();
        m_level_up_hud.init(0f, player.get_current_level(), level_manager);
        if (m_prizes_screen != null)
            m_prizes_screen.init(this, puzzle_manager, player);
        if (m_puzzle_screen != null)
            m_puzzle_screen.init(puzzle_manager);

        m_help_tip_item.m_on_close_event += internet_connection_pop_up_closed;
        m_android_remove_ads_description.m_text_mesh.text = m_android_remove_ads_description.m_description;
        initialize_hud_offer_wall_button(m_offer_wall_button);
        // The handler is registered before the stored flag is read, so an ad event can re-enable
        // ads unless they have been turned off for good.
        register_enable_ad_events();
        if (PlayerPrefs.GetInt(ADS_DISABLED_KEY, 0) != 0)
            set_ads_disabled(true);
        else
            enable_ads();

        // Called last, through the override, so that the main panel counts as active, grabs are
        // enabled and the MAIN_PANEL delegates fire.
        BringIn(m_panels[(int)PanelChange.MAIN_PANEL], MENU_DIRECTION.Forwards);
    }

    /// <summary>
    /// Called again on every return from pause, because reachability may have changed in the
    /// meantime.
    /// </summary>
    private void initialize_hud_offer_wall_button(Transform button_transform)
    {
        // The offer wall needs the network
        button_transform.gameObject.SetActive(Application.internetReachability != NetworkReachability.NotReachable);
        // Passing true still shows the badges only if the button was left active by the line
        // above.
        show_offer_wall_notification(true);
    }

    /// <summary>
    /// Each screen is built before the one that receives it: the complete screen goes to the info
    /// screen, and the info screen goes to the mission HUD.
    /// </summary>
    public void initialize_mission_screens()
    {
        m_mission_complete_screen.init(this);
        m_mission_info_screen.init(m_mission_complete_screen);
        m_mission_hud.init(m_mission_info_screen);
    }

    /// <summary>
    /// bonus_mgr may be null, and the energy text then keeps its last value.
    /// </summary>
    public void update(Player player, BonusManager bonus_mgr, GameBase game, JoystickManager joystick_manager)
    {
        int consumables = player.get_consumables();
        m_consumable_text_mesh.text = consumables.ToString();
        m_coin_count_text_mesh.text = player.get_currency().ToString();
        if (bonus_mgr != null)
            m_energy_text_mesh.text = bonus_mgr.get_current_energy().ToString();

        // Out of plays: once when the count reaches zero (or starts there)
        if (consumables == 0 && m_last_consumables != 0)
            show_out_of_consumables_screen();
        // Example: counts of 2, 1, 0, 0, 1, 0 open the popup on the first 0 and on the last 0
        // only, never on the repeated 0.
        m_last_consumables = consumables;

        m_timer_system.update();
        m_out_of_consumables_screen.update();
        if (m_prizes_screen != null)
            m_prizes_screen.update();
        if (m_puzzle_screen != null)
            m_puzzle_screen.update();
    }

    /// <summary>
    /// Objects are matched by reference with Array.IndexOf, and every object in the array that is
    /// not in objects_to_keep is destroyed.
    /// </summary>
    private void destroy_gameobjects_in_array(GameObject[] gameobject_array, GameObject[] objects_to_keep)
    {
        foreach (GameObject go in gameobject_array)
            if (Array.IndexOf(objects_to_keep, go) < 0)
                Destroy(go);
    }

    /// <summary>
    /// If a timer with the same title is already running, TimerSystem adds the time to it instead
    /// of making a new one.
    /// </summary>
    public void add_timer(float time, string title)
    {
        m_timer_system.add_timer(time, title);
    }

    public void add_timer(TimerSystem.GetTimeDelegate get_time_delegate, string title)
    {
        m_timer_system.add_timer(get_time_delegate, title);
    }

    public void gain_xp(float new_ratio, LevelManager level_mgr, int current_level)
    {
        m_level_up_hud.update_progress_bar_yielding(new_ratio, level_mgr, current_level);
    }

    public void turn_off_darkened_background()
    {
        m_darkened_background.SetActive(false);
    }

    public void init_options_screen()
    {
        m_options_screen.init();
    }

    public void show_achievement_wall()
    {
        GameCircleSDK.AGSAchievementsClient.ShowAchievementsOverlay();
    }

    public void stop_mission_pulsating()
    {
        m_main_sub_hud_manager.stop_pulsating();
    }

    /// <summary>
    /// Opening re-runs the options init, darkens the background, marks the main panel as not active
    /// and disables grabs. Closing reverses all four, and the main panel then counts as active.
    /// </summary>
    public void set_options_panel_active(bool options_active)
    {
        if (options_active)
            init_options_screen();

        m_options_screen.gameObject.SetActive(options_active);
        m_darkened_background.SetActive(options_active);
        set_consider_main_panel_active(!options_active);
        if (options_active)
            disable_grabs();
        else
            enable_grabs();
    }

    public void set_consider_main_panel_active(bool new_val)
    {
        m_consider_main_panel_active = new_val;
    }

    public void pulsate_consumable_text()
    {
        pulsate_text(m_consumable_text_mesh.transform, m_pulsate_data_set);
    }

    /// <summary>
    /// If a pulse is already running, the call is ignored. The lambda reads the flag every frame,
    /// so end_pulsate_coin_count_text stops the pulse at its next frame.
    /// </summary>
    public void pulsate_coin_count_text()
    {
        if (m_coin_count_text_pulsating)
            return;

        m_coin_count_text_pulsating = true;
        pulsate_text(m_coin_count_text_mesh.transform, m_pulsate_data_set, () => m_coin_count_text_pulsating);
    }

    public void end_pulsate_coin_count_text()
    {
        m_coin_count_text_pulsating = false;
    }

    /// <summary>
    /// With use_time true, the pulse has a fixed length, and calls are not guarded, so they can
    /// overlap.
    /// </summary>
    public void pulsate_energy_text(bool use_time)
    {
        // use_time pulses a set number of times; otherwise until end_pulsate_energy_count_text
        if (use_time)
        {
            pulsate_text(m_energy_text_mesh.transform, m_pulsate_data_set);
        }
        else if (!m_energy_text_pulsating)
        {
            m_energy_text_pulsating = true;
            pulsate_text(m_energy_text_mesh.transform, m_pulsate_data_set, () => m_energy_text_pulsating);
        }
    }

    public void end_pulsate_energy_count_text()
    {
        m_energy_text_pulsating = false;
    }

    public void pulsate_text(Transform pulsatee, PulsatingTextCoroutineDataSet data_set_to_use)
    {
        pulsate_text(pulsatee, data_set_to_use, null);
    }

    public void pulsate_text(Transform pulsatee, PulsatingTextCoroutineDataSet data_set_to_use, GetIsPulsatingDelegate is_pulsing)
    {
        StartCoroutine(pulsate_text_coroutine(pulsatee, data_set_to_use, is_pulsing));
    }

    /// <summary>
    /// With a delegate, the pulse runs until the delegate returns false. Without one, it runs for
    /// pulse_time × pulses, which is 0.5 × 3 = 1.5 s by default.
    /// </summary>
    private IEnumerator pulsate_text_coroutine(Transform pulsatee, PulsatingTextCoroutineDataSet data_set_to_use, GetIsPulsatingDelegate is_pulsing)
    {
        // Captured at the start so that the scale can be restored exactly when the pulse ends.
        Vector3 base_scale = pulsatee.localScale;
        float pulsing_time = data_set_to_use.m_pulse_time * data_set_to_use.m_number_of_pulses;

        for (float time = 0f; is_pulsing != null ? is_pulsing() : time < pulsing_time; time += Time.deltaTime)
        {
            // PingPong rises from 0 to 1 and falls back to 0 once per pulse_time. With 0.5 s, time
            // 0.25 gives 0.25 × 2 / 0.5 = 1, which is full scale (1.3×), and time 0.5 gives 0
            // again.
            float ratio = Mathf.PingPong(time * 2f / data_set_to_use.m_pulse_time, 1f);
            pulsatee.localScale = base_scale * Mathf.Lerp(1f, data_set_to_use.m_scale, ratio);
            yield return null;
        }

        // Needed because the loop can end partway through a pulse.
        pulsatee.localScale = base_scale;
    }

    public void set_coin_sprite_animating(bool animating)
    {
        m_coin_sprite.SetAnimation(animating ? "spin" : "");
    }

    /// <summary>
    /// When the key is missing, TryGetValue leaves current null, and null + panel_delegate is just
    /// panel_delegate. A delegate registered twice runs twice.
    /// </summary>
    public void register_panel_change_delegate(Action panel_delegate, PanelChange panel_that_activates_call)
    {
        Action current;
        m_panel_change_delegates.TryGetValue(panel_that_activates_call, out current);
        m_panel_change_delegates[panel_that_activates_call] = current + panel_delegate;
    }

    /// <summary>
    /// Subtraction removes the last matching entry. Removing the only entry leaves null stored
    /// under the key.
    /// </summary>
    public void unregister_panel_change_delegate(Action panel_delegate, PanelChange panel_that_activates_call)
    {
        Action current;
        if (m_panel_change_delegates.TryGetValue(panel_that_activates_call, out current))
            m_panel_change_delegates[panel_that_activates_call] = current - panel_delegate;
    }

    /// <summary>
    /// The null check covers keys whose delegates have all been unregistered.
    /// </summary>
    public void activate_panel_change_delegate(PanelChange panel_that_activates_call)
    {
        Action current;
        if (m_panel_change_delegates.TryGetValue(panel_that_activates_call, out current) && current != null)
            current();
    }

    private void switched_to_panel(UIPanelBase new_panel)
    {
        // The panel is compared by reference with the MAIN_PANEL entry of m_panels.
        bool main_panel = new_panel == m_panels[(int)PanelChange.MAIN_PANEL];
        set_consider_main_panel_active(main_panel);
        if (main_panel)
            enable_grabs();
        else
            disable_grabs();

        switched_to_sub_panel(new_panel);
    }

    public void switched_to_sub_panel(UIPanelBase new_panel)
    {
        // A panel that is not in m_panels, including the null that the sub-HUD passes on Dismiss,
        // gives −1 and fires nothing. The cast means the order of m_panels must follow the
        // PanelChange values.
        int panel_index = Array.IndexOf(m_panels, new_panel);
        if (panel_index >= 0)
            activate_panel_change_delegate((PanelChange)panel_index);
    }

    public void blink_counter()
    {
        StartCoroutine(blink_counter_coroutine());
    }

    private IEnumerator blink_counter_coroutine()
    {
        GameObject counter = m_consumable_text_mesh.gameObject;

        // Six toggles, an even number, leave the counter in the same active state it started in.
        for (int i = 0; i < NUMBER_OF_BLINKS * 2; ++i)
        {
            counter.SetActive(!counter.activeSelf);
            yield return new WaitForSeconds(BLINK_TIME);
        }
    }

    public void display_help_message(HelpTipItem.HelpItemTypes help_item_type)
    {
        display_help_message(help_item_type, HELP_MESSAGE_TIME);
    }

    public void display_help_message(HelpTipItem.HelpItemTypes help_item_type, float time)
    {
        m_help_tip_item.show(help_item_type, time);
    }

    public void check_link_priorities()
    {
        // Looked up by type on every call, and skipped when the scene has none.
        LinkBtnManager link_btn_manager = FindObjectOfType<LinkBtnManager>();
        if (link_btn_manager != null)
            link_btn_manager.check_for_new_priority();
    }

    public void enable_grabs()
    {
        m_grab_button.controlIsEnabled = true;
    }

    public void disable_grabs()
    {
        m_grab_button.controlIsEnabled = false;
    }

    /// <summary>
    /// Shows the banner, creating it if needed, and tells AdSpawner that external ads are allowed.
    /// </summary>
    public void enable_ads()
    {
        if (m_ads_disabled)
            return;

        m_ads_enabled = true;
        enable_mopub_ads();
        set_can_show_external_ads();
    }

    /// <summary>
    /// Only hides the banner and keeps it, so a later enable_ads shows it again without creating a
    /// new one.
    /// </summary>
    public void disable_ads()
    {
        m_ads_enabled = false;
        disable_mopub_ads();
        set_can_show_external_ads();
    }

    private void disable_mopub_ads()
    {
        if (m_banner_created)
            MoPub.showBanner(false);
    }

    private void enable_mopub_ads()
    {
        if (!m_banner_created)
            MoPub.createBanner("hud_banner");

        m_banner_created = true;
        MoPub.showBanner(true);
    }

    /// <summary>
    /// Clearing the flag means a later enable_ads creates a fresh banner.
    /// </summary>
    private void kill_banner()
    {
        if (m_banner_created)
            MoPub.destroyBanner();

        m_banner_created = false;
    }

    /// <summary>
    /// With false, this behaves exactly like disable_ads. With true, it also sets the one-way flag,
    /// destroys the banner and every ad object except the offer wall button, and saves the flag so
    /// that later sessions stay ad-free.
    /// </summary>
    public void set_ads_disabled(bool permanently_disable_ads)
    {
        disable_ads();
        if (!permanently_disable_ads)
            return;

        m_ads_disabled = true;
        kill_banner();
        destroy_gameobjects_in_array(m_ad_objects, new GameObject[] { m_offer_wall_button.gameObject });
        PlayerPrefs.SetInt(ADS_DISABLED_KEY, 1);
        PlayerPrefs.Save();
    }

    public void save_instance_data(int scene)
    {
        // save_instance_data and load_instance_data must be given the same scene index to find
        // this key.
        PlayerPrefs.SetInt(SHOP_PANEL_KEY + scene, (int)m_shop_panel_to_go_to);
        if (m_prizes_screen != null)
            m_prizes_screen.save_instance_data(scene);
    }

    private void register_enable_ad_events()
    {
        // Removing the handler before adding it leaves a single subscription however many times
        // this runs, because removing a handler that is not subscribed does nothing.
        AdSpawner.AdEvent -= received_ad_event_handler;
        AdSpawner.AdEvent += received_ad_event_handler;
    }

    private void received_ad_event_handler()
    {
        enable_ads();
    }

    public void load_instance_data(int scene)
    {
        // If nothing was saved, the value falls back to 0, the first UnlockTypes value.
        m_shop_panel_to_go_to = (ShopItemUnlocked.UnlockTypes)PlayerPrefs.GetInt(SHOP_PANEL_KEY + scene, 0);
        if (m_prizes_screen != null)
            m_prizes_screen.load_instance_data(scene);
    }

    /// <summary>
    /// The ads state is pushed to AdSpawner again, and the popup deferred at pause is checked now.
    /// </summary>
    public void return_from_pause()
    {
        initialize_hud_offer_wall_button(m_offer_wall_button);
        set_can_show_external_ads();
        if (m_show_out_of_consumables_on_return)
            show_out_of_consumables_screen_return_from_pause();
    }

    private void set_can_show_external_ads()
    {
        AdSpawner.setCanShowExternalAds(m_ads_enabled);
    }

    public void show_out_of_consumables_screen_after_pause()
    {
        // Records whether the player was out of consumables at the moment of pausing.
        m_show_out_of_consumables_on_return = m_player.get_consumables() == 0;
    }

    private void show_out_of_consumables_screen_return_from_pause()
    {
        // The count is checked again, so a refill during the pause suppresses the popup.
        m_show_out_of_consumables_on_return = false;
        if (m_player.get_consumables() == 0)
            show_out_of_consumables_screen();
    }

    public void quit_to_main()
    {
        // AdEvent is reached through the type, so the handler is removed here to stop it firing
        // once this HUD is gone.
        AdSpawner.AdEvent -= received_ad_event_handler;
        kill_banner();
        m_quit_to_main_action();
    }

    /// <summary>
    /// Every bring-in on this manager, including the ones in init and hardware_button_pressed, then
    /// runs switched_to_panel.
    /// </summary>
    public override void BringIn(UIPanelBase panel, MENU_DIRECTION dir)
    {
        base.BringIn(panel, dir);
        switched_to_panel(panel);
    }

    public void show_out_of_consumables_screen()
    {
        // One popup at a time
        if (m_pop_up_panel_manager.CurrentPanel != null)
            return;

        m_darkened_background.SetActive(true);
        m_out_of_consumables_screen.show_respawn_popup();
    }

    public void wait_to_show_play_haven_interstitial()
    {
        // Invoke finds the method by its name string, so renaming show_play_haven_interstitial
        // would silently stop the call.
        Invoke("show_play_haven_interstitial", TIME_BEFORE_INTERSTITIAL);
    }

    /// <summary>
    /// These overloads only adapt the interstitial call to the signatures callbacks expect.
    /// </summary>
    public void show_play_haven_interstitial_itembase_callback(ItemBase item)
    {
        show_play_haven_interstitial_callback();
    }

    public void show_play_haven_interstitial_callback()
    {
        show_play_haven_interstitial();
    }

    public void show_play_haven_interstitial()
    {
        if (!m_ads_enabled)
            return;

        // Example: with the last success at 100 s, a call at 250 s is skipped because 150 < 180,
        // and a call at 281 s goes through.
        if (!AdSpawner.ForceAdInterval && Time.time - m_last_interstitial_time < TIME_BETWEEN_INTERSTITIALS)
            return;

        PlayHavenManager.ContentRequest("level_interstitial", interstitial_successful, null);
    }

    private void interstitial_successful()
    {
        // Set only from the success callback, so a request that fails does not start the interval.
        m_last_interstitial_time = Time.time;
    }

    public void show_tapjoy()
    {
        // Shows the no-internet tip when offline. The offers are opened only when the network is
        // reachable, and the badge is then cleared.
        check_for_internet_connection();
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            TapjoyPlugin.showOffers();
            show_offer_wall_notification(false);
        }
    }

    public void show_playhaven()
    {
        check_for_internet_connection();
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;

        // Off until the content closes, so it is asked for once
        m_playhaven_button.controlIsEnabled = false;
        PlayHavenManager.ContentRequest("more_games", null, end_playhaven);
    }

    public void end_playhaven()
    {
        reenable_playhaven_button();
    }

    private void reenable_playhaven_button()
    {
        m_playhaven_button.controlIsEnabled = true;
    }

    private void set_notification_objects_active(bool set_active)
    {
        foreach (GameObject notification_object in m_notification_objects)
            notification_object.SetActive(set_active);
    }

    private void show_offer_wall_notification(bool show)
    {
        // A badge shows only when it is asked for and the offer wall button is visible.
        set_notification_objects_active(show && m_offer_wall_button.gameObject.activeSelf);
    }

    public void display_no_internet_connection_message()
    {
        // Keeps the no-internet tip from being shown again while it is already up.
        // internet_connection_pop_up_closed clears the flag.
        if (m_no_internet_message_showing)
            return;

        m_no_internet_message_showing = true;
        display_help_message(HelpTipItem.HelpItemTypes.NO_INTERNET_CONNECTION);
    }

    /// <summary>
    /// Checks in order: close the popup as a cancel, then close the options screen, then go back to
    /// the main panel, and only from the main panel offer to quit.
    /// </summary>
    public void hardware_button_pressed()
    {
        if (m_pop_up_panel_manager.CurrentPanel != null)
        {
            m_pop_up_panel_manager.on_panel_dismiss_with_cancel();
        }
        else if (m_options_screen.gameObject.activeSelf)
        {
            set_options_panel_active(false);
        }
        else if (!m_consider_main_panel_active)
        {
            BringIn(m_panels[(int)PanelChange.MAIN_PANEL], MENU_DIRECTION.Backwards);
        }
        else
        {
            m_darkened_background.SetActive(true);
            // PopUpPanelManager clears this event on dismiss, so quit_to_main runs at most once,
            // and only when the popup is closed with OK.
            m_pop_up_panel_manager.m_dismissed_with_ok_event = quit_to_main;
            m_pop_up_panel_manager.BringIn(m_quit_to_main_popup, MENU_DIRECTION.Forwards);
        }
    }

    public void bring_in_shop_panel()
    {
        BringIn(m_panels[(int)PanelChange.SHOP_PANEL], MENU_DIRECTION.Forwards);
        // A saved type with no matching sub-panel still opens the shop panel, just without
        // choosing a sub-panel.
        if ((int)m_shop_panel_to_go_to < m_shop_sub_panels.Length)
            m_shop_panel_manager.BringIn(m_shop_sub_panels[(int)m_shop_panel_to_go_to]);
    }

    public void set_shop_panel_to_go_to(ShopItemUnlocked.UnlockTypes unlock_type)
    {
        m_shop_panel_to_go_to = unlock_type;
    }

    public void check_for_internet_connection()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
            display_no_internet_connection_message();
    }

    /// <summary>
    /// Tips of other types leave the flag alone.
    /// </summary>
    private void internet_connection_pop_up_closed(HelpTipItem.HelpItemTypes help_tip_type)
    {
        if (help_tip_type == HelpTipItem.HelpItemTypes.NO_INTERNET_CONNECTION)
            m_no_internet_message_showing = false;
    }
}
