/*
 * On Start, fills the ItemInfo on the same object. A claw item shows its five inspector ranks; any
 * other item shows the player's energy regen rank.
 */
using UnityEngine;

public class SetShopItemInfo : MonoBehaviour 
{
	[SerializeField] private bool m_is_claw_item;
	/// <summary>
	/// A claw item's own ranks.
	/// </summary>
	[SerializeField] private int m_strength_rank;
	[SerializeField] private int m_coin_increase_rank;
	[SerializeField] private int m_stability_rank;
	[SerializeField] private int m_accuracy_rank;
	[SerializeField] private int m_xp_increase_rank;
	
	private void Start()
	{
		ItemInfo item_info = GetComponent<ItemInfo>();
		
		if (m_is_claw_item)
		{
			item_info.set_strength_text(m_strength_rank);
			item_info.set_coin_increase_text(m_coin_increase_rank);
			item_info.set_stability_text(m_stability_rank);
			item_info.set_accuracy_text(m_accuracy_rank);
			item_info.set_xp_increase_text(m_xp_increase_rank);
		}
		else
		{
			Player player = Player.get_instance();
			// Uses the space rank while premium machines are in use, otherwise the normal rank.
			item_info.set_energy_regen_text(player.is_using_premium_machines() ? player.get_energy_regen_rank_space() : player.get_energy_regen_rank());
		}
	}
}
