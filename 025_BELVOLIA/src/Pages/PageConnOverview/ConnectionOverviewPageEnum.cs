using BELVOLIA.Shared.View.Helper;

namespace BELVOLIA.Pages.PageConnOverview
{
    /// <summary>Pages the connection overview opens for a clicked network device.</summary>
    internal enum ConnectionOverviewPageEnum
    {
        /// <summary>No router and no gateway: the connection test.</summary>
        NETWORK_ERROR = PageIDApp.PageConnTest,
        /// <summary>A router: the router overview.</summary>
        NETWORK_DEVICE_OFR_920 = PageIDApp.PageRouterCnfOverview,
        /// <summary>One hotspot: the hotspot page.</summary>
        VOLUME_CONNECTED = PageIDApp.PageHotspotSearchConn,
    }
}
