/*
 * CreateLocalnotifi schedules a test notification ten seconds ahead. LocalPushNotification turns
 * the fire date into a whole-second delay from now, truncating any fraction, and forwards it to
 * LocalNotification.SendNotification.
 */
using UnityEngine;
using System;

public class CreateLocalnotifi : MonoBehaviour {

    public void CreateNotifi()
    {
        LocalPushNotification.LocalNotificationiOSWithText("lol", DateTime.Now.AddSeconds(10));
    }

}

public static class LocalPushNotification
{

    public static void LocalNotificationiOSWithText(string text, DateTime fireDate)
    {
        // Notification id 1, fired at fireDate.
        LocalNotification.SendNotification(1, (long)(fireDate - DateTime.Now).TotalSeconds, "Black Star Runner", text, new Color32(255, 68, 68, 255), true, true, true, "app_icon", LocalNotification.NotificationExecuteMode.Inexact);
    }
}
