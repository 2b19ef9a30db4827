using UnityEngine;

/// <summary>
/// An on-screen notice with a title and message that, if asked, closes after its time runs out; the
/// callback then hears that it was not confirmed.
/// </summary>
public class NotificationTimer : MonoBehaviour
{
    public delegate void CloseDelegate(bool confirmed);

    private CloseDelegate m_on_close;
    private float m_time_left;
    private bool m_closes_on_time;

    /// <summary>
    /// Callback for notices whose answer does not matter: it is meant to do nothing.
    /// </summary>
    public static void DontCare(bool confirmed)
    {
    }

    /// <summary>
    /// confirm_text names the confirm button; an empty one shows none.
    /// </summary>
    public static void create_timer_with_confirm(string title, string message, string confirm_text, CloseDelegate on_close, float time, bool closes_on_time)
    {
        GameObject notice = new GameObject("NotificationTimer");

        TextMesh text_mesh = notice.AddComponent<TextMesh>();
        text_mesh.text = title + "\n" + message + (string.IsNullOrEmpty(confirm_text) ? "" : "\n" + confirm_text);

        NotificationTimer timer = notice.AddComponent<NotificationTimer>();
        timer.m_on_close = on_close;
        timer.m_time_left = time;
        timer.m_closes_on_time = closes_on_time;
    }

    private void Update()
    {
        if (!m_closes_on_time)
            return;

        m_time_left -= Time.deltaTime;

        if (m_time_left <= 0.0f)
        {
            m_closes_on_time = false;
            Destroy(gameObject);

            if (m_on_close != null)
                m_on_close(false);
        }
    }
}
