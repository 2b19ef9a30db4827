/*
 * Counts completed missions from the player's mission manager, one step per completion event, and
 * reports the finished achievement to GameCircle.
 */
using UnityEngine;
using GameCircleSDK;


public class MissionCompleteAchievement : CounterAchievement {
 
 	protected override void init() {
		MissionManager mission_manager = Player.get_instance().get_mission_manager();
		mission_manager.m_oncomplete_event -= update_counter_progress;
		mission_manager.m_oncomplete_event += update_counter_progress;
    }
	
	protected override void on_complete(){
		AGSAchievementsClient.UpdateAchievementProgress( m_game_circle_id, 100.0f );
	}

	public override void on_application_quit(){
		save_instance_data();
	}
	
	/// <summary>
	/// Parameterless overload that matches the event and adds one.
	/// </summary>
	void update_counter_progress(){
		update_counter_progress( 1 );
	}
}
