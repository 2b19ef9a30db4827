using System;
using UnityEngine;

/// <summary>
/// Serializable so reward lists can be edited in the inspector.
/// </summary>
[Serializable]
public class DailyBonusItem
{
    [SerializeField]
	int m_amount;
		
	[SerializeField]
	DailyBonusManager.DailyBonusType m_bonus_type;
}
