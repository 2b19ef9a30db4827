/*
 * Counts uses of one bonus type reported by a bonus manager found in the current scene, and
 * reports to GameCircle once the target is reached.
 */
using UnityEngine;
using GameCircleSDK;


public class UsePowerAchievement : CounterAchievement {
 
  	[SerializeField] BonusManager.BonusTypes m_bonus_type;
  	
 	protected override void init(){
		// Each machine scene has its own bonus manager.
		BonusManager bonus_manager = FindObjectOfType<BonusManager>();
		// If the scene has no bonus manager, this init registers no handler.
		if( bonus_manager != null )
			bonus_manager.register_bonus_used_handler( on_bonus_used );
    }
	
	void on_bonus_used( BonusManager.BonusTypes bonus_type ){
		if( bonus_type == m_bonus_type )
			update_counter_progress( 1 );
	}
	
	protected override void on_complete(){
		AGSAchievementsClient.UpdateAchievementProgress( m_game_circle_id, 100.0f );
	}

	public override void on_application_quit()
	{
		save_instance_data();
	}
}
