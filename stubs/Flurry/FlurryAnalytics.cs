// Stand-in for the Flurry (FlurryV4UnityBridge) analytics plug-in: session calls and events are printed.
using System.Collections.Generic;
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

        public static void LogEvent(string event_name, Dictionary<string, string> parameters)
        {
            string text = "Flurry: event " + event_name;
            foreach (KeyValuePair<string, string> parameter in parameters)
                text += " " + parameter.Key + "=" + parameter.Value;
            Debug.Log(text);
        }
    }
}
