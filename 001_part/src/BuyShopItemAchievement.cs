using UnityEngine;


/// <summary>
/// Counts shop purchases toward m_target_progress.
/// </summary>
public class BuyShopItemAchievement : CounterAchievement {
 
 	protected override void init(){
    }
	
	protected override void on_complete(){
	}

	public override void on_application_quit(){
	}
}
