// Stand-in for the Flurry (FlurryV4UnityBridge) analytics plug-in: events are printed.
using System.Collections.Generic;
using UnityEngine;

namespace FlurryV4UnityBridge
{
    public static class FlurryAnalytics
    {
        public static void LogEvent(string event_name, Dictionary<string, string> parameters)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> p in parameters) pairs.Add(p.Key + "=" + p.Value);
            Debug.Log("Flurry: event " + event_name + " " + string.Join(", ", pairs));
        }
    }
}
