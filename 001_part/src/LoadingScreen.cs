/*
 * Shows a random hint in a box fitted to it, then ticks through dot_text frames every half second,
 * and after the last frame loads the next scene. The scene comes from the SCENE_TO_LOAD key in
 * PlayerPrefs when one is set. The very first load always opens m_initial_scene_to_load.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    /// <summary>
    /// Hints are broken into lines of at most 25 characters before the box is sized.
    /// </summary>
    private const int MAX_LINE_LENGTH = 25;
    private const float TIME_BETWEEN_TICKS = 0.5f;  // In seconds //

    [SerializeField] private string m_initial_scene_to_load;
    [SerializeField] private string m_default_scene_to_load;
    [SerializeField] private PackedSprite m_hint_text_box;
    [SerializeField] private TextMesh m_hint_text_mesh;

    [SerializeField] private string[] m_hint_strings;

    [SerializeField] private bool m_turn_off_loading;

    [SerializeField] private TextMesh m_dotdotdot;
    [SerializeField] private string[] dot_text;

    [SerializeField] private Notification m_notification_prefab;

    [SerializeField] private NetworkStateManager m_network_state_manager;

    private float time_count = 0.0f;

    private int animation_index = 0;
    /// <summary>
    /// Static, so it survives scene loads. It is false only until the first time this screen loads
    /// a scene.
    /// </summary>
    private static bool s_has_started = false;

    void Start()
    {
        Notification.create_instance(m_notification_prefab);

        // SET RANDOM HINT TEXT //
        int num_of_candidates = m_hint_strings.Length;

        if (num_of_candidates > 0)
        {
            m_hint_text_mesh.text = Utilities.break_text(
                m_hint_strings[Utilities.RANDOM_INT(0, num_of_candidates - 1)],
                MAX_LINE_LENGTH);

            // ADJUST BOX SIZE //
            m_hint_text_box.ResizeHeight(m_hint_text_mesh.GetComponent<Renderer>().bounds.size.y);
            m_hint_text_box.ResizeWidth(m_hint_text_mesh.GetComponent<Renderer>().bounds.size.x);
        }
    }

    void Update()
    {
        time_count += Time.deltaTime;
        if (time_count < TIME_BETWEEN_TICKS)
            return;
        // Subtracting rather than zeroing keeps the leftover time, so ticks stay 0.5 seconds apart
        // on average. With three dot frames, the load happens on the fourth tick, after about 2
        // seconds.
        time_count -= TIME_BETWEEN_TICKS;

        if (animation_index < dot_text.Length)
        {
            m_dotdotdot.text = dot_text[animation_index++];
            return;
        }

        // DOTS DONE: LOAD THE SCENE THE MENU CHOSE, ELSE THE FIRST OR DEFAULT ONE; A START ALWAYS OPENS THE FIRST //
        string scene = PlayerPrefs.GetString(TEXT_CONSTANTS.SCENE_TO_LOAD, "");
        // Cleared so a stale choice is never reused on a later visit.
        PlayerPrefs.DeleteKey(TEXT_CONSTANTS.SCENE_TO_LOAD);
        if (scene.Length == 0 || !s_has_started)
            scene = s_has_started ? m_default_scene_to_load : m_initial_scene_to_load;
        s_has_started = true;
        // Disabling stops Update, so LoadLevel is not called again while the load is under way.
        enabled = false;
        Application.LoadLevel(scene);
    }
}
