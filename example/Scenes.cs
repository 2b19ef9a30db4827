// The host's scenes, built in code as Unity's scene files would: every object a component's
// serialized reference needs is a blank placeholder; numbers, texts and lists a job needs are set here.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    public const string LOADING = "Loading";
    public const string MAIN_MENU = "MainMenu";
    public const string ARCADE = "Arcade";
    public const string SPACE = "Space";

    private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static void register()
    {
        Engine.register_scene(LOADING, build_loading);
        Engine.register_scene(MAIN_MENU, build_main_menu);
        Engine.register_scene(ARCADE, () => build_machine(0));
        Engine.register_scene(SPACE, () => build_machine(1));
        add_store_catalogue();
    }

    private static void build_loading()
    {
        GameObject notification = Engine.prefab("Notification");
        set(notification.AddComponent<Notification>());
        add_notifications(notification.GetComponent<Notification>());
        GameObject root = inactive("LoadingScreen");
        set(root.AddComponent<LoadingScreen>(),
            "m_initial_scene_to_load", MAIN_MENU, "m_default_scene_to_load", MAIN_MENU,
            "m_hint_strings", new[] { "Trade in a full line of prizes for a bonus!", "Plays come back while you are away." },
            "dot_text", new[] { ".", "..", "..." },
            "m_notification_prefab", notification.GetComponent<Notification>());
        root.SetActive(true);
    }

    private static void build_main_menu()
    {
        GameObject root = inactive("MainMenu");
        Transform text = root.transform;
        foreach (string part in "IntroBlackScreen/black/CandLogo/Text/Text".Split('/')) text = child(text, part).transform;
        text.gameObject.AddComponent<MeshRenderer>();
        object[] fields = {
            "m_play_arcade_button", button(root.transform, "play_arcade_button"),
            "m_play_space_button", button(root.transform, "play_space_button"),
            "m_loading_scene", LOADING, "m_scene_one", ARCADE, "m_scene_two", SPACE,
            "m_default_grab_regen_max", 10, "m_min_swipe_distance", 50f, "m_quit_timeout_value", 2f };
        set(root.AddComponent<MainMenu>(), add_main_menu(root, fields));
        add_services(root.GetComponent<MainMenu>());
        root.SetActive(true);
    }

    /// <summary>The main menu's panels, popups, daily bonus and puzzle texts: its fields added to the given ones.</summary>
    private static object[] add_main_menu(GameObject root, object[] fields)
    {
        Transform t = root.transform;
        GameObject black = t.Find("IntroBlackScreen").gameObject;
        black.AddComponent<UIPanel>();
        black.AddComponent<UIRenderer>();
        foreach (string play in new[] { "play_arcade_button", "play_space_button" }) t.Find(play).gameObject.AddComponent<AutoSpriteControlBase>();
        UIPanel arcade = child(t, "arcade_panel").AddComponent<UIPanel>();
        UIPanel space = child(t, "space_panel").AddComponent<UIPanel>();
        arcade.th = PanelShowHideType.Pos_slidetop;
        arcade.tp = PanelShowHideType.Neg_slidebottom;
        space.gameObject.SetActive(false);
        GameObject locked = child(space.transform, "space_locked_objects");
        label(locked.transform, "locked_text", "SPACE MACHINE LOCKED");
        GameObject popup = child(t, "space_machine_purchase_popup");
        label(popup.transform, "popup_text", "UNLOCK THE SPACE MACHINE?");
        popup.SetActive(false);
        GameObject exit = child(t, "darkened_exit_screen");
        label(exit.transform, "exit_text", "GOODBYE!");
        exit.SetActive(false);

        GameObject screen = child(t, "daily_bonus_screen");
        screen.SetActive(false);
        DailyBonusManager daily = set(child(t, "DailyBonus").AddComponent<DailyBonusManager>(),
            "m_daily_bonus_screen", screen, "m_daily_bonus_text_mesh", label(screen.transform, "daily_bonus_text", ""),
            "m_icon_coins", child(screen.transform, "icon_coins").AddComponent<PackedSprite>(),
            "m_icon_grabs", child(screen.transform, "icon_grabs").AddComponent<PackedSprite>(),
            "m_icon_xp", child(screen.transform, "icon_xp").AddComponent<PackedSprite>(),
            "m_daily_bonus_items", new[] { bonus(DailyBonusManager.DailyBonusType.Coins, 50), bonus(DailyBonusManager.DailyBonusType.Grabs, 5), bonus(DailyBonusManager.DailyBonusType.Experience, 100) },
            "m_secondary_repeating_items", new[] { bonus(DailyBonusManager.DailyBonusType.Grabs, 10), bonus(DailyBonusManager.DailyBonusType.Coins, 100) });

        Type puzzle = typeof(MainMenu).GetNestedType("PuzzleDescription", BindingFlags.NonPublic);
        Array puzzles = Array.CreateInstance(puzzle, 2);
        for (int i = 0; i < 2; ++i)
        {
            object d = Activator.CreateInstance(puzzle);
            puzzle.GetField("m_puzzle_pieces_collected_text_mesh").SetValue(d, label((i == 0 ? arcade : space).transform, "puzzle_pieces_text", ""));
            puzzle.GetField("m_scene_id").SetValue(d, i);
            puzzle.GetField("m_puzzle_id").SetValue(d, i);
            puzzle.GetField("m_total_pieces").SetValue(d, 9);
            puzzles.SetValue(d, i);
        }

        object[] more = {
            "m_initial_black_screen", black, "m_arcade_panel", arcade, "m_space_panel", space,
            "m_current_grabs_text_mesh_arcade", label(arcade.transform, "current_grabs_text_mesh_arcade", ""),
            "m_current_grabs_text_mesh_space", label(space.transform, "current_grabs_text_mesh_space", ""),
            "m_switch_to_space_button", control(arcade.transform, "switch_to_space_button"),
            "m_switch_to_arcade_button", control(space.transform, "switch_to_arcade_button"),
            "m_space_locked_objects", locked, "m_space_unlocked_objects", child(space.transform, "space_unlocked_objects"),
            "m_space_machine_purchase_popup", popup, "m_darkened_exit_screen", exit,
            "m_daily_bonus_manager", daily, "m_puzzle_descriptions", puzzles };
        object[] all = new object[fields.Length + more.Length];
        fields.CopyTo(all, 0);
        more.CopyTo(all, fields.Length);
        return all;
    }

    private static TextMesh label(Transform parent, string name, string text)
    {
        TextMesh mesh = child(parent, name).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    /// <summary>A button that takes pointer input (an EZ GUI control).</summary>
    private static GameObject control(Transform parent, string name)
    {
        GameObject go = button(parent, name);
        go.AddComponent<AutoSpriteControlBase>();
        return go;
    }

    private static DailyBonusItem bonus(DailyBonusManager.DailyBonusType type, int amount)
    {
        DailyBonusItem item = new DailyBonusItem();
        field(typeof(DailyBonusItem), "m_amount").SetValue(item, amount);
        field(typeof(DailyBonusItem), "m_bonus_type").SetValue(item, type);
        return item;
    }

    private static void build_machine(int scene)
    {
        GameObject root = inactive("GameClawz");
        set(root.AddComponent<GameClawz>(), "m_machine", (MACHINE_TYPE)scene, "m_loading_scene", LOADING,
            "m_game_name", "Claw", "m_consumable_name", "plays", "m_consumable_limit", 30, "m_consumable_start", 20);
        PuzzleFrameManager frames = add_puzzles();
        add_shop(frames);
        add_game_managers(root.transform, add_interface(add_collection(add_bonuses()), frames.GetComponent<PuzzleScreen>()));
        root.SetActive(true);
        add_achievements();
        add_iap_shop();
    }

    // ---- in-app purchases and platform services ----
    private static readonly string[] IAP_PACKS = { "Grabs150", "Grabs350", "Grabs1000", "Coins2000", "Coins5000" };

    /// <summary>The store's catalogue: what its products cost.</summary>
    private static void add_store_catalogue()
    {
        StoreKitBinding.reset();
        string[] ids = { "grabs_25", "grabs_150", "grabs_350", "grabs_1000", "coins_500", "coins_2000", "coins_5000" };
        float[] prices = { 0.99f, 4.99f, 9.99f, 19.99f, 0.99f, 2.99f, 5.99f };
        for (int i = 0; i < ids.Length; ++i)
            StoreKitBinding.add_product(new StoreKitProduct { productIdentifier = ids[i], title = ids[i], price = prices[i],
                currencySymbol = "$", currencyCode = "USD", formattedPrice = "$" + prices[i].ToString("0.00") });
    }

    /// <summary>The main menu's service prefabs and the space machine popup shown again when a purchase fails.</summary>
    private static void add_services(MainMenu menu)
    {
        GameObject iab = Engine.prefab("IAB");
        iab.AddComponent<IAPGeneric>();
        Type mapping_type = typeof(ScalabilityManager).GetNestedType("DeviceMappings", BindingFlags.NonPublic);
        Array mappings = Array.CreateInstance(mapping_type, 2);
        for (int i = 0; i < 2; ++i)
        {
            object mapping = Activator.CreateInstance(mapping_type, true);
            mapping_type.GetField("iphone_gen").SetValue(mapping, i == 0 ? iPhoneGeneration.iPhone4 : iPhoneGeneration.iPhone5);
            mapping_type.GetField("device_category").SetValue(mapping, i == 0 ? ScalabilityManager.DeviceCategories.DEVICE_LOW : ScalabilityManager.DeviceCategories.DEVICE_HIGH);
            mappings.SetValue(mapping, i);
        }
        set(iab.AddComponent<ScalabilityManager>(), "m_device_mappings", mappings, "m_editor_device_category", ScalabilityManager.DeviceCategories.DEVICE_MEDIUM);
        GameObject kontagent = Engine.prefab("Kontagent");
        kontagent.AddComponent<Kontagent>();
        GameObject flurry = Engine.prefab("Flurry");
        flurry.AddComponent<Flurry>();
        set(menu, "m_iab_prefab", iab, "m_kontagent_prefab", kontagent, "m_flurry_prefab", flurry, "m_tapjoy_prefab", Engine.prefab("Tapjoy"),
            "m_interstitial_prefab", Engine.prefab("Interstitial").AddComponent<InterstitialManager>(), "m_crosspromo_prefab", Engine.prefab("Crosspromo"));

        GameObject popup = (GameObject)field(typeof(MainMenu), "m_space_machine_purchase_popup").GetValue(menu);
        popup.SetActive(false);
        set(popup.AddComponent<UISettings>(), "m_ui_depth", DepthManager.DepthValues.POPUP);
    }

    /// <summary>The shop's packs: each with its buy button, cost text and savings text.</summary>
    private static void add_iap_shop()
    {
        GameObject shop = inactive("IAPShop");
        foreach (string pack in IAP_PACKS)
        {
            Transform item = child(shop.transform, pack).transform;
            Transform buy = child(item, "Buy").transform;
            button(buy, "ItemButton");
            iap_text(child(buy, "Cost").transform, "CostText", "");
            iap_text(child(item, "Savings").transform, "SavingsText", "");
        }
        set(shop.AddComponent<InAppProductsInfo>(), "m_long_string_length", 11, "m_longest_string_length", 13,
            "m_long_str_character_size", 0.8f, "m_longest_str_character_size", 0.6f);
        shop.SetActive(true);
    }

    private static void iap_text(Transform parent, string name, string text)
    {
        GameObject go = child(parent, name);
        go.AddComponent<TextMesh>().text = text;
        go.AddComponent<MeshRenderer>();
    }

    /// <summary>The in-game interface: HUD texts, panels, popups, timers, level bar, options and help tip.</summary>
    private static UIPanel add_interface(PrizesScreen prizes_screen, PuzzleScreen puzzle_screen)
    {
        GameObject level_manager = inactive("LevelManager");
        set(level_manager.AddComponent<LevelManager>(), "m_arcade_level_sprite_names", new[] { "level_1", "level_2", "level_3", "level_4" });
        level_manager.SetActive(true);

        GameObject gui = inactive("GameUIManager");
        Transform t = gui.transform;
        UIPanel main = child(t, "MainPanel").AddComponent<UIPanel>();
        UIPanel shop = panel(t, "ShopPanel"), prizes = panel(t, "PrizesPanel"), puzzle = panel(t, "PuzzlePanel");
        TextMesh remove_ads = child(shop.transform, "remove_ads_description").AddComponent<TextMesh>();

        GameObject hud = child(t, "HUD");
        UIPanel hud_panel = child(hud.transform, "HudPanel").AddComponent<UIPanel>();
        GameObject[] arrows = new GameObject[4];
        for (int i = 0; i < arrows.Length; ++i) arrows[i] = child(hud_panel.transform, ((Arrows)i).ToString().ToLower() + "_arrow");
        MainSubHUDManager hud_manager = set(hud.AddComponent<MainSubHUDManager>(), "m_hideable_hud_panel", hud_panel, "m_hud_hide_time", 5f,
            "m_arrow_objects", arrows, "m_arrow_pulsate_scale", 1.2f, "m_arrow_pulsate_time", 0.5f);

        GameObject popups = child(t, "PopUps");
        PopUpPanelManager popup_manager = popups.AddComponent<PopUpPanelManager>();
        UIPanel quit_popup = panel(popups.transform, "QuitPopup");
        child(quit_popup.transform, "text").AddComponent<TextMesh>().text = "Quit to the main menu?";
        UIPanel out_of_plays = panel(popups.transform, "OutOfPlays");
        child(out_of_plays.transform, "title").AddComponent<TextMesh>().text = "Out of plays! Next play in";
        OutOfConsumablesScreen out_of_plays_screen = out_of_plays.gameObject.AddComponent<OutOfConsumablesScreen>();

        GameObject options = inactive("Options");
        options.transform.SetParent(t, false);
        GameObject help = inactive("HelpTip");
        help.transform.SetParent(t, false);
        set(help.AddComponent<HelpTipItem>(), "m_help_texts", new[] { "No internet connection.", "Spend coins in the shop.",
            "Trade in a full line of prizes.", "Finish a puzzle for a frame.", "Complete missions for rewards." });

        GameObject timer_prefab = Engine.prefab("Timer");
        TimerSystem timers = set(child(t, "Timers").AddComponent<TimerSystem>(), "m_timer_prefab", set(timer_prefab.AddComponent<TimerItem>()), "m_delta_y", 0.5f);

        GameObject level = child(t, "LevelUpHUD");
        GameObject bar = child(level.transform, "bar");
        bar.AddComponent<SimpleProgressBarAnimation>();
        GameObject icon = child(level.transform, "level_icon");
        icon.AddComponent<PackedSprite>();
        UIPanel bonus_icon = child(level.transform, "bonus_icon").AddComponent<UIPanel>();
        bonus_icon.gameObject.AddComponent<UIRenderer>();
        set(level.AddComponent<LevelUpHUD>(), "m_progress_bar", new[] { bar.AddComponent<UIProgressBar>() }, "m_progress_update_speed", new[] { 1f },
            "m_level_icon", icon, "m_level_icon_text_mesh", child(icon.transform, "level").AddComponent<TextMesh>(),
            "m_level_icon_transition_time", 0.5f, "m_bonus_icon", bonus_icon, "m_bonus_change_time", 0.5f, "m_xp_bar_reset_time", 0.5f);

        Transform offer_wall = child(t, "offer_wall_button").transform;
        GameObject playhaven = child(t, "playhaven_button");
        object ads_text = Activator.CreateInstance(field(typeof(GameUIManager), "m_android_remove_ads_description").FieldType);
        ads_text.GetType().GetField("m_text_mesh").SetValue(ads_text, remove_ads);
        ads_text.GetType().GetField("m_description").SetValue(ads_text, "Removes the banner and interstitial ads.");

        add_missions(t);
        GameUIManager manager = gui.AddComponent<GameUIManager>();
        set(out_of_plays_screen, "m_pop_up_panel_manager", popup_manager, "m_game_ui_manager", manager);
        set(options.AddComponent<OptionsScreen>());
        set(manager, "m_prizes_screen", prizes_screen, "m_puzzle_screen", puzzle_screen, "m_mission_hud", t.Find("MissionHUD").GetComponent<MissionHUD>(),
            "m_mission_info_screen", t.Find("MissionInfoScreen").GetComponent<MissionInfoScreen>(),
            "m_mission_complete_screen", t.Find("MissionCompleteScreen").GetComponent<MissionCompleteScreen>(), "m_main_sub_hud_manager", hud_manager, "m_pop_up_panel_manager", popup_manager,
            "m_panels", new UIPanelBase[] { main, shop, prizes, puzzle, hud_panel },
            "m_consumable_text_mesh", child(t, "plays").AddComponent<TextMesh>(), "m_coin_count_text_mesh", child(t, "coins").AddComponent<TextMesh>(),
            "m_energy_text_mesh", child(t, "energy").AddComponent<TextMesh>(), "m_grab_button", child(main.transform, "grab_button").AddComponent<AutoSpriteControlBase>(),
            "m_quit_to_main_popup", quit_popup, "m_options_screen", options.GetComponent<OptionsScreen>(), "m_out_of_consumables_screen", out_of_plays_screen,
            "m_timer_system", timers, "m_level_up_hud", level.GetComponent<LevelUpHUD>(), "m_help_tip_item", help.GetComponent<HelpTipItem>(),
            "m_offer_wall_button", offer_wall, "m_playhaven_button", playhaven.AddComponent<AutoSpriteControlBase>(),
            "m_notification_objects", new[] { child(offer_wall, "badge") }, "m_ad_objects", new[] { offer_wall.gameObject, playhaven },
            "m_android_remove_ads_description", ads_text);
        gui.SetActive(true);
        return main;
    }

    /// <summary>A panel that is out until brought in.</summary>
    private static UIPanel panel(Transform parent, string name)
    {
        GameObject go = child(parent, name);
        go.SetActive(false);
        return go.AddComponent<UIPanel>();
    }

    /// <summary>The bonus manager with a generic trade-in reward, a bomb and a body near where it is sent.</summary>
    private static BonusItem add_bonuses()
    {
        GameObject go = inactive("BonusManager");
        GameObject tradein = child(go.transform, "tradein_bonuses");
        Type tier = typeof(BonusItemWithGenericReward).GetNestedType("BonusRewardTier", BindingFlags.NonPublic);
        Array tiers = Array.CreateInstance(tier, 3);
        tiers.SetValue(make(tier, "m_currency_amount", 50, "m_consumable_amount", 5), 0);
        tiers.SetValue(make(tier, "m_currency_amount", 100, "m_xp_amount", 20f, "m_energy_amount", 5), 1);
        tiers.SetValue(make(tier, "m_max_energy_amount", 5, "m_max_consumable_amount", 1, "m_affected_by_double_bonus", false), 2);
        BonusItem reward = set(child(tradein.transform, "GenericReward").AddComponent<BonusItemWithGenericReward>(), "m_reward_tiers", tiers);
        GameObject bomb = child(go.transform, "Bomb");
        bomb.transform.position = new Vector3(-2, 0, 0);
        set(bomb.AddComponent<BonusBomb>(), "m_time_until_explosion", 3f, "m_time_bomb_travels", 1f,
            "m_explosion_force", 5f, "m_explosion_radius", 2f, "m_explosion_lift", 0.5f);
        GameObject ball = new GameObject("Ball", typeof(Rigidbody), typeof(SphereCollider));
        ball.transform.position = new Vector3(2.5f, 0, 0);
        set(go.AddComponent<BonusManager>(), "m_tradein_bonus_parent", tradein,
            "m_starting_energy", 10, "m_max_energy", 20, "m_x2_money_and_xp_duration", 30f);
        go.SetActive(true);
        return reward;
    }

    /// <summary>Two collection sets of five prizes (one a rarity) and the prizes screen.</summary>
    private static PrizesScreen add_collection(BonusItem bonus)
    {
        GameObject template = Engine.prefab("CollectionSetTemplate");
        TextMesh[] counts = new TextMesh[5];
        PrizeTradeInButton[] buttons = new PrizeTradeInButton[5];
        for (int i = 0; i < 5; ++i)
        {
            counts[i] = child(template.transform, "count" + i).AddComponent<TextMesh>();
            buttons[i] = set(child(template.transform, "prize" + i).AddComponent<PrizeTradeInButton>(), "m_prize_rarity", (CollectionSetManager.RarityTypes)i);
        }
        GameObject trade_button = child(template.transform, "trade_button");
        trade_button.AddComponent<AutoSpriteControlBase>();
        set(template.AddComponent<CollectionSetTemplate>(), "m_prize_count_text_meshes", counts, "m_prize_trade_buttons", buttons, "m_trade_in_icon_pos", trade_button);

        GameObject screen_go = inactive("PrizesScreen");
        screen_go.AddComponent<UIPanel>();
        GameObject confirm = child(screen_go.transform, "sell_confirmation");
        confirm.AddComponent<UIPanel>();
        child(confirm.transform, "ok_button").AddComponent<AutoSpriteControlBase>();
        GameObject tier_text = Engine.prefab("tier_count_text");
        tier_text.AddComponent<TextMesh>();
        PrizesScreen screen = set(screen_go.AddComponent<PrizesScreen>(), "m_collection_set_template", template,
            "m_sell_collection_confirmation_panel", confirm.GetComponent<UIPanel>(),
            "m_sell_collection_confirm_text", child(confirm.transform, "confirm_text").AddComponent<TextMesh>(),
            "m_tier_count_text_prefab", tier_text.GetComponent<TextMesh>(), "m_level_locked_prefab", Engine.prefab("level_locked"),
            "m_scroll_locations", new[] { 0f, 4.3f }, "m_back_button_appears_scroll_position", 2f);

        GameObject mgr = inactive("CollectionSetManager");
        string[][] sets = { new[] { "TOYS", "TOIS", "Ball", "Duck", "Robot", "Yo-yo", "Crown" },
                            new[] { "GADGETS", "", "Watch", "Radio", "Camera", "Phone", "Rocket" } };
        foreach (string[] names in sets)
        {
            GameObject set_go = child(mgr.transform, names[0]);
            for (int r = 0; r < 5; ++r)
                set(child(set_go.transform, names[r + 2]).AddComponent<Prize>(), "m_rarity", (CollectionSetManager.RarityTypes)r, "m_name", names[r + 2]);
            set(set_go.AddComponent<CollectionSet>(), "m_name", names[0], "m_fix_name", names[1], "m_associated_bonus", bonus);
        }
        set(mgr.AddComponent<CollectionSetManager>(), "m_prizes_screen", screen, "m_trade_in_ranks", new[] {
            new CollectionSetManager.TradeInRank { m_rank_name = "BRONZE", m_num_trade_in_tiers = 2, m_roll_delta = 0.1f },
            new CollectionSetManager.TradeInRank { m_rank_name = "SILVER", m_num_trade_in_tiers = 3, m_roll_delta = 0.1f },
            new CollectionSetManager.TradeInRank { m_rank_name = "GOLD", m_num_trade_in_tiers = 5, m_roll_delta = 0.1f } });
        screen_go.SetActive(true);
        mgr.SetActive(true);
        return screen;
    }

    private static object make(Type type, params object[] fields)
    {
        object made = Activator.CreateInstance(type, true);
        for (int i = 0; i < fields.Length; i += 2) type.GetField((string)fields[i]).SetValue(made, fields[i + 1]);
        return made;
    }

    /// <summary>The alerts of the Notification prefab: the daily reminder, next day's coins, the third day's.</summary>
    private static void add_notifications(Notification notification)
    {
        Type info = typeof(Notification).GetNestedType("NotificationEventInfo", BindingFlags.NonPublic);
        Type reward = typeof(Notification).GetNestedType("NotificationReward", BindingFlags.NonPublic);
        Func<string, int, Array> alert = (body, coins) =>
        {
            object e = Activator.CreateInstance(info, true);
            info.GetField("alert_body").SetValue(e, body);
            info.GetField("sent_parameter").SetValue(e, "sent");
            info.GetField("success_parameter").SetValue(e, "returned");
            info.GetField("notification_reward").SetValue(e, Enum.Parse(reward, coins > 0 ? "Coins" : "None"));
            info.GetField("reward_amount").SetValue(e, coins);
            Array list = Array.CreateInstance(info, 1);
            list.SetValue(e, 0);
            return list;
        };
        set(notification, "m_max_regen_event_info", alert("", 0),
            "m_next_day_event_info", alert("Your daily coins are waiting!", 25),
            "m_third_day_event_info", alert("50 coins are waiting for you!", 50));
    }

    /// <summary>GameClawz's own managers: messages, effects, link buttons (and the interface it starts).</summary>
    private static void add_game_managers(Transform root, UIPanel main_panel)
    {
        GameObject messages = child(root, "MessageManager");
        Transform top = child(messages.transform, "top_location").transform, center = child(messages.transform, "center_location").transform;
        top.position = new Vector3(0, 4, 0);
        set(messages.AddComponent<MessageManager>(), "m_start_relative_scale", 0.5f, "m_max_relative_scale", 1f,
            "m_top_message_location", top, "m_center_message_location", center, "m_main_panel", main_panel,
            "m_display_messages", new[] {
                message(messages.transform, MessageManager.MessageTypes.MSG_EXTRA_COINS, MessageManager.MessageLocations.LOC_TOP, "EXTRA COINS!", false),
                message(messages.transform, MessageManager.MessageTypes.MSG_EXTRA_GRABS, MessageManager.MessageLocations.LOC_TOP, "EXTRA PLAYS!", false),
                message(messages.transform, MessageManager.MessageTypes.MSG_OUT_OF_GRABS, MessageManager.MessageLocations.LOC_CENTER, "OUT OF PLAYS", true) });

        GameObject fx = child(root, "FXManager");
        string[] effects = { "m_puzzle_fx", "m_level_fx", "m_coin_collected_fx", "m_item_collected_fx", "m_special_item_fx", "m_explosion_fx", "m_heavy_pickup_fx", "m_very_heavy_pickup_fx" };
        object[] values = new object[effects.Length * 2];
        for (int i = 0; i < effects.Length; ++i)
        {
            GameObject effect = child(fx.transform, effects[i].Substring(2));
            ParticleEmitter emitter = effect.AddComponent<ParticleEmitter>();
            emitter.minEmission = 10;
            emitter.maxEmission = 20;
            emitter.maxEnergy = 1.5f;
            effect.AddComponent<FXItem>();
            values[2 * i] = effects[i];
            values[2 * i + 1] = effect;
        }
        set(fx.AddComponent<FXManager>(), values);

        GameObject links = child(root, "LinkBtnManager");
        set(links.AddComponent<LinkBtnManager>(), "m_transition_time", 0.5f, "m_link_buttons", new[] {
            link(links.transform, "like_us_button", TEXT_CONSTANTS.LIKE_US_BTN, 2, LinkBtn.LinkBtnBehavior.LIKE_US, "Like us! +5 plays"),
            link(links.transform, "rate_us_button", TEXT_CONSTANTS.RATE_US_BTN, 1, LinkBtn.LinkBtnBehavior.RATE_US, "Rate us! +5 plays") });

    }

    private static MessageItem message(Transform parent, MessageManager.MessageTypes type, MessageManager.MessageLocations location, string text, bool outside_main)
    {
        GameObject go = child(parent, type.ToString().ToLowerInvariant());
        child(go.transform, "text").AddComponent<TextMesh>().text = text;
        return set(go.AddComponent<MessageItem>(), "m_message_type", type, "m_message_locations", location,
            "m_percent_of_time_animating", 0.25f, "m_message_lifetime", 2f, "m_can_pop_up_outside_main", outside_main);
    }

    private static LinkBtn link(Transform parent, string name, string id, float priority, LinkBtn.LinkBtnBehavior behavior, string text)
    {
        GameObject go = child(parent, name);
        child(go.transform, "text").AddComponent<TextMesh>().text = text;
        return set(go.AddComponent<LinkBtn>(), "m_identifier", id, "m_priority", priority, "m_consumables_rewarded", 5, "m_behavior", behavior);
    }

    // ---- missions, achievements, case studies ----
    /// <summary>The mission HUD, info screen and complete screen, under the interface manager.</summary>
    private static void add_missions(Transform ui)
    {
        MissionCompleteScreen complete = child(ui, "MissionCompleteScreen").AddComponent<MissionCompleteScreen>();
        set(complete, "m_current_rewards_group", rewards_group(panel(complete.transform)));
        MissionInfoScreen info = child(ui, "MissionInfoScreen").AddComponent<MissionInfoScreen>();
        Transform info_panel = panel(info.transform);
        set(info, "m_rewards_group", rewards_group(info_panel), "m_progress_bar", progress_bar(info_panel), "m_progress_update_speed", 1f,
            "m_mission_text_mesh", child(info_panel, "mission_text").AddComponent<TextMesh>(),
            "m_progress_text_mesh", child(info_panel, "progress_text").AddComponent<TextMesh>());
        MissionHUD hud = child(ui, "MissionHUD").AddComponent<MissionHUD>();
        set(hud, "m_progress_bar", progress_bar(hud.transform), "m_progress_update_speed", 1f);
    }

    private static Transform panel(Transform parent)
    {
        GameObject go = child(parent, "panel");
        go.AddComponent<UIPanel>();
        go.SetActive(false);
        return go.transform;
    }

    private static MissionRewardsGroup rewards_group(Transform parent)
    {
        GameObject go = child(parent, "rewards");
        child(go.transform, "BG");
        return set(go.AddComponent<MissionRewardsGroup>());
    }

    private static UIProgressBar progress_bar(Transform parent)
    {
        GameObject go = child(parent, "progress_bar");
        go.AddComponent<SimpleProgressBarAnimation>();
        return go.AddComponent<UIProgressBar>();
    }

    /// <summary>The achievements (kept across scenes by AchievementSystem) and the A/B case studies.</summary>
    private static void add_achievements()
    {
        GameObject root = inactive("AchievementSystem");
        root.AddComponent<AchievementSystem>();
        achievement<ItemCollectionAchievement>(root, "collect_prizes", 5, "Win 5 prizes", "Won 5 prizes!", "m_item_type", ItemBase.ItemType.IT_PRIZE);
        achievement<UsePowerAchievement>(root, "use_bombs", 3, "Use 3 bombs", "Used 3 bombs!", "m_bonus_type", BonusManager.BonusTypes.BONUS_BOMB);
        achievement<MissionCompleteAchievement>(root, "complete_missions", 2, "Complete 2 missions", "Completed 2 missions!");
        achievement<PlayerLevelUpAchievement>(root, "level_up", 5, "Gain 5 levels", "Gained 5 levels!");
        achievement<BuyShopItemAchievement>(root, "shopper", 3, "Buy 3 shop items", "Bought 3 shop items!");
        achievement<PuzzleCompletionAchievement>(root, "first_puzzle", 1, "Complete the first puzzle", "Completed the first puzzle!", "m_puzzle_index", 0);
        root.SetActive(true);

        GameObject studies = inactive("CaseStudyManager");
        studies.AddComponent<CaseStudyManagerPrizeClaw>();
        GameObject study = child(studies.transform, "first_session");
        set(study.AddComponent<CaseStudyPrizeClawFirstSession>(), "m_case_study_name", "first_session", "m_metrics_key", "ab_first_session",
            "m_player_pref_key", "ab_first_session_case", "m_affected_platforms", new[] { Platform.IPHONE, Platform.ANDROID },
            "m_affects_amazon", true, "m_first_session_grabs_definition", 20);
        for (int i = 0; i < 2; ++i)
            set(child(study.transform, "case_" + i).AddComponent<Case>(), "m_metrics_value", i == 0 ? "A" : "B", "m_playerpref_id", i, "m_proc_chance", 50);
        studies.SetActive(true);
    }

    private static void achievement<T>(GameObject root, string name, int target, string locked, string unlocked, params object[] fields) where T : CounterAchievement
    {
        GameObject go = child(root.transform, name);
        go.AddComponent<TextMesh>().text = locked;
        set(set(go.AddComponent<T>(), fields), "m_name", name, "m_game_circle_id", "ach_" + name, "m_target_progress", target,
            "m_locked_description", locked, "m_unlocked_description", unlocked);
    }

    // ---- shop and puzzles ----
    private static void add_shop(PuzzleFrameManager frames)
    {
        GameObject shop = inactive("Shop");
        set(child(shop.transform, "LevelManager").AddComponent<LevelManager>(), "m_arcade_level_sprite_names", new[] { "level_1", "level_2", "level_3", "level_4", "level_5" });
        CollectionSet prize_line = set(child(shop.transform, "prize_line_set").AddComponent<CollectionSet>());
        Transform list = child(shop.transform, "list").transform;
        frame_item(list, "classic_frame_item", 0, 0, true, frames, prize_line);
        frame_item(list, "gold_frame_item", 1, 100, false, frames, prize_line);
        shop_item(list, prize_line, "store_item", "25 plays", "m_storekit_button", true, "m_product_id_string_android", "grabs_25", "m_unlocks_once", false);
        shop_item(list, prize_line, "level_item", "Strong claw", "m_level_item_unlocks", 5, "m_currency_cost", 500f);
        shop_item(list, prize_line, "trade_in_item", "Magnet claw", "m_trade_in_level_item_unlocks", 2, "m_currency_cost", 300f);
        GameObject claw_info = child(list, "claw_info");
        set(claw_info.AddComponent<ItemInfo>());
        set(claw_info.AddComponent<SetShopItemInfo>(), "m_is_claw_item", true, "m_strength_rank", 3, "m_stability_rank", 2, "m_accuracy_rank", 1);
        GameObject regen_info = child(list, "regen_info");
        set(regen_info.AddComponent<ItemInfo>());
        set(regen_info.AddComponent<SetShopItemInfo>());
        GameObject[] arrows = { shop_text(shop.transform, "arrow_up", "^").gameObject, shop_text(shop.transform, "arrow_down", "v").gameObject };
        foreach (GameObject arrow in arrows) arrow.AddComponent<PackedSprite>();
        set(list.gameObject.AddComponent<ShopArrows>(), "m_arrows", arrows, "m_scroll_locations", new[] { 0f, 2f, 4f }, "m_num_blink_times", 3,
            "m_arrow_blink_time", 0.4f, "m_arrow_blink_fade_time", 0.1f, "m_arrow_blink_period", 0.6f, "m_arrow_wait_to_return", 2f);
        GameObject help = child(shop.transform, "help");
        GameObject box = child(help.transform, "text_box");
        shop_text(box.transform, "text", "");
        set(help.AddComponent<ShopHelp>(), "m_text_box", box, "m_help_text", "Buy a frame with coins, then tap it to use it.", "m_time_to_live", 3f);
        shop.SetActive(true);
    }

    /// <summary>A shop item: locked icon with its text, buy button with its cost, description.</summary>
    private static ShopItem shop_item(Transform list, CollectionSet prize_line, string name, string description, params object[] fields)
    {
        GameObject go = child(list, name);
        GameObject locked = child(go.transform, "locked_icon");
        locked.AddComponent<PackedSprite>();
        shop_text(locked.transform, "text", "");
        GameObject buy = child(go.transform, "buy_button");
        buy.AddComponent<AutoSpriteControlBase>();
        object[] common = { "m_level_locked_icon", locked.AddComponent<ForceDeactivate>(), "m_buy_button_object", buy, "m_should_shrink_on_tap", true,
            "m_cost_text_mesh", shop_text(buy.transform, "cost", ""), "m_description_text_mesh", shop_text(go.transform, "description", ""),
            "m_item_description", new[] { description }, "m_product_name", description, "m_collection_set_to_check_trade_in_level_of", prize_line };
        object[] all = new object[common.Length + fields.Length];
        common.CopyTo(all, 0);
        fields.CopyTo(all, common.Length);
        return set(go.AddComponent<ShopItem>(), all);
    }

    /// <summary>A frame bought with coins, then chosen in the frame group; its icon shows it is in use.</summary>
    private static void frame_item(Transform list, string name, int frame_id, int cost, bool is_default, PuzzleFrameManager frames, CollectionSet prize_line)
    {
        ShopItem item = shop_item(list, prize_line, name, "Puzzle frame " + frame_id, "m_method_to_invoke", "set_frame", "m_number_of_consumables_gained", frame_id,
            "m_currency_cost", (float)cost, "m_script_with_method_to_invoke", frames);
        field(typeof(ShopItem), "m_icons").SetValue(item, new[] { shop_text(item.transform, "in_use_icon", "IN USE").gameObject.AddComponent<PackedSprite>() });
        set(item.gameObject.AddComponent<ShopItemUnlocked>(), "m_unlock_type", ShopItemUnlocked.UnlockTypes.PUZZLE_FRAME, "m_is_default", is_default);
    }

    private static PuzzleFrameManager add_puzzles()
    {
        GameObject root = inactive("PuzzleScreen");
        GameObject[] frames = { Engine.prefab("ClassicFrame"), Engine.prefab("GoldFrame") };
        frames[0].AddComponent<TextMesh>().text = "classic frame";
        frames[1].AddComponent<TextMesh>().text = "gold frame";
        TextMesh[] counts = new TextMesh[2];
        GameObject[] pieces = new GameObject[2];
        Transform[] frame_parents = new Transform[2];
        for (int i = 0; i < 2; ++i)
        {
            Transform puzzle = child(root.transform, "puzzle_" + i).transform;
            counts[i] = shop_text(puzzle, "times_completed", "");
            pieces[i] = shop_text(puzzle, "pieces", "pieces shown").gameObject;
            frame_parents[i] = child(puzzle, "frame").transform;
            GameObject toggle = child(puzzle, "pieces_button");
            toggle.AddComponent<AutoSpriteControlBase>();
            set(toggle.AddComponent<PuzzlePiecesToggleButtonBehavior>(), "m_puzzle_id", i);
        }
        set(root.AddComponent<PuzzleScreen>(), "m_times_puzzle_completed_text_meshes", counts);
        set(root.AddComponent<PuzzleManager>(), "m_puzzle_pieces", pieces);
        PuzzleFrameManager frame_mgr = set(root.AddComponent<PuzzleFrameManager>(), "m_puzzle_frames", frames, "m_puzzle_frame_parents", frame_parents);
        root.SetActive(true);
        return frame_mgr;
    }

    private static TextMesh shop_text(Transform parent, string name, string value)
    {
        TextMesh text = child(parent, name).AddComponent<TextMesh>();
        text.text = value;
        return text;
    }

    // ---- building blocks ----
    /// <summary>A button with its sprite and its transition.</summary>
    public static GameObject button(Transform parent, string name)
    {
        GameObject go = child(parent, name);
        go.AddComponent<PackedSprite>();
        go.AddComponent<ITween>();
        return go;
    }

    public static GameObject inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static GameObject child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    /// <summary>Sets the named fields (name, value, name, value…), then fills the blank references with placeholders.</summary>
    public static T set<T>(T component, params object[] fields) where T : Component
    {
        for (int i = 0; i < fields.Length; i += 2) field(component.GetType(), (string)fields[i]).SetValue(component, fields[i + 1]);
        fill(component, 0);
        return component;
    }

    public static FieldInfo field(Type type, string name)
    {
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, FIELDS | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new ArgumentException(type.Name + " has no field " + name);
    }

    /// <summary>A blank placeholder child for every serialized reference left empty; empty lists and texts.</summary>
    private static void fill(Component component, int depth)
    {
        for (Type t = component.GetType(); t != null && t.Namespace == null; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(FIELDS | BindingFlags.DeclaredOnly))
            {
                if (f.GetValue(component) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                Type ft = f.FieldType;
                string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
                if (ft == typeof(string)) f.SetValue(component, "");
                else if (ft.IsArray) f.SetValue(component, Array.CreateInstance(ft.GetElementType(), 0));
                else if (typeof(IList).IsAssignableFrom(ft) && !ft.IsAbstract) f.SetValue(component, Activator.CreateInstance(ft));
                else if (ft == typeof(GameObject)) f.SetValue(component, child(component.transform, name));
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && depth < 2)
                {
                    Component placeholder = ft == typeof(Transform) ? child(component.transform, name).transform
                                                                    : child(component.transform, name).AddComponent(ft);
                    f.SetValue(component, placeholder);
                    fill(placeholder, depth + 1);
                }
            }
    }
}
