// Stand-in for Area730 Android local notifications: keeps and prints what is scheduled; cancelAll clears.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Area730.Notifications
{
    public class Notification
    {
        public int Id;
        public string Title, Body, Ticker, SmallIcon, Sound;
        public long Delay;
        public bool AlertOnlyOnce;

        internal Notification Copy()
        {
            return (Notification)MemberwiseClone();
        }
    }

    public class NotificationBuilder
    {
        readonly Notification n;

        public NotificationBuilder(int id, string title, string body)
        {
            n = new Notification { Id = id, Title = title, Body = body };
        }

        public NotificationBuilder setAlertOnlyOnce(bool once)
        {
            n.AlertOnlyOnce = once;
            return this;
        }

        public NotificationBuilder setDelay(long milliseconds)
        {
            n.Delay = milliseconds;
            return this;
        }

        public NotificationBuilder setSmallIcon(string icon)
        {
            n.SmallIcon = icon;
            return this;
        }

        public NotificationBuilder setSound(string sound)
        {
            n.Sound = sound;
            return this;
        }

        public NotificationBuilder setTicker(string ticker)
        {
            n.Ticker = ticker;
            return this;
        }

        public Notification build()
        {
            return n.Copy();
        }
    }

    public static class AndroidNotifications
    {
        public static List<Notification> Scheduled = new List<Notification>();

        public static void scheduleNotification(Notification notification)
        {
            Scheduled.RemoveAll(s => s.Id == notification.Id);
            Scheduled.Add(notification);
            Debug.Log("[Notification] #" + notification.Id + " in " + notification.Delay + " ms: " + notification.Body + " (" + notification.Sound + ")");
        }

        public static void cancelAll()
        {
            Scheduled.Clear();
            Debug.Log("[Notification] all cancelled");
        }
    }
}
