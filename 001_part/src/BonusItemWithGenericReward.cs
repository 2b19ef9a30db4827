using UnityEngine;
using System;


/// <summary>
/// Bonus that grants rewards chosen by trade-in tier.
/// </summary>
public class BonusItemWithGenericReward : BonusItem {
//==============================================================================
// Inner Classes
//==============================================================================
	public enum RewardTypes
	{
		/// <summary>
		/// REWARD_NONE is -1 so that real rewards start at 0 and REWARD_SIZE counts them.
		/// </summary>
		REWARD_NONE = -1,
		REWARD_CURRENCY = 0,
		REWARD_CONSUMABLE,
		REWARD_EXPERIENCE,
		REWARD_SHOP_ITEM_UNLOCK,
		REWARD_MAX_ENERGY,
		REWARD_MAX_CONSUMABLE,
		REWARD_PUZZLE,
		REWARD_ENERGY,
		
		/// <summary>
		/// Count of the real reward types; keep it last.
		/// </summary>
		REWARD_SIZE
	}

//==============================================================================
// Serializable
//==============================================================================
#region Inner_Classes
	[Serializable]
	private class BonusRewardTier
	{
		/// <summary>
		/// The empty constructor keeps Unity serialization working; the copy constructor builds
		/// separate tier instances.
		/// </summary>
		public BonusRewardTier(){}
		public BonusRewardTier( BonusRewardTier rhs )
		{
		}
		
		// Reward Types
		[SerializeField] public int m_currency_amount = 0;
		/// <summary>
		/// Starts at the player-info undefined marker rather than 0, so an unset amount is told
		/// apart from a zero amount.
		/// </summary>
		[SerializeField] public int m_consumable_amount = (int)(PlayerInfo.kUNDEFINED_PLAYER_INFO_INT);
		/// <summary>
		/// Experience is a float, unlike the other integer amounts.
		/// </summary>
		[SerializeField] public float m_xp_amount = 0.0f;
		[SerializeField] public int m_energy_amount = 0;
		[SerializeField] public int m_max_energy_amount = 0;
		[SerializeField] public int m_max_consumable_amount = 0;
		/// <summary>
		/// IT_NONE means the tier spawns no item.
		/// </summary>
		[SerializeField] public ItemBase.ItemType m_spawn_item_type = ItemBase.ItemType.IT_NONE;
		/// <summary>
		/// Set to false to keep this tier from being doubled by a double bonus.
		/// </summary>
		[SerializeField] public bool m_affected_by_double_bonus = true;
		[SerializeField] public bool m_unlocks_shop_item = false;
	}

#endregion

//==============================================================================
// Member Vars
//==============================================================================
#region Member_Vars
	[SerializeField] private BonusRewardTier[] m_reward_tiers = null;
	/// <summary>
	/// Not serialized; it is filled at runtime by setup_reward_types.
	/// </summary>
	private RewardTypes[] m_reward_types = null;
#endregion

//==============================================================================
// Public Methods
//==============================================================================
#region Public_Methods
	public void setup_reward_types()
	{
	}
	
	/// <summary>
	/// trade_in_tier picks an entry of m_reward_tiers.
	/// </summary>
	public void display_bonus_message(int trade_in_tier)
	{
	}
	
	/// <summary>
	/// trade_in_tier picks an entry of m_reward_tiers.
	/// </summary>
	public override void activate_bonus (int trade_in_tier)
	{
	}
#endregion
}
