namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Payload of the ACM notification "profile renamed".
    /// </summary>
    public class WlanAcmProfileNameNotificationData
    {
        public string strOldProfileName;
        public string strNewProfileName;
    }
}
