namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Payload of the ACM notification "power setting changed" (WLAN_POWER_SETTING).
    /// </summary>
    public class WlanAcmPowerSettingNotificationData
    {
        public int powerSetting;
    }
}
