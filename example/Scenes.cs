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
