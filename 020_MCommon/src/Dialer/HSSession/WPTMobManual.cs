/*
 * Subclass of WLanProvider that hands its events and hotspot authentication to the base and turns
 * Logout into an operation that does nothing.
 */
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp;
using MCommon.Helper;

namespace MCommon.Dialer.HSSession
{
    internal class WPTMobManual : MCommon.Dialer.HSSession.WLanProvider
    {
        public WPTMobManual(WLanProvider.IProviderEvents providerEvents, WlanHotspotAuthentication hotspotAuth)
            : base(providerEvents, hotspotAuth)
        {
        }

        public override WLANERRES Logout()
        {
            // Reports no error, so no logout work is done for this provider.
            return WLANERRES.NONE;
        }
    }
}
