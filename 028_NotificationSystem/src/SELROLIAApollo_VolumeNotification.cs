using System;

namespace NotificationSystem
{
    [Serializable]
    public class SELROLIAApollo_VolumeNotification : Notification
    {
        public SELROLIAApollo_VolumeNotification()
            : base(NotificationType.Pinfo)
        {
        }
    }
}
