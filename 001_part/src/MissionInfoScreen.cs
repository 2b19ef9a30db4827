/*
 * Shows the player's current mission text, progress and rewards, and brings the mission info panel
 * on screen. init subscribes mission_updated to the mission manager's progress event and
 * subscribes check_wait_for_main_panel_and_bring_in to the complete screen's OK event, then draws
 * once. OnDestroy removes the progress subscription. mission_updated rewrites both texts, animates
 * the bar from its current value, and has refresh_reward redraw the rewards only when an amount
 * differs from the last drawn one. Bringing the panel in waits until the GameUIManager's current
 * panel is showing.
 */
using UnityEngine;
using System;

public class MissionInfoScreen : MonoBehaviour
{
	#region Exposed Fields
		#region Progress Bar
			[SerializeField] private UIProgressBar m_progress_bar;
			[SerializeField] private float m_progress_update_speed;
		#endregion
		#region Mission Text
			[SerializeField] private TextMesh m_mission_text_mesh;
			[SerializeField] private TextMesh m_progress_text_mesh;
		#endregion
		#region Mission Reward
			[SerializeField] private MissionRewardsGroup m_rewards_group;
			[SerializeField] private Transform m_rewards_center;
		#endregion
	#endregion
	#region Private
		/// <summary>
		/// The first UIPanelBase found under this object, inactive ones included. init sets it, so
		/// bring_in and on_dismiss need init to have run first.
		/// </summary>
		private UIPanelBase m_mission_info_panel;		
		#region Reward
			/// <summary>
			/// The last reward amounts drawn. They start at 0, so a mission whose three rewards are
			/// all 0 matches them and the cleared group stays blank.
			/// </summary>
			private int m_current_experience_reward;
			private int m_current_currency_reward;
			private int m_current_consumables_reward;			
		#endregion
	#endregion
	#region Public
		public Action m_on_mission_info_bring_in;
	#endregion
	
	#region Functions
		// The mission manager outlives the scene //
		private void OnDestroy()
		{
			Player.get_instance().get_mission_manager().m_onprogress_event -= mission_updated;
		}

		public void init(MissionCompleteScreen mission_complete_screen)
		{
			// If no UIPanelBase child exists, the array is empty and the [0] index throws.
			m_mission_info_panel = GetComponentsInChildren<UIPanelBase>(true)[0];
			m_rewards_group.init();
			clear_reward();
			Player.get_instance().get_mission_manager().m_onprogress_event += mission_updated;
			// After a mission complete screen the next mission is shown //
			mission_complete_screen.m_ok_pressed_event += check_wait_for_main_panel_and_bring_in;
			// Draws the current mission at once instead of waiting for the first progress event.
			mission_updated();
		}
		
		private void clear_reward()
		{
			m_current_experience_reward = 0;
			m_current_currency_reward = 0;
			m_current_consumables_reward = 0;
			m_rewards_group.clear();
		}
		
		public void on_bring_in()
		{
			mission_updated();
			
			if (m_on_mission_info_bring_in != null)
				m_on_mission_info_bring_in();
		}
		
		public void on_dismiss()
		{		
			m_mission_info_panel.Go("inactive");
		}
		
		private void mission_updated()
		{
			MissionManager mission_manager = Player.get_instance().get_mission_manager();
			
			m_mission_text_mesh.text = mission_manager.mission_description();
			m_progress_text_mesh.text = mission_manager.mission_progress_description();
			// The bar animates from whatever value it shows now to the manager's ratio, so
			// repeated updates continue smoothly from the last position.
			m_progress_bar.GetComponent<SimpleProgressBarAnimation>().animate(m_progress_bar.value, mission_manager.mission_progress_ratio(), m_progress_update_speed);
			refresh_reward();
		}
		
		private void refresh_reward()
		{
			MissionManager mission_manager = Player.get_instance().get_mission_manager();
			int experience = mission_manager.get_current_mission_experience_reward();
			int currency = mission_manager.get_current_mission_currency_reward();
			int consumables = mission_manager.get_current_mission_consumable_reward();
			
			// Unchanged amounts skip the redraw, so progress events that do not alter the reward
			// leave the text meshes alone.
			if (experience == m_current_experience_reward && currency == m_current_currency_reward && consumables == m_current_consumables_reward)
				return;
			
			m_current_experience_reward = experience;
			m_current_currency_reward = currency;
			m_current_consumables_reward = consumables;
			m_rewards_group.refresh_from_new_data(experience, currency, consumables);
		}
		
		public void bring_in()
		{
			m_mission_info_panel.Go();
			on_bring_in();
		}
		
		public void check_wait_for_main_panel_and_bring_in()
		{
			// Reads the GameUIManager on this object's parent, so the screen must sit directly
			// under that manager.
			UIPanelBase main_panel = transform.parent.GetComponent<GameUIManager>().CurrentPanel;
			
			// With no current panel, or one already showing, the panel comes in now. Otherwise
			// bring_in_callback is handed to the main panel as a transition delegate.
			if (main_panel == null || main_panel.showingPanel)
				bring_in();
			else
				main_panel.AddTempTransitionDelegate(delegate { bring_in_callback(); });
		}
		
		private void bring_in_callback()
		{
			bring_in();
		}
		
		/// <summary>
		/// Has the POINTER_INFO signature of an input delegate; the pointer data is ignored.
		/// </summary>
		private void bring_in(ref POINTER_INFO ptr)
		{
			bring_in();
		}
	#endregion
}
