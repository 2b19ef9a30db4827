using UnityEngine;

public class Kontagent : MonoBehaviour
{
	#region Private Variables

	// The currently created device identifier
	// This is required for Kontagent Native to initialize
	static string s_device_id				= null;

	// The singleton instance
	static Kontagent s_instance				= null;

	// Whether or not we should ignore when pausing the app
	static bool s_ignore_pause				= false;

	#endregion

	#region Public methods

	/// <summary>
	/// Whether or not we should ignore when pausing the app
	/// </summary>
	/// <param name="ignore_pause">If set to <c>true</c> ignore pause.</param>
	public static void set_ignore_pause(bool ignore_pause)
	{
		s_ignore_pause = ignore_pause;
	}

	/// <summary>
	/// Set the device identifier.
	/// This is required for Kontagent Native to initialize
	/// Must be set before Awake is called
	/// </summary>
	/// <param name="device_id">Device identifier.</param>
	public static void set_device_identifier(string device_id)
	{
		// Only stored here; Awake reads it indirectly through start_kontagent, so it must be set
		// before this component wakes.
		s_device_id = device_id;
	}
	#endregion

	#region Private methods

	void Awake()
	{
		s_instance = this;

		#region Kontagent.
		start_kontagent();
		#endregion
		
		// Keeps one session owner across scene loads; a second instance would overwrite
		// s_instance.
		DontDestroyOnLoad( gameObject );
	}
	
	void Start()
	{
		// Nobody set a device identifier before Awake: use the device's own
		if(s_device_id == null)
		{
			set_device_identifier(SystemInfo.deviceUniqueIdentifier);
			start_kontagent();
		}
	}
	
	void OnApplicationPause(bool paused)
	{
		// While set, pause and resume neither stop nor restart the session, so one session spans
		// the pause.
		if(s_ignore_pause)
			return;
		
		if(paused)
		{
			stop_kontagent();
		}
		else
		{
			start_kontagent();
		}
	}

	void OnApplicationQuit()
	{
		// Stops unconditionally on quit, even if a pause already stopped the session.
		stop_kontagent();
	}

	void start_kontagent()
	{
		if(s_device_id != null)
			KontagentNative.startSession(s_device_id);
	}

	void stop_kontagent()
	{
		KontagentNative.stopSession();
	}

	#endregion
}
