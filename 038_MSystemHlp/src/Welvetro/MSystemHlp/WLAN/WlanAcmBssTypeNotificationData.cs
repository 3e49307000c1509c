namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Payload of the ACM notification "BSS type changed".
    /// </summary>
    public class WlanAcmBssTypeNotificationData
    {
        public Dot11BssType dot11BssType;
    }
}
