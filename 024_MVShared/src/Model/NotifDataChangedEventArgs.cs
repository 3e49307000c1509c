/*
 * Passes the currently visible notification and the list of visible network notifications to
 * change handlers. Both are stored as given in readonly fields, so the list object is the caller's
 * own instance and is not copied.
 */
using System.Collections.Generic;
using System;

namespace MVShared.Model
{
    public class NotifDataChangedEventArgs : EventArgs
    {
        public readonly NotificationSystem.Notification VisibleNotification;
        public readonly List<MVShared.Model.VMDNetworkNotification> VisibleNetworkNotifications;

        public NotifDataChangedEventArgs(NotificationSystem.Notification visibleNotification, List<MVShared.Model.VMDNetworkNotification> visibleNetworkNotifications)
        {
            this.VisibleNetworkNotifications = visibleNetworkNotifications;
            this.VisibleNotification = visibleNotification;
        }
    }
}
