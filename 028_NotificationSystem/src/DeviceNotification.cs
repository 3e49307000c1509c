using System;

namespace NotificationSystem
{
    [Serializable]
    public class DeviceNotification : NetworkNotification
    {
        public DeviceNotification(Guid cMIOBBaseGuid)
            : base(NetworkNotificationType.Device, cMIOBBaseGuid, null)
        {
        }
    }
}
