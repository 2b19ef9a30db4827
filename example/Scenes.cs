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
        add_shop(add_puzzles());
        root.SetActive(true);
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
        set(inactive("GameUIManager").AddComponent<GameUIManager>()).gameObject.SetActive(true);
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
