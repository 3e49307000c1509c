namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Payload of the ACM notification "ad hoc network state changed" (WLAN_ADHOC_NETWORK_STATE).
    /// </summary>
    public class WlanAcmAdhocNetworkStateNotificationData
    {
        public int adhocNetworkState;
    }
}
