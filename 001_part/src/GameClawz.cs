/*
 * Boots a machine scene and keeps it running. On Start it records itself in s_game, takes the
 * shared Player profile and a new ReportManager, then init looks up the scene's managers with
 * FindObjectOfType and starts them in a fixed order, handing them to one another. Each frame
 * Update runs the base update with the player, then the effects manager, then the UI manager.
 * Pausing passes control to the UI manager. Quitting to the main menu, or quitting the
 * application, runs save, which writes each manager's per-scene data and then the player profile.
 * The purchase handler stays subscribed to IAPGeneric's validation event from init until the
 * object is destroyed.
 */
using UnityEngine;

/// <summary>
/// The machine scenes' game: starts and runs the scene's managers.
/// </summary>
public class GameClawz : GameBase
{
    /// <summary>
    /// Sets the size of Player's per-machine play array, which is indexed by the MACHINE_TYPE
    /// values ARCADE and SPACE.
    /// </summary>
    public const int NUMBER_OF_GAME_MODES = 2;

    /// <summary>
    /// Set by Start to the latest machine game, and null until one has started.
    /// </summary>
    public static GameClawz s_game = null;

    public Player m_player;
    public ReportManager m_report_mgr;

    /// <summary>
    /// Start passes this machine's int value to init as the scene number. Scenes sets it to 0 for
    /// Arcade and 1 for Space.
    /// </summary>
    [SerializeField] private MACHINE_TYPE m_machine;
    /// <summary>
    /// Scene that quit_to_main loads after saving.
    /// </summary>
    [SerializeField] private string m_loading_scene;

    private MessageManager m_message_mgr;
    private FXManager m_fx_mgr;
    private LinkBtnManager m_link_btn_mgr;
    private GameUIManager m_game_ui_mgr;
    private BonusManager m_bonus_mgr;
    private JoystickManager m_joystick_mgr;
    private CollectionSetManager m_collection_set_mgr;

    private void Start()
    {
        s_game = this;
        m_player = Player.get_instance();
        m_report_mgr = new ReportManager();
        init((int)m_machine);
    }

    /// <summary>
    /// Finds the scene's managers and starts them in order; the version check comes last so that
    /// every manager has registered its patch.
    /// </summary>
    public override void init(int scene_number)
    {
        base.init(scene_number);
        // Only the space machine turns premium on, so from here on plays, the current level and
        // the backstock rank read the space values. Every machine scene sets this flag.
        m_player.set_using_premium_machines(scene_number == (int)MACHINE_TYPE.SPACE);
        m_bonus_mgr = FindObjectOfType<BonusManager>();
        m_joystick_mgr = FindObjectOfType<JoystickManager>();

        m_message_mgr = FindObjectOfType<MessageManager>();
        m_message_mgr.init();
        m_fx_mgr = FindObjectOfType<FXManager>();
        m_fx_mgr.init();
        m_link_btn_mgr = FindObjectOfType<LinkBtnManager>();
        // Saved link-button data is loaded before init and before the priority check; save writes
        // the same data back.
        m_link_btn_mgr.load_instance_data();
        m_link_btn_mgr.init(m_player);
        m_link_btn_mgr.check_for_new_priority();
        m_collection_set_mgr = FindObjectOfType<CollectionSetManager>();
        m_collection_set_mgr.init(FindObjectOfType<Spawner>(), this);
        LevelManager level_mgr = FindObjectOfType<LevelManager>();
        FindObjectOfType<PuzzleFrameManager>().load_instance_data(m_scene_number);
        // Runs before the ShopItem loop below, so every item initialises against emptied
        // ShopItemGroup statics.
        ShopItemGroup.empty_static_variables();
        // The unlocked flag is read from PlayerPrefs under the item's GameObject name, for example
        // player_shop_item_unlocked_gold_frame_item.
        foreach (ShopItem item in FindObjectsOfType<ShopItem>()) item.init(m_player.is_shop_item_unlocked(item.name), level_mgr);
        foreach (ShopHelp help in FindObjectsOfType<ShopHelp>()) help.init();
        m_game_ui_mgr = FindObjectOfType<GameUIManager>();
        // quit_to_main is passed in as the callback the UI manager can call to leave the scene.
        m_game_ui_mgr.init(this, m_player, level_mgr, FindObjectOfType<PuzzleManager>(), quit_to_main);
        m_game_ui_mgr.load_instance_data(m_scene_number);
        // post_init runs only after the UI manager has been initialised and has loaded its
        // per-scene data.
        m_collection_set_mgr.post_init();
        FindObjectOfType<AchievementSystem>().init();
        // This is a static event, so it keeps a reference to the handler; OnDestroy removes it
        // again.
        IAPGeneric.receiptValidationEvent += purchase_complete_validation;

        check_versioning();
    }

    private void Update()
    {
        // GameBase's update runs first each frame, ahead of the effects and UI managers.
        update(m_player);
        m_fx_mgr.update();
        m_game_ui_mgr.update(m_player, m_bonus_mgr, this, m_joystick_mgr);
    }

    private void OnApplicationPause(bool paused)
    {
        if (paused)
            m_game_ui_mgr.show_out_of_consumables_screen_after_pause();
        else
            m_game_ui_mgr.return_from_pause();
    }

    public void quit_to_main()
    {
        // The static flag is raised before any quit handling, saving or scene load.
        s_is_quitting_to_main = true;
        m_link_btn_mgr.quit_to_main();
        FindObjectOfType<AchievementSystem>().quit_to_main();
        // Saving comes after the link-button and achievement managers have run their quit
        // handling.
        save();
        Application.LoadLevel(m_loading_scene);
    }

    private void purchase_complete_validation(StoreKitTransaction product)
    {
        // Only the product identifier is passed on; GameIap handles unknown or unpaid products
        // itself.
        GameIap.go(product.productIdentifier);
    }

    private void OnDestroy()
    {
        IAPGeneric.receiptValidationEvent -= purchase_complete_validation;
    }

    private void OnApplicationQuit()
    {
        save();
    }

    private void save()
    {
        m_link_btn_mgr.save_instance_data();
        m_game_ui_mgr.save_instance_data(m_scene_number);
        m_collection_set_mgr.save_instance_data(m_scene_number);
        // PuzzleFrameManager is looked up again here because it is not kept in a field.
        FindObjectOfType<PuzzleFrameManager>().save_instance_data(m_scene_number);
        // The profile is written last; SaveToDisk also flushes PlayerPrefs to disk.
        m_player.SaveToDisk();
    }
}
