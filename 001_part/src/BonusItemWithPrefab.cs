/*
 * Bonus item holding inspector-set pairs of a prefab kind and the prefab used for it, either a
 * bomb or a multi-claw.
 */
using UnityEngine;
using System;


public class BonusItemWithPrefab : BonusItem {
//==============================================================================
// Inner Classes
//==============================================================================
	public enum BonusPrefabTypes
	{
		BP_BOMB = 0,
		BP_MULTICLAW,

		/// <summary>
		/// BP_SIZE counts the kinds above it, 2, and names no prefab.
		/// </summary>
		BP_SIZE
	}

//==============================================================================
// Serializable
//==============================================================================
#region Inner_Classes
	[Serializable]
	private class BonusPrefabContainer
	{
		/// <summary>
		/// Unset entries default to the bomb kind with no prefab.
		/// </summary>
		public BonusPrefabTypes m_type = BonusPrefabTypes.BP_BOMB;
		public GameObject m_prefab = null;
	};
#endregion
	
//==============================================================================
// Member Vars
//==============================================================================
#region Member_Vars
	[SerializeField] private BonusPrefabContainer[] m_bonus_prefabs = null;
#endregion
}
