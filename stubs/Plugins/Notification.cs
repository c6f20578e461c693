// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MIVEFEN.Notifications.Internal
{
    public class Notification
    {
        public Notification(int id, string iosIdentifier, DateTime date, long repeatTime, string androidStatusString, string androidTitle, string androidMessage, bool playSound, string bundleValue) { }
    }
}
