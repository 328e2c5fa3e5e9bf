// Stand-in for the phone's local notification scheduler (the LocalNotification plugin), written from
// the game's calls: it keeps and prints what was scheduled, and for when.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }

    public class Scheduled
    {
        public int id;
        public DateTime fireTime;
        public string title, message;
    }

    /// <summary>What was scheduled, in order.</summary>
    public static readonly List<Scheduled> scheduled = new List<Scheduled>();

    /// <summary>delay is in seconds from now.</summary>
    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor,
        bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
    {
        var n = new Scheduled { id = id, fireTime = DateTime.Now.AddSeconds(delay), title = title, message = message };
        scheduled.Add(n);
        Debug.Log("[LocalNotification] #" + id + " \"" + message + "\" scheduled for " + n.fireTime.ToString("yyyy-MM-dd HH:mm:ss"));
    }
}
