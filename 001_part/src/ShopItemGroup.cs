using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Named group of unlocked shop items where only one is active at a time.
/// </summary>
public class ShopItemGroup
{
	private int m_group_id;
	
	/// <summary>
	/// Private, so groups are created only inside this class and kept in s_groups.
	/// </summary>
	private ShopItemGroup(int id)
	{
		m_group_id = id;
	}
	
	/// <summary>
	/// Static list that outlives scenes; empty_static_variables resets it.
	/// </summary>
	static private List<ShopItemGroup> s_groups = null;
	
	public void add_shop_item(ShopItemUnlocked shop_item)
	{
	}
	
	public void remove_shop_item(ShopItemUnlocked shop_item)
	{
	}

	public void deactivate_all()
	{
	}
	
	/// <summary>
	/// Leaves only the given item active.
	/// </summary>
	public void deactivate_all_but(ShopItemUnlocked shop_item)
	{
	}
	
	public void set_default(ShopItemUnlocked default_item)
	{
	}
	
	public void activate_default()
	{
	}
	
	static public void empty_static_variables()
	{
	}
}
