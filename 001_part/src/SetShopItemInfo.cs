using UnityEngine;

/// <summary>
/// Sets up shop item info on start, with separate handling for claw items.
/// </summary>
public class SetShopItemInfo : MonoBehaviour 
{
	[SerializeField] private bool m_is_claw_item;
	
	private void Start()
	{
	}
}
