/*
 * Registry of ShopItemUnlocked groups keyed by int id. Groups are created on the first get_group
 * call and kept in a static list until empty_static_variables. A group activates one item and
 * deactivates the rest. activate_default picks the default item, or deactivates all items when
 * none is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopItemGroup
{
	private int m_group_id;
	
	private ShopItemGroup(int id)
	{
		m_group_id = id;
	}
	
	static private List<ShopItemGroup> s_groups = null;
	
	private List<ShopItemUnlocked> m_shop_items = new List<ShopItemUnlocked>();
	private ShopItemUnlocked m_default_item;
	
	static public ShopItemGroup get_group(int id)
	{
		if (s_groups == null)
			s_groups = new List<ShopItemGroup>();
		
		// A linear search by id. An unknown id creates and registers a new empty group.
		ShopItemGroup group = s_groups.Find(g => g.m_group_id == id);
		if (group == null)
		{
			group = new ShopItemGroup(id);
			s_groups.Add(group);
		}
		return group;
	}
	
	public void add_shop_item(ShopItemUnlocked shop_item)
	{
		m_shop_items.Add(shop_item);
	}
	
	public void remove_shop_item(ShopItemUnlocked shop_item)
	{
		// Removing the default item also clears the default.
		m_shop_items.Remove(shop_item);
		if (m_default_item == shop_item)
			m_default_item = null;
	}

	public void deactivate_all()
	{
		foreach (ShopItemUnlocked item in m_shop_items)
			item.set_active(false);
	}
	
	public void deactivate_all_but(ShopItemUnlocked shop_item)
	{
		foreach (ShopItemUnlocked item in m_shop_items)
			if (item != shop_item)
				item.set_active(false);
		// The given item is activated even if it is not in this group.
		shop_item.set_active(true);
	}
	
	public void set_default(ShopItemUnlocked default_item)
	{
		m_default_item = default_item;
	}
	
	public void activate_default()
	{
		if (m_default_item == null)
			deactivate_all();
		else
			deactivate_all_but(m_default_item);
	}
	
	static public void empty_static_variables()
	{
		// Later get_group calls start a fresh list. Groups already handed out are no longer found
		// by id.
		s_groups = null;
	}
}
