using System;

namespace NotificationSystem
{
    [Serializable]
    public class HotSpotWithoutCredentialsNotification : Notification
    {
        public HotSpotWithoutCredentialsNotification()
            : base(NotificationType.HotSpotLoginFailed)
        {
        }
    }
}
