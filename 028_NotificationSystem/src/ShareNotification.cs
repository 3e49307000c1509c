using System;

namespace NotificationSystem
{
    [Serializable]
    public class ShareNotification : NetworkNotification
    {
        public ShareNotification(Guid cMIOBBaseGuid, string name)
            : base(NetworkNotificationType.Share, cMIOBBaseGuid, name)
        {
        }
    }
}
