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
    }

    private static void build_loading()
    {
        GameObject notification = Engine.prefab("Notification");
        set(notification.AddComponent<Notification>());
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
        set(root.AddComponent<MainMenu>(),
            "m_play_arcade_button", button(root.transform, "play_arcade_button"),
            "m_play_space_button", button(root.transform, "play_space_button"),
            "m_loading_scene", LOADING, "m_scene_one", ARCADE, "m_scene_two", SPACE,
            "m_default_grab_regen_max", 10, "m_min_swipe_distance", 50f, "m_quit_timeout_value", 2f);
        root.SetActive(true);
    }

    private static void build_machine(int scene)
    {
        GameObject root = inactive("GameClawz");
        set(root.AddComponent<GameClawz>());
        add_interface();
        root.SetActive(true);
    }

    /// <summary>The in-game interface: HUD texts, panels, popups, timers, level bar, options and help tip.</summary>
    private static void add_interface()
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

        GameUIManager manager = gui.AddComponent<GameUIManager>();
        set(out_of_plays_screen, "m_pop_up_panel_manager", popup_manager, "m_game_ui_manager", manager);
        set(options.AddComponent<OptionsScreen>());
        set(manager, "m_main_sub_hud_manager", hud_manager, "m_pop_up_panel_manager", popup_manager,
            "m_panels", new UIPanelBase[] { main, shop, prizes, puzzle, hud_panel },
            "m_consumable_text_mesh", child(t, "plays").AddComponent<TextMesh>(), "m_coin_count_text_mesh", child(t, "coins").AddComponent<TextMesh>(),
            "m_energy_text_mesh", child(t, "energy").AddComponent<TextMesh>(), "m_grab_button", child(main.transform, "grab_button").AddComponent<AutoSpriteControlBase>(),
            "m_quit_to_main_popup", quit_popup, "m_options_screen", options.GetComponent<OptionsScreen>(), "m_out_of_consumables_screen", out_of_plays_screen,
            "m_timer_system", timers, "m_level_up_hud", level.GetComponent<LevelUpHUD>(), "m_help_tip_item", help.GetComponent<HelpTipItem>(),
            "m_offer_wall_button", offer_wall, "m_playhaven_button", playhaven.AddComponent<AutoSpriteControlBase>(),
            "m_notification_objects", new[] { child(offer_wall, "badge") }, "m_ad_objects", new[] { offer_wall.gameObject, playhaven },
            "m_android_remove_ads_description", ads_text);
        gui.SetActive(true);
    }

    /// <summary>A panel that is out until brought in.</summary>
    private static UIPanel panel(Transform parent, string name)
    {
        GameObject go = child(parent, name);
        go.SetActive(false);
        return go.AddComponent<UIPanel>();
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
