using System;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Any notification of the Native WiFi API: its source (ACM or MSM), its code, the interface
    /// and its payload already read into one of the notification data classes (null when it has
    /// none). <see cref="WLanNotificationDecoder"/> hands it on to an <see cref="IWLanNotifY"/>.
    /// </summary>
    public class WlanConnectionNotificationVistaExEventArgs : EventArgs
    {
        public const int SourceAcm = 0x08;
        public const int SourceMsm = 0x10;

        public int notificationSource;
        public int notificationCode;
        public Guid guid;
        public object notifyData;
    }
}
