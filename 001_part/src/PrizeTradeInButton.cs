/*
 * Prize button that passes its collection set id and its inspector prize rarity, as an int, to the
 * handler given in init.
 */
using UnityEngine;
using System;

public class PrizeTradeInButton : MonoBehaviour
{
	[SerializeField] private CollectionSetManager.RarityTypes m_prize_rarity;

	private Action<int, int> m_button_pressed_delegate = null;
	
	private int m_collection_set_id;
	
	public void init(int collection_set_id, Action<int, int> button_pressed_handler)
	{
		m_collection_set_id = collection_set_id;
		m_button_pressed_delegate = button_pressed_handler;
	}
	
	public void button_pressed_event(ref POINTER_INFO ptr) 
	{
		// If init was not called, the handler is null and this call throws.
		if (Utilities.is_action_pressed(ptr))
			m_button_pressed_delegate(m_collection_set_id, (int)m_prize_rarity);
	}
}
