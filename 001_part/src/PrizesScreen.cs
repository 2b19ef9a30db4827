/*
 * Builds the prizes screen, one row per collection set stacked under a scrolled panel, and runs
 * its scrolling, trade-in confirmation and tip pulse. init must run first: it creates the rows,
 * hooks input on every control, and registers bring-in and dismiss with the GUI manager. update
 * refreshes the rank percentages, moves the panel toward m_scroll_target while scroll_to's lock
 * holds, shows the back button past a position, and pulses the current set's trade button. Drags
 * are ignored while the lock holds, and a release snaps to an entry of m_scroll_locations.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(UIPanel))]
public class PrizesScreen : MonoBehaviour
{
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
			item_transform = trans;
			item_transform.localRotation = quat;
		}
	}
	
	/// <summary>
	/// On release, if the last drag frame's y delta exceeds this, the snap moves one further
	/// location in the sign of that delta.
	/// </summary>
	private const float DRAG_SPEED_THRESHOLD_FOR_SWITCHING = 1.17f;
	private const float SET_BACKGROUND_WIDTH = 1.3f;
	/// <summary>
	/// Spacing between rows. update also scrolls at twice this many units per second.
	/// </summary>
	private const float SET_BACKGROUND_HEIGHT = 4.3f;
	private const float PULSE_MAX_SIZE = 1.1f;
	private const float TRADE_BUTTON_SCALE_OVER_TIME_DURATION = 0.4f;
	/// <summary>
	/// The pulse goes from 1 to 1.1 in 0.4 s and back in 0.4 s, because PingPong takes Time.time ×
	/// 2.5.
	/// </summary>
	private const float TRADE_BUTTON_SCALE_OVER_TIME_DURATION_INVERSE = 1.0f / TRADE_BUTTON_SCALE_OVER_TIME_DURATION;
	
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
	[SerializeField] private float m_back_button_appears_scroll_position;
	[SerializeField] private GameObject m_back_button;
	/// <summary>
	/// Panel y positions, one per set in row order. The first and last entries also bound dragging.
	/// </summary>
	[SerializeField] private float[] m_scroll_locations;
	[SerializeField] private AspectRatioVectorDescription[] m_aspect_ratio_button_adjustments;
	[SerializeField] private GameObject m_collection_set_template;
	[SerializeField] private GameObject m_empty_space_prefab;
	[SerializeField] private float m_top_empty_space_height;
	[SerializeField] private float m_bottom_empty_space_height;
	
	private UIPanel m_panel;
	private TextMesh[] m_trade_in_bonus_values;
	private TextMesh[] m_rank_text_meshes;
	private GameObject[] m_level_locked_objects;
	private GameObject[] m_prize_arrangements;
	private CollectionSet[] m_collection_sets;
	/// <summary>
	/// Holds the y delta of the last drag frame only, not a running sum.
	/// </summary>
	private float m_delta_collection_scroll_position;
	private bool m_can_jump;
	private bool m_pulsating_current_trade_button;
	private bool m_traded_in_for_first_time;
	/// <summary>
	/// -1 means no set is waiting to be shown on the next bring-in.
	/// </summary>
	private int m_index_of_collection_set_to_show;
	/// <summary>
	/// Counts down in update; the pulse starts on the frame it crosses zero.
	/// </summary>
	private float m_show_tip_wait_time;
	/// <summary>
	/// True while update moves the panel to m_scroll_target. Input is ignored meanwhile.
	/// </summary>
	private bool m_scroll_to_position_lerped_locked;
	private bool m_is_cheat_build;
	private bool m_scrolling_enabled;
	private float m_scroll_target;
	private CollectionSetTemplate[] m_templates;
	
	public void init(GameUIManager gui_mgr, PuzzleManager puzzle_manager, Player player)
	{
		m_panel = GetComponent<UIPanel>();
		check_for_cheat_build();
		m_can_jump = true;
		m_index_of_collection_set_to_show = -1;
		m_sell_collection_confirmation_panel.gameObject.SetActive(false);
		
		m_collection_sets = CollectionSetManager.get_instance().get_collection_sets();
		int count = m_collection_sets.Length;
		m_templates = new CollectionSetTemplate[count];
		m_trade_in_bonus_values = new TextMesh[count];
		m_rank_text_meshes = new TextMesh[count];
		m_level_locked_objects = new GameObject[count];
		for (int i = 0; i < count; ++i)
			add_collection_set(m_collection_sets[i], i, player);
		check_level_locked_objects(player.get_current_level());
		// Includes inactive controls, so drags on any row reach on_input.
		foreach (AutoSpriteControlBase control in GetComponentsInChildren<AutoSpriteControlBase>(true))
			control.AddInputDelegate(on_input);
		gui_mgr.register_panel_change_delegate(on_bring_in, PanelChange.PRIZES_PANEL);
		gui_mgr.register_panel_change_delegate(on_dismiss, PanelChange.MAIN_PANEL);
	}
	
	public void set_scrolling_enabled(bool scrolling_enabled)
	{
		m_scrolling_enabled = scrolling_enabled;
	}
	
	public void update()
	{
		for (int i = 0; i < m_collection_sets.Length; ++i)
		{
			m_collection_sets[i].update_display_percentage();
			// The display percent is rounded. For example, 0.456 shows as "46%".
			m_rank_text_meshes[i].text = m_collection_sets[i].get_rank_name() + " " + Mathf.RoundToInt(m_collection_sets[i].get_display_percent() * 100.0f) + "%";
		}
		
		Vector3 pos = m_main_panel.transform.localPosition;
		if (m_scroll_to_position_lerped_locked)
		{
			// Moves at 4.3 × 2 = 8.6 units per second. MoveTowards lands exactly on the target, so
			// the equality check below ends the lock.
			pos.y = Mathf.MoveTowards(pos.y, m_scroll_target, SET_BACKGROUND_HEIGHT * 2.0f * Time.deltaTime);
			m_scroll_to_position_lerped_locked = pos.y != m_scroll_target;
			m_main_panel.transform.localPosition = pos;
		}
		m_back_button.SetActive(pos.y > m_back_button_appears_scroll_position);
		
		// Subtracts only while the time is positive, so the pulse starts once per countdown.
		if (m_show_tip_wait_time > 0.0f && (m_show_tip_wait_time -= Time.deltaTime) <= 0.0f)
			pulsate_current_trade_button();
		if (m_pulsating_current_trade_button)
			current_trade_button().localScale = Vector3.one * Mathf.Lerp(1.0f, PULSE_MAX_SIZE, Mathf.PingPong(Time.time * TRADE_BUTTON_SCALE_OVER_TIME_DURATION_INVERSE, 1.0f));
	}
	
	public void on_dismiss()
	{
		set_scrolling_enabled(false);
		stop_pulsating_current_trade_button();
		m_sell_collection_confirmation_panel.gameObject.SetActive(false);
	}
	
	// A drag scrolls the list; a release settles on the nearest set, or on the next one after a fast drag.
	public void on_input(ref POINTER_INFO ptr)
	{
		if (!m_scrolling_enabled || m_scroll_to_position_lerped_locked)
			return;
		
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG)
		{
			m_delta_collection_scroll_position = ptr.inputDelta.y;
			Vector3 pos = m_main_panel.transform.localPosition;
			// Clamps to the first and last scroll locations as bounds.
			pos.y = Mathf.Clamp(pos.y + ptr.inputDelta.y, m_scroll_locations[0], m_scroll_locations[m_scroll_locations.Length - 1]);
			m_main_panel.transform.localPosition = pos;
		}
		else if (ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE || ptr.evt == POINTER_INFO.INPUT_EVENT.RELEASE_OFF)
		{
			int idx = nearest_scroll_index();
			// Example: nearest index 2 with a last delta of -1.5 gives index 1, clamped to the
			// array's range.
			if (m_can_jump && Mathf.Abs(m_delta_collection_scroll_position) > DRAG_SPEED_THRESHOLD_FOR_SWITCHING)
				idx = Mathf.Clamp(idx + (int)Mathf.Sign(m_delta_collection_scroll_position), 0, m_scroll_locations.Length - 1);
			// Resets the delta so that a later release without a drag does not jump.
			m_delta_collection_scroll_position = 0.0f;
			scroll_to(m_scroll_locations[idx]);
		}
	}
	
	// Cheats only work where the editor runs the game.
	private void check_for_cheat_build()
	{
		// Cheat prize buttons work only when running in the editor.
		m_is_cheat_build = Application.isEditor;
	}
	
	private void add_prize_into_collection_set(Prize prize, CollectionSet collection_set, TextMesh prize_count_text, int prize_idx)
	{
		prize_count_text.text = prize.get_num_collected().ToString();
		// The handler keeps this row's count text current as prizes are collected.
		prize.register_num_collected_changed_handler(delegate(int count) { prize_count_text.text = count.ToString(); });
	}
	
	// A prize button adds that prize in a cheat build.
	private void spawn_prize(int collection_set_id, int prize_rarity)
	{
		if (m_is_cheat_build)
			CollectionSetManager.get_instance().increment_prize(collection_set_id, (CollectionSetManager.RarityTypes)prize_rarity, 1);
	}
	
	public void add_collection_set(CollectionSet collection_set, int set_idx, Player player)
	{
		GameObject set_object = (GameObject)Instantiate(m_collection_set_template);
		set_object.name = "set" + set_idx;
		set_object.transform.parent = m_main_panel.transform;
		// Rows go downward: y = -top - index × 4.3. Example: top 1 and index 2 give -9.6.
		set_object.transform.localPosition = new Vector3(0.0f, -m_top_empty_space_height - set_idx * SET_BACKGROUND_HEIGHT, 0.0f);
		CollectionSetTemplate template = m_templates[set_idx] = set_object.GetComponent<CollectionSetTemplate>();
		template.get_name_text_mesh().text = collection_set.get_name();
		template.level_unlocked = collection_set.get_level_unlocked();
		m_rank_text_meshes[set_idx] = template.get_trade_in_rank_text_mesh();
		
		int prize_idx = 0;
		foreach (CollectionSetManager.RarityTypes rarity in collection_set)
			add_prize_into_collection_set(collection_set.get_prize(rarity), collection_set, template.get_prize_count_text_meshes()[prize_idx], prize_idx++);
		foreach (PrizeTradeInButton button in template.get_prize_trade_buttons())
			button.init(set_idx, spawn_prize);
		
		// the trade button shows how many lines are ready to trade in
		GameObject trade_button = template.get_trade_in_icon_pos();
		TextMesh tier_text = m_trade_in_bonus_values[set_idx] = (TextMesh)Instantiate(m_tier_count_text_prefab);
		tier_text.transform.parent = trade_button.transform;
		tier_text.text = "x" + collection_set.get_tier();
		collection_set.register_tier_changed_handler(delegate(int id, int tier, int delta) { tier_text.text = "x" + tier; });
		// Each delegate captures its own collection_set, so every row's button acts on its own
		// set.
		trade_button.GetComponent<AutoSpriteControlBase>().AddInputDelegate(delegate(ref POINTER_INFO ptr) { sell_confirm_button_logic(ref ptr, collection_set); });
		
		TextMesh level_text = template.get_trade_in_level_text_mesh();
		// The level is shown one-based, so trade-in level 0 displays as 1 through $VAR_NUMBER.
		CollectionSet.IntValueChangedHandler show_level = delegate(int level) { level_text.text = LocalizationManager.get_instance().get_text_by_variable("$VAR_NUMBER", (level + 1).ToString()); };
		show_level(collection_set.get_trade_in_level());
		collection_set.register_trade_in_level_changed_handler(show_level);
		
		m_level_locked_objects[set_idx] = (GameObject)Instantiate(m_level_locked_prefab);
		m_level_locked_objects[set_idx].transform.parent = set_object.transform;
	}
	
	private void trade_in_logic(ref POINTER_INFO ptr, CollectionSet collection_set)
	{
		if (!Utilities.is_action_pressed(ptr))
			return;
		
		m_sell_collection_confirmation_panel.gameObject.SetActive(false);
		set_scrolling_enabled(true);
		stop_pulsating_current_trade_button();
		collection_set.trade_in_tier();
		m_traded_in_for_first_time = true;
	}
	
	private void trade_locked_logic(ref POINTER_INFO ptr, CollectionSet collection_set)
	{
		MessageManager.display_message_static(MessageManager.MessageTypes.MSG_COLLECTION_BONUS,
			"REACH LEVEL " + collection_set.get_level_unlocked() + " TO TRADE IN " + collection_set.get_name());
	}
	
	// The set's trade button: a locked set tells why, a set with a line asks to confirm the trade-in.
	private void sell_confirm_button_logic(ref POINTER_INFO ptr, CollectionSet collection_set)
	{
		if (!Utilities.is_action_pressed(ptr))
			return;
		
		// A locked set shows the message. An unlocked set with tier 0 does nothing.
		if (Player.get_instance().get_current_level() < collection_set.get_level_unlocked())
			trade_locked_logic(ref ptr, collection_set);
		else if (collection_set.get_tier() > 0)
		{
			m_sell_collection_confirm_text.text = "Trade in a line of\n" + collection_set.get_name() + " for a bonus?";
			m_sell_collection_confirmation_panel.gameObject.SetActive(true);
			// SetInputDelegate replaces any earlier set's delegate on the shared confirm panel, so
			// OK trades in the set last tapped.
			m_sell_collection_confirmation_panel.GetComponentInChildren<AutoSpriteControlBase>().SetInputDelegate(delegate(ref POINTER_INFO p) { trade_in_logic(ref p, collection_set); });
			set_scrolling_enabled(false);
		}
	}
	
	private void check_level_locked_objects(int new_level)
	{
		for (int i = 0; i < m_templates.Length; ++i)
		{
			m_templates[i].check_level_locked(new_level);
			// The lock overlay shows while the level is below the set's unlock level.
			m_level_locked_objects[i].SetActive(new_level < m_collection_sets[i].get_level_unlocked());
		}
	}
	
	public void show_puzzle(float place_to_scroll_to)
	{
		scroll_to(place_to_scroll_to);
		StartCoroutine(show_puzzle_titles());
	}
	
	public void save_instance_data(int scene_number)
	{
		// Stored per scene as 1 or 0 under its own key.
		PlayerPrefs.SetInt("prizes_screen_traded_in_" + scene_number, m_traded_in_for_first_time ? 1 : 0);
	}
	
	public void load_instance_data(int scene_number)
	{
		m_traded_in_for_first_time = PlayerPrefs.GetInt("prizes_screen_traded_in_" + scene_number, 0) != 0;
	}
	
	public void show_how_to_get_to_this_screen_tool_tip()
	{
		MessageManager.display_message_static(MessageManager.MessageTypes.MSG_COLLECTION_BONUS, "TRADE IN YOUR PRIZE LINE ON THE PRIZES SCREEN!");
	}
	
	public void set_show_collection_set(int set_idx)
	{
		m_index_of_collection_set_to_show = set_idx;
	}
	
	// Until the first trade-in, the set's trade button pulses a moment after the set is shown.
	public void show_collection_set_and_then_show_tip()
	{
		show_collection_set();
		if (!m_traded_in_for_first_time)
			m_show_tip_wait_time = 1.0f;
	}
	
	public void show_collection_set()
	{
		// Requires a pending index within m_scroll_locations, then resets it to -1.
		scroll_to(m_scroll_locations[m_index_of_collection_set_to_show]);
		m_index_of_collection_set_to_show = -1;
	}
	
	public void on_bring_in()
	{
		set_scrolling_enabled(true);
		check_level_locked_objects(Player.get_instance().get_current_level());
		if (m_index_of_collection_set_to_show >= 0)
			show_collection_set_and_then_show_tip();
	}
	
	public void move_list_down()
	{
		// Steps one location past the nearest one, stopping at the last.
		scroll_to(m_scroll_locations[Mathf.Min(nearest_scroll_index() + 1, m_scroll_locations.Length - 1)]);
	}
	
	public void set_can_jump(bool can_jump)
	{
		m_can_jump = can_jump;
	}
	
	public void pulsate_current_trade_button()
	{
		m_pulsating_current_trade_button = true;
	}
	
	public void stop_pulsating_current_trade_button()
	{
		// Resets the scale only if a pulse was running.
		if (m_pulsating_current_trade_button)
			current_trade_button().localScale = Vector3.one;
		m_pulsating_current_trade_button = false;
	}
	
	private void scroll_to(float position)
	{
		m_scroll_target = position;
		m_scroll_to_position_lerped_locked = true;
	}
	
	private int nearest_scroll_index()
	{
		float y = m_main_panel.transform.localPosition.y;
		int nearest = 0;
		for (int i = 1; i < m_scroll_locations.Length; ++i)
		{
			// Uses a strict comparison, so on a tie the lower index wins.
			if (Mathf.Abs(m_scroll_locations[i] - y) < Mathf.Abs(m_scroll_locations[nearest] - y))
				nearest = i;
		}
		return nearest;
	}
	
	private Transform current_trade_button()
	{
		// The index is clamped because there may be more scroll locations than rows.
		return m_templates[Mathf.Min(nearest_scroll_index(), m_templates.Length - 1)].get_trade_in_icon_pos().transform;
	}
	
	private System.Collections.IEnumerator show_puzzle_titles()
	{
		// All titles show for m_puzzle_title_stay_time seconds, then all hide.
		foreach (GameObject title in m_puzzle_titles)
			title.SetActive(true);
		yield return new WaitForSeconds(m_puzzle_title_stay_time);
		foreach (GameObject title in m_puzzle_titles)
			title.SetActive(false);
	}
}
