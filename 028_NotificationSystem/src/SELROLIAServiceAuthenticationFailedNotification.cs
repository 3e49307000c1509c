using System;

namespace NotificationSystem
{
    /// <summary>
    /// A provider service rejected the stored login; WizConnectionStartMode tells the connection
    /// wizard which page to open.
    /// </summary>
    [Serializable]
    public class SELROLIAServiceAuthenticationFailedNotification : Notification
    {
        public SELROLIAServiceAuthenticationFailedNotification()
            : this(NotificationType.SELROLIAServicesAutoConfigFailed)
        {
        }

        protected SELROLIAServiceAuthenticationFailedNotification(NotificationType messageType)
            : base(messageType)
        {
        }

        public int WizConnectionStartMode { get; set; }
    }
}
