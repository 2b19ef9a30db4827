/*
 * A single pop-up message that MessageManager plays. init stores the scales and hides it. display
 * places it at the position for its location, swaps in any given text, grows it from the start
 * scale to the max scale, holds it for the rest of its lifetime, then restores its text and hides
 * it again.
 */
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
        // Stays hidden until display is called.
        gameObject.SetActive(false);
    }

    public MessageManager.MessageTypes get_message_type() { return m_message_type; }
    public bool can_pop_up_outside_main() { return m_can_pop_up_outside_main; }

    // Shows the message at its location, growing from the start to the max scale over its animating share of its lifetime, then hides it //
    public System.Collections.IEnumerator display(Transform[] positions, string message_text)
    {
        // Mathf.Lerp clamps, so the message reaches max scale at the end of this time and holds
        // there. For example, a lifetime of 2 with 0.25 animating grows over 0.5 seconds and holds
        // for 1.5.
        float animating_time = m_message_lifetime * m_percent_of_time_animating;
        // The location enum's value indexes the positions array that MessageManager.init builds.
        transform.position = positions[(int)m_message_locations].position;
        gameObject.SetActive(true);
        TextMesh text_mesh = GetComponentInChildren<TextMesh>();
        // The prefab's text is restored at the end, so later displays with an empty string show it
        // again.
        string default_text = text_mesh.text;
        if (message_text.Length > 0)
            text_mesh.text = message_text;

        for (float time = 0; time < m_message_lifetime; time += Time.deltaTime)
        {
            transform.localScale = Vector3.one * Mathf.Lerp(m_start_scale, m_max_scale, time / animating_time);
            yield return null;
        }
        text_mesh.text = default_text;
        gameObject.SetActive(false);
    }
}
