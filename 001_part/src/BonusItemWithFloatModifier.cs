/*
 * Bonus item holding inspector-set float modifiers, each pairing a modifier kind with a value that
 * defaults to 1, so a bonus can carry several tuned numbers such as a strength multiplier or a
 * duration.
 */
using UnityEngine;
using System;


public class BonusItemWithFloatModifier : BonusItem {
//==============================================================================
// Inner Classes
//==============================================================================
	public enum BonusFloatModifierTypes
	{
		BFM_STRONG_ARM_MULTIPLIER = 0,
		BFM_BONUS_DURATION,
		BFM_TRACTOR_STARTING_ACCURACY,
		
		/// <summary>
		/// BFM_SIZE counts the real kinds, 3, and is not itself a modifier.
		/// </summary>
		BFM_SIZE
	}

//==============================================================================
// Serializable
//==============================================================================
#region Inner_Classes
	[Serializable]
	private class FloatModifier
	{
		public BonusFloatModifierTypes m_type = BonusFloatModifierTypes.BFM_STRONG_ARM_MULTIPLIER;
		public float m_modifier = 1.0f;
	}
#endregion

//==============================================================================
// Member Vars
//==============================================================================
#region Member_Vars
	[SerializeField] private FloatModifier[] m_float_modifiers = null;
#endregion
}
