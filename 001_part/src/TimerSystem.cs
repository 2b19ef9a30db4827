using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the on-screen countdown timers and stacks them below m_timer_position.
/// </summary>
public class TimerSystem : MonoBehaviour
{
    public void init()
    {
    }

    public void update()
    {
    }

    [SerializeField]
    private TimerItem m_timer_prefab;
    [SerializeField]
    private Transform m_timer_position;
    [SerializeField]
    private float m_delta_y;
    /// <summary>
    /// One entry per on-screen timer.
    /// </summary>
    private List<TimerItem> m_timer_items;
    /// <summary>
    /// Vertical offset for the next timer, stepped by m_delta_y.
    /// </summary>
    private float m_current_position;

    /// <summary>
    /// Returns a time value in seconds; it lets a timer follow a changing value instead of a fixed
    /// lifetime.
    /// </summary>
    public delegate float GetTimeDelegate();
}
