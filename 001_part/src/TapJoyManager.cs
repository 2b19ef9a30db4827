using UnityEngine;

/// <summary>
/// The scene's offer-wall manager; reports collected prizes to Tapjoy as a completed action.
/// </summary>
public class TapJoyManager : MonoBehaviour
{
    /// <summary>
    /// Tapjoy action reported for each collected prize; empty reports nothing.
    /// </summary>
    [SerializeField] private string m_prize_collected_action_id;

    private static TapJoyManager s_instance = null;

    public static TapJoyManager get_instance()
    {
        return s_instance;
    }

    private void Awake()
    {
        s_instance = this;
    }

    public void process_prize(CollectionSet collection_set, ItemBase item)
    {
        if (string.IsNullOrEmpty(m_prize_collected_action_id))
            return;

        TapjoyPlugin.actionComplete(m_prize_collected_action_id);
    }
}
