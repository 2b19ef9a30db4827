/*
 * One countdown row on screen. init_float counts down a lifetime of its own by frame time, while
 * init_delegate reads the time left from a delegate every frame. When the time left reaches zero
 * or below, the row destroys its GameObject, and TimerSystem then sees the entry as null and
 * closes the gap. move_timer slides the row, and moves that arrive while a slide is running are
 * merged into it.
 */
using System.Collections;
using UnityEngine;

public class TimerItem : MonoBehaviour
{
    private const float MOVE_TIME = 0.25f;

    public void init_float(float lifetime, string title)
    {
        m_lifetime = lifetime;
        m_get_time_delegate = null;
        m_name_text_mesh.text = title;
        show_time(lifetime);
    }

    public void init_delegate(TimerSystem.GetTimeDelegate time_delegate, string title)
    {
        m_get_time_delegate = time_delegate;
        m_name_text_mesh.text = title;
        show_time(time_delegate());
    }

    public void add_time(float time)
    {
        m_lifetime += time;
    }

    /// <summary>
    /// During a slide, the offset is added to the current target, so two moves of d end at the
    /// start position + 2d, still reached within the one MOVE_TIME slide.
    /// </summary>
    public void move_timer(Vector3 diff)
    {
        if (!m_move_timer_coroutine_running)
            m_target_position = transform.localPosition;

        m_target_position += diff;
        if (!m_move_timer_coroutine_running)
            StartCoroutine(move_timer_coroutine());
    }

    private IEnumerator move_timer_coroutine()
    {
        m_move_timer_coroutine_running = true;
        Vector3 start_position = transform.localPosition;

        for (m_timer_lerp_time = 0f; m_timer_lerp_time < MOVE_TIME; m_timer_lerp_time += Time.deltaTime)
        {
            transform.localPosition = Vector3.Lerp(start_position, m_target_position, m_timer_lerp_time / MOVE_TIME);
            yield return null;
        }

        transform.localPosition = m_target_position;
        m_move_timer_coroutine_running = false;
    }

    /// <summary>
    /// Counts down; an ended timer destroys itself and TimerSystem moves the others up.
    /// </summary>
    private void Update()
    {
        if (m_get_time_delegate == null)
            m_lifetime -= Time.deltaTime;

        float time_left = m_get_time_delegate != null ? m_get_time_delegate() : m_lifetime;
        if (time_left <= 0f)
            Destroy(gameObject);
        else
            show_time(time_left);
    }

    private void show_time(float time_left)
    {
        // Rounding up means 0.2 s shows 0:01, not 0:00. For example, 75.3 s becomes 76, shown as
        // 1:16.
        int seconds = Mathf.CeilToInt(time_left);
        m_timer_text_mesh.text = string.Format("{0}:{1:00}", seconds / 60, seconds % 60);
    }

    [SerializeField]
    private TextMesh m_name_text_mesh;
    [SerializeField]
    private TextMesh m_timer_text_mesh;
    private float m_lifetime;
    private TimerSystem.GetTimeDelegate m_get_time_delegate;
    private float m_timer_lerp_time;
    private bool m_move_timer_coroutine_running;
    private Vector3 m_target_position;
}
