namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// WLAN_CONNECTION_NOTIFICATION_DATA: payload of the ACM connection start, complete, attempt
    /// failed, disconnecting and disconnected notifications.
    /// </summary>
    public struct WlanConnectionNotificationData
    {
        public uint wlanConnectionMode;
        public string strProfileName;
        public string dot11Ssid;
        public Dot11BssType dot11BssType;
        public bool bSecurityEnabled;
        public WlanReasonCode wlanReasonCode;
    }
}
