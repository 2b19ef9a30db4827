/*
 * Pays out one configured reward tier when the bonus activates. The tier is copied, doubled while
 * a double bonus runs if the tier allows it, applied to the player, the bonus manager and possibly
 * the spawner, then announced. setup_reward_types must run before any message is shown, because
 * display_bonus_message looks the message kind up in the per-tier array it fills. Tier indexes
 * past the end use the last tier.
 */
using UnityEngine;
using System;


public class BonusItemWithGenericReward : BonusItem {
//==============================================================================
// Inner Classes
//==============================================================================
	public enum RewardTypes
	{
		/// <summary>
		/// At -1 it leaves the other kinds at 0 to 7, the positions in s_reward_messages;
		/// display_bonus_message tests for it before indexing.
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
		
		REWARD_SIZE
	}

//==============================================================================
// Serializable
//==============================================================================
#region Inner_Classes
	[Serializable]
	private class BonusRewardTier
	{
		public BonusRewardTier(){}
		/// <summary>
		/// Copy constructor: get_reward doubles the copy, leaving the serialized tier as set in the
		/// inspector.
		/// </summary>
		public BonusRewardTier( BonusRewardTier rhs )
		{
			m_currency_amount = rhs.m_currency_amount;
			m_consumable_amount = rhs.m_consumable_amount;
			m_xp_amount = rhs.m_xp_amount;
			m_energy_amount = rhs.m_energy_amount;
			m_max_energy_amount = rhs.m_max_energy_amount;
			m_max_consumable_amount = rhs.m_max_consumable_amount;
			m_spawn_item_type = rhs.m_spawn_item_type;
			m_affected_by_double_bonus = rhs.m_affected_by_double_bonus;
			m_unlocks_shop_item = rhs.m_unlocks_shop_item;
		}
		
		// Reward Types
		[SerializeField] public int m_currency_amount = 0;
		/// <summary>
		/// Starts at the player-info undefined value rather than 0; the payout, the message and the
		/// kind choice act on it only when it is above 0.
		/// </summary>
		[SerializeField] public int m_consumable_amount = PlayerInfo.kUNDEFINED_PLAYER_INFO_INT;
		[SerializeField] public float m_xp_amount = 0.0f;
		[SerializeField] public int m_energy_amount = 0;
		[SerializeField] public int m_max_energy_amount = 0;
		[SerializeField] public int m_max_consumable_amount = 0;
		[SerializeField] public ItemBase.ItemType m_spawn_item_type = ItemBase.ItemType.IT_NONE;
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
	/// One reward kind per tier, in tier order; null until setup_reward_types runs.
	/// </summary>
	private RewardTypes[] m_reward_types = null;

	/// <summary>
	/// Message shown for each reward type, indexed by RewardTypes.
	/// </summary>
	private static readonly MessageManager.MessageTypes[] s_reward_messages = {
		MessageManager.MessageTypes.MSG_EXTRA_COINS,
		MessageManager.MessageTypes.MSG_EXTRA_GRABS,
		MessageManager.MessageTypes.MSG_EXTRA_XP,
		MessageManager.MessageTypes.MSG_NEW_MACHINE_ITEM_AVAILABLE,
		MessageManager.MessageTypes.MSG_ENERGY_MAX_INCREASE,
		MessageManager.MessageTypes.MSG_EXTRA_GRABS,
		MessageManager.MessageTypes.MSG_PUZZLE_PIECE_COLLECTED,
		MessageManager.MessageTypes.MSG_BONUS_ENERGY };
#endregion

//==============================================================================
// Public Methods
//==============================================================================
#region Public_Methods
	public void setup_reward_types()
	{
		m_reward_types = new RewardTypes[m_reward_tiers.Length];
		for (int i = 0; i < m_reward_tiers.Length; ++i)
		{
			BonusRewardTier tier = m_reward_tiers[i];
			// A tier's kind is the first thing it grants in this order: currency, consumables, XP,
			// shop unlock, max energy, max consumables, energy. A tier with 50 coins plus 2 plays
			// gives REWARD_CURRENCY; a tier with only a spawned item gives REWARD_NONE.
			m_reward_types[i] = tier.m_currency_amount > 0 ? RewardTypes.REWARD_CURRENCY :
								tier.m_consumable_amount > 0 ? RewardTypes.REWARD_CONSUMABLE :
								tier.m_xp_amount > 0.0f ? RewardTypes.REWARD_EXPERIENCE :
								tier.m_unlocks_shop_item ? RewardTypes.REWARD_SHOP_ITEM_UNLOCK :
								tier.m_max_energy_amount > 0 ? RewardTypes.REWARD_MAX_ENERGY :
								tier.m_max_consumable_amount > 0 ? RewardTypes.REWARD_MAX_CONSUMABLE :
								tier.m_energy_amount > 0 ? RewardTypes.REWARD_ENERGY : RewardTypes.REWARD_NONE;
		}
	}
	
