/*
 * Counts shop purchases, one per purchase event, reports the achievement to GameCircle once the
 * target count is reached, and saves progress on quit.
 */
using UnityEngine;
using GameCircleSDK;


public class BuyShopItemAchievement : CounterAchievement {
 
 	protected override void init(){
		ShopItem.s_item_purchased_event -= on_item_purchased;
		ShopItem.s_item_purchased_event += on_item_purchased;
    }
	
	void on_item_purchased(){
		update_counter_progress( 1 );
	}
	
	protected override void on_complete(){
		AGSAchievementsClient.UpdateAchievementProgress( m_game_circle_id, 100.0f );
	}

	public override void on_application_quit(){
		save_instance_data();
	}
}
