/*
 * Serializable pair of an amount and a daily bonus type, set in the inspector and read by
 * DailyBonusManager.
 */
using System;
using UnityEngine;

[Serializable]
public class DailyBonusItem
{
    [SerializeField]
	int m_amount;
		
	[SerializeField]
	DailyBonusManager.DailyBonusType m_bonus_type;

	public int get_amount() { return m_amount; }
	public DailyBonusManager.DailyBonusType get_bonus_type() { return m_bonus_type; }
}
