using UnityEngine;
using System;

/// <summary>
/// Scrolling list of collection sets, showing prize counts, trade-in buttons and level locks.
/// </summary>
[RequireComponent(typeof(UIPanel))]
public class PrizesScreen : MonoBehaviour
{
	/// <summary>
	/// Per-aspect-ratio horizontal offset applied to the buttons.
	/// </summary>
	[Serializable] private class AspectRatioVectorDescription
	{
		public AspectRatio aspect_ratio;
		public float delta_x;
	}
	
	private class ItemDescription
	{
		public Transform item_transform;
		
		public ItemDescription(Transform trans, Quaternion quat)
		{
		}
	}
	
	/// <summary>
	/// Drag speed above which a release switches to the neighboring set instead of snapping back.
	/// </summary>
	private const float DRAG_SPEED_THRESHOLD_FOR_SWITCHING = 1.17f;
	private const float SET_BACKGROUND_WIDTH = 1.3f;
	private const float SET_BACKGROUND_HEIGHT = 4.3f;
	private const float PULSE_MAX_SIZE = 1.1f;
	private const float TRADE_BUTTON_SCALE_OVER_TIME_DURATION = 0.4f;
	/// <summary>
	/// Must stay equal to 1 / TRADE_BUTTON_SCALE_OVER_TIME_DURATION (1 / 0.4 = 2.5); change both
	/// together.
	/// </summary>
	private const float TRADE_BUTTON_SCALE_OVER_TIME_DURATION_INVERSE = 2.5f;
	
	[SerializeField] private Camera m_gui_camera;
	[SerializeField] private TextMesh m_prize_count_text_prefab;
	[SerializeField] private TextMesh m_tier_count_text_prefab;
	[SerializeField] private UIPanel m_main_panel;
	[SerializeField] private UIPanel m_sell_collection_confirmation_panel;
	[SerializeField] private TextMesh m_sell_collection_confirm_text;
	[SerializeField] private GameObject m_level_locked_prefab;
	[SerializeField] private GameObject[] m_puzzle_titles;
	[SerializeField] private float m_puzzle_title_stay_time;
	[SerializeField] private int m_num_blink_times;
	[SerializeField] private float m_arrow_blink_time;
	[SerializeField] private float m_arrow_blink_fade_time;
	[SerializeField] private float m_arrow_blink_period;
	[SerializeField] private float m_arrow_wait_to_return;
	/// <summary>
	/// Scroll position past which the back button is shown.
	/// </summary>
	[SerializeField] private float m_back_button_appears_scroll_position;
	[SerializeField] private GameObject m_back_button;
	/// <summary>
	/// Positions the list can snap or jump to.
	/// </summary>
	[SerializeField] private float[] m_scroll_locations;
	[SerializeField] private AspectRatioVectorDescription[] m_aspect_ratio_button_adjustments;
	[SerializeField] private GameObject m_collection_set_template;
	[SerializeField] private GameObject m_empty_space_prefab;
	/// <summary>
	/// Padding added above the first set and below the last one.
	/// </summary>
	[SerializeField] private float m_top_empty_space_height;
	[SerializeField] private float m_bottom_empty_space_height;
	
	private UIPanel m_panel;
	private TextMesh[] m_trade_in_bonus_values;
	private TextMesh[] m_rank_text_meshes;
	private GameObject[] m_level_locked_objects;
	private GameObject[] m_prize_arrangements;
	private CollectionSet[] m_collection_sets;
	private float m_delta_collection_scroll_position;
	private bool m_can_jump;
	/// <summary>
	/// True while the current set's trade button pulses to draw attention.
	/// </summary>
	private bool m_pulsating_current_trade_button;
	private bool m_traded_in_for_first_time;
	private int m_index_of_collection_set_to_show;
	private float m_show_tip_wait_time;
	/// <summary>
	/// While set, scrolling is driven by a lerp and player drags are ignored.
	/// </summary>
	private bool m_scroll_to_position_lerped_locked;
	private bool m_is_cheat_build;
	
	public void init(GameUIManager guipm, PuzzleManager puzzle_manager, Player player)
	{
	}
	
	/// <summary>
	/// The parameter name is as given; check callers to see which value enables scrolling.
	/// </summary>
	public void set_scrolling_enabled(bool locked)
	{
	}
	
	public void update()
	{
	}
	
	public void on_dismiss()
	{
	}
	
	public void on_input(ref POINTER_INFO ptr)
	{
	}
	
	private void check_for_cheat_build()
	{
	}
	
	private void add_prize_into_collection_set(Prize prize, CollectionSet collection_set, TextMesh prize_count_text, int prize_idx)
	{
	}
	
	private void spawn_prize(int collection_set_id, int prize_rarity)
	{
	}
	
	public void add_collection_set(CollectionSet collection_set, int set_idx, Player player)
	{
	}
	
	private void trade_in_logic(ref POINTER_INFO ptr, CollectionSet collection_set)
	{
	}
	
	private void trade_locked_logic(ref POINTER_INFO ptr, CollectionSet collection_set)
	{
	}
	
	private void sell_confirm_button_logic(ref POINTER_INFO ptr, CollectionSet collection_set)
	{
	}
	
	private void check_level_locked_objects(int new_level)
	{
	}
	
	public void show_puzzle(float place_to_scroll_to)
	{
	}
	
	/// <summary>
	/// Saved and loaded per scene number.
	/// </summary>
	public void save_instance_data(int scene_number)
	{
	}
	
	public void load_instance_data(int scene_number)
	{
	}
	
	public void show_how_to_get_to_this_screen_tool_tip()
	{
	}
	
	public void set_show_collection_set(int set_idx)
	{
	}
	
	public void show_collection_set_and_then_show_tip()
	{
	}
	
	public void show_collection_set()
	{
	}
	
	public void on_bring_in()
	{
	}
	
	public void move_list_down()
	{
	}
	
	public void set_can_jump(bool can_jump)
	{
	}
	
	public void pulstate_current_trade_button()
	{
	}
	
	public void stop_pulsating_current_trade_button()
	{
	}
}
