using UnityEngine;

public class MessageItem : MonoBehaviour
{
    [SerializeField] private MessageManager.MessageTypes m_message_type;
    [SerializeField] private MessageManager.MessageLocations m_message_locations;
    [SerializeField] private float m_percent_of_time_animating;
    [SerializeField] private float m_message_lifetime;
    [SerializeField] private bool m_can_pop_up_outside_main;

    private float m_start_scale;
    private float m_max_scale;

    public void init(float start_scale, float max_scale)
    {
        m_start_scale = start_scale;
        m_max_scale = max_scale;
    }
}
