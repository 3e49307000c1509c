namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// WLAN_MSM_NOTIFICATION_DATA: payload of the media specific module notifications (associating,
    /// connected, roaming, disconnected ...).
    /// </summary>
    public class WlanMsmNotificationData
    {
        public uint wlanConnectionMode;
        public string strProfileName;
        public string dot11Ssid;
        public Dot11BssType dot11BssType;
        public byte[] dot11MacAddr;
        public bool bSecurityEnabled;
        public WlanReasonCode wlanReasonCode;
    }
}
