using UnityEngine;
using System.Collections.Generic;

public class CollectionSetManager : MonoBehaviour {
	public enum RarityTypes
	{
		/// <summary>
		/// Values start at 0 and SIZE gives the count of rarities, so arrays sized by SIZE are
		/// indexed by rarity.
		/// </summary>
		VERY_COMMON = 0,
		COMMON,
		UNCOMMON,
		RARE,
		VERY_RARE,
		SIZE
	}
	
	private const float s_collection_set_version = 1.0f;

	/// <summary>
	/// Serializable so ranks can be set in the inspector; each rank takes a set number of trade-in
	/// tiers.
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
	int m_trade_in_rank_cap;

	static CollectionSetManager s_instance;

	/// <summary>
	/// Raised with the item type and amount when prizes are collected.
	/// </summary>
	public static event System.Action<ItemBase.ItemType, int> s_item_collected_event;

	/// <summary>
	/// Static, so it is shared by every instance and lives across scene loads.
	/// </summary>
	static int[] m_prize_percent_chance = null;

	void Awake()
	{
	}
	
	public void init(Spawner spawner, GameBase game_base) 
	{
    }
    	public void post_init()
	{
	}
	
    void on_prize_line_collected(int set_idx, int new_tier, int tier_delta)
	{
	}
	
	public void increment_prize(int collection_id, RarityTypes prize_rarity, int amount)
	{
		Player.get_instance().get_mission_manager().increment_progress(amount);
		if (s_item_collected_event != null)
			s_item_collected_event(ItemBase.ItemType.IT_PRIZE, amount);
	}
	
	#region save and load functions
	void patch_instance_data(int scene_number)
	{
	}
	
	public void save_instance_data(int scene_number)
	{
	}
	public void load_instance_data(int scene_number)
	{
	}
	#endregion
}
