// Stand-in for the Flurry (FlurryV4UnityBridge) analytics plug-in: session calls are printed.
using UnityEngine;

namespace FlurryV4UnityBridge
{
    public static class FlurryAnalytics
    {
        public static void CreateFlurryListener(string object_name, string method_name)
        {
            Debug.Log("Flurry: listener " + object_name + "." + method_name);
        }

        public static void OnStartSession(string api_key)
        {
            Debug.Log("Flurry: start session " + api_key);
        }

        public static void EnableEventLogging(bool enable)
        {
            Debug.Log("Flurry: event logging " + enable);
        }

        public static void EnableCrashReporting(bool enable)
        {
            Debug.Log("Flurry: crash reporting " + enable);
        }

        public static void OnEndSession()
        {
            Debug.Log("Flurry: end session");
        }
    }
}
