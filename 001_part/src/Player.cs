/*
 * Holds the single player profile as a lazily created singleton. The private constructor reads
 * every value from PlayerPrefs, with a default for each. Getters and setters change only the
 * in-memory copy, and SaveToDisk writes everything back and flushes it. Several values come as
 * arcade and space pairs, and plays, the current level and the backstock rank pick one member of
 * the pair through m_using_premium_machines, so set_using_premium_machines must be called before
 * those are read or changed. The daily-bonus, experience and shop-unlock values bypass fields and
 * go straight to PlayerPrefs. Booleans are stored as the ints 1 and 0.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The one player profile: plays per machine, levels, currency, ranks and flags. Values are read
/// from PlayerPrefs when the instance is created and written back by SaveToDisk.
/// </summary>
public class Player
{
    /// <summary>
    /// Invariant-culture layout, month/day/year with 24-hour time, used for the default cooldown
    /// strings that the constructor builds.
    /// </summary>
    private const string DATE_FORMAT = "MM/dd/yyyy HH:mm:ss";
    private const int DAY_BUFFER_HOURS = 12;          // the main menu counts time from now + 12 hours
    private const float DEFAULT_CLAW_COOLDOWN_UPGRADE = 60.0f;  // seconds per play while playing

    /// <summary>
    /// PlayerPrefs keys, each paired with one field below; renaming a key leaves the value saved
    /// under the old name unread.
    /// </summary>
    private const string FIRST_TIME_LOGIN_KEY = "player_first_time_login";
    private const string FIRST_TIME_ARCADE_LOAD_MAIN_MENU_KEY = "player_first_time_arcade_load_main_menu";
    private const string START_TIME_KEY = "player_start_time";
    private const string TOTAL_GRABS_ARCADE_KEY = "player_total_grabs_arcade";
    private const string TOTAL_GRABS_SPACE_KEY = "player_total_grabs_space";
    private const string CONSUMABLES_INBOX_KEY = "player_consumables_inbox";
    private const string USING_PREMIUM_MACHINES_KEY = "player_using_premium_machines";
    private const string HAS_UNLOCKED_SPACE_KEY = "player_has_unlocked_space";
    private const string NEW_MACHINE_ADDED_KEY = "player_new_machine_added";
    private const string ARCADE_LEVEL_KEY = "player_arcade_level";
    private const string SPACE_LEVEL_KEY = "player_space_level";
    private const string CURRENCY_KEY = "player_currency";
    private const string CLAW_COOLDOWN_KEY = "player_claw_cooldown";
    private const string CLAW_COOLDOWN_SPACE_KEY = "player_claw_cooldown_space";
    private const string CLAW_COOLDOWN_UPGRADE_KEY = "player_claw_cooldown_upgrade";
    private const string CLAW_COOLDOWN_UPGRADE_SPACE_KEY = "player_claw_cooldown_upgrade_space";
    private const string ENERGY_REGEN_RANK_KEY = "player_energy_regen_rank";
    private const string ENERGY_REGEN_RANK_SPACE_KEY = "player_energy_regen_rank_space";
    private const string BACKSTOCK_RANK_KEY = "player_backstock_rank";
    private const string BACKSTOCK_RANK_SPACE_KEY = "player_backstock_rank_space";
    private const string LIKE_US_BUTTON_USED_KEY = "player_like_us_button_used";
    private const string RATE_US_BUTTON_USED_KEY = "player_rate_us_button_used";
    private const string KEEP_TRYING_LINK_BUTTONS_KEY = "player_keep_trying_link_buttons";
    private const string IGNORE_AD_WAIT_TIME_KEY = "player_ignore_ad_wait_time";

    /// <summary>
    /// Created by the first get_instance call and reused by every later one.
    /// </summary>
    private static Player s_instance = null;

    private bool m_first_time_login;
    private bool m_first_time_arcade_load_main_menu;
    private string m_start_time;
    /// <summary>
    /// Plays for each machine; the array length is NUMBER_OF_GAME_MODES (2) and it is indexed by
    /// (int)MACHINE_TYPE.
    /// </summary>
    private int[] m_total_grabs;
    private int m_consumables_inbox;
    private bool m_using_premium_machines;
    private bool m_has_unlocked_space;
    private bool m_new_machine_added;
    private int m_arcade_level;
    private int m_space_level;
    private int m_currency;
    /// <summary>
    /// Times are kept as DATE_FORMAT strings, so they go into PlayerPrefs and come back out
    /// unchanged.
    /// </summary>
    private string m_claw_cooldown;
    private string m_claw_cooldown_space;
    private float m_claw_cooldown_upgrade;
    private float m_claw_cooldown_upgrade_space;
    private int m_energy_regen_rank;
    private int m_energy_regen_rank_space;
    private int m_backstock_rank;
    private int m_backstock_rank_space;
    private bool m_like_us_button_used;
    private bool m_rate_us_button_used;
    private bool m_keep_trying_link_buttons;
    private bool m_ignore_ad_wait_time;
    /// <summary>
    /// Created together with the player; SaveToDisk asks it to save its own data.
    /// </summary>
    private MissionManager m_mission_manager;

    /// <summary>
    /// PlayerPrefs are read only on the first call; later calls return the same object and do not
    /// reload values.
    /// </summary>
    public static Player get_instance()
    {
        if (s_instance == null)
            s_instance = new Player();

        return s_instance;
    }

    private Player()
    {
        // A fresh player's cooldown is now, on the main menu's clock (12 hours ahead), so nothing is regenerated yet.
        string now = DateTime.Now.AddHours(DAY_BUFFER_HOURS).ToString(DATE_FORMAT, CultureInfo.InvariantCulture);

        // Missing keys give a fresh profile: first-time flags true, both levels 1, counts,
        // currency and ranks 0, and cooldown upgrades 60 seconds.
        m_first_time_login = get_bool(FIRST_TIME_LOGIN_KEY, true);
        m_first_time_arcade_load_main_menu = get_bool(FIRST_TIME_ARCADE_LOAD_MAIN_MENU_KEY, true);
        m_start_time = PlayerPrefs.GetString(START_TIME_KEY, "");
        // The array is sized before it is filled; the ARCADE and SPACE values must lie within 0 to
        // NUMBER_OF_GAME_MODES - 1, or these lines throw.
        m_total_grabs = new int[GameClawz.NUMBER_OF_GAME_MODES];
        m_total_grabs[(int)MACHINE_TYPE.ARCADE] = PlayerPrefs.GetInt(TOTAL_GRABS_ARCADE_KEY, 0);
        m_total_grabs[(int)MACHINE_TYPE.SPACE] = PlayerPrefs.GetInt(TOTAL_GRABS_SPACE_KEY, 0);
        m_consumables_inbox = PlayerPrefs.GetInt(CONSUMABLES_INBOX_KEY, 0);
        m_using_premium_machines = get_bool(USING_PREMIUM_MACHINES_KEY, false);
        m_has_unlocked_space = get_bool(HAS_UNLOCKED_SPACE_KEY, false);
        m_new_machine_added = get_bool(NEW_MACHINE_ADDED_KEY, false);
        m_arcade_level = PlayerPrefs.GetInt(ARCADE_LEVEL_KEY, 1);
        m_space_level = PlayerPrefs.GetInt(SPACE_LEVEL_KEY, 1);
        m_currency = PlayerPrefs.GetInt(CURRENCY_KEY, 0);
        m_claw_cooldown = PlayerPrefs.GetString(CLAW_COOLDOWN_KEY, now);
        m_claw_cooldown_space = PlayerPrefs.GetString(CLAW_COOLDOWN_SPACE_KEY, now);
        m_claw_cooldown_upgrade = PlayerPrefs.GetFloat(CLAW_COOLDOWN_UPGRADE_KEY, DEFAULT_CLAW_COOLDOWN_UPGRADE);
        m_claw_cooldown_upgrade_space = PlayerPrefs.GetFloat(CLAW_COOLDOWN_UPGRADE_SPACE_KEY, DEFAULT_CLAW_COOLDOWN_UPGRADE);
        m_energy_regen_rank = PlayerPrefs.GetInt(ENERGY_REGEN_RANK_KEY, 0);
        m_energy_regen_rank_space = PlayerPrefs.GetInt(ENERGY_REGEN_RANK_SPACE_KEY, 0);
        m_backstock_rank = PlayerPrefs.GetInt(BACKSTOCK_RANK_KEY, 0);
        m_backstock_rank_space = PlayerPrefs.GetInt(BACKSTOCK_RANK_SPACE_KEY, 0);
        m_like_us_button_used = get_bool(LIKE_US_BUTTON_USED_KEY, false);
        m_rate_us_button_used = get_bool(RATE_US_BUTTON_USED_KEY, false);
        m_keep_trying_link_buttons = get_bool(KEEP_TRYING_LINK_BUTTONS_KEY, false);
        m_ignore_ad_wait_time = get_bool(IGNORE_AD_WAIT_TIME_KEY, false);
        m_mission_manager = new MissionManager();
    }

    /// <summary>
    /// Writes each field under its key, lets MissionManager save, then calls PlayerPrefs.Save;
    /// in-memory changes made since the last call reach disk only through this.
    /// </summary>
    public void SaveToDisk()
    {
        set_bool(FIRST_TIME_LOGIN_KEY, m_first_time_login);
        set_bool(FIRST_TIME_ARCADE_LOAD_MAIN_MENU_KEY, m_first_time_arcade_load_main_menu);
        PlayerPrefs.SetString(START_TIME_KEY, m_start_time);
        PlayerPrefs.SetInt(TOTAL_GRABS_ARCADE_KEY, m_total_grabs[(int)MACHINE_TYPE.ARCADE]);
        PlayerPrefs.SetInt(TOTAL_GRABS_SPACE_KEY, m_total_grabs[(int)MACHINE_TYPE.SPACE]);
        PlayerPrefs.SetInt(CONSUMABLES_INBOX_KEY, m_consumables_inbox);
        set_bool(USING_PREMIUM_MACHINES_KEY, m_using_premium_machines);
        set_bool(HAS_UNLOCKED_SPACE_KEY, m_has_unlocked_space);
        set_bool(NEW_MACHINE_ADDED_KEY, m_new_machine_added);
        PlayerPrefs.SetInt(ARCADE_LEVEL_KEY, m_arcade_level);
        PlayerPrefs.SetInt(SPACE_LEVEL_KEY, m_space_level);
        PlayerPrefs.SetInt(CURRENCY_KEY, m_currency);
        PlayerPrefs.SetString(CLAW_COOLDOWN_KEY, m_claw_cooldown);
        PlayerPrefs.SetString(CLAW_COOLDOWN_SPACE_KEY, m_claw_cooldown_space);
        PlayerPrefs.SetFloat(CLAW_COOLDOWN_UPGRADE_KEY, m_claw_cooldown_upgrade);
        PlayerPrefs.SetFloat(CLAW_COOLDOWN_UPGRADE_SPACE_KEY, m_claw_cooldown_upgrade_space);
        PlayerPrefs.SetInt(ENERGY_REGEN_RANK_KEY, m_energy_regen_rank);
        PlayerPrefs.SetInt(ENERGY_REGEN_RANK_SPACE_KEY, m_energy_regen_rank_space);
        PlayerPrefs.SetInt(BACKSTOCK_RANK_KEY, m_backstock_rank);
        PlayerPrefs.SetInt(BACKSTOCK_RANK_SPACE_KEY, m_backstock_rank_space);
        set_bool(LIKE_US_BUTTON_USED_KEY, m_like_us_button_used);
        set_bool(RATE_US_BUTTON_USED_KEY, m_rate_us_button_used);
        set_bool(KEEP_TRYING_LINK_BUTTONS_KEY, m_keep_trying_link_buttons);
        set_bool(IGNORE_AD_WAIT_TIME_KEY, m_ignore_ad_wait_time);
        // Mission data is written before the flush, so it reaches disk in the same save.
        m_mission_manager.save_instance_data();

        PlayerPrefs.Save();
    }

    private static bool get_bool(string key, bool default_value)
    {
        // The default maps to 1 or 0, and any non-zero stored value reads as true.
        return PlayerPrefs.GetInt(key, default_value ? 1 : 0) != 0;
    }

    private static void set_bool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    #region first time flags
    public bool get_first_time_login() { return m_first_time_login; }
    public void set_first_time_login(bool first_time) { m_first_time_login = first_time; }

    public bool get_first_time_arcade_load_main_menu() { return m_first_time_arcade_load_main_menu; }
    public void set_first_time_arcade_load_main_menu(bool first_time) { m_first_time_arcade_load_main_menu = first_time; }

    public string get_start_time() { return m_start_time; }
    public void set_start_time(string start_time) { m_start_time = start_time; }
    #endregion

    #region plays
    /// <summary>
    /// Plays per machine, indexed by MACHINE_TYPE.
    /// </summary>
    public int[] get_total_grabs() { return m_total_grabs; }

    /// <summary>
    /// Sets both machines at once, whichever machine is in use.
    /// </summary>
    public void set_total_grabs(int arcade_grabs, int space_grabs)
    {
        m_total_grabs[(int)MACHINE_TYPE.ARCADE] = arcade_grabs;
        m_total_grabs[(int)MACHINE_TYPE.SPACE] = space_grabs;
    }

    /// <summary>
    /// Plays of the machine in use (space while using premium machines, else arcade).
    /// </summary>
    public int get_consumables() { return m_total_grabs[current_machine()]; }
    /// <summary>
    /// Writes the count for the machine in use; with premium off, only the arcade entry changes.
    /// </summary>
    public void set_consumables(int consumables) { m_total_grabs[current_machine()] = consumables; }

    /// <summary>
    /// Adds to the machine in use. A negative amount lowers the count, and nothing clamps the
    /// result.
    /// </summary>
    public void increment_total_grabs(int amount) { m_total_grabs[current_machine()] += amount; }
    /// <summary>
    /// Both aliases go through increment_total_grabs. With premium on, AddGrabs(25) raises the
    /// space count, for example from 10 to 35.
    /// </summary>
    public void AddGrabs(int amount) { increment_total_grabs(amount); }
    public void addBonusGrabsPendingFromTapjoy(int amount) { increment_total_grabs(amount); }

    public void setConsumablesInbox(int consumables) { m_consumables_inbox = consumables; }

    /// <summary>
    /// Turns the premium flag into the m_total_grabs index: SPACE when premium is on, otherwise
    /// ARCADE.
    /// </summary>
    private int current_machine()
    {
        return (int)(m_using_premium_machines ? MACHINE_TYPE.SPACE : MACHINE_TYPE.ARCADE);
    }
    #endregion

    #region machines
    public bool is_using_premium_machines() { return m_using_premium_machines; }
    /// <summary>
    /// GameClawz.init sets this for every machine scene, so it holds the last machine entered and
    /// SaveToDisk keeps it.
    /// </summary>
    public void set_using_premium_machines(bool using_premium) { m_using_premium_machines = using_premium; }

    public bool get_has_unlocked_space() { return m_has_unlocked_space; }
    /// <summary>
    /// GameIap sets this to true on a paid machine purchase.
    /// </summary>
    public void set_has_unlocked_space(bool unlocked) { m_has_unlocked_space = unlocked; }

    public bool has_new_machine_been_added() { return m_new_machine_added; }
    public void set_new_machine_added(bool added) { m_new_machine_added = added; }
    #endregion

    #region levels and currency
    public int get_arcade_level() { return m_arcade_level; }
    public int get_space_level() { return m_space_level; }

    /// <summary>
    /// Level of the machine in use.
    /// </summary>
    public int get_current_level() { return m_using_premium_machines ? m_space_level : m_arcade_level; }

    public int get_currency() { return m_currency; }

    /// <summary>
    /// Example: 120 plus 500 gives 620. When save_now is true the whole profile is flushed at once;
    /// GameIap passes false and saves afterwards.
    /// </summary>
    public void add_currency(int amount, bool save_now)
    {
        m_currency += amount;

        if (save_now)
            SaveToDisk();
    }
    #endregion

    #region cooldowns and ranks
    /// <summary>
    /// Time of the last regeneration count, as "MM/dd/yyyy HH:mm:ss".
    /// </summary>
    public string get_claw_cooldown() { return m_claw_cooldown; }
    public void set_claw_cooldown(string time) { m_claw_cooldown = time; }
    public string get_claw_cooldown_space() { return m_claw_cooldown_space; }
    public void set_claw_cooldown_space(string time) { m_claw_cooldown_space = time; }

    /// <summary>
    /// Seconds for one play to regenerate while playing.
    /// </summary>
    public float get_claw_cooldown_upgrade() { return m_claw_cooldown_upgrade; }
    public float get_claw_cooldown_upgrade_space() { return m_claw_cooldown_upgrade_space; }

    public int get_energy_regen_rank() { return m_energy_regen_rank; }
    public int get_energy_regen_rank_space() { return m_energy_regen_rank_space; }
    public int get_backstock_rank() { return m_backstock_rank; }
    public int get_backstock_rank_space() { return m_backstock_rank_space; }

    /// <summary>
    /// Raises the backstock rank (the cap on plays regenerated offline) of the machine in use.
    /// </summary>
    public void increment_backstock_rank(int amount)
    {
        // Uses the same premium rule as plays and level, so the space rank changes only while
        // premium is on.
        if (m_using_premium_machines)
            m_backstock_rank_space += amount;
        else
            m_backstock_rank += amount;
    }
    #endregion

    #region link buttons and ads
    public bool GetLikeUsButtonUsed() { return m_like_us_button_used; }
    public bool GetRateUsButtonUsed() { return m_rate_us_button_used; }
    /// <summary>
    /// Both setters only ever set true, and no member of this class clears the flags.
    /// </summary>
    public void SetLikeUsButtonUsed() { m_like_us_button_used = true; }
    public void SetRateUsButtonUsed() { m_rate_us_button_used = true; }
    /// <summary>
    /// Loaded and saved, but this class offers only getters for these two flags.
    /// </summary>
    public bool keep_trying_link_buttons() { return m_keep_trying_link_buttons; }
    public bool ignore_ad_wait_time() { return m_ignore_ad_wait_time; }
    #endregion

    public MissionManager get_mission_manager() { return m_mission_manager; }

    #region daily bonus and experience
    /// <summary>
    /// These keys have no fields. Getters read PlayerPrefs on every call and setters write straight
    /// away, and the next PlayerPrefs.Save, such as the one in SaveToDisk, flushes them.
    /// </summary>
    private const string DAYS_SINCE_FIRST_LOG_ON_KEY = "player_days_since_first_log_on";
    private const string DAYS_IN_A_ROW_KEY = "player_days_in_a_row";
    private const string EXPERIENCE_KEY = "player_experience";

    /// <summary>
    /// Whole days from the first log-on to the latest one, and the days in a row of log-ons ending there.
    /// </summary>
    public int get_days_since_first_log_on() { return PlayerPrefs.GetInt(DAYS_SINCE_FIRST_LOG_ON_KEY, 0); }
    public void set_days_since_first_log_on(int days) { PlayerPrefs.SetInt(DAYS_SINCE_FIRST_LOG_ON_KEY, days); }
    public int get_days_in_a_row() { return PlayerPrefs.GetInt(DAYS_IN_A_ROW_KEY, 0); }
    public void set_days_in_a_row(int days) { PlayerPrefs.SetInt(DAYS_IN_A_ROW_KEY, days); }

    public float get_experience() { return PlayerPrefs.GetFloat(EXPERIENCE_KEY, 0f); }
    /// <summary>
    /// A read-modify-write in PlayerPrefs: with 40 stored, add_experience(15) stores 55.
    /// </summary>
    public void add_experience(float amount) { PlayerPrefs.SetFloat(EXPERIENCE_KEY, get_experience() + amount); }
    #endregion

    #region shop
    /// <summary>
    /// Joined with the item name to give one key per shop item.
    /// </summary>
    private const string SHOP_ITEM_UNLOCKED_KEY = "player_shop_item_unlocked_";

    /// <summary>
    /// An item that was never unlocked has no key and reads false.
    /// </summary>
    public bool is_shop_item_unlocked(string item_name) { return get_bool(SHOP_ITEM_UNLOCKED_KEY + item_name, false); }
    public void set_shop_item_unlocked(string item_name, bool unlocked) { set_bool(SHOP_ITEM_UNLOCKED_KEY + item_name, unlocked); }
    #endregion
}
