using UnityEngine;

#if UNITY_IPHONE
using FlurryV4UnityBridge;
#endif

public class Flurry : MonoBehaviour
{
	private bool flurry_sent = false;
	private static bool s_ignore_pause = false;

	// The singleton instance
	private static Flurry s_flurry_instance = null;
    
	#region Public methods

    /// <summary>
    /// Whether or not we should ignore when pausing the app
    /// </summary>
    /// <param name="ignore_pause">If set to <c>true</c> ignore pause.</param>
    public static void set_ignore_pause(bool ignore_pause)
    {
        s_ignore_pause = ignore_pause;
    }

    #endregion

    #region Private methods
    private void Awake()
	{
		s_flurry_instance = this;
		#region Flurry.
		#if UNITY_IPHONE
		start_flurry();
		#endif
		#endregion
		
		DontDestroyOnLoad( gameObject );
	}
    
    private void Start()
	{
    }
	
    void OnApplicationPause(bool paused)
	{
#if UNITY_IPHONE
		if(s_ignore_pause)
			return;
		
		if(paused)
        {
            end_flurry();
			flurry_sent = true;
        }
        else
        {
            start_flurry();
        }
#endif
	}
	
	void OnApplicationQuit()
	{
#if UNITY_IPHONE
		if(!flurry_sent)
		{
			end_flurry();
		}
#endif
	}
	
	void start_flurry()
	{
#if UNITY_IPHONE
		AppID current_id = ZenviTia.Utility.AppIDsLookup.get_current_app_IDs();
		if(current_id != null && current_id.get_analytics_key().Length > 1)
		{
			FlurryAnalytics.CreateFlurryListener(gameObject.name, "MonoMessageListenerExample");
			FlurryAnalytics.OnStartSession(current_id.get_analytics_key());
			FlurryAnalytics.EnableEventLogging(true);
			FlurryAnalytics.EnableCrashReporting(true);
			flurry_sent = false;
		}
		else
		{
			Debug.LogError("Error getting current_id");
		}
#endif
	}
	
	void end_flurry()
	{
#if UNITY_IPHONE
		FlurryAnalytics.OnEndSession();
		flurry_sent = true;
#endif
	}

	#endregion
}
