using System;
using System.Collections.Generic;

namespace NotificationSystem
{
    public interface INotificationQueueManager
    {
        event NotificationChangedEventHandler TopmostNotificationChanged;
        event NetworkNotificationChangedEventHandler NetworkNotificationChanged;

        void Lock();
        void Unlock();

        void EnqueueNotification(Notification notif);
        Notification PeekNotification();
        Notification DequeueNotification();

        void NotificationClicked(Notification notif);
        void NotificationClosed(Notification notif);
        void NotificationPulledBack(Notification notif);

        void AddNetworkNotification(NetworkNotification notif);
        GroupedList<NetworkNotificationType, NetworkNotification> GetAllNetworkNotifications();
        List<NetworkNotification> RemoveNetworkNotifications(NetworkNotificationType type);
        void RemoveAllNetworkNotifications();

        void SignalINetAvailabilityChange(bool bOnline);

        void StartPushNotificationGenerator(IPushinfoDataCallback cbPushinfoData, bool bStartPaused);
        void StartPushNotificationUpdate(string newPushNotifVersion, string newIconsVersion);
        void PullBackAllPushNotifications();
    }
}
