using UnityEngine;


/// <summary>
/// Counts uses of the bonus named by m_bonus_type.
/// </summary>
public class UsePowerAchievement : CounterAchievement {
 
  	/// <summary>
  	/// Only uses of this bonus type add to the count.
  	/// </summary>
  	[SerializeField] BonusManager.BonusTypes m_bonus_type;
  	
 	protected override void init(){
    }
	
	protected override void on_complete(){
	}

	public override void on_application_quit()
	{
	}
}
