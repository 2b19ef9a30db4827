using UnityEngine;


/// <summary>
/// Counts player level-ups.
/// </summary>
public class PlayerLevelUpAchievement : CounterAchievement {
 
 	protected override void init(){
    }
	
	protected override void on_complete(){
	}

	public override void on_application_quit(){
	}
}
