/*
 * Stacks TimerItems in a column under m_timer_position, each m_delta_y below the one before, and
 * keeps the column packed as timers end. m_current_position is the offset where the next new timer
 * goes. init must run before add_timer or update, because it creates the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimerSystem : MonoBehaviour
{
    public void init()
    {
        m_timer_items = new List<TimerItem>();
        m_current_position = 0f;
    }

    /// <summary>
    /// Drops the timers that ended (they destroy themselves) and moves the ones below them up.
    /// </summary>
    public void update()
    {
        // The loop runs backwards so that RemoveAt does not shift entries it has not visited yet.
        // A destroyed TimerItem compares equal to null.
        for (int i = m_timer_items.Count - 1; i >= 0; --i)
        {
            if (m_timer_items[i] != null)
                continue;

            m_timer_items.RemoveAt(i);
            m_current_position -= m_delta_y;
            // Every timer after the removed one moves up one step. With a step of 1 and timers at
            // 0, −1 and −2, removing the middle one moves the last to −1, and the next new timer
            // goes at −2.
            for (int j = i; j < m_timer_items.Count; ++j)
                m_timer_items[j].move_timer(new Vector3(0f, m_delta_y, 0f));
        }
    }

    /// <summary>
    /// A timer with the title of one already running extends it instead of stacking a new one.
    /// </summary>
    public void add_timer(float time, string title)
    {
        foreach (TimerItem timer in m_timer_items)
        {
            // Matches on the GameObject name, which create_timer sets to the title. Timers added
            // through a delegate are never merged.
            if (timer != null && timer.name == title)
            {
                timer.add_time(time);
                return;
            }
        }

        create_timer(title).init_float(time, title);
    }

    public void add_timer(GetTimeDelegate get_time_delegate, string title)
    {
        create_timer(title).init_delegate(get_time_delegate, title);
    }

    private TimerItem create_timer(string title)
    {
        TimerItem timer = (TimerItem)Instantiate(m_timer_prefab);
        timer.name = title;
        timer.transform.SetParent(m_timer_position, false);
        // The offset is negated so that the column grows downward.
        timer.transform.localPosition = new Vector3(0f, -m_current_position, 0f);
        m_current_position += m_delta_y;
        m_timer_items.Add(timer);
        return timer;
    }

    [SerializeField]
    private TimerItem m_timer_prefab;
    [SerializeField]
    private Transform m_timer_position;
    [SerializeField]
    private float m_delta_y;
    private List<TimerItem> m_timer_items;
    private float m_current_position;

    public delegate float GetTimeDelegate();
}
