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
        PrizesScreen prizes_screen = add_collection(add_bonuses());
        GameObject gui = inactive("GameUIManager");
        set(gui.AddComponent<GameUIManager>(), "m_prizes_screen", prizes_screen);
        gui.SetActive(true);
        root.SetActive(true);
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
