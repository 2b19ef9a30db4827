using UnityEngine;

public abstract class GameBase : MonoBehaviour
{
    /// <summary>
    /// Raised with the old and new version so subscribers can patch saved data.
    /// </summary>
    public delegate void UpdateVersionDelegate(float from_version, float to_version);

    public enum TimeUnits
    {
        /// <summary>
        /// Units for consumable regeneration time. The online time is stored in these units; the
        /// offline time is always stored in seconds.
        /// </summary>
        second = 0,
        minute = 1,
        hour = 2,
    }

    [SerializeField]
    protected string m_game_name;
    [SerializeField]
    protected string m_consumable_name; // consumable name to display on HUD
    private static TimeUnits s_online_time_unit;        // specific to generating gifts while the game is open
    /// <summary>
    /// Defaults to 0 until set.
    /// </summary>
    private static float s_online_time_per_consumable = 0; // in units specified in above
    private static float s_offline_time_per_consumable; // in seconds
    private static TimeUnits s_offline_time_unit;                          // System time units for offline time display
    [SerializeField]
    protected int m_consumable_limit;
    [SerializeField]
    protected int m_consumable_start;
    private static float s_play_haven_interstitial_time;
    public static bool s_is_quitting_to_main;
    protected static float s_version;
    protected Camera m_main_camera; // the camera used to render the in-game objects
    protected float m_consumable_timer;
    protected float m_consumable_timer_start_val;
    protected int m_number_of_runs;
    protected int m_scene_number;
    protected UpdateVersionDelegate m_update_version_event;

    private static GameBase s_instance;

    private const string VERSION_KEY = "game_version";
    private const float CURRENT_VERSION = 1.0f;

    protected GameBase()
    {
        s_version = CURRENT_VERSION;
    }

    /// <summary>
    /// The last GameBase to wake becomes the shared instance, replacing any earlier one.
    /// </summary>
    private void Awake()
    {
        s_instance = this;
    }

    /// <summary>
    /// Get overall game data now that scene is loaded
    /// </summary>
    public virtual void init(int scene_number)
    {
        Player player = Player.get_instance();
        m_scene_number = scene_number;
        s_is_quitting_to_main = false;
        m_main_camera = Camera.main;
        s_online_time_per_consumable = scene_number == (int)MACHINE_TYPE.SPACE ? player.get_claw_cooldown_upgrade_space() : player.get_claw_cooldown_upgrade();
        // seconds, minutes or hours to seconds //
        m_consumable_timer_start_val = s_online_time_per_consumable * Mathf.Pow(60, (int)s_online_time_unit);
        m_consumable_timer = m_consumable_timer_start_val;
        Notification.set_regen_rate((int)m_consumable_timer_start_val, scene_number);
    }

    /// <summary>
    /// Counts down the online timer; each time it runs out the player gets a play, up to the limit.
    /// </summary>
    public virtual void update(Player player)
    {
        m_consumable_timer -= Time.deltaTime;
        if (m_consumable_timer > 0)
            return;

        m_consumable_timer = m_consumable_timer_start_val;
        if (player.get_consumables() < m_consumable_limit)
            player.increment_total_grabs(1);
    }

    /// <summary>
    /// Compares the saved version with the current one and triggers update_version when they
    /// differ.
    /// </summary>
    public void check_versioning()
    {
        float saved_version = PlayerPrefs.GetFloat(VERSION_KEY, 0);
        if (saved_version == s_version)
            return;

        update_version(saved_version, s_version);
        if (m_update_version_event != null)
            m_update_version_event(saved_version, s_version);
    }

    public void register_update_version_delegate(UpdateVersionDelegate callback)
    {
        m_update_version_event += callback;
    }

    protected virtual void update_version(float from_version, float to_version)
    {
        Debug.Log("Updating saved data from version " + from_version + " to " + to_version);
        PlayerPrefs.SetFloat(VERSION_KEY, to_version);
    }

    public static float get_version() { return s_version; }

    /// <summary>
    /// Seconds left until the next play comes back.
    /// </summary>
    public float get_consumable_timer() { return m_consumable_timer; }
    public int get_scene_number()
    {
        return m_scene_number;
    }
}
