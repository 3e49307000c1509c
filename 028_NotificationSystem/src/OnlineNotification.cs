using System;

namespace NotificationSystem
{
    [Serializable]
    public class OnlineNotification : Notification
    {
        public OnlineNotification()
            : base(NotificationType.INetConnectWarning)
        {
            HideOnOfflineTrans = true;
        }
    }
}
