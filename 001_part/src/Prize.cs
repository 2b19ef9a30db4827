/*
 * One prize in a collection set: it counts how many were collected, tells listeners each time the
 * count changes and saves the count in PlayerPrefs. The save key holds the scene number, the
 * parent set's identifier and the prize name, so init must set the parent before any save or load.
 */
using UnityEngine;

public class Prize : MonoBehaviour
{
    public delegate void IntValueChangedHandler(int new_value);

    [SerializeField]
    CollectionSetManager.RarityTypes m_rarity; // what tier, and how often spawned
    [SerializeField]
    string m_name; // for inspector
    [SerializeField]
    string m_description; // for inspector
    [SerializeField]
    ItemBase m_item_base;
    [SerializeField]
    string m_corrupted_name_fix;

    CollectionSet m_parent_collection;
    int m_prize_index;
    int m_num_collected;

    private event IntValueChangedHandler m_num_collected_changed;

    public void init(CollectionSet parent_collection_set)
    {
        m_parent_collection = parent_collection_set;
    }

    public void register_num_collected_changed_handler(IntValueChangedHandler handler)
    {
        m_num_collected_changed += handler;
    }

    public CollectionSetManager.RarityTypes get_rarity() { return m_rarity; }
    public int get_num_collected() { return m_num_collected; }

    public void increment_num_collected(int increment_number)
    {
        //increment number of collected by specified amount
        m_num_collected += increment_number;
        if (m_num_collected_changed != null)
            m_num_collected_changed(m_num_collected);

        //pop TapJoy notifications if there are any occurrences of one
        if (TapJoyManager.get_instance())
        {
            // Unity's object truth test skips this when there is no manager instance; it runs once
            // per increment.
            TapJoyManager.get_instance().process_prize(m_parent_collection, m_item_base);
        }
    }

    public void decrement_num_collected(int decrement_number)
    {
        int new_val = m_num_collected - decrement_number;

        // Counts never go below 0; e.g. 1 collected minus 3 gives 0.
        if (new_val < 0)
            new_val = 0;

        m_num_collected = new_val;
        if (m_num_collected_changed != null)
            m_num_collected_changed(m_num_collected);
    }

    #region save and load functions
    // prize
    // a count saved under the prize's older, corrupted name moves to its name
    public void patch_instance_data(int scene_number)
	{
        string old_key = get_key(scene_number, m_corrupted_name_fix);
        // Skips an empty old name or a missing old key; otherwise the count is copied and the old
        // key deleted, so the move happens once.
        if (m_corrupted_name_fix.Length == 0 || !PlayerPrefs.HasKey(old_key))
            return;

        PlayerPrefs.SetInt(get_key(scene_number, m_name), PlayerPrefs.GetInt(old_key));
        PlayerPrefs.DeleteKey(old_key);
    }
	public void load_instance_data(int scene_number)
	{
        // A prize never saved loads as 0 and still notifies listeners.
        m_num_collected = PlayerPrefs.GetInt(get_key(scene_number, m_name), 0);
        if (m_num_collected_changed != null)
            m_num_collected_changed(m_num_collected);
    }
	public void save_instance_data(int scene_number)
    {
        PlayerPrefs.SetInt(get_key(scene_number, m_name), m_num_collected);
	}

    private string get_key(int scene_number, string prize_name)
    {
        // Example: scene 1, set identifier 2, prize "Duck" gives "prize_1_2_Duck".
        return "prize_" + scene_number + "_" + m_parent_collection.get_identifier() + "_" + prize_name;
    }
	#endregion
}
