using UnityEngine;
using GameCircleSDK;

/// <summary>
/// Counts completions of the puzzle at m_puzzle_index.
/// </summary>
public class PuzzleCompletionAchievement : CounterAchievement {
 
  	/// <summary>
  	/// Index of the tracked puzzle.
  	/// </summary>
  	[SerializeField] int m_puzzle_index;
  
 	protected override void init() {
    }
	
	protected override void on_complete(){
	}

	public override void on_application_quit(){
	} 
}
