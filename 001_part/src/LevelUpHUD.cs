/*
 * Animates one or more XP bars and plays the level-up sequence. Updates arrive as coroutines, and
 * while a level-up is playing they wait on m_progress_bar_waiting_to_level. A value of 1 or more
 * fills every bar and raises s_level_up_event. It then waits until the running count of level-up
 * transforms drops to zero, resets the bars to empty and only then releases the wait. init must
 * run first, since it sizes the per-bar arrays and clears the flags.
 */
using System.Collections;
using UnityEngine;

public class LevelUpHUD : MonoBehaviour
{
    [SerializeField] private UIProgressBar[] m_progress_bar;
    /// <summary>
    /// One speed per bar, indexed in step with m_progress_bar.
    /// </summary>
    [SerializeField] private float[] m_progress_update_speed;
    [SerializeField] private bool m_level_using_panel;
    [SerializeField] private GameObject m_level_icon;
    [SerializeField] private TextMesh m_level_icon_text_mesh;
    [SerializeField] private float m_level_icon_transition_time;
    [SerializeField] private UIPanel m_bonus_icon;       // needs EZTransition
    [SerializeField] private float m_bonus_change_time;
    [SerializeField] private float m_xp_bar_reset_time;

    private UIPanel m_level_icon_panel;
    private PackedSprite m_level_icon_sprite;
    private GameObject[] m_current_bonus_sprite;

    /// <summary>
    /// Set while a level-up runs. Updates queued meanwhile wait on it, so none can move the bars
    /// during the fill, the icon change or the reset.
    /// </summary>
    private bool m_progress_bar_waiting_to_level;
    private bool[] m_progress_bar_coroutine_running;
    private float[] m_progress_bar_target_value;
    private PackedSprite m_next_sprite;

    // Track how many level-up transforms are still running
    private int m_level_up_transforms_running;

    /// <summary>
    /// Raised when the bar fills and a level is gained.
    /// </summary>
    public static event System.Action s_level_up_event;

    public void init(float initial_progress_bar_value, int player_level, LevelManager level_manager)
    {
        m_progress_bar_target_value = new float[m_progress_bar.Length];
        m_progress_bar_coroutine_running = new bool[m_progress_bar.Length];

        for (int i = 0; i < m_progress_bar.Length; ++i)
        {
            m_progress_bar[i].value = initial_progress_bar_value;
            m_progress_bar_target_value[i] = initial_progress_bar_value;
            m_progress_bar_coroutine_running[i] = false;
        }

        m_progress_bar_waiting_to_level = false;
        m_level_up_transforms_running = 0;
    }

    /// <summary>
    /// new_value is the fill for cur_level; 1 or more fills the bar, levels up and starts the next
    /// level's bar from empty. Waits for a level-up still playing.
    /// </summary>
    public void update_progress_bar_yielding(float new_value, LevelManager level_mgr, int cur_level)
    {
        StartCoroutine(update_progress_bar_coroutine(new_value, level_mgr, cur_level));
    }

    private IEnumerator update_progress_bar_coroutine(float new_value, LevelManager level_mgr, int cur_level)
    {
        while (m_progress_bar_waiting_to_level)
            yield return null;

        // The label shows the current level before any animation, then advances after the
        // level-up.
        m_level_icon_text_mesh.text = cur_level.ToString();
        if (new_value < 1f)
        {
            update_progress_bar(new_value);
            yield break;
        }

        m_progress_bar_waiting_to_level = true;
        update_progress_bar(1f);
        // Every bar must reach full before the level-up starts, so the slowest bar sets the pace.
        for (int i = 0; i < m_progress_bar.Length; ++i)
            while (m_progress_bar[i].value < 1f)
                yield return null;

        // Counted before anything is started. With the panel it starts at once; otherwise iTween
        // starts it from level_up once the icon has scaled in. Each run of level_up_transform
        // decrements the count once.
        ++m_level_up_transforms_running;
        set_up_level_up(level_mgr, cur_level);
        if (m_level_using_panel)
            initiate_level_up_transform();

        while (m_level_up_transforms_running > 0)
            yield return null;

        // Shows the new level only after all transforms finish.
        m_level_icon_text_mesh.text = (cur_level + 1).ToString();
        // Each bar animates from full to empty at speed 1 / m_xp_bar_reset_time, and the wait
        // below lasts that same time before the flag is released.
        for (int i = 0; i < m_progress_bar.Length; ++i)
            m_progress_bar[i].gameObject.GetComponent<SimpleProgressBarAnimation>().animate(1f, 0f, 1f / m_xp_bar_reset_time);

        yield return new WaitForSeconds(m_xp_bar_reset_time);
        m_progress_bar_waiting_to_level = false;
    }

