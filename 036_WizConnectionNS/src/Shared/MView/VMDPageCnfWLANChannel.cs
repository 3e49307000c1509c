using Welvetro.MInfraIS2.Info;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Data of the WLAN channel change: the WLAN connection to the router, the router, the
    /// channel to set (0: the router's default) and the outcome the caller reports.
    /// </summary>
    public class VMDPageCnfWLANChannel
    {
        public enum CnfWLANChannelResult
        {
            Undefined = 0,
            Success,
            /// <summary>The connection is neither 2.4 nor 5 GHz.</summary>
            Error_WlanCtrlNotInitializedGhz,
            /// <summary>The WLAN connection to the router was lost while the page was open.</summary>
            Error_RouterConnectionMissing,
            /// <summary>The router did not take the channel; the caller tells more.</summary>
            ret_failed_RouterConfigFailed_more,
            /// <summary>The channel was set but the WLAN could not be reconnected; the caller tells more.</summary>
            ret_failed_SetChannelStatusFailed_more,
            /// <summary>The user stopped after the channel was set, before the reconnect.</summary>
            AbortedBeforeReconnect,
        }

        public CMIOB_Connection WLANConnection { get; set; }
        public CMIOB_WLanBssid WLANBssidOfRouter { get; set; }
        public CMIOB_TR64Router RouterToConfigure { get; set; }
        public uint WLANChannelToSet { get; set; }
        public CnfWLANChannelResult Result { get; set; }
    }
}
