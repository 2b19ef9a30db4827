using UnityEngine;

public partial class MissionHUD : MonoBehaviour
{
    private const float RESET_BAR_MULTIPLIER = 2.5f;

    [SerializeField] private UIProgressBar m_progress_bar;
    [SerializeField] private float m_progress_update_speed;
    [SerializeField] private TextMesh m_mission_text_mesh;
    [SerializeField] private TextMesh m_progress_text_mesh;
    [SerializeField] private SpriteBase m_new_mission_sprite;

    private float m_amount;
    private float m_completion_amount;

    private bool m_animate_new_mission_text_coroutine_lock;
    private float m_animation_total_duration;
    private float m_animation_scale_transition_duration;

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
        reset_bar(m_completion_amount);
    }

    public void set_text(string new_mission_text, string new_progress_text, bool should_animate)
    {
        if (should_animate)
        {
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

    public void reset_bar(float bar_value)
    {
    }

    private void initial_text_setup()
    {
        MissionManager mission_manager = Player.get_instance().get_mission_manager();

        set_text(mission_manager.mission_description(),
                mission_manager.mission_progress_description(),
                false);
    }

    // Shrinks the old text away, swaps in the new one and grows it back //
    private System.Collections.IEnumerator animate_new_mission_text(string new_mission_text, string new_progress_text)
    {
        Transform text_transform = m_mission_text_mesh.transform;
        Vector3 base_scale = text_transform.localScale;
        float time = 0.0f;

        while (time < m_animation_scale_transition_duration)
        {
            time += Time.deltaTime;
            text_transform.localScale = base_scale * (1.0f - Mathf.Clamp01(time / m_animation_scale_transition_duration));
            yield return null;
        }

        m_mission_text_mesh.text = new_mission_text;
        m_progress_text_mesh.text = new_progress_text;

        time = 0.0f;
        while (time < m_animation_total_duration - m_animation_scale_transition_duration)
        {
            time += Time.deltaTime;
            text_transform.localScale = base_scale * Mathf.Clamp01(time / m_animation_scale_transition_duration);
            yield return null;
        }

        text_transform.localScale = base_scale;
        m_animate_new_mission_text_coroutine_lock = false;
    }
}
