using System.Collections.Generic;
using FlurryV4UnityBridge;

/// <summary>
/// Sends the game's milestone events to analytics.
/// </summary>
public class ReportManager
{
    public void log_milestone_event(string event_name, string parameter_name, string sent_value, string success_value)
    {
        FlurryAnalytics.LogEvent(event_name, new Dictionary<string, string> { { parameter_name, success_value }, { "sent", sent_value } });
    }
}
