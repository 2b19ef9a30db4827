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
        set(root.AddComponent<GameClawz>(), "m_machine", (MACHINE_TYPE)scene, "m_loading_scene", LOADING,
            "m_game_name", "Claw", "m_consumable_name", "plays", "m_consumable_limit", 30, "m_consumable_start", 20);
        add_game_managers(root.transform);
        root.SetActive(true);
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
    private static void add_game_managers(Transform root)
    {
        UIPanel main_panel = child(root, "main_panel").AddComponent<UIPanel>();
        main_panel.showingPanel = true;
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

        set(child(root, "GameUIManager").AddComponent<GameUIManager>());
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
