// Stand-in for Notifications' NotificationsBase: the device's tray of scheduled local notifications, kept in a list.
using System.Collections.Generic;
using UnityEngine;

namespace MIVEFEN.Notifications.Internal
{
    public abstract class NotificationsBase<T> : MonoBehaviour
    {
        static List<Notification> scheduled = new List<Notification>();

        /// <summary>
        /// What the device has scheduled, in the order it was set.
        /// </summary>
        public static IList<Notification> Scheduled
        {
            get { return scheduled; }
        }

        /// <summary>
        /// A device asks for permission here; this one always allows.
        /// </summary>
        public void InitInternal()
        {
        }

        public void RemoveAll(bool alsoScheduled)
        {
            if (alsoScheduled)
                scheduled.Clear();
        }

        /// <summary>
        /// Schedules the notification, replacing a scheduled one with the same id.
        /// </summary>
        public void SetNotification(Notification notification)
        {
            scheduled.RemoveAll(n => n.id == notification.id);
            scheduled.Add(notification);
        }
    }
}
