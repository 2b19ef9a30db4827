/*
 * Holds the message items and screen positions, and plays status messages one at a time. Static
 * callers reach the single instance. display_message checks the type and starts process_message,
 * which waits until no message is showing. It then plays the first item of that type, holding the
 * shared counter while that item displays. init must run before messages are sent, because it
 * builds the position table and hides every item.
 */
using UnityEngine;

public partial class MessageManager : MonoBehaviour
{
    public enum MessageTypes
    {
        /// <summary>
        /// MSG_NONE and MSG_SIZE are bounds: display_message rejects both, and MSG_SIZE also counts
        /// the real types.
        /// </summary>
        MSG_NONE = -1,
        MSG_PRIZE_COLLECTED,
        MSG_NEW_MISSION_INTERRUPTED,
        MSG_BONUS_FLICK_POWER_USED,
        MSG_BONUS_STRONG_GRIP_POWER_USED,
        MSG_BONUS_MAGNET_CLAW_POWER_USED,
        MSG_BONUS_LASER_POWER_USED,
        MSG_BONUS_PHASE_OUT_POWER_USED,
        MSG_BONUS_TRACTOR_BEAM_POWER_USED,
        MSG_EXTRA_GRABS,
        MSG_EXTRA_XP,
        MSG_EXTRA_COINS,
        MSG_COIN_SHOWER,
        MSG_FAST_CLAW,
        MSG_NEW_CLAW_AVAILABLE,
        MSG_NEW_FRAME_AVAILABLE,
        MSG_NEW_JOYSTICK_AVAILABLE,
        MSG_NEW_MACHINE_ITEM_AVAILABLE,
        MSG_OUT_OF_GRABS,
        MSG_COLLECTION_BONUS,
        MSG_PUZZLE_SCREEN_COMPLETE,
        MSG_PUZZLE_PIECE_COLLECTED,
        MSG_BONUS_ENERGY,
        MSG_ENERGY_MAX_INCREASE,
        MSG_BONUS_COINS_XP,
        MSG_GEM_COLLECTED,
        MSG_SPACE_MACHINE_UNLOCKED,
        MSG_GEM_BOOST,
        MSG_SIZE,
    }

    public enum MessageLocations
    {
        LOC_TOP,
        LOC_CENTER,
        LOC_BOTTOM,
        LOC_LEFT,
        LOC_RIGHT,
        LOC_TOP_LEFT,
        LOC_TOP_RIGHT,
        LOC_BOT_LEFT,
        LOC_BOT_RIGHT,
        LOC_CENTER_ROTATED,
    }

    // STORE VALUES FROM MESSAGE LOCATIONS HERE //
    [SerializeField] private float m_start_relative_scale;
    /// <summary>
    /// Passed to every item in init as the scale it grows to.
    /// </summary>
    [SerializeField] private float m_max_relative_scale;
    [SerializeField] private Transform m_top_message_location;
    [SerializeField] private Transform m_center_message_location;
    [SerializeField] private Transform m_bottom_message_location;
    [SerializeField] private Transform m_left_message_location;
    [SerializeField] private Transform m_right_message_location;
    [SerializeField] private Transform m_top_left_message_location;
    [SerializeField] private Transform m_top_right_message_location;
    [SerializeField] private Transform m_bottom_left_message_location;
    [SerializeField] private Transform m_bottom_right_message_location;
    [SerializeField] private Transform m_center_rotated_message_location;
    [SerializeField] private MessageItem[] m_display_messages;
    [SerializeField] private float m_iphone_size_increase_factor;
    [SerializeField] private UIPanelBase m_main_panel;     // Messages that may not pop up outside main are skipped while it is away //

    private MessageItem[] m_messages;
    private Transform[] m_positions;
    /// <summary>
    /// Above zero while a message displays. Queued messages wait until it is back to zero.
    /// </summary>
    private int m_messages_showing;

    static private MessageManager s_instance = null;

    private void Awake()
    {
        if (s_instance != null)
        {
            // Only this component is destroyed; the duplicate's GameObject stays.
            Destroy(this);
            return;
        }
        s_instance = this;
    }

    public void init()
    {
        m_messages = m_display_messages;
        // One slot per MessageLocations value, LOC_TOP through LOC_CENTER_ROTATED, which is ten. A
        // new location needs both a slot size and an assignment here.
        m_positions = new Transform[(int)MessageLocations.LOC_CENTER_ROTATED + 1];
        m_positions[(int)MessageLocations.LOC_TOP] = m_top_message_location;
        m_positions[(int)MessageLocations.LOC_CENTER] = m_center_message_location;
        m_positions[(int)MessageLocations.LOC_BOTTOM] = m_bottom_message_location;
        m_positions[(int)MessageLocations.LOC_LEFT] = m_left_message_location;
        m_positions[(int)MessageLocations.LOC_RIGHT] = m_right_message_location;
        m_positions[(int)MessageLocations.LOC_TOP_LEFT] = m_top_left_message_location;
        m_positions[(int)MessageLocations.LOC_TOP_RIGHT] = m_top_right_message_location;
        m_positions[(int)MessageLocations.LOC_BOT_LEFT] = m_bottom_left_message_location;
        m_positions[(int)MessageLocations.LOC_BOT_RIGHT] = m_bottom_right_message_location;
        m_positions[(int)MessageLocations.LOC_CENTER_ROTATED] = m_center_rotated_message_location;

        for (int i = 0; i < m_display_messages.Length; ++i)
        {
            m_display_messages[i].init(m_start_relative_scale, m_max_relative_scale);
        }
    }

    // Use this when we just want to display a status message //
    static public void display_message_static(MessageTypes message_type)
    {
        if (s_instance == null)
        {
            Debug.LogError("No MessageManager initialized.");
            return;
        }
        s_instance.display_message(message_type, "");
    }

    // Use this when we have some message we want to display //
    // Basically only for boosts / powerups //
    static public void display_message_static(MessageTypes message_type, string message_text)
    {
        if (s_instance == null)
        {
            Debug.LogError("No MessageManager initialized.");
            return;
        }
        s_instance.display_message(message_type, message_text);
    }

    public void display_message(MessageTypes message_type, string message_text)
    {
        // Values outside 0 to MSG_SIZE - 1, including MSG_NONE, are dropped silently.
        if (message_type < 0 || message_type >= MessageTypes.MSG_SIZE)
            return;     // This is bad //

        StartCoroutine(process_message(message_type, message_text));
    }

    // Shows the message of that type once no other message is playing //
    private System.Collections.IEnumerator process_message(MessageTypes message_type, string message_text)
    {
        // When several queued messages resume in the same frame, the first one raises the counter
        // before the others check it, so only one plays at a time.
        while (m_messages_showing > 0)
            yield return null;

        foreach (MessageItem item in m_messages)
        {
            if (item.get_message_type() != message_type)
                continue;
            // A message that must stay in main is dropped, not deferred, when the main panel is
            // away.
            if (!item.can_pop_up_outside_main() && !m_main_panel.showingPanel)
                yield break;

            inc_message_counter();
            // Yielding the item's enumerator makes this coroutine wait until the whole display
            // finishes. Only the first matching item is used, and a type with no item shows
            // nothing.
            yield return item.display(m_positions, message_text);
            dec_message_counter();
            yield break;
        }
    }

    // Increment to indicate a message is already playing
    public void inc_message_counter()
    {
        // Public, so other code can also hold queued messages back while it shows something.
        m_messages_showing++;
    }

    // Decrement to indicate that message is finished
    public void dec_message_counter()
    {
        m_messages_showing--;
    }
}
