using UnityEngine;
using GameCircleSDK;

/// <summary>
/// Counts how many items of m_item_type the player collects.
/// </summary>
public class ItemCollectionAchievement : CounterAchievement {
 
  	/// <summary>
  	/// Only items of this type add to the count.
  	/// </summary>
  	[SerializeField] ItemBase.ItemType m_item_type;
  
 	protected override void init() 
	{
    }
	
	protected override void on_complete(){
	}

	public override void on_application_quit()
	{
	}
}
