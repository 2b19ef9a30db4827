/*
 * Singleton that owns every CollectionSet under it and the shared trade-in rank table. init
 * indexes the sets, gives each an unlock level and records which ones the player's level already
 * opens. It then loads saved data and only afterwards listens for tier changes to announce
 * completed prize lines. increment_prize sends collected prizes to a set, to mission progress and
 * to the static item-collected event. Awake must run before init, because each set's init reads
 * the ranks through get_instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionSetManager : MonoBehaviour {
	public enum RarityTypes
	{
		VERY_COMMON = 0,
		COMMON,
		UNCOMMON,
		RARE,
		VERY_RARE,
		SIZE
	}
	
	private const float s_collection_set_version = 1.0f;
	private const string PRIZE_LINE_COLLECTED_TEXT = "PRIZE LINE COMPLETE!";
	private const string SAVE_KEY = "collection_set_mgr_";

	/// <summary>
	/// Player level at which each set unlocks, by set index; later sets take the last value.
	/// </summary>
	private static readonly int[] s_collection_set_unlock_levels = { 1, 3, 5, 8 };

	/// <summary>
	/// Serializable so ranks are set in the inspector: a display name, the trade-ins that fill the
	/// rank, and the step CollectionSet uses to roll its displayed percentage.
	/// </summary>
	[System.Serializable]
	public class TradeInRank
	{
		public string m_rank_name;
		public int m_num_trade_in_tiers;
		public float m_roll_delta;
	}

	[SerializeField]
	TradeInRank[] m_trade_in_ranks;	

	CollectionSet[] m_collection_sets;
	Spawner m_spawner_ref;
	
	bool m_has_displayed_prize_line_collected_help;
	bool m_has_displayed_prize_menu_help;
	
	int m_last_prize_collected_id;
	int[] m_collection_set_level_unlocked;
	List<int> m_unlocked_collection_sets_indices;
	/// <summary>
	/// Index of the last rank, the one CollectionSet caps at.
	/// </summary>
	int m_trade_in_rank_cap;

	static CollectionSetManager s_instance;

	/// <summary>
	/// Raised with the item type and amount when prizes are collected.
	/// </summary>
	public static event System.Action<ItemBase.ItemType, int> s_item_collected_event;

	static int[] s_prize_percent_chance = null;

	[SerializeField]
	PrizesScreen m_prizes_screen;

	void Awake()
	{
		s_instance = this;
	}

	public static CollectionSetManager get_instance()
	{
		return s_instance;
	}

	public CollectionSet[] get_collection_sets() { return m_collection_sets; }
	public TradeInRank[] get_trade_in_ranks() { return m_trade_in_ranks; }
	
	public void init(Spawner spawner, GameBase game_base) 
	{
		m_spawner_ref = spawner;
		m_trade_in_rank_cap = m_trade_in_ranks.Length - 1;
		m_collection_sets = GetComponentsInChildren<CollectionSet>(true);
		m_collection_set_level_unlocked = new int[m_collection_sets.Length];
		m_unlocked_collection_sets_indices = new List<int>();
		int player_level = Player.get_instance().get_current_level();

		for (int i = 0; i < m_collection_sets.Length; ++i)
		{
			m_collection_sets[i].init(i);
			// Sets past the table take its last value; e.g. set index 5 gives Min(5, 3) = 3, so
			// level 8. With player level 4, sets 0 and 1 count as unlocked.
			m_collection_set_level_unlocked[i] = s_collection_set_unlock_levels[Mathf.Min(i, s_collection_set_unlock_levels.Length - 1)];
			m_collection_sets[i].set_level_unlocked(m_collection_set_level_unlocked[i]);
			if (player_level >= m_collection_set_level_unlocked[i])
				m_unlocked_collection_sets_indices.Add(i);
		}

		// Loading calls refresh_tier, which raises tier events; the handler is added afterwards so
		// a load shows no "line complete" message.
		load_instance_data(game_base.get_scene_number());

		foreach (CollectionSet collection_set in m_collection_sets)
			collection_set.register_tier_changed_handler(on_prize_line_collected);
    }

	// Once the interface is up: a player who starts with a line to trade in is shown the way to it, once.
    	public void post_init()
	{
		if (m_has_displayed_prize_menu_help)
			return;

		foreach (CollectionSet collection_set in m_collection_sets)
		{
			if (collection_set.get_tier() > 0)
			{
				m_prizes_screen.show_how_to_get_to_this_screen_tool_tip();
				m_has_displayed_prize_menu_help = true;
				return;
			}
		}
	}
	
    void on_prize_line_collected(int set_idx, int new_tier, int tier_delta)
	{
		// A zero or negative delta, such as the one a trade-in sends, is not a new line.
		if (tier_delta <= 0)
			return;

		MessageManager.display_message_static(MessageManager.MessageTypes.MSG_COLLECTION_BONUS, PRIZE_LINE_COLLECTED_TEXT);
		m_prizes_screen.set_show_collection_set(set_idx);

		// The how-to tooltip shows on the first completed line only, and the flag is saved so it
		// stays shown once.
		if (!m_has_displayed_prize_line_collected_help)
		{
			m_prizes_screen.show_how_to_get_to_this_screen_tool_tip();
			m_has_displayed_prize_line_collected_help = true;
		}
	}
	
	public void increment_prize(int collection_id, RarityTypes prize_rarity, int amount)
	{
		m_last_prize_collected_id = collection_id;
		// collection_id indexes the set array directly, so it must be in range.
		m_collection_sets[collection_id].increment_prize_collected(prize_rarity, amount);
		Player.get_instance().get_mission_manager().increment_progress(amount);
		if (s_item_collected_event != null)
			s_item_collected_event(ItemBase.ItemType.IT_PRIZE, amount);
	}
	
	#region save and load functions
	void patch_instance_data(int scene_number)
	{
		foreach (CollectionSet collection_set in m_collection_sets)
			collection_set.patch_instance_data(scene_number);
	}
	
	public void save_instance_data(int scene_number)
	{
		PlayerPrefs.SetInt(SAVE_KEY + scene_number + "_line_help", m_has_displayed_prize_line_collected_help ? 1 : 0);
		PlayerPrefs.SetInt(SAVE_KEY + scene_number + "_menu_help", m_has_displayed_prize_menu_help ? 1 : 0);

		foreach (CollectionSet collection_set in m_collection_sets)
			collection_set.save_instance_data(scene_number, this);
	}
	public void load_instance_data(int scene_number)
	{
		// Old keys are moved before anything reads them.
		patch_instance_data(scene_number);

		m_has_displayed_prize_line_collected_help = PlayerPrefs.GetInt(SAVE_KEY + scene_number + "_line_help", 0) != 0;
		m_has_displayed_prize_menu_help = PlayerPrefs.GetInt(SAVE_KEY + scene_number + "_menu_help", 0) != 0;

		foreach (CollectionSet collection_set in m_collection_sets)
			collection_set.load_instance_data(scene_number, this);
	}
	#endregion
}
