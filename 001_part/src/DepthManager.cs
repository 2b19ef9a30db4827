using UnityEngine;

/// <summary>
/// Render depth layers for interface objects.
/// </summary>
public class DepthManager : MonoBehaviour
{
    public enum DepthValues
    {
        DEFAULT,
        POPUP,
    }

    /// <summary>
    /// Draws every renderer of the object and its children at the depth's layer.
    /// </summary>
    public static void apply(GameObject root, DepthValues depth)
    {
        foreach (Renderer renderer in root.GetComponentsInChildren<Renderer>(true))
            renderer.sortingOrder = (int)depth;
    }
}
