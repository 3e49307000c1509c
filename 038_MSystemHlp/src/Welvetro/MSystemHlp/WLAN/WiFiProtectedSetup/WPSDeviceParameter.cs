using System;

namespace Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup
{
    /// <summary>
    /// What a WPS push-button run needs: the network name (SSID) of the access point, and the
    /// WLAN adapter to use (its device ID and interface GUID).
    /// </summary>
    public class WPSDeviceParameter
    {
        public string SSID { get; private set; }
        public string DeviceID { get; private set; }
        public Guid AdapterGuid { get; private set; }

        /// <summary>
        /// Throws ArgumentNullException when a value is missing (an empty GUID counts as missing).
        /// </summary>
        public WPSDeviceParameter(string ssid, string deviceId, Guid adapterGuid)
        {
            if (string.IsNullOrEmpty(ssid))
                throw new ArgumentNullException("ssid");
            if (string.IsNullOrEmpty(deviceId))
                throw new ArgumentNullException("deviceId");
            if (adapterGuid == Guid.Empty)
                throw new ArgumentNullException("adapterGuid");
            SSID = ssid;
            DeviceID = deviceId;
            AdapterGuid = adapterGuid;
        }

        public override string ToString()
        {
            return string.Format("SSID \"{0}\" on {1} ({2})", SSID, DeviceID, AdapterGuid);
        }
    }
}
