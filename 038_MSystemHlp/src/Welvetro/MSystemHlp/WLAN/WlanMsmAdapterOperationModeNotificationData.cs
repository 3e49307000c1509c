namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Payload of the MSM notification "adapter operation mode changed".
    /// </summary>
    public class WlanMsmAdapterOperationModeNotificationData
    {
        public uint operationMode;
    }
}
