using System;

namespace NotificationSystem
{
    [Serializable]
    public class SELROLIAServicesNotification : Notification
    {
        public SELROLIAServicesNotification()
            : base(NotificationType.SELROLIAServicesAvailable)
        {
        }
    }
}
