using UnityEngine;

public class TimerItem : MonoBehaviour
{
    /// <summary>
    /// Starts a countdown from a fixed lifetime in seconds.
    /// </summary>
    public void init_float(float lifetime, string title)
    {
    }

    public void init_delegate(TimerSystem.GetTimeDelegate time_delegate, string title)
    {
    }

    public void add_time(float time)
    {
    }

    /// <summary>
    /// Shifts this timer by diff, for example when the timers stacked above it are removed.
    /// </summary>
    public void move_timer(Vector3 diff)
    {
    }

    [SerializeField]
    private TextMesh m_name_text_mesh;
    [SerializeField]
    private TextMesh m_timer_text_mesh;
    private float m_lifetime;
    /// <summary>
    /// Used by timers created through init_delegate in place of m_lifetime.
    /// </summary>
    private TimerSystem.GetTimeDelegate m_get_time_delegate;
    private float m_timer_lerp_time;
    private bool m_move_timer_coroutine_running;
}
