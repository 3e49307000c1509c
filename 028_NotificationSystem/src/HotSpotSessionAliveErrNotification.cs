using System;

namespace NotificationSystem
{
    [Serializable]
    public class HotSpotSessionAliveErrNotification : Notification
    {
        public HotSpotSessionAliveErrNotification()
            : base(NotificationType.MessageDlgNotificationWithHint)
        {
        }
    }
}
