using UnityEngine;

/// <summary>
/// Base of the bonuses a power or a trade-in activates.
/// </summary>
public class BonusItem : MonoBehaviour
{
    /// <summary>
    /// trade_in_tier picks the reward tier; a bonus without tiered rewards does nothing here.
    /// </summary>
    public virtual void activate_bonus(int trade_in_tier)
    {
    }
}
