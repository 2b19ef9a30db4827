/*
 * Counts completions of one puzzle, matched by index from the puzzle manager's static event, and
 * reports to GameCircle when done.
 */
using UnityEngine;
using GameCircleSDK;

public class PuzzleCompletionAchievement : CounterAchievement {
 
  	[SerializeField] int m_puzzle_index;
  
 	protected override void init() {
		PuzzleManager.s_puzzle_completed_event -= on_puzzle_completed;
		PuzzleManager.s_puzzle_completed_event += on_puzzle_completed;
    }
	
	void on_puzzle_completed( int puzzle_index ){
		// Completions of other puzzles are ignored.
		if( puzzle_index == m_puzzle_index )
			update_counter_progress( 1 );
	}
	
	protected override void on_complete(){
		AGSAchievementsClient.UpdateAchievementProgress( m_game_circle_id, 100.0f );
	}

	public override void on_application_quit(){
		save_instance_data();
	} 
}
