using UnityEngine;


/// <summary>
/// Counts completed missions.
/// </summary>
public class MissionCompleteAchievement : CounterAchievement {
 
 	protected override void init() {
    }
	
	protected override void on_complete(){
	}

	public override void on_application_quit(){
	}
	
	/// <summary>
	/// A parameterless overload that hides nothing from the base, which takes an amount.
	/// </summary>
	void update_counter_progress(){
	}
}
