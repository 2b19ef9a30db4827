/*
 * Adds the collected amount to progress whenever an item of its configured type is collected, and
 * reports completion to GameCircle.
 */
using UnityEngine;
using GameCircleSDK;

public class ItemCollectionAchievement : CounterAchievement {
 
  	[SerializeField] ItemBase.ItemType m_item_type;
  
 	protected override void init() 
	{
		// Removing the handler first keeps a repeated init from subscribing twice and counting
		// each collection double.
		CollectionSetManager.s_item_collected_event -= on_item_collected;
		CollectionSetManager.s_item_collected_event += on_item_collected;
    }
	
	void on_item_collected( ItemBase.ItemType item_type, int amount ){
		if( item_type == m_item_type )
			update_counter_progress( amount );
	}
	
	protected override void on_complete(){
		AGSAchievementsClient.UpdateAchievementProgress( m_game_circle_id, 100.0f );
	}

	public override void on_application_quit()
	{
		save_instance_data();
	}
}
