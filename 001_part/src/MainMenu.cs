using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public partial class MainMenu : MonoBehaviour
{
    [Serializable]
    private class PuzzleDescription
    {
        public TextMesh m_puzzle_pieces_collected_text_mesh;
        public int m_scene_id;
        public int m_puzzle_id;
        public int m_total_pieces;

        [NonSerialized]
        public TextMesh m_completed_text_mesh;
    }

    private const string REGEN_MAX_TITLE_ARCADE = "ARCADE REGEN";
    private const string REGEN_MAX_TITLE_SPACE = "SPACE REGEN";
    private const string REGEN_MAX_SUFFIX = " MAX";

    private const int BUFFER_HOURS = 12;
    private const int SECONDS_PER_DAY = 86400;
    private const float BUTTON_PULSE_DURATION = 1.4f;
    private const float BUTTON_PULSE_DURATION_INVERSE = 1f / BUTTON_PULSE_DURATION;
    private const float ARROW_TRANSLATE_DURATION = 0.62f;
    private const float ARROW_TRANSLATE_DURATION_INVERSE = 1f / ARROW_TRANSLATE_DURATION;
    private const float REGEN_TEXT_ANIM_DURATION = 2.4f;
    private const float REGEN_TEXT_ANIM_DURATION_INVERSE = 1f / REGEN_TEXT_ANIM_DURATION;

    private const float GRAB_INCREMENT_TICK_TIME = 0.17f;

    private const float PLAY_BUTTON_PULSATE_SCALE_MODIFIER = 1.24f;

    private const float ARROW_ANIM_X_OFFSET = 1.0f; // POSITIVE TO MOVE CENTER ARROW RIGHT WHILE CLAW IS WAITING

    [SerializeField] private PuzzleDescription[] m_puzzle_descriptions;
    [SerializeField] private string m_loading_scene;
    [SerializeField] private string m_scene_one;
    [SerializeField] private string m_scene_two;
    [SerializeField] private TextMesh m_level_text_mesh_arcade;
    [SerializeField] private TextMesh m_level_text_mesh_space;
    [SerializeField] private TextMesh m_current_grabs_text_mesh_arcade;
    [SerializeField] private TextMesh m_current_grabs_text_mesh_space;
    [SerializeField] private int m_default_grab_regen_max;
    [SerializeField] private TextMesh m_grab_regen_max_amount_text;
    [SerializeField] private TextMesh m_grab_regen_max_machine_title_text;
    [SerializeField] private TextMesh m_grab_regen_rate_offline_text;
    [SerializeField] private TextMesh m_grab_regen_rate_online_text;
    [SerializeField] private GameObject m_initial_black_screen;
    [SerializeField] private GameObject m_darkened_exit_screen;
    [SerializeField] private float m_quit_timeout_value;
    [SerializeField] private DailyBonusManager m_daily_bonus_manager;
    [SerializeField] private InterstitialManager m_interstitial_prefab;
    [SerializeField] private GameObject m_tapjoy_prefab;
    [SerializeField] private GameObject m_iab_prefab;
    [SerializeField] private GameObject m_kontagent_prefab;
    [SerializeField] private GameObject m_flurry_prefab;
    [SerializeField] private GameObject m_crosspromo_prefab;
    [SerializeField] private GameObject m_switch_to_space_button;
    [SerializeField] private GameObject m_switch_to_arcade_button;
    [SerializeField] private GameObject m_play_arcade_button;
    [SerializeField] private GameObject m_play_space_button;
    [SerializeField] private GameObject m_space_locked_objects;
    [SerializeField] private GameObject m_space_unlocked_objects;
    [SerializeField] private GameObject m_space_machine_purchase_popup;
    [SerializeField] private UIPanel m_arcade_panel;
    [SerializeField] private UIPanel m_space_panel;
    [SerializeField] private float m_min_swipe_distance;
    [SerializeField] private GameObject m_zoo_puzzle_locked_icon;
    [SerializeField] private GameObject m_ocean_puzzle_locked_icon;
    [SerializeField] private GameObject m_galaxy_puzzle_locked_icon;
    [SerializeField] private GameObject m_station_puzzle_locked_icon;

    private UIPanelBase.TransitionCompleteDelegate m_panel_transition_delegate;

    private uint m_current_machine_panel;
    private int[] m_current_grabs;
    private int[] m_max_grab_regen;
    private int[] m_pending_grab_regeneration;

    private bool m_space_machine_unlocked;
    private bool m_loading_started;
    private bool m_quitting_popup;
    private string m_previous_product_id;	// Holds onto previous instant purchase product ID so we know which item to either increment with or start billing
    private bool m_should_block_invalid_purchases = true;

    private const int BEDROOM_PUZZLE_ID = 0;
    private const int GALAXY_PUZZLE_ID = 1;
    private const uint ARCADE_SCENE_ID = 0;
    private const uint SPACE_SCENE_ID = 1;
    private const uint TOTAL_SCENES = SPACE_SCENE_ID + 1;

    void Awake()
    {
        // INIT //
        m_panel_transition_delegate = complete_panel_transition;
        m_current_machine_panel = ARCADE_SCENE_ID;
        m_current_grabs = new int[TOTAL_SCENES];
        m_max_grab_regen = new int[TOTAL_SCENES];
        m_pending_grab_regeneration = new int[TOTAL_SCENES];
        m_space_machine_unlocked = false;
        m_previous_product_id = "";

        // SERVICES: STARTED ONCE, THEN KEPT ACROSS SCENES //
        if (FindObjectOfType<IAPGeneric>() == null)
            foreach (UnityEngine.Object service in new UnityEngine.Object[] { m_iab_prefab, m_kontagent_prefab, m_flurry_prefab, m_tapjoy_prefab, m_interstitial_prefab, m_crosspromo_prefab })
                DontDestroyOnLoad(Instantiate(service));
    }

    void Start()
    {
        Player player = Player.get_instance();

#if UNITY_EDITOR == false
        AdSpawner.ForceAdInterval = player.ignore_ad_wait_time();
#endif
        player.set_using_premium_machines(false);

        user_action data = Utilities.get_touch_on_screen();

        if (data != null && data.y > Screen.height * 0.75f)
        {
#if UNITY_EDITOR || ! UNITY_IPHONE
            init(true);
#endif
#if (UNITY_EDITOR || !UNITY_IPHONE)
            ////// IPHONE LOGIC (STORE KIT)
#else
            m_loading_started = false;
            init(false);
            restore_transactions();
#endif
        }
        else
        {
            init(true);
        }

        m_arcade_panel.AddTransitionDelegate(m_panel_transition_delegate);
        m_space_panel.AddTransitionDelegate(m_panel_transition_delegate);
        register_all_buttons_with_swipe_delegate();
        begin_panel_transition();
    }

    private void init(bool check_regen_grabs)
    {
        int days_since_first_log_on = Player.get_instance().get_days_since_first_log_on();

        // FIRST-TIME LOGIN? //
        if (Player.get_instance().get_first_time_login())
            process_first_log_on();
        else   // SINE FIRST LOGIN //
            process_days_since_first_log_on();

        // A NEW DAY'S LOG-ON: DAILY BONUS //
        if (Player.get_instance().get_days_since_first_log_on() != days_since_first_log_on)
            m_daily_bonus_manager.init(Player.get_instance().get_days_in_a_row());

        SwipeGestureRecognizer swipe = SwipeGestureRecognizer.Instance;
        swipe.m_directions = SwipeGestureRecognizer.Direction.Horizontal;
        swipe.Minimum = m_min_swipe_distance;
        swipe.onGesture += swipe_input_handler;
        if (GetComponent<SwipeGestureRecognizer>() == null)   // INIT RUNS AGAIN ON RESUME //
            gameObject.AddComponent<SwipeGestureRecognizer>();

        gameObject.transform.Find("IntroBlackScreen/black").Find("CandLogo").Find("Text").Find("Text").GetComponent<Renderer>().material.color = Color.white;

        if (Player.get_instance().get_consumables() != 0)
        {
            m_switch_to_space_button.SetActive(false);
            m_switch_to_arcade_button.SetActive(false);
        }

        add_purchase_event_handlers();

        set_space_machine_lock(!Player.get_instance().get_has_unlocked_space(), false);

        setup_regen_text();

        if (check_regen_grabs)
            calculate_and_display_grabs();

        setup_text_meshes();

        Player.get_instance().SaveToDisk();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void OnApplicationPause(bool pause)
    {
        reset_after_pause(pause);

        if (!pause)
        {
            if (!m_loading_started) // If loading isn't started and we're trying to come back then init
            {
                ////// IPHONE LOGIC (STORE KIT)
#if (UNITY_EDITOR || !UNITY_IPHONE)
                init(true);
#else
                init(false);
#endif
            }

            ////// IPHONE LOGIC (STORE KIT)
#if (!UNITY_EDITOR && UNITY_IPHONE)
            add_purchase_event_handlers();
            restore_transactions();
#endif
        }
    }

    public void quit_game()
    {
        Application.Quit();
    }

    private void begin_panel_transition()
    {
        if (m_current_machine_panel == (int)MACHINE_TYPE.ARCADE)
        {
            //////// IPHONE LOGIC (STORE KIT)
#if (UNITY_EDITOR || !UNITY_IPHONE)
            log_viewed_machine_event("ARCADE");
#endif
            m_arcade_panel.Reset();
            m_arcade_panel.Go();
            m_space_panel.Go("INACTIVE");
        }
        else
        {
            //////// IPHONE LOGIC (STORE KIT)
#if (UNITY_EDITOR || !UNITY_IPHONE)
            log_viewed_machine_event("SPACE");

#endif
            m_space_panel.Reset();
            m_arcade_panel.Go("INACTIVE");
            m_space_panel.Go();
        }
    }

    private void complete_panel_transition(UIPanelBase ui_panel_base, EZTransition ez_transition)
    {
        if (!ui_panel_base.showingPanel)
            return;

        uint machine_panel = (ui_panel_base == m_space_panel) ? SPACE_SCENE_ID : ARCADE_SCENE_ID;

        if (machine_panel != m_current_machine_panel)
        {
            m_current_machine_panel = machine_panel;
            log_viewed_machine_event(machine_panel == SPACE_SCENE_ID ? "SPACE" : "ARCADE");
        }

        update_regen_max_text();

        if (m_initial_black_screen.activeSelf)
            dismiss_black_screen();
    }

    private void dismiss_black_screen()
    {
        StartCoroutine(black_screen_fade_out());
    }

    IEnumerator black_screen_fade_out()
    {
        UIRenderer ui_renderer = m_initial_black_screen.GetComponent<UIRenderer>();

        m_initial_black_screen.GetComponent<UIPanel>().GoAfter(0.75f);

        while (ui_renderer[0].alpha > 0)
        {
            yield return null;
        }

        m_initial_black_screen.SetActive(false);
    }

    private void setup_text_meshes()
    {
        for (int i = 0; i < m_puzzle_descriptions.Length; ++i)
        {
            m_puzzle_descriptions[i].m_completed_text_mesh = Instantiate(m_puzzle_descriptions[i].m_puzzle_pieces_collected_text_mesh) as TextMesh;
            m_puzzle_descriptions[i].m_completed_text_mesh.text = "COMPLETE!";
            m_puzzle_descriptions[i].m_completed_text_mesh.gameObject.SetActive(false);
        }
    }

    public void load_scene_one()
    {
        set_scene_to_load(m_scene_one);

        m_play_arcade_button.GetComponent<PackedSprite>().SetAnimation("Pressed");

        // DARKEN AND GO TO LOADING SCREEN //
        remove_purchase_event_handlers();

        load_loading_screen();
        ITween play_arcade = m_play_arcade_button.GetComponent<ITween>();
        play_arcade.GoA("FadeOut");
        play_arcade.ObjectSetActive = false;
        play_arcade.CacheValues = true;
        m_play_arcade_button.GetComponent<ITween>().StartTransition("FadeOut");
        m_daily_bonus_manager.enabled = false;
    }

    public void load_scene_two()
    {
        ////// IPHONE LOGIC (STORE KIT)
#if (UNITY_EDITOR || !UNITY_IPHONE)
        Player player = Player.get_instance();

        if (player.get_has_unlocked_space() == false)
        {
            display_space_machine_purchase_popup();
        }
        else
        {
            m_play_space_button.GetComponent<PackedSprite>().SetAnimation("Pressed");

            // DARKEN AND GO TO LOADING SCREEN //
            remove_purchase_event_handlers();

            set_scene_to_load(m_scene_two);
            load_loading_screen();
            ITween play_space = m_play_space_button.GetComponent<ITween>();
            play_space.GoA("FadeOut");
            play_space.ObjectSetActive = false;
            play_space.CacheValues = true;
            m_daily_bonus_manager.enabled = false;
        }
#endif
    }

    public void display_space_machine_purchase_popup()
    {
        if (!m_space_machine_purchase_popup.activeInHierarchy)
        {
            m_space_machine_purchase_popup.SetActive(true);
            if (m_arcade_panel.showingPanel)
                m_arcade_panel.Go("inactive");
            else
                m_space_panel.Go("inactive");
        }
    }

    public void dismiss_space_machine_purchase_popup()
    {
        m_space_machine_purchase_popup.SetActive(false);
        begin_panel_transition();
    }

    public void try_purchase_second_machine()
    {
        purchase_complete("iOS_long_sdmc1");
    }

    public void purchase_complete(string item_id)
    {
        string analytics_message, product_ID;

        if (item_id == "ia_flick_bonus" || item_id == TEXT_CONSTANTS.IOS_DOUBLE_CHECK_PRODUCT_ID)
        {
            analytics_message = (item_id == "ia_flick_bonus" ?
                                                    "FLICK GIFT" :
                                                        "AGE CHECK");
            product_ID = (item_id == "ia_flick_bonus" ?
                                                    TEXT_CONSTANTS.FLICK_GIFT_PRODUCT_ID :
                                                        TEXT_CONSTANTS.IOS_DOUBLE_CHECK_PRODUCT_ID);

            SoundManagerScript.SFX_play(SoundstageScript.UI_BUTTON_SECONDARY);
            AdmAction.MINIGAME_FLICK.EVENT_CALL("PURCHASE_SUCCESSFUL", analytics_message);

            StoreKitTransaction fake_product = new StoreKitTransaction();
            fake_product.productIdentifier = product_ID;
            purchase_complete_validation(fake_product);
        }
        else
        {
            analytics_message = m_previous_product_id;
            product_ID = item_id;

            //////// IPHONE LOGIC (STORE KIT)
#if (UNITY_EDITOR || !UNITY_IPHONE)
            SoundManagerScript.SFX_play(SoundstageScript.UI_BUTTON_SECONDARY);
#endif

            StoreKitTransaction product = new StoreKitTransaction();
            product.productIdentifier = product_ID;
            purchase_complete_validation(product);
        }
    }

    private void increment_premium_grabs(int amount)
    {
        m_current_grabs[(int)MACHINE_TYPE.SPACE] += amount;
    }

    public void purchase_failed(string item_id)
    {
        //////// IPHONE LOGIC (STORE KIT)
#if (UNITY_EDITOR || !UNITY_IPHONE)
        SoundManagerScript.SFX_play(SoundstageScript.UI_BUTTON_SECONDARY);

        if (item_id != "ia_flick_bonus")
        {
            m_space_machine_purchase_popup.SetActive(true);

            if (m_arcade_panel.showingPanel)
                m_arcade_panel.hide_panel();
            else
                m_space_panel.hide_panel();
        }
#endif
    }

    public void set_space_machine_lock(bool is_locked, bool first_time_unlocked)
    {
        m_space_locked_objects.SetActive(is_locked);
        m_space_unlocked_objects.SetActive(!is_locked);

        m_space_machine_unlocked = !is_locked;

        if (!first_time_unlocked)
            return;

        if (m_arcade_panel.th == PanelShowHideType.Pos_slidetop)
        {
            m_arcade_panel.Go("inactive");
            m_space_panel.Go();
        }
        else if (m_arcade_panel.tp == PanelShowHideType.Neg_slidebottom)
        {
            m_arcade_panel.Go();
            m_space_panel.Go("inactive");
        }
    }

    private void restore_transactions()
    {
        m_loading_started = false;

        ////// IPHONE LOGIC (STORE KIT)
#if UNITY_EDITOR == false && UNITY_IPHONE
        if (StoreKitBinding.canMakePayments())
            StoreKitBinding.restoreCompletedTransactions();
        else
            GameIap.loadStore();
#endif
    }

    private void set_scene_to_load(string scene)
    {
        PlayerPrefs.SetString(TEXT_CONSTANTS.SCENE_TO_LOAD, scene);
    }

    private void load_loading_screen()
    {
        if (m_loading_started)  // Don't reload the loading screen if we've already started
            return;

        m_loading_started = true;   // Ensure we don't reload the loading screen

        if (PlayerPrefs.HasKey(TEXT_CONSTANTS.LOADING_SCREEN_RESET))
            PlayerPrefs.DeleteKey(TEXT_CONSTANTS.LOADING_SCREEN_RESET);
        PlayerPrefs.SetInt(TEXT_CONSTANTS.LOADING_SCREEN_RESET, 0);

        if (PlayerPrefs.HasKey(TEXT_CONSTANTS.RECENT_SCENE_MF))
            PlayerPrefs.DeleteKey(TEXT_CONSTANTS.RECENT_SCENE_MF);
        PlayerPrefs.SetString(TEXT_CONSTANTS.RECENT_SCENE_MF, Application.loadedLevelName);

        Application.LoadLevel(m_loading_scene);
    }

    public static void process_first_log_on()
    {
        Player player = Player.get_instance();

        player.set_first_time_login(false);

        DateTime current_date = DateTime.Now.AddHours(BUFFER_HOURS);
        player.set_start_time(current_date.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
        player.set_claw_cooldown(player.get_start_time());  // NOTHING REGENERATED BEFORE THE FIRST LOG-ON //
        player.set_claw_cooldown_space(player.get_start_time());
        TapjoyPlugin.actionComplete(ResourceLoader.load<TextAsset>("titletext/first_time_user").text);
        home_unlock_prize();

        player.set_consumables(TEXT_CONSTANTS.DEFAULT_FIRST_TIME_MACHINE_PLAYS);
        player.setConsumablesInbox(0);
    }

    // THE FIRST LOG-ON'S PRIZE: A COIN GIFT //
    private static void home_unlock_prize()
    {
        Player.get_instance().add_currency(TEXT_CONSTANTS.HOME_UNLOCK_PRIZE_CURRENCY, false);
    }

    private static void process_days_since_first_log_on()
    {
        Player player = Player.get_instance();

        // WHOLE DAYS SINCE THE FIRST LOG-ON; A NEW ONE CONTINUES OR RESTARTS THE DAYS IN A ROW //
        TimeSpan time_since_start = DateTime.Now.AddHours(BUFFER_HOURS).Subtract(DateTime.Parse(player.get_start_time(), CultureInfo.InvariantCulture));
        int days = (int)(time_since_start.TotalSeconds / SECONDS_PER_DAY);
        int last_days = player.get_days_since_first_log_on();

        if (days <= last_days)
            return;

        player.set_days_in_a_row(days == last_days + 1 ? player.get_days_in_a_row() + 1 : 1);
        player.set_days_since_first_log_on(days);
    }

    public void collect_daily_bonus()
    {
        m_daily_bonus_manager.give_daily_bonus(m_space_machine_unlocked);
        m_daily_bonus_manager.hide_panel();
        calculate_and_display_grabs();
    }

    public void ask_to_quit()
    {
        if (!m_quitting_popup)
        {
            m_daily_bonus_manager.hide_panel();
            m_quitting_popup = true;

            if (m_arcade_panel.showingPanel)
                m_arcade_panel.Go("inactive");
            else
                m_space_panel.Go("inactive");

            user_action data = Utilities.get_touch_on_screen();

            if (data != null && data.y > Screen.height * 0.75f)
            {
#if UNITY_EDITOR || ! UNITY_IPHONE
                quit_game();
#endif
            }

            // DARKEN, THEN QUIT //
            m_darkened_exit_screen.SetActive(true);
            Invoke("quit_game", m_quit_timeout_value);
        }
    }

    private void remove_purchase_event_handlers()
    {
        GCProductManager.purchaseFinishedEvent -= purchase_complete_validation;
        IAPGeneric.receiptValidationEvent -= purchase_complete_validation;
        IAPGeneric.purchaseFailedEvent -= purchase_failed;
    }

    private void add_purchase_event_handlers()
    {
        remove_purchase_event_handlers();   // NEVER TWICE: INIT RUNS AGAIN ON RESUME //
        GCProductManager.purchaseFinishedEvent += purchase_complete_validation;
        IAPGeneric.receiptValidationEvent += purchase_complete_validation;
        IAPGeneric.purchaseFailedEvent += purchase_failed;
    }

    private void OnDestroy()
    {
        remove_purchase_event_handlers();
    }

    private void reset_after_pause(bool pause)
    {
        if (pause)
        {
            remove_purchase_event_handlers();
            SwipeGestureRecognizer.Instance.onGesture -= swipe_input_handler;  // init adds it again on return
        }
        else if (Player.get_instance().get_consumables() == 0)
        {
            m_switch_to_space_button.SetActive(true);
            m_switch_to_arcade_button.SetActive(true);
            m_play_arcade_button.SetActive(true);
            m_play_space_button.SetActive(true);
        }
    }

    private void calculate_and_display_grabs()
    {
        Player player = Player.get_instance();

        // STORE CURRENT PREMIUM GRABS AND LEVELS //
        int space_grabs = player.get_total_grabs()[(int)MACHINE_TYPE.SPACE];
        int space_level = player.get_space_level();
        int arcade_grabs = player.get_total_grabs()[(int)MACHINE_TYPE.ARCADE];
        int arcade_level = player.get_arcade_level();

        // CROSS-PROMO HANDLING: AWARD PREMIUM GRABS //
        space_grabs += CrosspromoMachineConfig.getUnlockedItemPremiumGrabs(space_level, false);
        space_grabs += CrosspromoMachineConfig.getUnlockedUpgradePremiumGrabs(space_level, false);
        arcade_grabs += CrosspromoMachineConfig.getUnlockedItemPremiumGrabs(arcade_level, false);
        arcade_grabs += CrosspromoMachineConfig.getUnlockedUpgradePremiumGrabs(arcade_level, false);

        Player.get_instance().addBonusGrabsPendingFromTapjoy(CrosspromoPrizes._consumables);

        // Get server time and store day //
        DateTime time_now = DateTime.Now.AddHours(BUFFER_HOURS);

        // GET PLAYER CLAW COOLDOWN TIMES AND CALCULATE GRABS EARNED DURING THAT TIME //
        DateTime modified_time = DateTime.Parse(player.get_claw_cooldown(), CultureInfo.InvariantCulture);
        TimeSpan time_difference = time_now.Subtract(modified_time);

        int regen_grabs = ((player.get_energy_regen_rank() + 1) * (int)time_difference.TotalHours);

        // ~*EITHER*~ STORE DEFAULT UPPER LIMIT OR UPGRADED UPPER LIMIT
        if (player.get_backstock_rank() == 0)
            regen_grabs = ((regen_grabs < m_default_grab_regen_max) ?
                                                                regen_grabs :
                                                                    m_default_grab_regen_max);
        else if (player.get_backstock_rank() == 1)
            regen_grabs = ((regen_grabs < TEXT_CONSTANTS.DEFAULT_REGEN_MAX_ARCADE_2) ?
                                                                regen_grabs :
                                                                    TEXT_CONSTANTS.DEFAULT_REGEN_MAX_ARCADE_2);
        else if (player.get_backstock_rank() == 2)
            regen_grabs = ((regen_grabs < TEXT_CONSTANTS.DEFAULT_REGEN_MAX_ARCADE_3) ?
                                                                regen_grabs :
                                                                    TEXT_CONSTANTS.DEFAULT_REGEN_MAX_ARCADE_3);
        else if (player.get_backstock_rank() == 3)
            regen_grabs = ((regen_grabs < TEXT_CONSTANTS.DEFAULT_REGEN_MAX_ARCADE_4) ?
                                                                regen_grabs :
                                                                    TEXT_CONSTANTS.DEFAULT_REGEN_MAX_ARCADE_4);
        else if (player.get_backstock_rank() == 4)
            regen_grabs = ((regen_grabs < TEXT_CONSTANTS.DEFAULT_REGEN_MAX_ARCADE_5) ?
                                                                regen_grabs :
                                                                    TEXT_CONSTANTS.DEFAULT_REGEN_MAX_ARCADE_5);
        else    // MAX //
            regen_grabs = ((regen_grabs < TEXT_CONSTANTS.DEFAULT_REGEN_MAX_ARCADE_6) ?
                                                                regen_grabs :
                                                                    TEXT_CONSTANTS.DEFAULT_REGEN_MAX_ARCADE_6);

        // STORE OFFLINE GRAB REGENERATION VALUES //
        m_pending_grab_regeneration[ARCADE_SCENE_ID] = regen_grabs;
        regen_grabs = ((regen_grabs < m_default_grab_regen_max) ?
                                                        regen_grabs :
                                                            m_default_grab_regen_max);
        m_max_grab_regen[ARCADE_SCENE_ID] = m_default_grab_regen_max;

        // FOR SPACE //
        DateTime modified_time_space = DateTime.Parse(player.get_claw_cooldown_space(), CultureInfo.InvariantCulture);
        TimeSpan time_difference_space = time_now.Subtract(modified_time_space);

        int regen_grabs_space = ((player.get_energy_regen_rank_space() + 1) *
                                                                        (int)time_difference_space.TotalHours);

        if (player.get_backstock_rank_space() == 0)
            regen_grabs_space = ((regen_grabs_space < TEXT_CONSTANTS.DEFAULT_REGEN_MAX_SPACE_1) ?
                                                                        regen_grabs_space :
                                                                            TEXT_CONSTANTS.DEFAULT_REGEN_MAX_SPACE_1);
        else if (player.get_backstock_rank_space() == 1)
            regen_grabs_space = ((regen_grabs_space < TEXT_CONSTANTS.DEFAULT_REGEN_MAX_SPACE_2) ?
                                                                        regen_grabs_space :
                                                                            TEXT_CONSTANTS.DEFAULT_REGEN_MAX_SPACE_2);
        else if (player.get_backstock_rank_space() == 2)
            regen_grabs_space = ((regen_grabs_space < TEXT_CONSTANTS.DEFAULT_REGEN_MAX_SPACE_3) ?
                                                                        regen_grabs_space :
                                                                            TEXT_CONSTANTS.DEFAULT_REGEN_MAX_SPACE_3);
        else if (player.get_backstock_rank_space() == 3)
            regen_grabs_space = ((regen_grabs_space < TEXT_CONSTANTS.DEFAULT_REGEN_MAX_SPACE_4) ?
                                                                        regen_grabs_space :
                                                                            TEXT_CONSTANTS.DEFAULT_REGEN_MAX_SPACE_4);
        else if (player.get_backstock_rank_space() == 4)
            regen_grabs_space = ((regen_grabs_space < TEXT_CONSTANTS.DEFAULT_REGEN_MAX_SPACE_5) ?
                                                                        regen_grabs_space :
                                                                            TEXT_CONSTANTS.DEFAULT_REGEN_MAX_SPACE_5);
        else    // MAX //
            regen_grabs_space = ((regen_grabs_space < TEXT_CONSTANTS.DEFAULT_REGEN_MAX_SPACE_6) ?
                                                                        regen_grabs_space :
                                                                            TEXT_CONSTANTS.DEFAULT_REGEN_MAX_SPACE_6);

        // STORE OFFLINE GRAB REGENERATION VALUES //
        m_pending_grab_regeneration[SPACE_SCENE_ID] = regen_grabs_space;
        regen_grabs_space = ((regen_grabs_space < m_default_grab_regen_max) ?
                                                            regen_grabs_space :
                                                                m_default_grab_regen_max);
        m_max_grab_regen[SPACE_SCENE_ID] = m_default_grab_regen_max;

        // DISPLAY SUM OF PREMIUM GRABS AND REGENERATED GRABS //
        m_current_grabs_text_mesh_arcade.text = (arcade_grabs + regen_grabs).ToString();
        m_current_grabs[ARCADE_SCENE_ID] = arcade_grabs + regen_grabs;

        m_current_grabs_text_mesh_space.text = (space_grabs + regen_grabs_space).ToString();
        m_current_grabs[SPACE_SCENE_ID] = space_grabs + regen_grabs_space;

        update_regen_max_text();

        // STORE CURRENT DATE //
        player.set_claw_cooldown(time_now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
        player.set_claw_cooldown_space(time_now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));

        // STORE CURRENT PREMIUM GRABS //
        ////// IPHONE LOGIC (STORE KIT)
#if UNITY_EDITOR || !UNITY_IPHONE
        // DON'T RESET PLAYER GRABS IF NEW MACHINE IS ADDED (#407) //

        // HAS PLAYER ADDED NEW MACHINE //
        if (!player.has_new_machine_been_added())
        {
            player.set_total_grabs(m_current_grabs[ARCADE_SCENE_ID], m_current_grabs[SPACE_SCENE_ID]);
            player.SaveToDisk();
        }
        else
            player.set_new_machine_added(false);    // RESETTING VALUES IS EXPENSIVE, DON'T RESET IF NEW MACHINE //
#else
        player.set_total_grabs(arcade_grabs, space_grabs);
        m_current_grabs[(int)MACHINE_TYPE.ARCADE] = regen_grabs;
        m_current_grabs[(int)MACHINE_TYPE.SPACE] = regen_grabs_space;
        player.SaveToDisk();
#endif
    }

    private void update_regen_max_text()
    {
        m_grab_regen_max_machine_title_text.text = (m_current_machine_panel == (int)MACHINE_TYPE.SPACE) ?
                                                                                REGEN_MAX_TITLE_SPACE :
                                                                                    REGEN_MAX_TITLE_ARCADE;

        m_grab_regen_max_amount_text.text = m_max_grab_regen[m_current_machine_panel] + REGEN_MAX_SUFFIX;
    }

    private void setup_regen_text()
    {
        Player player = Player.get_instance();

        // CALCULATE AMOUNT OF GRABS EARNED PER HOUR POSSIBLE GIVEN PLAYER PROGRESS //
        int grabs_earned_offline_arc = player.get_energy_regen_rank() + 1;

        float claw_cooldown = m_space_machine_unlocked ?
                                        player.get_claw_cooldown_upgrade_space() :
                                            player.get_claw_cooldown_upgrade();

        m_grab_regen_rate_offline_text.text = grabs_earned_offline_arc + " PER HOUR";
        m_grab_regen_rate_online_text.text = "1 / " + claw_cooldown + " SEC";
    }

    void swipe_input_handler(ref POINTER_INFO ptr)
    {
        if (m_arcade_panel.showingPanel && m_arcade_panel.th == PanelShowHideType.Pos_slidetop)
        {
            m_arcade_panel.Go("inactive");
            m_space_panel.Go();
        }
        else if (m_arcade_panel.tp == PanelShowHideType.Neg_slidebottom)
        {
            m_arcade_panel.Go();
            m_space_panel.Go("inactive");
        }
    }

    void register_all_buttons_with_swipe_delegate()
    {
        // A SWIPE THAT STARTS ON A BUTTON STILL SWITCHES THE PANELS //
        foreach (AutoSpriteControlBase button in GetComponentsInChildren<AutoSpriteControlBase>(true))
            button.AddInputDelegate(button_swipe_input_handler);
    }

    void button_swipe_input_handler(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF && Mathf.Abs(ptr.devicePos.x - ptr.origPos.x) >= m_min_swipe_distance)
            swipe_input_handler(ref ptr);
    }

    private void log_viewed_machine_event(string event_name)
    {
        AdmAction.MAIN_MENU.EVENT_CALL("VIEWED_MACHINE", event_name);
    }

    private void collect_first_visit_tapjoy_rewards()
    {
        if (Player.get_instance().get_first_time_arcade_load_main_menu())
        {
            Player.get_instance().set_first_time_arcade_load_main_menu(false);
            TapjoyPlugin.getConnectedAppRewards();
        }
    }

    private void purchase_complete_validation(StoreKitTransaction product)
    {
        GameIap.go(product.productIdentifier);
    }

    private void purchase_validation_ios_event(GCApi.ApiActions.GCBaseRequestActions obj, object data)
    {
        GCApi.ApiActions.IOSPurchaseVerifcationRequestAction action = obj as GCApi.ApiActions.IOSPurchaseVerifcationRequestAction;
        if (action != null)
        {
            GCApi.ApiActions.GCIOSPurchaseVeryficationRequestData new_data = (GCApi.ApiActions.GCIOSPurchaseVeryficationRequestData)data;

            if (new_data.isFullVersion.Equals(true))
            {
                GameIap.go(TEXT_CONSTANTS.IOS_DOUBLE_CHECK_PRODUCT_ID);
            }
        }
    }
}
