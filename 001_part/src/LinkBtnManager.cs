/*
 * Decides when the promotional link buttons may show and records their use. A single instance
 * survives scene loads. init enables buttons for players at level 3 or above who have not used
 * them, and shows them only when the player has no consumables or keeps trying. quit_to_main hides
 * them and brings them back after a delay. Status is kept in parallel LinkButtonDescriptions, but
 * only the first entry is ever enabled, saved, loaded or rewarded.
 */
using System.Collections;
using UnityEngine;

public class LinkBtnManager : MonoBehaviour
{
    public enum LinkBtnStatus
    {
        DISABLED,
        ENABLED,
        USED,
    }

    private const float TIME_BETWEEN_NETWORK_CHECKS = 5f;
    [SerializeField] private LinkBtn[] m_link_buttons;
    [SerializeField] private float m_transition_time;
    [SerializeField] private GameObject m_start_obj;
    [SerializeField] private GameObject m_end_obj;

    /// <summary>
    /// Indexed in step with m_link_buttons and built in Awake. Every status starts as DISABLED, the
    /// enum's first value.
    /// </summary>
    private LinkButtonDescriptions[] m_link_button_descriptions;
    private LinkBtn m_top_priority_button;
    private LinkBtn m_current_button;
    private bool m_displaying;
    private GameObject m_current_button_obj;

    private bool m_can_show_link_buttons;

    private static LinkBtnManager s_instance = null;

