using System;

namespace NotificationSystem
{
    public delegate void NetworkNotificationChangedEventHandler(object sender, NetworkNotificationChangedEventArgs args);

    /// <summary>
    /// NotifList holds every network notification now kept, grouped by type.
    /// </summary>
    public class NetworkNotificationChangedEventArgs : EventArgs
    {
        public NetworkNotificationChangedEventArgs(GroupedList<NetworkNotificationType, NetworkNotification> notifList)
        {
            NotifList = notifList;
        }

        public GroupedList<NetworkNotificationType, NetworkNotification> NotifList { get; private set; }
    }
}
