using UnityEngine;

/// <summary>
/// Render depth layers for interface objects.
/// </summary>
public class DepthManager : MonoBehaviour
{
    public enum DepthValues
    {
        DEFAULT,
    }
}
