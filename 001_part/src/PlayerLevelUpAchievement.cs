/*
 * Counts level-ups raised by the level-up HUD's static event, one per event, reports completion to
 * GameCircle and saves progress on quit.
 */
using UnityEngine;
using GameCircleSDK;


public class PlayerLevelUpAchievement : CounterAchievement {
 
 	protected override void init(){
		LevelUpHUD.s_level_up_event -= on_level_up;
		LevelUpHUD.s_level_up_event += on_level_up;
    }
	
	void on_level_up(){
		update_counter_progress( 1 );
	}
	
	protected override void on_complete(){
		AGSAchievementsClient.UpdateAchievementProgress( m_game_circle_id, 100.0f );
	}

	public override void on_application_quit(){
		save_instance_data();
	}
}