    // Sent by iTween once the new level icon has scaled in
    private void level_up()
    {
        initiate_level_up_transform();
    }

    private void set_up_level_up(LevelManager level_mgr, int cur_level)
    {
        if (!m_level_using_panel)
        {
            // On the first level-up m_level_icon_sprite is still null, so set_up_sprite takes the
            // PackedSprite from m_level_icon.
            set_up_sprite(m_level_icon_sprite);
            // With no LevelManager the icon keeps its current sprite.
            if (level_mgr != null)
                m_level_icon_sprite.SetSprite(level_mgr.get_arcade_sprite_name_for_level(cur_level + 1));
            // Scales the icon from the zero scale set in set_up_sprite up to one.
            iTween.ScaleTo(m_level_icon,
                            iTween.Hash("scale", Vector3.one, "time", m_level_icon_transition_time,
                                        "oncompletetarget", gameObject, "oncomplete", "level_up"));
        }

        if (s_level_up_event != null)
            s_level_up_event();
    }

    private void update_progress_bar(float new_value)
    {
        for (int i = 0; i < m_progress_bar.Length; ++i)
        {
            // Only a value that differs from the bar's current one starts an animation, in either
            // direction.
            if (m_progress_bar[i].value < new_value)
            {
                m_progress_bar[i].gameObject.GetComponent<SimpleProgressBarAnimation>().animate(m_progress_bar[i].value, new_value, m_progress_update_speed[i]);
            }
            else if (m_progress_bar[i].value > new_value)
            {
                m_progress_bar[i].gameObject.GetComponent<SimpleProgressBarAnimation>().animate(m_progress_bar[i].value, new_value, m_progress_update_speed[i]);
            }
        }
    }

    public void initiate_level_up_transform()
    {
        StartCoroutine(level_up_transform());
    }

    private IEnumerator level_up_transform()
    {
        if (!m_level_using_panel)
        {
            m_level_icon_sprite.SetSprite(m_next_sprite.Name);

            // In the icon path, this waits until the icon has reached full scale.
            while (m_level_icon_sprite.gameObject.transform.localScale != Vector3.one)
                yield return null;
        }

        UIRenderer ui_render = m_bonus_icon.GetComponent<UIRenderer>();

        if (ui_render[0].alpha >= 1f)
            ++ui_render[0].alpha;

        // Holds until the bonus icon is fully opaque. Only then does the count drop and the
        // waiting update go on.
        while (ui_render[0].alpha < 1f)
            yield return null;

        m_level_up_transforms_running--;

        yield break;
    }

    /// <summary>
    /// Readies the level icon sprite to scale in from nothing.
    /// </summary>
    private void set_up_sprite(PackedSprite sprite)
    {
        if (sprite == null)
            sprite = m_level_icon.GetComponent<PackedSprite>();

        m_level_icon_sprite = sprite;
        m_next_sprite = sprite;
        // Starting from zero lets the iTween scale in update_progress_bar_coroutine grow the icon
        // into view.
        sprite.transform.localScale = Vector3.zero;
    }
}
