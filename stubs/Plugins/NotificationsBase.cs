// SKELETON: placeholder generated from GAPS.md, to be replaced by the real class
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MIVEFEN.Notifications.Internal
{
    public abstract class NotificationsBase<T> : MonoBehaviour
    {
        public void InitInternal() { throw new System.NotImplementedException(); }
        public void RemoveAll(bool alsoScheduled) { throw new System.NotImplementedException(); }
        public void SetNotification(Notification notification) { throw new System.NotImplementedException(); }
    }
}
