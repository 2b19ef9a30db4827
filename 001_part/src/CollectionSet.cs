using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class CollectionSet : MonoBehaviour, IEnumerable
{
    public delegate void IntValueChangedHandler(int new_value);
	public delegate void Int3ValueChangedHandler(int new_value, int new_value2, int new_value3);
	
	/// <summary>
	/// Bump this when the saved layout changes so older data gets patched on load.
	/// </summary>
	private const int COLLECTION_SET_SAVE_VERSION = 1;

	[SerializeField]
	private string m_name;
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
	
    private int m_identifier;
	/// <summary>
	/// Cached copy of the current tier, so handlers can be told the value before a change.
	/// </summary>
	private int m_cached_tier;
	
    private int m_trade_in_bonus_level;
	private int m_num_times_traded_in;

	private int m_current_rank_index;
	private int m_current_rank_level;
	private int m_current_rank_max;

	private int m_level_unlocked;

	public bool m_enable_rank_texture;
	
	private string m_current_display_name;
	private float m_current_trade_in_percent;
	private float m_current_trade_in_display_percent;
	/// <summary>
	/// Stops the displayed percent from being updated while it is locked.
	/// </summary>
	private bool m_update_display_percent_lock;
	
	private bool m_check_for_new_target;

	private float m_update_target;
	private float m_roll_delta;

    private RarityEnumerator m_rarity_enumerator_instance;
	
    /// <summary>
    /// Called with three ints together; the registration methods below add and remove handlers
    /// here.
    /// </summary>
    private event Int3ValueChangedHandler m_tier_value_changed;
    private event IntValueChangedHandler m_tier_spent;
	
    private event IntValueChangedHandler m_trade_in_level_changed;
    private event Int3ValueChangedHandler m_trade_in_rank_changed;
	
    public void init(int id)
    {
    }

    public void register_tier_changed_handler(Int3ValueChangedHandler cb)
    {
    }

    public void unregister_tier_changed_handler(Int3ValueChangedHandler cb)
    {
    }

    public void register_trade_in_level_changed_handler(IntValueChangedHandler cb)
    {
    }

    public void register_trade_in_rank_changed_handler(Int3ValueChangedHandler cb)
    {
    }

    public void register_tier_spent_handler(IntValueChangedHandler cb)
    {
    }

    public void unregister_tier_spent_handler(IntValueChangedHandler cb)
    {
    }

    public void refresh_tier()
	{
	}
	
	public void increment_prize_collected(CollectionSetManager.RarityTypes prize_rarity, int amount)
	{
	}

    public void trade_in_tier()
    {
    }

    public void update_display_percentage()
    {
    }
	
	private void decrement_tier()
	{
    }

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
            if (m_current_rarity < CollectionSetManager.RarityTypes.SIZE)
                ++m_current_rarity;
            return m_current_rarity < CollectionSetManager.RarityTypes.SIZE;
        }
    }
	#endregion

	#region save and load functions
	// collection set
	public void patch_instance_data(int scene_number)
	{
    }
    public void save_instance_data(int scene_number, CollectionSetManager collection_set_mgr)
	{
	}
	public void load_instance_data(int scene_number, CollectionSetManager collection_set_mgr)
	{
	}
	/// <summary>
	/// Upgrades saved data from an older save version to the current one.
	/// </summary>
	public void patch_instance_data(int from_version, int scene_number)
	{
	}
	#endregion
}
