// Stand-in for the phone's local notifications: nothing reaches the phone; the notification that
// would be scheduled is recorded.
using System;
using UnityEngine;

public class ScheduleNotifications : MonoBehaviour
{
    /// <summary>When the next criminal unlocks; the notification is set for then.</summary>
    public DateTime CriminalDelay;

    /// <summary>The time of the notification last scheduled, if any.</summary>
    public DateTime? Scheduled;

    public void ReScheduleNow()
    {
        Scheduled = CriminalDelay;
        Debug.Log("Notification scheduled for " + CriminalDelay);
    }

    void DelayNotificationRead()
    {
        Debug.Log("Notifications read");
    }
}
