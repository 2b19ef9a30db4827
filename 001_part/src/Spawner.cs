/*
 * Instantiates the prefab found at an ItemType's index, at the spawner's position with no
 * rotation.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField] private ItemBase[] m_item_prefabs;    // INDEXED BY ItemBase.ItemType //

    public ItemBase spawn_item(ItemBase.ItemType item_type)
    {
        return Instantiate(m_item_prefabs[(int)item_type], transform.position, Quaternion.identity) as ItemBase;
    }
}
