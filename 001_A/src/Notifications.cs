/*
 * Schedules local reminder notifications and keeps one NotificationRecord per NotificationType in
 * the player profile so each can later be cancelled by its id. Each time the app resumes, every
 * stored notification is cancelled and new ones are set two, seven and thirty days ahead, so the
 * reminders move forward with each visit. ProfileManager.instance.SaveAllPlayerProfiles() runs only after
 * ScheduleNotification has written the id into the record.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using A;

[Serializable]
public class NotificationRecord : ISaveRecord
{
    public Notifications.NotificationType type;
    public string title;
    public string message;
    /// <summary>
    /// Ticks of a UTC DateTime, with -1 meaning unset; id stays -1 until the notification is
    /// actually scheduled.
    /// </summary>
    public long fireTime = -1;
    public int id = -1;

    public void Serialize(Serializer serializer)
    {
        // The type travels as its enum name: it is seeded with the current name and converted back
        // only when serializer.IsReading() is true. Enum.Parse throws on a name that is not a
        // NotificationType member.
        string type = this.type.ToString();
        serializer.Serialize("type", ref type);
        if (serializer.IsReading())
            this.type = (Notifications.NotificationType)Enum.Parse(typeof(Notifications.NotificationType), type);

        serializer.Serialize("fireTime", ref fireTime);
        serializer.Serialize("id", ref id);
        serializer.Serialize("title", ref title);
        serializer.Serialize("message", ref message);
    }
}

public partial class Notifications : MonoBehaviour
{
    public enum NotificationType
    {
        NotifyTwoDays,
        NotifySevenDays,
        NotifyThirtyDays
    }

    #region fields

    private static Notifications s_instance = null;
    public static Notifications instance
    {
        get
        {
            if (s_instance == null)
                s_instance = A.GameManager.Get<Notifications>();
            return s_instance;
        }
    }

    #endregion fields

    #region Unity methods


    void Start()
    {
        ScheduleReminders();
    }
    void OnApplicationPause(bool pause)
    {
        ScheduleReminders();

        // Unity calls this with false when the app resumes, and that is when the reminders are
        // rebuilt.
        if (!pause)
            ScheduleReminders();
    }

    #endregion Unity methods

    #region public

    public void CancelAllNotifications()
    {
        // Cancels only the native notifications; the records stay in the profile until the next
        // SetNotification of the same type replaces them.
        foreach (NotificationRecord record in ProfileManager.instance.playerProfile.notificationRecords.Values)
        {
            int id = record.id;
            if (id >= 0)
            {
                ELANManager.CancelLocalNotification(id);
            }
        }
    }

    public void SetNotification(NotificationType type, string title, string message, long fireTime)
    {
        if (Globals.instance.disableNotifications)
            return;

        NotificationRecord record = new NotificationRecord();
        record.type = type;
        record.title = title;
        record.message = message;
        record.fireTime = fireTime;
        record.id = -1;

        ProfileManager.instance.playerProfile.notificationRecords[type] = record;

        ScheduleNotification(type);

        ProfileManager.instance.SaveAllPlayerProfiles();
    }

    public void CancelNotification(NotificationType type)
    {
        // The id is read before the record is removed, because removing it loses the id; -1 means
        // nothing was scheduled natively.
        int id = GetNotificationId(type);
        ProfileManager.instance.playerProfile.notificationRecords.Remove(type);
        ProfileManager.instance.SaveAllPlayerProfiles();

        if (id < 0)
            return;

        ELANManager.CancelLocalNotification(id);
    }

    public int GetNotificationId(NotificationType type)
    {
        if (!ProfileManager.instance.playerProfile.notificationRecords.ContainsKey(type))
            return -1;

        return ProfileManager.instance.playerProfile.notificationRecords[type].id;
    }

    private void ScheduleNotification(NotificationType type)
    {
        if (!ProfileManager.instance.playerProfile.notificationRecords.ContainsKey(type))
            return;

        NotificationRecord record = ProfileManager.instance.playerProfile.notificationRecords[type];

        // A fire time already in the past is not scheduled, and the record keeps id -1.
        if (record.fireTime < DateTime.UtcNow.Ticks)
            return;

        int id = -1;

        DateTime fireDate = new DateTime(record.fireTime + 5000L, DateTimeKind.Utc);
        ELANNotification notification = new ELANNotification();
        notification.fullClassName = "com.prime31.UnityPlayerNativeActivity";
        notification.title = LocalizationSettings.GetText(record.title);
        notification.message = LocalizationSettings.GetText(record.message);
        notification.setFireDate(fireDate);

        // The id is the low 31 bits of the tick count, and this is the value the cancel methods
        // later pass to ELANManager.
        id = (int)(record.fireTime & int.MaxValue);

        notification.send();

        ProfileManager.instance.playerProfile.notificationRecords[type].id = id;
    }

    public void ScheduleReminders()
    {
        CancelAllNotifications();

        // One day is 864,000,000,000 ticks, so the two-day reminder fires at now plus
        // 1,728,000,000,000 ticks.
        long deltaTicks = TimeSpan.TicksPerDay;
        long displayTime = deltaTicks * 2 + DateTime.UtcNow.Ticks;
        SetNotification(NotificationType.NotifyTwoDays, "Notify_litd", "Notify_2days", displayTime);

        displayTime = deltaTicks * 7 + DateTime.UtcNow.Ticks;
        SetNotification(NotificationType.NotifySevenDays, "Notify_litd", "Notify_7days", displayTime);

        displayTime = deltaTicks * 30 + DateTime.UtcNow.Ticks;
        SetNotification(NotificationType.NotifyThirtyDays, "Notify_litd", "Notify_30days", displayTime);
    }

    #endregion public
}
