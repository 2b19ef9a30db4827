/*
 * Singleton that tracks the player's bonus power energy, the x2 money-and-XP timer and the
 * bonus-used event. Awake registers the instance that get_instance returns, so callers that run
 * earlier get null. It also starts energy at m_starting_energy and gathers the bomb child and the
 * trade-in bonus items, including inactive ones. Update counts down the x2 timer and ticks the
 * bomb each frame. Handlers added through register_bonus_used_handler are called in order whenever
 * on_bonus_used is raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class BonusManager : MonoBehaviour
{
    /// <summary>
    /// BONUS_NONE is -1, so the real bonuses run from 0 (BONUS_BOMB) to 21 (BONUS_GEM_BOOST), and
    /// BONUS_SIZE equals their count, 22.
    /// </summary>
    public enum BonusTypes
    {
        BONUS_NONE = -1,
        BONUS_BOMB,
        BONUS_STRONG_CLAW,
        BONUS_TRACTOR_BEAM,
        BONUS_TOSS_A_PRIZE,
        BONUS_LASER_SIGHT,
        BONUS_ANTI_GRAVITY,
        BONUS_PHASE_OUT,
        BONUS_BLACK_HOLE,
        BONUS_MAGNET_CLAW,
        BONUS_STICKY_CLAW,
        BONUS_VOLCANO,
        BONUS_INCINERATE,
        BONUS_GENERIC_REWARDS,
        BONUS_SPECIAL_ITEM_BLUE,
        BONUS_SPECIAL_ITEM_RED,
        BONUS_SPECIAL_ITEM_PURPLE,
        BONUS_SPECIAL_ITEM_GREEN,
        BONUS_SPECIAL_ITEM_WHITE,
        BONUS_X2_MONEY_AND_XP,
        BONUS_X5_MONEY_AND_XP,
        BONUS_X2_ENERGY,
        BONUS_GEM_BOOST,
        BONUS_SIZE
    }

    private delegate void bonus_logic_delegate();
    private delegate IEnumerator WaitForInputCoroutineDelegate(GameObject target);
    public delegate void BonusCallback(BonusTypes bonus_type);
    private const float TRACTOR_BEAM_TIME_DURATION = 2.0f;
    private const string DOUBLE_ENERGY_REGEN_TIMER_TEXT = "x2 Energy";
    private const int MAGNET_MAX_PICKUPS = 3;
    private const float WAIT_FOR_INPUT_DISPLAY_INTERVAL = 45.0f;
    private const float TOSS_A_PRIZE_DURATION = 1.25f;
    private const float TOSS_A_PRIZE_HEIGHT = 0.5f;

    #region TradeInRewardIconPair
    /// <summary>
    /// Serializable so the m_tradein_reward_icon_map array can be filled in the inspector, pairing
    /// each generic reward type with its trade-in icon.
    /// </summary>
    [System.Serializable]
    private class TradeInRewardIconPair
    {
        public SpriteBase m_trade_in_icon;
        public BonusItemWithGenericReward.RewardTypes m_reward_type;
    }
    #endregion

    [SerializeField]
    GameObject m_power_bonus_parent;
    [SerializeField]
    GameObject m_tradein_bonus_parent;
    [SerializeField]
    TradeInRewardIconPair[] m_tradein_reward_icon_map;

    private BonusItem[] m_power_bonuses;
    /// <summary>
    /// Filled in Awake from every BonusItem under m_tradein_bonus_parent, active or not.
    /// </summary>
    private BonusItem[] m_tradein_bonuses;
    [SerializeField]
    private BonusItem[] m_special_bonuses;

    private PrizeClawManager m_prize_claw_manager;

    static BonusManager s_instance = null;

    Player m_player;
    BonusBomb m_bomb_in_scene;

    bonus_logic_delegate[] m_bonus_logic;
    Dictionary<BonusTypes, System.Action<int>> m_on_bonus_used_event;

    bool[] m_powers_active;

    // progress bar displaying total power energy level.
    [SerializeField]
    UIProgressBar m_bonus_progress_bar;
    [SerializeField]
    PackedSprite m_bonus_progress_bar_top;

    [SerializeField]
    int m_starting_energy;
    [SerializeField]
    int m_max_energy;
    float m_current_display_energy;
    float m_energy_timer;
    int m_current_energy;

    bool m_power_unlocked;
    bool m_power_unlocked_used;
    float m_power_unlocked_timer;
    float m_joystick_energy_regen_time;

    bool m_can_activate_power;

    int m_highest_unlocked_power;

    int m_energy_target_val;
    [SerializeField]
    float m_change_energy_delta_value;
    bool m_changing_energy;
    int m_energy_to_spend;
    private event BonusCallback m_bonus_used;
    private event BonusCallback m_bonus_finished_using;

    // Strong Claw Bonus
    ParticleEmitter m_strong_claw_fx;

    // Magnet Claw Bonus
    ParticleEmitter m_magnet_claw_fx;

    // Phase Out Bonus
    ParticleEmitter m_phase_out_particle_emitter;
    float m_phase_out_length;
    float m_phase_out_counter;

    // Toss a Prize Bonus
    Transform m_toss_a_prize_destination;

    // Laser Sight Bonus
    Laser m_laser;

    // Anti-Gravity Bonus
    private ItemBase.ItemWeight m_stored_item_weight;
    private ItemBase m_stored_item;

    // Special Item Coin Shower variables
    [SerializeField]
    int m_special_item_num_extra_energy;
    [SerializeField]
    int m_special_item_num_coin_shower;
    [SerializeField]
    float m_special_item_time_between_spawns;
    [SerializeField]
    int m_special_item_chance_to_spawn_coin;
    [SerializeField]
    int m_special_item_chance_to_spawn_gem;
    [SerializeField]
    float m_special_item_extra_xp;
    [SerializeField]
    int m_special_item_bonus_grabs;
    [SerializeField]
    float m_special_item_fast_claw_duration;
    [SerializeField]
    float m_special_item_fast_claw_factor;
    float m_special_item_fast_claw_timer;

    // X2 and X5 Money and XP variables
    int m_money_and_xp_multiplier;

    [SerializeField]
    float m_x2_money_and_xp_duration;
    [SerializeField]
    float m_x5_money_and_xp_duration;
    float m_x2_money_and_xp_timer;
    float m_x5_money_and_xp_timer;
    bool m_x2_money_and_xp_active;
    bool m_x5_money_and_xp_active;

    // X2 Energy Regen
    [SerializeField]
    float m_x2_energy_duration;
    float m_x2_energy_timer;
    bool m_x2_energy_active;

    // Gem Boost
    [SerializeField]
    float m_gem_boost_duration;
    float m_gem_boost_timer;
    bool m_gem_boost_active;

    [SerializeField]
    int m_green_gem_bonus_amount_to_spawn;
    [SerializeField]
    float m_white_gem_extra_bonus_time;
    [SerializeField]
    float m_blue_gem_extra_energy_percentage;
    [SerializeField]
    float m_red_gem_extra_xp_percentage;
    [SerializeField]
    int m_purple_gem_extra_bonus_grabs;

    bool m_turn_off_flick_prize;

    partial class MagnetSortableReference : System.IComparable<MagnetSortableReference>
    {
        public ItemBase m_magnet_item;
        float m_distance_squared_from_grab_point;
        public MagnetSortableReference(ItemBase item)
        {
            m_magnet_item = item;
        }

        /// <summary>
        /// The item's z is forced to -0.5 before measuring, so its own depth plays no part; e.g.
        /// grab point (0,0,-0.5) and item at (3,4,2) give a squared distance of 25. The squared
        /// value keeps the same order as the true distance without a square root.
        /// </summary>
        public void calc_distance(Vector3 grab_position)
        {
            Vector3 magnet_pos = m_magnet_item.get_position();
            magnet_pos.z = -0.5f;
            m_distance_squared_from_grab_point = (grab_position - magnet_pos).sqrMagnitude;
        }

        // Nearest first.
        public int CompareTo(MagnetSortableReference other)
        {
            // Compares the cached distances, so calc_distance must run on both references first;
            // one never measured keeps 0 and sorts to the front.
            return m_distance_squared_from_grab_point.CompareTo(other.m_distance_squared_from_grab_point);
        }
    }

    List<MagnetSortableReference> m_magnet_claw_tagged_items;

    // Tractor Beam Bonus
    private bool m_tractor_beam_claw_in_position;
    private ItemBase m_tractor_beam_target;

    int[] m_number_of_items_in_queue;
    
    public void Awake()
    {
        // Set here and nowhere else in this class, so get_instance only works once this Awake has
        // run.
        s_instance = this;
        m_player = Player.get_instance();
        // The starting energy is not clamped to m_max_energy.
        m_current_energy = m_starting_energy;
        m_bomb_in_scene = GetComponentInChildren<BonusBomb>();
        m_tradein_bonuses = m_tradein_bonus_parent.GetComponentsInChildren<BonusItem>(true);
        foreach (BonusItem bonus in m_tradein_bonuses)
        {
            // Only the generic-reward subclass needs its reward types set up; other trade-in
            // bonuses are left as they are.
            if (bonus is BonusItemWithGenericReward)
                ((BonusItemWithGenericReward)bonus).setup_reward_types();
        }
    }

    private void Update()
    {
        // The timer only counts down while the bonus is active, because the && skips the
        // subtraction otherwise; e.g. 0.01 left and a 0.016 frame gives -0.006, which turns the
        // bonus off.
        if (m_x2_money_and_xp_active && (m_x2_money_and_xp_timer -= Time.deltaTime) <= 0.0f)
            m_x2_money_and_xp_active = false;

        // The bomb is driven by this Update rather than its own, and is null when there is no
        // BonusBomb child.
        if (m_bomb_in_scene != null)
            m_bomb_in_scene.update();
    }

    public static BonusManager get_instance()
    {
        return s_instance;
    }

    public int get_current_energy() { return m_current_energy; }

    // Energy never goes past the maximum.
    public void add_energy(int amount)
    {
        // Example: max 100, current 95, add 10 gives 100. Mathf.Min sets no floor, so a negative
        // amount lowers energy without limit.
        m_current_energy = Mathf.Min(m_current_energy + amount, m_max_energy);
    }

    public void add_max_energy(int amount)
    {
        // The current energy is left as it is, even if it ends up above a lowered maximum.
        m_max_energy += amount;
    }

    public void activate_x2_money_and_xp()
    {
        m_x2_money_and_xp_active = true;
        // Restarting resets the timer to the full duration instead of adding to it; e.g. 10
        // seconds left on a 30-second duration becomes 30.
        m_x2_money_and_xp_timer = m_x2_money_and_xp_duration;
    }

    public bool is_double_bonus_active()
    {
        return m_x2_money_and_xp_active;
    }

    public void register_bonus_used_handler(BonusCallback cb)
    {
        m_bonus_used += cb;
    }

    public void on_bonus_used(BonusTypes bonus_type)
    {
        // The event is null while nobody is subscribed, hence the check.
        if (m_bonus_used != null)
            m_bonus_used(bonus_type);
    }
}
