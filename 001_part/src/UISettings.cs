/*
 * Applies the serialized depth to this GameObject once, at Start.
 */
using UnityEngine;

public class UISettings : MonoBehaviour
{
    [SerializeField]
    private DepthManager.DepthValues m_ui_depth;

    private void Start()
    {
        DepthManager.apply(gameObject, m_ui_depth);
    }
}
