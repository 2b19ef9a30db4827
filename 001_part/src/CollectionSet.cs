/*
 * A set of prizes found under this object, looked up by rarity, whose tier is the number of
 * complete lines. Trading in a tier spends one of each prize, activates the associated bonus at
 * the current trade-in level, raises the level and recomputes the rank. The rank comes from the
 * trade-in count against CollectionSetManager's rank table. The displayed percentage then rolls
 * toward the rank's fill by that rank's roll delta on each update. Counts are saved in PlayerPrefs
 * under keys built from scene number, set name and field. init must run before any load or tier
 * work, and the CollectionSetManager instance must already exist, because refresh_rank reads its
 * ranks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CollectionSet : MonoBehaviour, IEnumerable
{
    public delegate void IntValueChangedHandler(int new_value);
	public delegate void Int3ValueChangedHandler(int new_value, int new_value2, int new_value3);
	
	/// <summary>
	/// load_instance_data compares the saved version with this value and runs
	/// patch_instance_data(int, int) when the saved one is lower.
	/// </summary>
	private const int COLLECTION_SET_SAVE_VERSION = 1;

	[SerializeField]
	private string m_name;
	/// <summary>
	/// Older key name whose saved values patch_instance_data(int) moves to m_name; empty means
	/// there is nothing to move.
	/// </summary>
	[SerializeField]
	private string m_fix_name;
	[SerializeField]
	private BonusItem m_associated_bonus;
	[SerializeField]
	private SpriteBase m_title_sprite_prefab;
	[SerializeField]
	private Transform m_prize_screen_arrangement_prefab;
	[SerializeField]
	private bool m_is_light_set;
	
	private Prize[] m_prizes;
	private SpriteBase m_trade_in_icon_prefab;
	private SpriteBase m_trade_in_icon_copy;
	
    /// <summary>
    /// The set's index in CollectionSetManager's array, passed with tier events and built into each
    /// Prize's save key.
    /// </summary>
    private int m_identifier;
	/// <summary>
	/// Last value from refresh_tier; the next refresh compares against it to get the change it
	/// reports.
	/// </summary>
	private int m_cached_tier;
	
    private int m_trade_in_bonus_level;
	private int m_num_times_traded_in;

	private int m_current_rank_index;
	private int m_current_rank_level;
	/// <summary>
	/// m_current_rank_index picks the rank, m_current_rank_level counts trade-ins made within it
	/// and m_current_rank_max is how many it takes to fill.
	/// </summary>
	private int m_current_rank_max;

	private int m_level_unlocked;

	public bool m_enable_rank_texture;
	
	private string m_current_display_name;
	private float m_current_trade_in_percent;
	private float m_current_trade_in_display_percent;
	/// <summary>
	/// While true, update_display_percentage leaves the displayed percentage where it is.
	/// </summary>
	private bool m_update_display_percent_lock;
	
	private bool m_check_for_new_target;

	private float m_update_target;
	private float m_roll_delta;

    private RarityEnumerator m_rarity_enumerator_instance;
	
    private event Int3ValueChangedHandler m_tier_value_changed;
    private event IntValueChangedHandler m_tier_spent;
	
    private event IntValueChangedHandler m_trade_in_level_changed;
    private event Int3ValueChangedHandler m_trade_in_rank_changed;
	
    /// <summary>
    /// The prizes get this set so they can build their save keys. refresh_rank here sees zero
    /// trade-ins until a load, and the display is snapped to the real percentage so nothing rolls
    /// on the first frame.
    /// </summary>
    public void init(int id)
    {
		m_identifier = id;
		m_current_display_name = m_name;
		m_prizes = GetComponentsInChildren<Prize>(true);
		foreach (Prize prize in m_prizes)
			prize.init(this);
		refresh_rank();
		m_current_trade_in_display_percent = m_current_trade_in_percent;
	}

	public int get_identifier() { return m_identifier; }
	public string get_name() { return m_current_display_name; }
	public int get_tier() { return m_cached_tier; }
	public int get_trade_in_level() { return m_trade_in_bonus_level; }
	public int get_level_unlocked() { return m_level_unlocked; }
	public void set_level_unlocked(int level) { m_level_unlocked = level; }
	public float get_display_percent() { return m_current_trade_in_display_percent; }
	/// <summary>
	/// Valid only after refresh_rank has set the index into the manager's rank table.
	/// </summary>
	public string get_rank_name() { return CollectionSetManager.get_instance().get_trade_in_ranks()[m_current_rank_index].m_rank_name; }

	/// <summary>
	/// Returns the first prize with the given rarity, or null; increment_prize_collected calls
	/// through the result, so the rarity must exist in the set.
	/// </summary>
	public Prize get_prize(CollectionSetManager.RarityTypes rarity)
	{
		foreach (Prize prize in m_prizes)
		{
			if (prize.get_rarity() == rarity)
				return prize;
		}
		return null;
    }

    public void register_tier_changed_handler(Int3ValueChangedHandler cb)
    {
		m_tier_value_changed += cb;
    }

    public void unregister_tier_changed_handler(Int3ValueChangedHandler cb)
    {
		m_tier_value_changed -= cb;
    }

    public void register_trade_in_level_changed_handler(IntValueChangedHandler cb)
    {
		m_trade_in_level_changed += cb;
    }

    public void register_trade_in_rank_changed_handler(Int3ValueChangedHandler cb)
    {
		m_trade_in_rank_changed += cb;
    }

    public void register_tier_spent_handler(IntValueChangedHandler cb)
    {
		m_tier_spent += cb;
    }

    public void unregister_tier_spent_handler(IntValueChangedHandler cb)
    {
		m_tier_spent -= cb;
    }

	// The tier is the number of complete lines: the fewest collected of the set's prizes.
    public void refresh_tier()
	{
		// Starts at int.MaxValue so the first prize sets the minimum; e.g. counts 3, 1 and 2 give
		// tier 1. A set with no prizes keeps int.MaxValue.
		int tier = int.MaxValue;
		foreach (Prize prize in m_prizes)
			tier = Mathf.Min(tier, prize.get_num_collected());

		// Listeners are told only about a change, and the delta is negative after a trade-in; e.g.
		// cached 2 and new 1 sends (id, 1, -1).
		int tier_delta = tier - m_cached_tier;
		m_cached_tier = tier;
		if (tier_delta != 0 && m_tier_value_changed != null)
			m_tier_value_changed(m_identifier, tier, tier_delta);
	}
	
	public void increment_prize_collected(CollectionSetManager.RarityTypes prize_rarity, int amount)
	{
		get_prize(prize_rarity).increment_num_collected(amount);
		refresh_tier();
	}

    public void trade_in_tier()
    {
		// No complete line means there is nothing to trade.
		if (m_cached_tier <= 0)
			return;

		// The tier is spent first, then the bonus is activated with the level before its
		// increment, so the first trade-in activates at level 0.
		decrement_tier();
		m_associated_bonus.activate_bonus(m_trade_in_bonus_level);

		++m_num_times_traded_in;
		++m_trade_in_bonus_level;
		if (m_trade_in_level_changed != null)
			m_trade_in_level_changed(m_trade_in_bonus_level);

		// The rank event fires after every trade-in, whether or not the rank index changed.
		refresh_rank();
		if (m_trade_in_rank_changed != null)
			m_trade_in_rank_changed(m_current_rank_index, m_current_rank_level, m_current_rank_max);
    }

    public void update_display_percentage()
    {
		if (m_update_display_percent_lock)
			return;

		// Mathf.MoveTowards moves at most m_roll_delta per call without overshooting; e.g. display
		// 0.2, target 0.6 and delta 0.1 give 0.3.
		m_current_trade_in_display_percent = Mathf.MoveTowards(m_current_trade_in_display_percent, m_current_trade_in_percent, m_roll_delta);
    }
	
	private void decrement_tier()
	{
		// One of each prize is taken away; Prize keeps each count from going below 0.
		foreach (Prize prize in m_prizes)
			prize.decrement_num_collected(1);

		// refresh_tier raises the tier-changed event with a negative delta before the tier-spent
		// event fires.
		refresh_tier();
		if (m_tier_spent != null)
			m_tier_spent(m_cached_tier);
	}

	// Each rank takes its number of trade-ins; the last rank is the cap and stays full.
	private void refresh_rank()
	{
		// Trade-ins are taken away rank by rank, but the last rank is never passed. Example ranks
		// 3, 5, 10 with 9 trade-ins: 9-3=6, 6-5=1, so rank 2 at level 1 of 10 (0.1); with 100
		// trade-ins the last rank's level caps at 10, giving 1.0. The table needs at least one
		// rank, and a rank with 0 tiers gives a 0/0 percentage.
		CollectionSetManager.TradeInRank[] ranks = CollectionSetManager.get_instance().get_trade_in_ranks();
		int trade_ins = m_num_times_traded_in;

		m_current_rank_index = 0;
		while (m_current_rank_index < ranks.Length - 1 && trade_ins >= ranks[m_current_rank_index].m_num_trade_in_tiers)
			trade_ins -= ranks[m_current_rank_index++].m_num_trade_in_tiers;

		m_current_rank_max = ranks[m_current_rank_index].m_num_trade_in_tiers;
		m_current_rank_level = Mathf.Min(trade_ins, m_current_rank_max);
		m_roll_delta = ranks[m_current_rank_index].m_roll_delta;
		m_current_trade_in_percent = (float)m_current_rank_level / m_current_rank_max;
	}

	/// <summary>
	/// Each call resets and returns the same cached enumerator, so only one enumeration of a set
	/// can be under way at a time; it yields RarityTypes values, not Prize objects.
	/// </summary>
	public IEnumerator GetEnumerator()
	{
		if (m_rarity_enumerator_instance == null)
			m_rarity_enumerator_instance = new RarityEnumerator(this);
		m_rarity_enumerator_instance.Reset();
		return m_rarity_enumerator_instance;
    }

    #region RarityEnumerator
    private partial class RarityEnumerator : IEnumerator
    {
        private CollectionSet m_set_instance;
        private CollectionSetManager.RarityTypes m_current_rarity;
        public void Reset()
        {
			// Starts one before VERY_COMMON, so the first MoveNext lands on 0.
			m_current_rarity = (CollectionSetManager.RarityTypes)(-1);
        }
        public RarityEnumerator(CollectionSet set_instance)
        {
			m_set_instance = set_instance;
			Reset();
		}
		public object Current
		{
			get { return m_current_rarity; }
		}
		// Steps through the rarities in order, from VERY_COMMON to VERY_RARE.
		public bool MoveNext()
		{
			// Stops at SIZE, so further MoveNext calls after the end keep returning false.
			if (m_current_rarity < CollectionSetManager.RarityTypes.SIZE)
				++m_current_rarity;
			return m_current_rarity < CollectionSetManager.RarityTypes.SIZE;
        }
    }
	#endregion

	#region save and load functions
	// collection set
	// data saved under the set's older, misspelled name moves to its name
	public void patch_instance_data(int scene_number)
	{
		// Each of the three fields saved under m_fix_name is copied to the same field under
		// m_name, and the old key is deleted so the move happens once.
		foreach (string field in new string[] { "version", "level", "traded" })
		{
			string old_key = get_key(scene_number, m_fix_name, field);
			if (m_fix_name.Length == 0 || !PlayerPrefs.HasKey(old_key))
				continue;

			PlayerPrefs.SetInt(get_key(scene_number, m_name, field), PlayerPrefs.GetInt(old_key));
			PlayerPrefs.DeleteKey(old_key);
		}

		// Each prize moves its own count from its older name in the same way.
		foreach (Prize prize in m_prizes)
			prize.patch_instance_data(scene_number);
    }
    public void save_instance_data(int scene_number, CollectionSetManager collection_set_mgr)
	{
		// Writing the current version marks the save as patched, so later loads skip
		// patch_instance_data(int, int).
		PlayerPrefs.SetInt(get_key(scene_number, m_name, "version"), COLLECTION_SET_SAVE_VERSION);
		PlayerPrefs.SetInt(get_key(scene_number, m_name, "level"), m_trade_in_bonus_level);
		PlayerPrefs.SetInt(get_key(scene_number, m_name, "traded"), m_num_times_traded_in);

		foreach (Prize prize in m_prizes)
			prize.save_instance_data(scene_number);
	}
	public void load_instance_data(int scene_number, CollectionSetManager collection_set_mgr)
	{
		// Prizes load first so the refresh_tier at the end sees their saved counts.
		foreach (Prize prize in m_prizes)
			prize.load_instance_data(scene_number);

		m_trade_in_bonus_level = PlayerPrefs.GetInt(get_key(scene_number, m_name, "level"), 0);
		m_num_times_traded_in = PlayerPrefs.GetInt(get_key(scene_number, m_name, "traded"), 0);

		// A set never saved reads version 0 and is patched, which also writes a fresh save.
		int saved_version = PlayerPrefs.GetInt(get_key(scene_number, m_name, "version"), 0);
		if (saved_version < COLLECTION_SET_SAVE_VERSION)
			patch_instance_data(saved_version, scene_number);

		refresh_rank();
		// The rank is refreshed from the loaded count, and the display is snapped to it instead of
		// rolling there.
		m_current_trade_in_display_percent = m_current_trade_in_percent;
		refresh_tier();
	}
	public void patch_instance_data(int from_version, int scene_number)
	{
		// Version 0 saved only the trade-in level, which counted the trade-ins.
		if (from_version < 1)
			m_num_times_traded_in = m_trade_in_bonus_level;

		save_instance_data(scene_number, null);
	}

	private string get_key(int scene_number, string set_name, string field)
	{
		// Example: scene 1, set "Toys", field "level" gives "collection_set_1_Toys_level".
		return "collection_set_" + scene_number + "_" + set_name + "_" + field;
	}
	#endregion
}
