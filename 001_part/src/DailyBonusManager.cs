using UnityEngine;

public class DailyBonusManager : MonoBehaviour {

	/// <summary>
	/// The order of these values is the order saved in serialized item data; don't reorder.
	/// </summary>
	public enum DailyBonusType
	{
		Coins,
		Grabs,
		Experience
	}
	
	[SerializeField]
	GameObject m_daily_bonus_screen;
	[SerializeField]
	TextMesh m_daily_bonus_text_mesh;
	[SerializeField]
	PackedSprite m_icon_coins;
	[SerializeField]
	PackedSprite m_icon_grabs;
	[SerializeField]
	PackedSprite m_icon_xp;
	[SerializeField]
	DailyBonusItem[] m_daily_bonus_items;
	[SerializeField]
	DailyBonusItem[] m_secondary_repeating_items;
	DailyBonusItem m_rewarded_item;

	/// <summary>
	/// Takes the consecutive-day count, which picks the escalating reward.
	/// </summary>
	public void init(int day_in_a_row)
	{
	}

	public	 void give_daily_bonus(bool machine_two_unlocked)
	{
	}

	public void hide_panel()
	{
		m_daily_bonus_screen.SetActive(false);
	}
}
