using UnityEngine;
using System;

/// <summary>
/// Screen that shows the current mission's progress bar, text and rewards.
/// </summary>
public class MissionInfoScreen : MonoBehaviour
{
	#region Exposed Fields
		#region Progress Bar
			[SerializeField] private UIProgressBar m_progress_bar;
			/// <summary>
			/// Rate at which the bar moves toward the real progress value, so changes animate
			/// instead of jumping.
			/// </summary>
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
		private UIPanelBase m_mission_info_panel;		
		#region Reward
			/// <summary>
			/// Reward amounts currently on display, kept so a refresh can tell whether anything
			/// changed.
			/// </summary>
			private int m_current_experience_reward;
			private int m_current_currency_reward;
			private int m_current_consumables_reward;			
		#endregion
	#endregion
	#region Public
		/// <summary>
		/// Callback for other screens that need to react when this panel is brought in.
		/// </summary>
		public Action m_on_mission_info_bring_in;
	#endregion
	
	#region Functions
		public void init(MissionCompleteScreen mission_complete_screen)
		{
		}
		
		private void clear_reward()
		{
		}
		
		public void on_bring_in()
		{
		}
		
		public void on_dismiss()
		{		
		}
		
		private void mission_updated()
		{
		}
		
		private void refresh_reward()
		{
		}
		
		public void bring_in()
		{
		}
		
		/// <summary>
		/// Brings the panel in once the main panel is ready, not while it is still animating.
		/// </summary>
		public void check_wait_for_main_panel_and_bring_in()
		{
		}
		
		private void bring_in_callback()
		{
		}
		
		private void bring_in(ref POINTER_INFO ptr)
		{
		}
	#endregion
}
