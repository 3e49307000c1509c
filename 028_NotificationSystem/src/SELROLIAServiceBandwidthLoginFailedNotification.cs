using System;

namespace NotificationSystem
{
    [Serializable]
    public class SELROLIAServiceBandwidthLoginFailedNotification : SELROLIAServiceAuthenticationFailedNotification
    {
        public SELROLIAServiceBandwidthLoginFailedNotification()
            : base(NotificationType.SELROLIAServiceBandwidthLoginFailed)
        {
        }
    }
}
