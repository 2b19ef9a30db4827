// Stand-in for the CPNotifications local-notification plug-in: keeps the list of what is scheduled.
using System.Collections.Generic;
using UnityEngine;

public static class CPNotifications
{
    private static List<ILocalNotification> s_scheduled = new List<ILocalNotification>();

    public static ILocalNotification[] scheduledLocalNotifications
    {
        get { return s_scheduled.ToArray(); }
    }

    public static void ScheduleLocalNotification(ILocalNotification notification)
    {
        s_scheduled.Add(notification);
        Debug.Log("Notification scheduled at " + notification.fireDate + ": " + notification.alertBody);
    }

    public static void CancelAllLocalNotifications()
    {
        s_scheduled.Clear();
        Debug.Log("Notifications cancelled");
    }
}
