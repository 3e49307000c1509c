using MCommon.Helper;
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// The network chosen in the WLAN list: what the page manager hands on to the profile,
    /// hotspot or WPS page.
    /// </summary>
    public class VMDPageWLANHSList
    {
        public string Ssid { get; set; }
        public string ProfileName { get; set; }
        public bool ProfileExists { get; set; }
        public string DeviceGuidString { get; set; }
        public WlanHelper.WLanBssidFlatEncType EncType { get; set; }
        /// <summary>A network that does not send its name (SSID entered by hand).</summary>
        public bool NonBroadcast { get; set; }
        public bool IsHotSpot { get; set; }
        public WlanHotspotAuthentication HotspotAuth { get; set; }
        /// <summary>Set up the network by WPS push button with <see cref="WPSDeviceParam"/>.</summary>
        public bool UseWPS { get; set; }
        public WPSDeviceParameter WPSDeviceParam { get; set; }

        public VMDPageWLANHSList()
        {
            Ssid = string.Empty;
            ProfileName = string.Empty;
            DeviceGuidString = string.Empty;
        }
    }
}
