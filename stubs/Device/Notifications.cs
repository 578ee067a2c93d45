// Plain stand-in for the device's local notifications: they are logged and kept, not shown.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Notifications
{
    /// <summary>The notifications now scheduled.</summary>
    public static readonly List<KeyValuePair<DateTime, string>> scheduled = new List<KeyValuePair<DateTime, string>>();

    public static void RemoveAllLocalNotifications()
    {
        scheduled.Clear();
    }

    public static void ScheduleLocalNotification(DateTime date, string title, string text)
    {
        Debug.Log("Notification at " + date + ": " + title + " " + text);
        scheduled.Add(new KeyValuePair<DateTime, string>(date, title + " " + text));
    }
}
