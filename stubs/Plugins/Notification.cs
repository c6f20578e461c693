// Stand-in for Notifications' Notification: one local notification as the game schedules it.
using System;

namespace MIVEFEN.Notifications.Internal
{
    public class Notification
    {
        public readonly int id;
        public readonly string iosIdentifier;
        public readonly DateTime date;
        public readonly long repeatTime;
        public readonly string androidStatusString;
        public readonly string androidTitle;
        public readonly string androidMessage;
        public readonly bool playSound;
        public readonly string bundleValue;

        public Notification(int id, string iosIdentifier, DateTime date, long repeatTime, string androidStatusString, string androidTitle, string androidMessage, bool playSound, string bundleValue)
        {
            this.id = id;
            this.iosIdentifier = iosIdentifier;
            this.date = date;
            this.repeatTime = repeatTime;
            this.androidStatusString = androidStatusString;
            this.androidTitle = androidTitle;
            this.androidMessage = androidMessage;
            this.playSound = playSound;
            this.bundleValue = bundleValue;
        }
    }
}
