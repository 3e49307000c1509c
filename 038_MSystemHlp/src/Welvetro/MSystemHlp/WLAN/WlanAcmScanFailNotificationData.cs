namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Payload of the ACM notification "scan failed".
    /// </summary>
    public class WlanAcmScanFailNotificationData
    {
        public WlanReasonCode wlanReasonCode;
    }
}
