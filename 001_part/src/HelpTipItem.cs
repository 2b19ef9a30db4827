using UnityEngine;

/// <summary>
/// A help tip shown in the game interface.
/// </summary>
public class HelpTipItem : MonoBehaviour
{
    public enum HelpItemTypes
    {
    }
}
