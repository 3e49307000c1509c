using System;

namespace NotificationSystem
{
    public enum NetworkNotificationType
    {
        Device,
        Share,
        Printer
    }
}
