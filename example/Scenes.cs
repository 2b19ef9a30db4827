// The host's scenes, built in code as Unity's scene files would: every object a component's
// serialized reference needs is a blank placeholder; numbers, texts and lists the game needs are set here.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Registers four scene builders with Engine and seeds StoreKitBinding with products. Each builder
/// creates its root inactive, attaches components and configures them through set, and activates
/// the root last, so Unity runs their Awake only once the fields are in place.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// LOADING and MAIN_MENU are handed to LoadingScreen and MainMenu; ARCADE and SPACE are the
	/// machine scenes.
	/// </summary>
	public const string LOADING = "Loading";
	public const string MAIN_MENU = "MainMenu";
	public const string ARCADE = "Arcade";
	public const string SPACE = "Space";

	/// <summary>
	/// Instance fields of any visibility; field() adds DeclaredOnly so that it searches one class
	/// at a time up the hierarchy.
	/// </summary>
	private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static void register()
	{
		Engine.register_scene(LOADING, build_loading);
		Engine.register_scene(MAIN_MENU, build_main_menu);
		// The machine scenes differ only in the number given to build_machine: 0 for Arcade, 1 for
		// Space.
		Engine.register_scene(ARCADE, () => build_machine(0));
		Engine.register_scene(SPACE, () => build_machine(1));
		// The product list is reset, then the seven products below are added.
		StoreKitBinding.reset();
		// ids and prices are parallel arrays of the same length and are paired by index, for
		// example grabs_150 with 4.99 shown as $4.99. ToString uses the current culture, so a
		// comma-decimal culture gives $4,99.
		string[] ids = { "grabs_25", "grabs_150", "grabs_350", "grabs_1000", "coins_500", "coins_2000", "coins_5000" };
		float[] prices = { 0.99f, 4.99f, 9.99f, 19.99f, 0.99f, 2.99f, 5.99f };
		for (int i = 0; i < ids.Length; ++i)
			StoreKitBinding.add_product(new StoreKitProduct { productIdentifier = ids[i], price = prices[i], formattedPrice = "$" + prices[i].ToString("0.00") });
	}

	private static void build_loading()
	{
		// NotificationEventInfo is a non-public nested type, so instances are built through make
		// and arrays through array.
		Type info = nested(typeof(Notification), "NotificationEventInfo");
		// Builds a one-element array of that type; the reward kind is Coins when coins is above
		// zero, otherwise None.
		Func<string, int, Array> alert = (body, coins) => array(info, make(info, "alert_body", body, "sent_parameter", "sent",
			"success_parameter", "returned", "reward_amount", coins,
			"notification_reward", Enum.Parse(nested(typeof(Notification), "NotificationReward"), coins > 0 ? "Coins" : "None")));
		// The max-regen event has an empty body and no reward; the next-day and third-day events
		// pay 25 and 50 coins.
		Notification notification = set(Engine.prefab("Notification").AddComponent<Notification>(), "m_max_regen_event_info", alert("", 0),
			"m_next_day_event_info", alert("Your daily coins are waiting!", 25), "m_third_day_event_info", alert("50 coins are waiting for you!", 50));
		GameObject root = inactive("LoadingScreen");
		set(root.AddComponent<LoadingScreen>(), "m_initial_scene_to_load", MAIN_MENU, "m_default_scene_to_load", MAIN_MENU,
			"m_hint_strings", new[] { "Trade in a full line of prizes for a bonus!" }, "dot_text", new[] { ".", "..", "..." },
			"m_notification_prefab", notification);
		// Activated last, after LoadingScreen's fields and its notification prefab are set.
		root.SetActive(true);
	}

	private static void build_main_menu()
	{
		GameObject root = inactive("MainMenu");
		GameObject black = child(root, "IntroBlackScreen");
		black.AddComponent<UIPanel>();
		black.AddComponent<UIRenderer>();
		GameObject logo = black;
		// Builds the chain black/CandLogo/Text/Text under IntroBlackScreen, each part a child of
		// the one before, and puts the MeshRenderer on the deepest Text.
		foreach (string part in "black/CandLogo/Text/Text".Split('/')) logo = child(logo, part);
		logo.AddComponent<MeshRenderer>();
		// control gives each play button a PackedSprite, an ITween and an AutoSpriteControlBase.
		GameObject play_arcade = control(root.transform, "play_arcade_button"), play_space = control(root.transform, "play_space_button");
		// The arcade panel's object is active, while panel() creates the space panel's object
		// inactive.
		UIPanel arcade = add<UIPanel>(root, "arcade_panel"), space = panel(root, "space_panel");
		arcade.th = PanelShowHideType.Pos_slidetop;
		arcade.tp = PanelShowHideType.Neg_slidebottom;
		GameObject popup = inactive("space_machine_purchase_popup", root);
		text(popup, "popup_text", "UNLOCK THE SPACE MACHINE?");
		set(popup.AddComponent<UISettings>(), "m_ui_depth", DepthManager.DepthValues.POPUP);
		GameObject screen = inactive("daily_bonus_screen", root);
		Type puzzle = nested(typeof(MainMenu), "PuzzleDescription");
		Type mapping = nested(typeof(ScalabilityManager), "DeviceMappings");
		// The IAB prefab has one device mapping, iPhone4 to the low category, and the editor runs
		// as the medium category.
		GameObject iab = Engine.prefab("IAB");
		iab.AddComponent<IAPGeneric>();
		set(iab.AddComponent<ScalabilityManager>(), "m_editor_device_category", ScalabilityManager.DeviceCategories.DEVICE_MEDIUM, "m_device_mappings",
			array(mapping, make(mapping, "iphone_gen", iPhoneGeneration.iPhone4, "device_category", ScalabilityManager.DeviceCategories.DEVICE_LOW)));

		// Each switch button is a child of the panel it leaves from.
		GameObject to_space = control(arcade, "switch_to_space_button"), to_arcade = control(space, "switch_to_arcade_button");
		// Arguments are evaluated first, so the daily bonus manager is fully set and filled before
		// MainMenu's own set runs. m_puzzle_descriptions pairs puzzle id 0 with the arcade panel's
		// text and id 1 with the space panel's. Every MainMenu field not named here is filled by
		// set.
		MainMenu menu = set(root.AddComponent<MainMenu>(), "m_play_arcade_button", play_arcade, "m_play_space_button", play_space,
			"m_loading_scene", LOADING, "m_scene_one", ARCADE, "m_scene_two", SPACE,
			"m_default_grab_regen_max", 10, "m_min_swipe_distance", 50f, "m_quit_timeout_value", 2f,
			"m_initial_black_screen", black, "m_arcade_panel", arcade, "m_space_panel", space,
			"m_current_grabs_text_mesh_arcade", text(arcade, "current_grabs_text_mesh_arcade"),
			"m_current_grabs_text_mesh_space", text(space, "current_grabs_text_mesh_space"),
			"m_switch_to_space_button", to_space, "m_switch_to_arcade_button", to_arcade,
			"m_space_machine_purchase_popup", popup, "m_darkened_exit_screen", inactive("darkened_exit_screen", root),
			"m_daily_bonus_manager", set(add<DailyBonusManager>(root, "DailyBonus"),
				"m_daily_bonus_screen", screen, "m_daily_bonus_text_mesh", text(screen, "daily_bonus_text"),
				"m_daily_bonus_items", new[] { bonus("Coins", 50), bonus("Grabs", 5), bonus("Experience", 100) },
				"m_secondary_repeating_items", new[] { bonus("Grabs", 10), bonus("Coins", 100) }),
			"m_puzzle_descriptions", array(puzzle, new[] { arcade, space }.Select((panel, i) => make(puzzle, "m_puzzle_id", i,
				"m_puzzle_pieces_collected_text_mesh", text(panel, "puzzle_pieces_text"))).ToArray()),
			"m_iab_prefab", iab, "m_kontagent_prefab", Engine.prefab("Kontagent").AddComponent<Kontagent>().gameObject,
			"m_flurry_prefab", Engine.prefab("Flurry").AddComponent<Flurry>().gameObject, "m_tapjoy_prefab",
			set(Engine.prefab("Tapjoy").AddComponent<TapJoyManager>(), "m_prize_collected_action_id", "prize_collected").gameObject,
			"m_interstitial_prefab", Engine.prefab("Interstitial").AddComponent<InterstitialManager>(), "m_crosspromo_prefab", Engine.prefab("Crosspromo"));
		// Both switch buttons reach MainMenu's swipe_input_handler through a method name held as a
		// string, so renaming that method detaches them.
		foreach (GameObject button in new[] { to_space, to_arcade })
		{
			button.GetComponent<AutoSpriteControlBase>().scriptWithMethodToInvoke = menu;
			button.GetComponent<AutoSpriteControlBase>().methodToInvoke = "swipe_input_handler";
		}
		root.SetActive(true);
	}

	/// <summary>
	/// type is parsed as a DailyBonusType name, and an unknown name throws ArgumentException.
	/// </summary>
	private static DailyBonusItem bonus(string type, int amount)
	{
		return (DailyBonusItem)make(typeof(DailyBonusItem), "m_bonus_type", Enum.Parse<DailyBonusManager.DailyBonusType>(type), "m_amount", amount);
	}

	/// <summary>
	/// Builds in dependency order. add_bonuses returns the trade-in reward that add_collection
	/// links to each set. add_puzzles returns the frame manager that the shop's frame items call.
	/// add_shop finds a CollectionSet and the BonusManager with FindObjectOfType, so it must follow
	/// both. add_interface needs the prizes and puzzle screens.
	/// </summary>
	private static void build_machine(int scene)
	{
		GameObject root = inactive("GameClawz");
		set(root.AddComponent<GameClawz>(), "m_machine", (MACHINE_TYPE)scene, "m_loading_scene", LOADING, "m_consumable_limit", 30);
		PrizesScreen prizes = add_collection(add_bonuses());
		PuzzleFrameManager frames = add_puzzles();
		// Whichever of the two CollectionSets Unity finds first becomes the prize line every shop
		// item checks.
		add_shop(frames, UnityEngine.Object.FindObjectOfType<CollectionSet>());
		add_game_managers(root, add_interface(prizes, frames.GetComponent<PuzzleScreen>()));
		root.SetActive(true);
		add_achievements();
		add_iap_shop();
	}

	// The shop's packs: each with its buy button, cost text and savings text
	private static void add_iap_shop()
	{
		GameObject shop = inactive("IAPShop");
		// Each pack becomes IAPShop/<pack>, with Buy/ItemButton and Buy/Cost/CostText, plus
		// Savings/SavingsText.
		foreach (string pack in new[] { "Grabs150", "Grabs350", "Grabs1000", "Coins2000", "Coins5000" })
		{
			GameObject item = child(shop, pack), buy = child(item, "Buy");
			button(buy, "ItemButton");
			text(child(buy, "Cost"), "CostText");
			text(child(item, "Savings"), "SavingsText");
		}
		set(shop.AddComponent<InAppProductsInfo>(), "m_long_string_length", 11, "m_longest_string_length", 13,
			"m_long_str_character_size", 0.8f, "m_longest_str_character_size", 0.6f);
		shop.SetActive(true);
	}

	/// <summary>
	/// Returns the main panel, which add_game_managers hands to MessageManager.
	/// </summary>
	private static UIPanel add_interface(PrizesScreen prizes_screen, PuzzleScreen puzzle_screen)
	{
		GameObject gui = inactive("GameUIManager");
		// Only the main panel starts active; every panel made with panel() starts inactive.
		UIPanel main = add<UIPanel>(gui, "MainPanel"), shop = panel(gui, "ShopPanel");
		object ads_text = make(nested(typeof(GameUIManager), "AndroidRemoveAdsDescription"), "m_text_mesh", text(shop, "remove_ads_description"),
			"m_description", "Removes the banner and interstitial ads.");
		UIPanel prizes = panel(gui, "PrizesPanel"), puzzle = panel(gui, "PuzzlePanel");

		GameObject hud = child(gui, "HUD");
		UIPanel hud_panel = add<UIPanel>(hud, "HudPanel");
		// The HUD gets four arrow children named from the Arrows values 0 to 3, lower-cased with
		// _arrow added; a value Arrows does not define would be named after its number.
		MainSubHUDManager hud_manager = set(hud.AddComponent<MainSubHUDManager>(), "m_hideable_hud_panel", hud_panel, "m_hud_hide_time", 5f,
			"m_arrow_objects", Enumerable.Range(0, 4).Select(i => child(hud_panel, ((Arrows)i).ToString().ToLower() + "_arrow")).ToArray(),
			"m_arrow_pulsate_scale", 1.2f, "m_arrow_pulsate_time", 0.5f);

		GameObject popups = child(gui, "PopUps");
		PopUpPanelManager popup_manager = popups.AddComponent<PopUpPanelManager>();
		UIPanel quit_popup = panel(popups, "QuitPopup");
		text(quit_popup, "text", "Quit to the main menu?");
		// The out-of-plays screen sits on an inactive panel under PopUps, and its references are
		// set once the manager exists.
		OutOfConsumablesScreen out_of_plays = panel(popups, "OutOfPlays").gameObject.AddComponent<OutOfConsumablesScreen>();

		GameObject options = inactive("Options", gui), help = inactive("HelpTip", gui);
		set(help.AddComponent<HelpTipItem>(), "m_help_texts", new[] { "No internet connection.", "Spend coins in the shop.",
			"Trade in a full line of prizes.", "Finish a puzzle for a frame.", "Complete missions for rewards." });
		// set with no pairs only fills the TimerItem prefab's empty references.
		TimerSystem timers = set(add<TimerSystem>(gui, "Timers"), "m_timer_prefab", set(Engine.prefab("Timer").AddComponent<TimerItem>()), "m_delta_y", 0.5f);

		GameObject level = child(gui, "LevelUpHUD"), icon = child(level, "level_icon");
		UIProgressBar bar = progress_bar(level.transform, "bar");
		icon.AddComponent<PackedSprite>();
		UIPanel bonus_icon = add<UIPanel>(level, "bonus_icon");
		bonus_icon.gameObject.AddComponent<UIRenderer>();
		set(level.AddComponent<LevelUpHUD>(), "m_progress_bar", new[] { bar }, "m_progress_update_speed", new[] { 1f },
			"m_level_icon", icon, "m_level_icon_text_mesh", text(icon, "level"),
			"m_level_icon_transition_time", 0.5f, "m_bonus_icon", bonus_icon, "m_xp_bar_reset_time", 0.5f);

		Transform offer_wall = child(gui, "offer_wall_button").transform;
		GameObject playhaven = child(gui, "playhaven_button");

		// The complete screen is given only its rewards group; fill supplies the rest.
		MissionCompleteScreen complete = add<MissionCompleteScreen>(gui, "MissionCompleteScreen");
		set(complete, "m_current_rewards_group", rewards_group(panel(complete.gameObject, "panel")));
		MissionInfoScreen info = add<MissionInfoScreen>(gui, "MissionInfoScreen");
		UIPanel info_panel = panel(info.gameObject, "panel");
		set(info, "m_rewards_group", rewards_group(info_panel), "m_progress_bar", progress_bar(info_panel, "progress_bar"), "m_progress_update_speed", 1f,
			"m_mission_text_mesh", text(info_panel, "mission_text"), "m_progress_text_mesh", text(info_panel, "progress_text"));
		MissionHUD mission_hud = add<MissionHUD>(gui, "MissionHUD");
		set(mission_hud, "m_progress_bar", progress_bar(mission_hud, "progress_bar"), "m_progress_update_speed", 1f);

		// GameUIManager is added after the screens so that the out-of-plays screen and the manager
		// can point at each other. m_panels lists main, shop, prizes, puzzle and the HUD panel, in
		// that order.
		GameUIManager manager = gui.AddComponent<GameUIManager>();
		set(out_of_plays, "m_pop_up_panel_manager", popup_manager, "m_game_ui_manager", manager);
		set(manager, "m_prizes_screen", prizes_screen, "m_puzzle_screen", puzzle_screen, "m_mission_hud", mission_hud,
			"m_mission_info_screen", info, "m_mission_complete_screen", complete, "m_main_sub_hud_manager", hud_manager,
			"m_pop_up_panel_manager", popup_manager, "m_panels", new UIPanelBase[] { main, shop, prizes, puzzle, hud_panel },
			"m_consumable_text_mesh", text(gui, "plays"), "m_coin_count_text_mesh", text(gui, "coins"),
			"m_grab_button", add<AutoSpriteControlBase>(main, "grab_button"), "m_quit_to_main_popup", quit_popup,
			"m_options_screen", set(options.AddComponent<OptionsScreen>()), "m_out_of_consumables_screen", out_of_plays,
			"m_timer_system", timers, "m_level_up_hud", level.GetComponent<LevelUpHUD>(), "m_help_tip_item", help.GetComponent<HelpTipItem>(),
			"m_offer_wall_button", offer_wall, "m_playhaven_button", playhaven.AddComponent<AutoSpriteControlBase>(),
			"m_notification_objects", new[] { child(offer_wall, "badge") }, "m_ad_objects", new[] { offer_wall.gameObject, playhaven },
			"m_android_remove_ads_description", ads_text);
		gui.SetActive(true);
		return main;
	}

	/// <summary>
	/// Adds a rewards child with a BG child inside it, and a MissionRewardsGroup that set fills.
	/// </summary>
	private static MissionRewardsGroup rewards_group(Component parent)
	{
		GameObject go = child(parent, "rewards");
		child(go, "BG");
		return set(go.AddComponent<MissionRewardsGroup>());
	}

	/// <summary>
	/// A SimpleProgressBarAnimation and a UIProgressBar share one new child, and the UIProgressBar
	/// is returned.
	/// </summary>
	private static UIProgressBar progress_bar(Component parent, string name)
	{
		return add<SimpleProgressBarAnimation>(parent, name).gameObject.AddComponent<UIProgressBar>();
	}

	// The bonus manager with a generic trade-in reward, a bomb and a body near where it is sent
	private static BonusItem add_bonuses()
	{
		GameObject go = inactive("BonusManager"), tradein = child(go, "tradein_bonuses");
		Type tier = nested(typeof(BonusItemWithGenericReward), "BonusRewardTier");
		// Three reward tiers; any field a tier does not name keeps the default for its type, so
		// only the third tier turns the double bonus off.
		BonusItem reward = set(add<BonusItemWithGenericReward>(tradein, "GenericReward"), "m_reward_tiers", array(tier,
			make(tier, "m_currency_amount", 50, "m_consumable_amount", 5, "m_spawn_item_type", ItemBase.ItemType.IT_PRIZE),
			make(tier, "m_currency_amount", 100, "m_xp_amount", 20f, "m_energy_amount", 5),
			make(tier, "m_max_energy_amount", 5, "m_max_consumable_amount", 1, "m_affected_by_double_bonus", false)));
		BonusBomb bomb = set(add<BonusBomb>(go, "Bomb"), "m_time_until_explosion", 3f, "m_time_bomb_travels", 1f,
			"m_explosion_force", 5f, "m_explosion_radius", 2f, "m_explosion_lift", 0.5f);
		bomb.transform.position = new Vector3(-2, 0, 0);
		// A rigid ball 4.5 units along x from the bomb's start.
		new GameObject("Ball", typeof(Rigidbody), typeof(SphereCollider)).transform.position = new Vector3(2.5f, 0, 0);
		set(go.AddComponent<BonusManager>(), "m_tradein_bonus_parent", tradein,
			"m_starting_energy", 10, "m_max_energy", 20, "m_x2_money_and_xp_duration", 30f);
		go.SetActive(true);
		set(new GameObject("Spawner").AddComponent<Spawner>(), "m_item_prefabs", new[] { Engine.prefab("Prize").AddComponent<ItemBase>() });
		return reward;
	}

	// Two collection sets of five prizes (one a rarity) and the prizes screen
	private static PrizesScreen add_collection(BonusItem bonus)
	{
		GameObject template = Engine.prefab("CollectionSetTemplate");
		set(template.AddComponent<CollectionSetTemplate>(), "m_trade_in_icon_pos", add<AutoSpriteControlBase>(template, "trade_button").gameObject,
			"m_prize_count_text_meshes", Enumerable.Range(0, 5).Select(i => text(template, "count" + i)).ToArray(),
			"m_prize_trade_buttons", Enumerable.Range(0, 5).Select(i => set(add<PrizeTradeInButton>(template, "prize" + i),
				"m_prize_rarity", (CollectionSetManager.RarityTypes)i)).ToArray());

		GameObject screen_go = inactive("PrizesScreen");
		screen_go.AddComponent<UIPanel>();
		UIPanel confirm = add<UIPanel>(screen_go, "sell_confirmation");
		add<AutoSpriteControlBase>(confirm, "ok_button");
		PrizesScreen screen = set(screen_go.AddComponent<PrizesScreen>(), "m_collection_set_template", template,
			"m_sell_collection_confirmation_panel", confirm, "m_sell_collection_confirm_text", text(confirm, "confirm_text"),
			"m_tier_count_text_prefab", Engine.prefab("tier_count_text").AddComponent<TextMesh>(), "m_level_locked_prefab", Engine.prefab("level_locked"),
			"m_scroll_locations", new[] { 0f, 4.3f }, "m_back_button_appears_scroll_position", 2f);

		GameObject mgr = inactive("CollectionSetManager");
		// each set: its name, its older name, its prizes from very common to very rare
		foreach (string[] names in new[] { "TOYS/TOIS/Ball/Duck/Robot/Yo-yo/Crown".Split('/'), "GADGETS//Watch/Radio/Camera/Phone/Rocket".Split('/') })
		{
			GameObject set_go = child(mgr, names[0]);
			for (int r = 0; r < 5; ++r)
				set(add<Prize>(set_go, names[r + 2]), "m_rarity", (CollectionSetManager.RarityTypes)r, "m_name", names[r + 2]);
			set(set_go.AddComponent<CollectionSet>(), "m_name", names[0], "m_fix_name", names[1], "m_associated_bonus", bonus);
		}
		set(mgr.AddComponent<CollectionSetManager>(), "m_prizes_screen", screen, "m_trade_in_ranks", new[] { rank("BRONZE", 2), rank("SILVER", 3), rank("GOLD", 5) });
		screen_go.SetActive(true);
		// The screen and the manager are activated together once both are configured.
		mgr.SetActive(true);
		return screen;
	}

	private static CollectionSetManager.TradeInRank rank(string name, int tiers)
	{
		return new CollectionSetManager.TradeInRank { m_rank_name = name, m_num_trade_in_tiers = tiers, m_roll_delta = 0.1f };
	}

	// GameClawz's own managers: messages, effects, link buttons
	private static void add_game_managers(GameObject root, UIPanel main_panel)
	{
		// The three named messages come first. After them comes one message for every other
		// MessageTypes name, skipping the first name, MSG_SIZE and those three. Each of these gets
		// its text by dropping the first four characters and turning underscores into spaces, so
		// MSG_X_Y shows "X Y".
		GameObject messages = child(root, "MessageManager");
		Transform top = child(messages, "top_location").transform;
		top.position = new Vector3(0, 4, 0);
		set(messages.AddComponent<MessageManager>(), "m_start_relative_scale", 0.5f, "m_max_relative_scale", 1f,
			"m_top_message_location", top, "m_main_panel", main_panel, "m_display_messages", new[] {
				message(messages, "MSG_EXTRA_COINS", "LOC_TOP", "EXTRA COINS!", false),
				message(messages, "MSG_EXTRA_GRABS", "LOC_TOP", "EXTRA PLAYS!", false),
				message(messages, "MSG_OUT_OF_GRABS", "LOC_CENTER", "OUT OF PLAYS", true) }.Concat(
				Enum.GetNames(typeof(MessageManager.MessageTypes)).Skip(1).Where(n => n != "MSG_SIZE" && n != "MSG_EXTRA_COINS" && n != "MSG_EXTRA_GRABS" && n != "MSG_OUT_OF_GRABS")
					.Select(n => message(messages, n, "LOC_TOP", n.Substring(4).Replace('_', ' '), true))).ToArray());

		// Every GameObject field of FXManager whose name ends in _fx gets a ParticleEmitter child
		// named without the first two characters, emitting 10 to 20 with energy 1.5 and carrying
		// an FXItem. SelectMany flattens the name/object pairs into set's arguments.
		FXManager fx = add<FXManager>(root, "FXManager");
		set(fx, typeof(FXManager).GetFields(FIELDS).Where(f => f.FieldType == typeof(GameObject) && f.Name.EndsWith("_fx")).SelectMany(f =>
		{
			ParticleEmitter emitter = add<ParticleEmitter>(fx, f.Name.Substring(2));
			emitter.minEmission = 10;
			emitter.maxEmission = 20;
			emitter.maxEnergy = 1.5f;
			return new object[] { f.Name, emitter.gameObject.AddComponent<FXItem>().gameObject };
		}).ToArray());

		// top-level, so that the manager can keep itself across scene loads
		LinkBtnManager links = inactive("LinkBtnManager").AddComponent<LinkBtnManager>();
		set(links, "m_link_buttons", new[] {
			link(links, "like_us_button", TEXT_CONSTANTS.LIKE_US_BTN, 2, LinkBtn.LinkBtnBehavior.LIKE_US, "Like us! +5 plays"),
			link(links, "rate_us_button", TEXT_CONSTANTS.RATE_US_BTN, 1, LinkBtn.LinkBtnBehavior.RATE_US, "Rate us! +5 plays") });
		// Activated only after both link buttons are set.
		links.gameObject.SetActive(true);
	}

	/// <summary>
	/// The child's name is the lower-cased type, for example msg_extra_coins. Type and location are
	/// parsed from enum names, and an unknown name throws.
	/// </summary>
	private static MessageItem message(GameObject parent, string type, string location, string value, bool outside_main)
	{
		MessageItem item = add<MessageItem>(parent, type.ToLowerInvariant());
		text(item, "text", value);
		return set(item, "m_message_type", Enum.Parse<MessageManager.MessageTypes>(type), "m_message_locations", Enum.Parse<MessageManager.MessageLocations>(location),
			"m_percent_of_time_animating", 0.25f, "m_message_lifetime", 2f, "m_can_pop_up_outside_main", outside_main);
	}

	/// <summary>
	/// Every link button rewards 5 consumables; Scenes gives like-us priority 2 and rate-us
	/// priority 1.
	/// </summary>
	private static LinkBtn link(Component parent, string name, string id, float priority, LinkBtn.LinkBtnBehavior behavior, string value)
	{
		LinkBtn button = add<LinkBtn>(parent, name);
		text(button, "text", value);
		return set(button, "m_identifier", id, "m_priority", priority, "m_consumables_rewarded", 5, "m_behavior", behavior);
	}

	// The achievements (kept across scenes by AchievementSystem) and the A/B case studies
	private static void add_achievements()
	{
		GameObject root = inactive("AchievementSystem");
		root.AddComponent<AchievementSystem>();
		// Extra pairs such as item type, bonus type or puzzle index go to achievement<T> ahead of
		// the shared fields.
		achievement<ItemCollectionAchievement>(root, "collect_prizes", 5, "Win 5 prizes", "Won 5 prizes!", "m_item_type", ItemBase.ItemType.IT_PRIZE);
		achievement<UsePowerAchievement>(root, "use_bombs", 3, "Use 3 bombs", "Used 3 bombs!", "m_bonus_type", BonusManager.BonusTypes.BONUS_BOMB);
		achievement<MissionCompleteAchievement>(root, "complete_missions", 2, "Complete 2 missions", "Completed 2 missions!");
		achievement<PlayerLevelUpAchievement>(root, "level_up", 5, "Gain 5 levels", "Gained 5 levels!");
		achievement<BuyShopItemAchievement>(root, "shopper", 3, "Buy 3 shop items", "Bought 3 shop items!");
		achievement<PuzzleCompletionAchievement>(root, "first_puzzle", 1, "Complete the first puzzle", "Completed the first puzzle!", "m_puzzle_index", 0);
		root.SetActive(true);

		GameObject studies = inactive("CaseStudyManager");
		studies.AddComponent<CaseStudyManagerPrizeClaw>();
		CaseStudy study = set(add<CaseStudyPrizeClawFirstSession>(studies, "first_session"), "m_metrics_key", "ab_first_session",
			"m_player_pref_key", "ab_first_session_case", "m_affected_platforms", new[] { Platform.IPHONE, Platform.ANDROID }, "m_affects_amazon", true);
		// Two cases, A with id 0 and B with id 1, each with a proc chance of 50.
		for (int i = 0; i < 2; ++i)
			set(add<Case>(study, "case_" + i), "m_metrics_value", i == 0 ? "A" : "B", "m_playerpref_id", i, "m_proc_chance", 50);
		studies.SetActive(true);
	}

	/// <summary>
	/// The component sits on a text child showing the locked description. The inner set applies the
	/// type's own fields and the outer set the shared ones, and the second fill touches only fields
	/// still null.
	/// </summary>
	private static void achievement<T>(GameObject root, string name, int target, string locked, string unlocked, params object[] fields) where T : CounterAchievement
	{
		T achievement = text(root, name, locked).gameObject.AddComponent<T>();
		set(set(achievement, fields), "m_name", name, "m_game_circle_id", "ach_" + name, "m_target_progress", target, "m_unlocked_description", unlocked);
	}

	private static void add_shop(PuzzleFrameManager frames, CollectionSet prize_line)
	{
		GameObject shop = inactive("Shop"), list = child(shop, "list");
		set(add<LevelManager>(shop, "LevelManager"), "m_arcade_level_sprite_names", new[] { "level_1", "level_2", "level_3", "level_4", "level_5" });
		// The classic frame costs 0 and is the default, the gold frame costs 100. frame_id is
		// stored in m_number_of_consumables_gained beside the set_frame method name.
		frame_item(list, "classic_frame_item", 0, 0, true, frames, prize_line);
		frame_item(list, "gold_frame_item", 1, 100, false, frames, prize_line);
		// A StoreKit item that uses grabs_25, one of the products that register adds.
		shop_item(list, prize_line, "store_item", "25 plays", "m_storekit_button", true, "m_product_id_string_android", "grabs_25", "m_unlocks_once", false);
		// Found after add_bonuses has built it; the two level items call its add_energy and
		// add_max_energy by name.
		BonusManager bonuses = UnityEngine.Object.FindObjectOfType<BonusManager>();
		shop_item(list, prize_line, "level_item", "10 energy", "m_level_item_unlocks", 5, "m_currency_cost", 500f,
			"m_script_with_method_to_invoke", bonuses, "m_method_to_invoke", "add_energy", "m_number_of_consumables_gained", 10);
		shop_item(list, prize_line, "trade_in_item", "5 more max energy", "m_trade_in_level_item_unlocks", 2, "m_currency_cost", 300f,
			"m_script_with_method_to_invoke", bonuses, "m_method_to_invoke", "add_max_energy", "m_number_of_consumables_gained", 5);
		ItemInfo claw_info = set(add<ItemInfo>(list, "claw_info")), regen_info = set(add<ItemInfo>(list, "regen_info"));
		set(claw_info.gameObject.AddComponent<SetShopItemInfo>(), "m_is_claw_item", true, "m_strength_rank", 3, "m_stability_rank", 2, "m_accuracy_rank", 1);
		set(regen_info.gameObject.AddComponent<SetShopItemInfo>());
		GameObject[] arrows = { text(shop, "arrow_up", "^").gameObject, text(shop, "arrow_down", "v").gameObject };
		foreach (GameObject arrow in arrows) arrow.AddComponent<PackedSprite>();
		set(list.AddComponent<ShopArrows>(), "m_arrows", arrows, "m_scroll_locations", new[] { 0f, 2f, 4f }, "m_num_blink_times", 3,
			"m_arrow_blink_time", 0.4f, "m_arrow_blink_fade_time", 0.1f, "m_arrow_blink_period", 0.6f, "m_arrow_wait_to_return", 2f);
		GameObject help = child(shop, "help"), box = child(help, "text_box");
		text(box, "text");
		set(help.AddComponent<ShopHelp>(), "m_text_box", box, "m_help_text", "Buy a frame with coins, then tap it to use it.", "m_time_to_live", 3f);
		shop.SetActive(true);
	}

	// A shop item: locked icon with its text, buy button with its cost, description
	private static ShopItem shop_item(GameObject list, CollectionSet prize_line, string name, string description, params object[] fields)
	{
		GameObject go = child(list, name);
		PackedSprite locked = add<PackedSprite>(go, "locked_icon");
		text(locked, "text");
		AutoSpriteControlBase buy = add<AutoSpriteControlBase>(go, "buy_button");
		// The shared fields come first and the caller's follow, so a caller pair with the same
		// name wins, because set assigns in order.
		object[] common = { "m_level_locked_icon", locked.gameObject.AddComponent<ForceDeactivate>(), "m_buy_button_object", buy.gameObject,
			"m_should_shrink_on_tap", true, "m_cost_text_mesh", text(buy, "cost"), "m_description_text_mesh", text(go, "description"),
			"m_item_description", new[] { description }, "m_product_name", description, "m_collection_set_to_check_trade_in_level_of", prize_line };
		return set(go.AddComponent<ShopItem>(), common.Concat(fields).ToArray());
	}

	// A frame bought with coins, then chosen in the frame group; its icon shows it is in use
	private static void frame_item(GameObject list, string name, int frame_id, int cost, bool is_default, PuzzleFrameManager frames, CollectionSet prize_line)
	{
		ShopItem item = shop_item(list, prize_line, name, "Puzzle frame " + frame_id, "m_method_to_invoke", "set_frame", "m_number_of_consumables_gained", frame_id,
			"m_currency_cost", (float)cost, "m_script_with_method_to_invoke", frames);
		// m_icons is assigned through field() alone, so no second fill pass runs on the item.
		field(typeof(ShopItem), "m_icons").SetValue(item, new[] { text(item, "in_use_icon", "IN USE").gameObject.AddComponent<PackedSprite>() });
		set(item.gameObject.AddComponent<ShopItemUnlocked>(), "m_unlock_type", ShopItemUnlocked.UnlockTypes.PUZZLE_FRAME, "m_is_default", is_default);
	}

	private static PuzzleFrameManager add_puzzles()
	{
		GameObject root = inactive("PuzzleScreen");
		GameObject[] frames = { Engine.prefab("ClassicFrame"), Engine.prefab("GoldFrame") };
		frames[0].AddComponent<TextMesh>().text = "classic frame";
		frames[1].AddComponent<TextMesh>().text = "gold frame";
		GameObject[] puzzles = { child(root, "puzzle_0"), child(root, "puzzle_1") };
		// Each puzzle gets a pieces toggle button carrying its id, 0 or 1.
		for (int i = 0; i < 2; ++i)
			set(add<AutoSpriteControlBase>(puzzles[i], "pieces_button").gameObject.AddComponent<PuzzlePiecesToggleButtonBehavior>(), "m_puzzle_id", i);
		set(root.AddComponent<PuzzleScreen>(), "m_times_puzzle_completed_text_meshes", puzzles.Select(p => text(p, "times_completed")).ToArray());
		set(root.AddComponent<PuzzleManager>(), "m_puzzle_pieces", puzzles.Select(p => text(p, "pieces", "pieces shown").gameObject).ToArray());
		// Each frame prefab index is matched with a frame parent under puzzle_0 and puzzle_1.
		PuzzleFrameManager frame_mgr = set(root.AddComponent<PuzzleFrameManager>(), "m_puzzle_frames", frames,
			"m_puzzle_frame_parents", puzzles.Select(p => child(p, "frame").transform).ToArray());
		root.SetActive(true);
		return frame_mgr;
	}

	public static GameObject child(Component parent, string name) { return child(parent.gameObject, name); }
	public static GameObject child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		// parent may be null, as with inactive's default, which makes the object a root; passing
		// false keeps the new object's local transform.
		go.transform.SetParent(parent?.transform, false);
		return go;
	}

	/// <summary>
	/// Deactivated straight after creation, so Unity holds back Awake for any component added later
	/// until the object is activated.
	/// </summary>
	public static GameObject inactive(string name, GameObject parent = null)
	{
		GameObject go = child(parent, name);
		go.SetActive(false);
		return go;
	}

	private static T add<T>(Component parent, string name) where T : Component { return child(parent, name).AddComponent<T>(); }
	private static T add<T>(GameObject parent, string name) where T : Component { return child(parent, name).AddComponent<T>(); }

	private static TextMesh text(Component parent, string name, string value = "") { return text(parent.gameObject, name, value); }
	private static TextMesh text(GameObject parent, string name, string value = "")
	{
		TextMesh mesh = add<TextMesh>(parent, name);
		mesh.text = value;
		return mesh;
	}

	/// <summary>
	/// The panel's object starts inactive.
	/// </summary>
	private static UIPanel panel(GameObject parent, string name) { return inactive(name, parent).AddComponent<UIPanel>(); }

	public static GameObject button(GameObject parent, string name)
	{
		GameObject go = child(parent, name);
		go.AddComponent<PackedSprite>();
		go.AddComponent<ITween>();
		return go;
	}

	// A button that takes pointer input (an EZ GUI control)
	private static GameObject control(Component parent, string name)
	{
		GameObject go = button(parent.gameObject, name);
		go.AddComponent<AutoSpriteControlBase>();
		return go;
	}

	/// <summary>
	/// Only non-public nested types match; a public nested type gives null, and later reflection on
	/// it throws.
	/// </summary>
	private static Type nested(Type owner, string name) { return owner.GetNestedType(name, BindingFlags.NonPublic); }

	/// <summary>
	/// Creates the object even when its constructor is non-public, then sets name/value pairs
	/// through field(). An odd-length list throws on its last name.
	/// </summary>
	private static object make(Type type, params object[] fields)
	{
		object made = Activator.CreateInstance(type, true);
		for (int i = 0; i < fields.Length; i += 2) field(type, (string)fields[i]).SetValue(made, fields[i + 1]);
		return made;
	}

	private static Array array(Type type, params object[] items)
	{
		// CopyTo into the typed array throws when an item is not of that type.
		Array list = Array.CreateInstance(type, items.Length);
		items.CopyTo(list, 0);
		return list;
	}

	// Sets the named fields (name, value, name, value…), then fills the blank references with placeholders
	public static T set<T>(T component, params object[] fields) where T : Component
	{
		// Pairs are applied in order, so a repeated name keeps its last value; fill then runs once
		// at depth 0.
		for (int i = 0; i < fields.Length; i += 2) field(component.GetType(), (string)fields[i]).SetValue(component, fields[i + 1]);
		fill(component, 0);
		return component;
	}

	public static FieldInfo field(Type type, string name)
	{
		// Walks from the type up through its base classes one level at a time, so a private field
		// in a base class is still found; m_consumable_limit on GameClawz resolves this way.
		for (Type t = type; t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(name, FIELDS | BindingFlags.DeclaredOnly);
			if (f != null) return f;
		}
		// Reached only when no class in the hierarchy declares the name.
		throw new ArgumentException(type.Name + " has no field " + name);
	}

	// A blank placeholder child for every serialized reference left empty; empty lists and texts
	private static void fill(Component component, int depth)
	{
		// Only types without a namespace are scanned, so the walk stops at the first namespaced
		// base, such as UnityEngine's MonoBehaviour, and engine fields are left untouched.
		for (Type t = component.GetType(); t != null && t.Namespace == null; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(FIELDS | BindingFlags.DeclaredOnly))
			{
				// Skips fields that are already set, and non-public fields without SerializeField.
				if (f.GetValue(component) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
				Type ft = f.FieldType;
				// Placeholder children drop the m_ prefix, so m_grab_button becomes grab_button.
				string name = f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name;
				// Strings become empty, arrays zero-length arrays of their element type, and
				// concrete lists new instances. GameObjects get a new child, and components a
				// child carrying that type. Abstract component types stay null.
				if (ft == typeof(string)) f.SetValue(component, "");
				else if (ft.IsArray) f.SetValue(component, Array.CreateInstance(ft.GetElementType(), 0));
				else if (typeof(IList).IsAssignableFrom(ft) && !ft.IsAbstract) f.SetValue(component, Activator.CreateInstance(ft));
				else if (ft == typeof(GameObject)) f.SetValue(component, child(component, name));
				else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && depth < 2)
				{
					// A Transform cannot be added as a component, so the new child's own transform
					// is used instead.
					Component placeholder = ft == typeof(Transform) ? child(component, name).transform : child(component, name).AddComponent(ft);
					f.SetValue(component, placeholder);
					fill(placeholder, depth + 1);
				}
			}
	}
}
