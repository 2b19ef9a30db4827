/*
 * Writes three reward amounts into their text meshes. clear blanks all three to empty text, and
 * refresh_from_new_data clears them before writing new numbers.
 */
using UnityEngine;

public class MissionRewardsGroup : MonoBehaviour
{
	[SerializeField] private TextMesh m_reward_currency_amount_text_mesh;
	[SerializeField] private TextMesh m_reward_consumable_amount_text_mesh;
	[SerializeField] private TextMesh m_reward_experience_amount_text_mesh;
	
	public void init()
	{
		clear();
	}
	
	public void clear()
	{
		m_reward_currency_amount_text_mesh.text = "";
		m_reward_consumable_amount_text_mesh.text = "";
		m_reward_experience_amount_text_mesh.text = "";
	}
	
	/// <summary>
	/// A zero amount shows as "0". Only clear leaves a mesh empty.
	/// </summary>
	public void represent_reward(int experience, int currency, int consumables)
	{
		m_reward_experience_amount_text_mesh.text = experience.ToString();
		m_reward_currency_amount_text_mesh.text = currency.ToString();
		m_reward_consumable_amount_text_mesh.text = consumables.ToString();
	}
	
	public void refresh_from_new_data(int experience, int currency, int consumables)
	{
		clear();
		represent_reward(experience, currency, consumables);
	}
}
