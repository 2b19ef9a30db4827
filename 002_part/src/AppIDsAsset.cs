using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Wrapper for AppID sdk initialization
/// </summary>
public class AppIDsAsset : ScriptableObject
{
	#region Constants

	/// <summary>
	/// Resource name passed to ResourceLoader; renaming the asset file without changing this leaves
	/// s_instance null.
	/// </summary>
	const string s_app_ids_asset_name	= "AppIDs";

	#endregion

	#region Variables

	[SerializeField]
	// All of the app IDs
	List<AppID>					m_app_ids;

	// The singleton instance of the asset
	static AppIDsAsset			s_instance;

	#endregion

	#region Private methods

	/// <summary>
	/// Wrap the internal resource load call for app IDs assets
	/// in case we ever need to update it
	/// </summary>
	static void load_resource()
	{
        // The "as" cast yields null rather than throwing when the loaded object is not an
        // AppIDsAsset.
        s_instance = ResourceLoader.Load(PackageType.General, "", s_app_ids_asset_name)as AppIDsAsset;
	}

	#endregion

}
