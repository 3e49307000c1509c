namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Payload of the MSM notification "signal quality changed" (0 to 100).
    /// </summary>
    public class WlanMsmSignalQualityNotificationData
    {
        public uint signalQuality;
    }
}
