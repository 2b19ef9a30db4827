using UnityEngine;

/// <summary>
/// Base of every item in a machine.
/// </summary>
public class ItemBase : MonoBehaviour
{
    public enum ItemType
    {
        IT_NONE = -1,
        IT_PRIZE,
    }

    public enum ItemWeight
    {
    }

    public Vector3 get_position()
    {
        return transform.position;
    }
}
