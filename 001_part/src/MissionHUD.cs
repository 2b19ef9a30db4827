/*
 * Shows the current mission's text and its progress bar. init subscribes to the manager's progress
 * event and sets the bar and text without animation. Each progress event animates the bar from the
 * last known ratio to the new one. A ratio of exactly zero counts as a new mission: the bar runs
 * back faster, and the new text shrinks out and grows in. A lock lets only one text animation run
 * at a time.
 */
using UnityEngine;

public partial class MissionHUD : MonoBehaviour
{
    /// <summary>
    /// With m_progress_update_speed 0.4, a new-mission reset runs at 1.0.
    /// </summary>
    private const float RESET_BAR_MULTIPLIER = 2.5f;

    [SerializeField] private UIProgressBar m_progress_bar;
    [SerializeField] private float m_progress_update_speed;
    [SerializeField] private TextMesh m_mission_text_mesh;
    [SerializeField] private TextMesh m_progress_text_mesh;
    [SerializeField] private SpriteBase m_new_mission_sprite;

    private float m_amount;
    private float m_completion_amount;

    private bool m_animate_new_mission_text_coroutine_lock;
    /// <summary>
    /// Set in init to a total of 1 second and a quarter of that, 0.25 seconds, for the shrink.
    /// </summary>
    private float m_animation_total_duration;
    private float m_animation_scale_transition_duration;

    // THE MISSION MANAGER OUTLIVES THE SCENE //
    private void OnDestroy()
    {
        Player.get_instance().get_mission_manager().m_onprogress_event -= mission_updated;
    }

    public void init(MissionInfoScreen mission_info_screen)
    {
        Player player = Player.get_instance();
        MissionManager mission_manager = player.get_mission_manager();

        mission_manager.m_onprogress_event += mission_updated;

        m_animate_new_mission_text_coroutine_lock = false;
        m_animation_total_duration = 1.0f;
        m_animation_scale_transition_duration = m_animation_total_duration / 4.0f;

        initial_text_setup();
    }

    // Call this whenever we update the progress //
    public void update()
    {
        Player player = Player.get_instance();
        MissionManager mission_manager = player.get_mission_manager();

        set_text(mission_manager.mission_description(),
                mission_manager.mission_progress_description(),
                false);
    }

    private void mission_updated()
    {
        // The previously stored ratio is the bar's starting point. reset_bar then stores the new
        // ratio.
        reset_bar(m_completion_amount);
    }

    public void set_text(string new_mission_text, string new_progress_text, bool should_animate)
    {
        if (should_animate)
        {
            // An animated request made while one is running is dropped, and its text is not
            // applied.
            if (!m_animate_new_mission_text_coroutine_lock)
            {
                m_animate_new_mission_text_coroutine_lock = true;
                StartCoroutine(animate_new_mission_text(new_mission_text, new_progress_text));
            }
        }
        else
        {
            m_mission_text_mesh.text = new_mission_text;
            m_progress_text_mesh.text = new_progress_text;
        }
    }

    // A new mission starts at zero: the bar runs back to the start RESET_BAR_MULTIPLIER times
    // faster and the new text animates in; otherwise the bar moves on to the progress //
    public void reset_bar(float bar_value)
    {
        MissionManager mission_manager = Player.get_instance().get_mission_manager();
        m_completion_amount = mission_manager.mission_progress_ratio();
        // Only a ratio of exactly zero counts as a new mission.
        bool new_mission = m_completion_amount == 0.0f;
        float speed = new_mission ? m_progress_update_speed * RESET_BAR_MULTIPLIER : m_progress_update_speed;

        m_progress_bar.GetComponent<SimpleProgressBarAnimation>().animate(bar_value, m_completion_amount, speed);
        set_text(mission_manager.mission_description(),
                mission_manager.mission_progress_description(),
                new_mission);
    }

    private void initial_text_setup()
    {
        MissionManager mission_manager = Player.get_instance().get_mission_manager();

        m_new_mission_sprite.Hide(true);
        m_completion_amount = mission_manager.mission_progress_ratio();
        m_progress_bar.value = m_completion_amount;
        set_text(mission_manager.mission_description(),
                mission_manager.mission_progress_description(),
                false);
    }

    // The new-mission sprite shows, the old text shrinks away, the new one grows back over the
    // rest of the animation, then the lock opens //
    private System.Collections.IEnumerator animate_new_mission_text(string new_mission_text, string new_progress_text)
    {
        Transform text_transform = m_mission_text_mesh.transform;
        Vector3 base_scale = text_transform.localScale;

        m_new_mission_sprite.Hide(false);

        for (float time = 0.0f; time < m_animation_scale_transition_duration; time += Time.deltaTime)
        {
            // Shrinks linearly to zero: at 0.125 seconds the text is at half its base scale.
            text_transform.localScale = base_scale * (1.0f - time / m_animation_scale_transition_duration);
            yield return null;
        }

        m_mission_text_mesh.text = new_mission_text;
        m_progress_text_mesh.text = new_progress_text;

        for (float time = m_animation_scale_transition_duration; time < m_animation_total_duration; time += Time.deltaTime)
        {
            // Grows from zero at 0.25 seconds to full scale at 0.5 seconds, where the clamp holds
            // it until the 1-second total.
            text_transform.localScale = base_scale * Mathf.Clamp01(time / m_animation_scale_transition_duration - 1.0f);
            yield return null;
        }

        // Restores the exact base scale, which the last frame may have missed.
        text_transform.localScale = base_scale;
        m_new_mission_sprite.Hide(true);
        m_animate_new_mission_text_coroutine_lock = false;
    }
}
