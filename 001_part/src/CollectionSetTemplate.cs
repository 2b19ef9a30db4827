/*
 * Holds the UI references for one prize set's panel and manages its level lock. Setting
 * level_unlocked stores the level and writes it into the localized lock text. check_level_locked
 * shows or hides the lock icon and text, and shifts the icon sideways only when its locked state
 * changes.
 */
using UnityEngine;

public class CollectionSetTemplate : MonoBehaviour
{
    private const float LEVEL_LOCKED_X_OFFSET = 0.5f;

    //Prize Set Name
    [SerializeField]
    TextMesh m_name_text_mesh;
    //Prize Set Trade In Level text
    [SerializeField]
    TextMesh m_trade_in_rank_text_mesh;
    [SerializeField]
    TextMesh m_trade_in_level_text_mesh;
    //Prize Collected/Total text
    [SerializeField]
    TextMesh[] m_prize_count_text_meshes;
    //Prize Set Trade In Icon Position
    [SerializeField]
    GameObject m_trade_in_icon_pos;
    [SerializeField]
    PrizeTradeInButton[] m_prize_trade_buttons;
    [SerializeField]
    GameObject m_level_locked_icon;
    [SerializeField]
    TextMesh m_level_locked_text_mesh;
    [SerializeField]
    GameObject m_arrangement_parent; // Holds visible Prizes for this Prize Set

    int m_level_unlocked;

    /// <summary>
    /// Write-only; the localization call puts the level into the $VAR_NUMBER slot of the lock text.
    /// </summary>
    public int level_unlocked
    {
        set
        {
            m_level_unlocked = value;
            m_level_locked_text_mesh.text = LocalizationManager.get_instance().get_text_by_variable("$VAR_NUMBER", m_level_unlocked.ToString());
        }
    }

    /// <summary>
    /// Moves the icon 0.5 right when on and 0.5 left when off, so calls must alternate or it
    /// drifts.
    /// </summary>
    public void toggle_level_locked_icon(bool on)
    {
        Vector3 pos = m_level_locked_icon.transform.localPosition;

        if (on)
        {
            pos.x += LEVEL_LOCKED_X_OFFSET;
        }
        else
        {
            pos.x -= LEVEL_LOCKED_X_OFFSET;
        }

        m_level_locked_icon.transform.localPosition = pos;
    }

    // The lock shows below the set's level; it is toggled only when that changes.
    public void check_level_locked(int new_level)
    {
        bool locked = new_level < m_level_unlocked;

        // Compared with activeSelf before SetActive, so the shift only happens on a change; e.g.
        // unlock level 5 and player level 3 with the icon hidden shifts it right and shows it.
        if (locked != m_level_locked_icon.activeSelf)
            toggle_level_locked_icon(locked);

        m_level_locked_icon.SetActive(locked);
        m_level_locked_text_mesh.gameObject.SetActive(locked);
    }

    public TextMesh get_name_text_mesh() { return m_name_text_mesh; }
    public TextMesh get_trade_in_rank_text_mesh() { return m_trade_in_rank_text_mesh; }
    public TextMesh get_trade_in_level_text_mesh() { return m_trade_in_level_text_mesh; }
    public TextMesh[] get_prize_count_text_meshes() { return m_prize_count_text_meshes; }
    public GameObject get_trade_in_icon_pos() { return m_trade_in_icon_pos; }
    public PrizeTradeInButton[] get_prize_trade_buttons() { return m_prize_trade_buttons; }
}
