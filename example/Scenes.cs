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
        root.SetActive(true);
        GameObject ui = inactive("GameUIManager");
        ui.AddComponent<GameUIManager>();
        add_missions(ui.transform);
        ui.SetActive(true);
        add_achievements();
    }

    // ---- missions, achievements, case studies ----
    /// <summary>The mission HUD, info screen and complete screen, under the interface manager.</summary>
    private static void add_missions(Transform ui)
    {
        GameObject collection = inactive("CollectionSetManager");
        collection.AddComponent<CollectionSetManager>();
        collection.SetActive(true);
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
