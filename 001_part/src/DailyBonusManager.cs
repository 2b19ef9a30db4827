/*
 * Picks the day's reward, first from an escalating list and then cycling through a repeating list,
 * and shows it with its matching icon. give_daily_bonus pays it out once and clears it, so init
 * must run before the reward can be given.
 */
using UnityEngine;

public class DailyBonusManager : MonoBehaviour {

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
	/// Indexed by DailyBonusType order: Coins, Grabs, Experience.
	/// </summary>
	static readonly string[] s_type_names = { "COINS", "PLAYS", "XP" };

	public void init(int day_in_a_row)
	{
		// THE ESCALATING REWARDS DAY BY DAY, THEN THE REPEATING ONES IN TURN //
		int day = Mathf.Max(day_in_a_row, 1) - 1;
		// Example: 7 escalating items, 3 repeating, day 10 gives index 9, and (9-7)%3 = 2. A day
		// of 0 or less counts as day 1.
		if (day < m_daily_bonus_items.Length)
			m_rewarded_item = m_daily_bonus_items[day];
		else
			m_rewarded_item = m_secondary_repeating_items[(day - m_daily_bonus_items.Length) % m_secondary_repeating_items.Length];

		DailyBonusType type = m_rewarded_item.get_bonus_type();
		m_daily_bonus_text_mesh.text = "DAY " + day_in_a_row + " BONUS\n" + m_rewarded_item.get_amount() + " " + s_type_names[(int)type];
		m_icon_coins.Hide(type != DailyBonusType.Coins);
		m_icon_grabs.Hide(type != DailyBonusType.Grabs);
		m_icon_xp.Hide(type != DailyBonusType.Experience);
		m_daily_bonus_screen.SetActive(true);
	}

	public	 void give_daily_bonus(bool machine_two_unlocked)
	{
		// Null before init and after a payout, so a second call gives nothing.
		if (m_rewarded_item == null)
			return;

		Player player = Player.get_instance();
		int amount = m_rewarded_item.get_amount();
		int[] grabs = player.get_total_grabs();

		// Grabs go to the space machine once machine two is unlocked, otherwise to the arcade one;
		// the other machine keeps its count.
		if (m_rewarded_item.get_bonus_type() == DailyBonusType.Coins)
			player.add_currency(amount, false);
		else if (m_rewarded_item.get_bonus_type() == DailyBonusType.Grabs)
			player.set_total_grabs(grabs[(int)MACHINE_TYPE.ARCADE] + (machine_two_unlocked ? 0 : amount),
									grabs[(int)MACHINE_TYPE.SPACE] + (machine_two_unlocked ? amount : 0));
		else
			player.add_experience(amount);

		m_rewarded_item = null;
		player.SaveToDisk();
	}

	public void hide_panel()
	{
		m_daily_bonus_screen.SetActive(false);
	}
}