    // One manager, kept across scenes so its buttons can come back at the main menu; a later copy removes itself //
    private void Awake()
    {
        if (s_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        s_instance = this;
        DontDestroyOnLoad(gameObject);
        // Only the first instance builds the descriptions. Duplicates return above before reaching
        // here.
        m_link_button_descriptions = new LinkButtonDescriptions[m_link_buttons.Length];
        for (int i = 0; i < m_link_buttons.Length; ++i)
        {
            m_link_button_descriptions[i] = new LinkButtonDescriptions();
            m_link_button_descriptions[i].identifier = m_link_buttons[i].Identifier;
        }
    }

    public void init(Player player)
    {
        for (int i = 0; i < m_link_buttons.Length; ++i)
        {
            if (m_link_buttons[i].Behavior == LinkBtn.LinkBtnBehavior.RATE_US)
            {
                // Every rate-us and like-us button starts hidden. Below level 3 the method returns
                // with them still hidden.
                m_link_buttons[i].gameObject.SetActive(false);
            }
            else if (m_link_buttons[i].Behavior == LinkBtn.LinkBtnBehavior.LIKE_US)
            {
                m_link_buttons[i].gameObject.SetActive(false);
            }
        }

        int level;
        // Uses the space level while premium machines are in use, and the arcade level otherwise.
        if (player.is_using_premium_machines())
            level = player.get_space_level();
        else
            level = player.get_arcade_level();

        if (level < 3)
            return;

        if (!player.GetLikeUsButtonUsed())
        {
            // enable changes status only when the id matches the first description, so only one of
            // these two calls can take effect.
            enable(TEXT_CONSTANTS.LIKE_US_BTN);
        }

        if (!player.GetRateUsButtonUsed())
        {
            enable(TEXT_CONSTANTS.RATE_US_BTN);
        }

        // Buttons are allowed when the player has exactly zero consumables, or when the player
        // asks to keep trying.
        bool out_of_consumables = player.get_consumables() == 0;

        if (out_of_consumables || player.keep_trying_link_buttons())
            set_can_show_link_buttons(true);
        else
            set_can_show_link_buttons(false);
    }

    public void quit_to_main()
    {
        if (m_can_show_link_buttons)
        {
            set_can_show_link_buttons(false);
            // Hidden at once, then shown again once 5 seconds have passed.
            StartCoroutine(show_link_button_delay(5f));
        }
    }

    // Of the enabled buttons only the one of highest priority is shown //
    public void check_for_new_priority()
    {
        m_top_priority_button = null;
        for (int i = 0; i < m_link_buttons.Length; ++i)
        {
            // The comparison is strict, so on a priority tie the earlier button in the array wins.
            // For example, priorities 2, 5, 5 pick index 1.
            if (m_link_button_descriptions[i].status == LinkBtnStatus.ENABLED
                && (m_top_priority_button == null || m_link_buttons[i].Priority > m_top_priority_button.Priority))
                m_top_priority_button = m_link_buttons[i];
            m_link_buttons[i].gameObject.SetActive(false);
        }

        if (m_can_show_link_buttons && m_top_priority_button != null)
            m_top_priority_button.gameObject.SetActive(true);
    }

    private void set_can_show_link_buttons(bool show)
    {
        m_can_show_link_buttons = show;

        if (m_can_show_link_buttons)
        {
            for (int i = 0; i < m_link_buttons.Length; ++i)
            {
                if (m_link_button_descriptions[i].status == LinkBtnStatus.ENABLED)
                {
                    // This shows every ENABLED button, not just the top-priority one.
                    m_link_buttons[i].gameObject.SetActive(true);
                }
                else
                {
                    m_link_buttons[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < m_link_buttons.Length; ++i)
            {
                m_link_buttons[i].gameObject.SetActive(false);
            }
        }
    }

    IEnumerator show_link_button_delay(float delay_to_show)
    {
        float time = 0;
        while (time < delay_to_show)
        {
            // Counts Time.deltaTime, which scales with Time.timeScale, so the delay stalls while
            // the game's time is stopped.
            time += Time.deltaTime;
            yield return null;
        }
        set_can_show_link_buttons(true);
        yield break;
    }

    public void enable(string id)
    {
        // Ids that do not match the first description are ignored.
        if (!m_link_button_descriptions[0].identifier.Equals(id))
            return;
        m_link_button_descriptions[0].status = LinkBtnStatus.ENABLED;
    }

    public void hide_button(string id)
    {
        SoundManagerScript.SFX_play(SoundstageScript.UI_BUTTON_SECONDARY);

        // Closing goes through link_button_used, so a matching id is also credited and marked
        // USED.
        link_button_used(id);

        set_can_show_link_buttons(false);
    }

    public void save_instance_data()
    {
        if (PlayerPrefs.HasKey("link_button_1")) { PlayerPrefs.DeleteKey("link_button_1"); }
        // Stores the first description's status as its enum number.
        PlayerPrefs.SetInt("link_button_1", (int)m_link_button_descriptions[0].status);
    }

    public void load_instance_data()
    {
        // Guards against a call before Awake has built the descriptions or when there are none.
        if (PlayerPrefs.HasKey("link_button_1") && m_link_button_descriptions != null && m_link_button_descriptions.Length > 0)
        {
            m_link_button_descriptions[0].status = (LinkBtnStatus)PlayerPrefs.GetInt("link_button_1");
        }
    }

    public void link_button_used(string identifier)
    {
        // Buttons are hidden even when the identifier matches nothing.
        set_can_show_link_buttons(false);

        if (m_link_button_descriptions[0].identifier == identifier)
        {
            Player player = Player.get_instance();
            // The reward is the first button's Consumables. Which player flag is set depends on
            // that button's behavior.
            player.AddGrabs(m_link_buttons[0].Consumables);


            m_link_button_descriptions[0].status = LinkBtnStatus.USED;
            if (m_link_buttons[0].Behavior == LinkBtn.LinkBtnBehavior.RATE_US)
                player.SetRateUsButtonUsed();
            else
                player.SetLikeUsButtonUsed();
            // Both saves run so the status and the grabs persist together.
            save_instance_data();
            player.SaveToDisk();
        }

    }

    private class LinkButtonDescriptions
    {
        public string identifier;
        public LinkBtnStatus status;
    }
}
