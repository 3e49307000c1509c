using System;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// A connection notification of an interface; connNotifyData is set for the ACM connection
    /// notifications and null for all others.
    /// </summary>
    public class WlanConnectionNotificationEventArgs : EventArgs
    {
        public Guid guid;
        public WlanConnectionNotificationData? connNotifyData;
    }
}
