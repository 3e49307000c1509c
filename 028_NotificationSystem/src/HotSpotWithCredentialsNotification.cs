using System;

namespace NotificationSystem
{
    [Serializable]
    public class HotSpotWithCredentialsNotification : Notification
    {
        public HotSpotWithCredentialsNotification()
            : base(NotificationType.HotSpotConnectAvail)
        {
        }
    }
}
