using UnityEngine;

/// <summary>
/// Moves the UIProgressBar on the same object from one value to another at a set speed.
/// </summary>
public class SimpleProgressBarAnimation : MonoBehaviour
{
    private UIProgressBar m_progress_bar;
    private float m_target_value;
    private float m_speed;
    private bool m_animating = false;

    /// <summary>
    /// speed is in bar units per second.
    /// </summary>
    public void animate(float from_value, float to_value, float speed)
    {
        m_progress_bar = GetComponent<UIProgressBar>();
        m_progress_bar.value = from_value;
        m_target_value = to_value;
        m_speed = speed;
        m_animating = true;
    }

    private void Update()
    {
        if (!m_animating)
            return;

        m_progress_bar.value = Mathf.MoveTowards(m_progress_bar.value, m_target_value, m_speed * Time.deltaTime);

        if (m_progress_bar.value == Mathf.Clamp01(m_target_value))
            m_animating = false;
    }
}
