using UnityEngine;

/// <summary>
/// Sends the game's milestone events to analytics; the host prints them.
/// </summary>
public class ReportManager
{
    public void log_milestone_event(string event_name, string parameter_name, string sent_value, string success_value)
    {
        Debug.Log("[Analytics] milestone " + event_name + " " + parameter_name + " sent=" + sent_value + " success=" + success_value);
    }
}