	public void display_bonus_message(int trade_in_tier)
	{
		BonusRewardTier reward = get_reward(trade_in_tier);
		// One line per granted amount, taken from the possibly doubled copy, e.g. "+100 COINS\n+5
		// XP\n"; Trim drops the final newline.
		string text = "";
		if (reward.m_currency_amount > 0) text += "+" + reward.m_currency_amount + " COINS\n";
		if (reward.m_consumable_amount > 0) text += "+" + reward.m_consumable_amount + " PLAYS\n";
		if (reward.m_xp_amount > 0.0f) text += "+" + reward.m_xp_amount + " XP\n";
		if (reward.m_energy_amount > 0) text += "+" + reward.m_energy_amount + " ENERGY\n";
		if (reward.m_max_energy_amount > 0) text += "+" + reward.m_max_energy_amount + " MAX ENERGY\n";
		if (reward.m_max_consumable_amount > 0) text += "+" + reward.m_max_consumable_amount + " MAX PLAYS\n";
		if (reward.m_unlocks_shop_item) text += "NEW SHOP ITEM\n";

		// Clamped the same way as in get_reward; REWARD_NONE shows the generic collection bonus
		// message instead.
		RewardTypes type = m_reward_types[Mathf.Min(trade_in_tier, m_reward_types.Length - 1)];
		MessageManager.display_message_static(type == RewardTypes.REWARD_NONE ? MessageManager.MessageTypes.MSG_COLLECTION_BONUS :
																				s_reward_messages[(int)type], text.Trim());
	}
	
	public override void activate_bonus (int trade_in_tier)
	{
		BonusRewardTier reward = get_reward(trade_in_tier);
		Player player = Player.get_instance();
		BonusManager bonus_mgr = BonusManager.get_instance();

		// Currency, XP, backstock rank, max energy and energy are passed on even when 0;
		// consumables and item spawns are used only when set.
		player.add_currency(reward.m_currency_amount, false);
		if (reward.m_consumable_amount > 0)
			player.increment_total_grabs(reward.m_consumable_amount);
		player.add_experience(reward.m_xp_amount);
		player.increment_backstock_rank(reward.m_max_consumable_amount);
		bonus_mgr.add_max_energy(reward.m_max_energy_amount);
		bonus_mgr.add_energy(reward.m_energy_amount);
		if (reward.m_spawn_item_type != ItemBase.ItemType.IT_NONE)
			FindObjectOfType<Spawner>().spawn_item(reward.m_spawn_item_type);
		bonus_mgr.on_bonus_used(BonusManager.BonusTypes.BONUS_GENERIC_REWARDS);

		// Recomputes the reward from the same tier, so the text shows doubled amounts while a
		// double bonus is active.
		display_bonus_message(trade_in_tier);
	}
#endregion

	/// <summary>
	/// A copy of the tier (tiers past the last use the last one), doubled while a double bonus runs.
	/// </summary>
	private BonusRewardTier get_reward(int trade_in_tier)
	{
		// With 3 tiers, trade-in tier 5 clamps to index 2.
		BonusRewardTier reward = new BonusRewardTier(m_reward_tiers[Mathf.Min(trade_in_tier, m_reward_tiers.Length - 1)]);

		// The spawned item and the shop unlock are not doubled; with a double bonus active, 25
		// coins become 50.
		if (reward.m_affected_by_double_bonus && BonusManager.get_instance().is_double_bonus_active())
		{
			reward.m_currency_amount *= 2;
			reward.m_consumable_amount *= 2;
			reward.m_xp_amount *= 2.0f;
			reward.m_energy_amount *= 2;
			reward.m_max_energy_amount *= 2;
			reward.m_max_consumable_amount *= 2;
		}

		return reward;
	}
}
