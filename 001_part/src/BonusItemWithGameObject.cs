/*
 * Bonus item holding inspector-set pairs of an object kind and a scene object, so one bonus can
 * refer to its hit box, laser and destination objects by kind.
 */
using UnityEngine;
using System;


public class BonusItemWithGameObject : BonusItem {
//==============================================================================
// Inner Classes
//==============================================================================
	public enum BonusGameObjectTypes
	{
		BP_MAGNET_HIT_BOX = 0,
		BP_LASER,
		BP_DESTINATION,
		
		/// <summary>
		/// BP_SIZE equals the number of kinds above it, 3, and names no object.
		/// </summary>
		BP_SIZE
	}
	
//==============================================================================
// Serializable
//==============================================================================
#region Inner_Classes
	[Serializable]
	private class BonusGameObjectContainer
	{
		public BonusGameObjectTypes m_type = BonusGameObjectTypes.BP_MAGNET_HIT_BOX;
		public GameObject m_game_object = null;
	}
#endregion

//==============================================================================
// Member Vars
//==============================================================================
#region Member_Vars
	[SerializeField] private BonusGameObjectContainer[] m_bonus_game_object = null;
#endregion
}
