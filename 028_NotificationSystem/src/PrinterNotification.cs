using System;

namespace NotificationSystem
{
    [Serializable]
    public class PrinterNotification : NetworkNotification
    {
        public PrinterNotification(Guid cMIOBBaseGuid, string name)
            : base(NetworkNotificationType.Printer, cMIOBBaseGuid, name)
        {
        }
    }
}
