using System;

namespace NotificationSystem
{
    /// <summary>
    /// What a notification is about; the view picks its template and the manager its click action
    /// by this value. Two spellings of one kind share a value.
    /// </summary>
    public enum NotificationType
    {
        Tip = 0,
        Pinfo,
        INetConnectWarning,
        HotSpotConnectAvail,
        HotSpotLoginFailed,
        HotspotAuthDetected,
        SELROLIAServicesAvailable,
        SELROLIAServicesAutoConfigFailed,
        SELROLIAServiceBandwidthLoginFailed,
        PushNotification,
        ImportantMessage,
        MessageDlgNotificationWithHint,
        ApolloVolume_NotificationType = Pinfo,
        ApolloPush_AboNotificationType = PushNotification
    }
}
