using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup;

namespace WizConnectionNS.Shared.MView
{
    /// <summary>
    /// Data of the WPS pages: the access point and adapter to use, and the outcome with the WLAN
    /// profile the access point handed over.
    /// </summary>
    public class VMDPageCnfWLANWPS
    {
        public enum WPSResult
        {
            Error_Undef = 0,
            Success,
            Error_NotSupported,
            Error_DeviceNotFound,
            Error_WPSAPNotDiscovered,
            Error_DeviceRemoved,
            Error_WlanApi,
            Error_TimeOut,
            Error_PushButtonNotPressed,
            Error_Canceled,
            Error_ConfigFail,
            Error_ProfileError,
        }

        public WPSDeviceParameter DeviceParameter { get; set; }
        public WLanProfile wpsResultProfile { get; set; }
        public WPSResult Result { get; set; }
    }
}
