using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scalability manager. As enemy and particle count increases,
/// some actions don't scale as nicely as we'd like.
/// 
/// This manger works in conjunction with the graphics settings
/// to turn off certain effects on lower end platforms and reduce
/// the load.
/// 
/// Because of registration, it's recommended to add this
/// to the core GameObject so it never gets destroyed
/// </summary>
public class ScalabilityManager : MonoBehaviour
{
	#region Static variables

	// Singleton
	private static ScalabilityManager s_instance = null;

	#endregion

	#region Enums

	/// <summary>
	/// Ordered from weakest to strongest hardware tier.
	/// </summary>
	public enum DeviceCategories
	{
		DEVICE_LOW,
		DEVICE_MEDIUM,
		DEVICE_HIGH
	}

	#endregion

	#region Editor variables

	// Editor-only variables
	[SerializeField]
	DeviceCategories		m_editor_device_category;

	#endregion
	
	#region Private variables
	
	// Current category of device
	DeviceCategories		m_current_device_category;

	// List of the system's name and it's device category
	[SerializeField]
	DeviceMappings[]		m_device_mappings;
		
	#endregion
	
	#region Private methods

	public void Awake()
	{
		s_instance = this;
		m_current_device_category = m_editor_device_category;

		foreach(DeviceMappings mapping in m_device_mappings)
		{
			if(mapping.iphone_gen == iPhone.generation)
				m_current_device_category = mapping.device_category;
		}
    }

    #endregion

	#region Private classes

	/// <summary>
	/// Serializable so the mapping array can be filled in the Inspector, pairing each iPhone
	/// generation with a tier.
	/// </summary>
	[Serializable]
	class DeviceMappings
	{
		public iPhoneGeneration			iphone_gen;
		public DeviceCategories 	device_category;
	}

	#endregion
}
