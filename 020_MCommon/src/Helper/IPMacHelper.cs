using System;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;

namespace MCommon.Helper
{
    /// <summary>
    /// Tests and display names for devices found by IP/MAC scan: whether a device is currently seen
    /// on an adapter, and which router or bridge model its web page names.
    /// </summary>
    public static class IPMacHelper
    {
        public const string FritzBoxName = "FRITZ!Box";
        public const string FritzBox3170Name = "FRITZ!Box WLAN 3170";
        public const string FritzBox3270Name = "FRITZ!Box WLAN 3270";
        public const string FritzBox3370Name = "FRITZ!Box WLAN 3370";
        public const string FritzBox7170Name = "FRITZ!Box Fon WLAN 7170";
        public const string FritzBox7270Name = "FRITZ!Box Fon WLAN 7270";
        public const string FritzBox7390Name = "FRITZ!Box Fon WLAN 7390";
        public const string SpeedportRouterName = "Speedport Router";
        public const string SpeedportLTERouterName = "Speedport LTE";
        public const string SpeedportLTE2_RouterName = "Speedport LTE II";
        public const string SpeedportW100BridgeName = "Speedport W 100 Bridge";
        public const string SpeedportW100BridgeRouterAdapter = "Speedport W 100 Bridge (Router-Adapter)";
        public const string SpeedportW100BridgeMediaReceiverAdapterName = "Speedport W 100 Bridge (Media-Receiver-Adapter)";
        public const string SpeedportW100RepeaterName = "Speedport W 100 Repeater";

        /// <summary>
        /// True when at least one adapter currently detects the device.
        /// </summary>
        public static bool IsMinOneAdapterRefDetected(Adapter_RefList adapterRefs)
        {
            if (adapterRefs == null || adapterRefs.adapters == null)
                return false;
            lock (adapterRefs.SyncRoot)
            {
                foreach (Adapter_Ref adapterRef in adapterRefs.adapters)
                    if (adapterRef != null && adapterRef.IPMacVisibilityOnAdapter == Visibility.Detected)
                        return true;
            }
            return false;
        }

        public static bool IsFritzBox(CMIOB_IPMac ipmac)
        {
            return ipmac != null && ipmac.HttpInfo != null
                && (ipmac.HttpInfo.Device == HTTPDeviceType.FRITZ_Box || TitleContains(ipmac, FritzBoxName));
        }

        public static bool IsSpeedportLTERouter(CMIOB_IPMac ipmac)
        {
            return TitleContains(ipmac, SpeedportLTERouterName) && !IsSpeedportLTE2_Router(ipmac);
        }

        public static bool IsSpeedportLTE2_Router(CMIOB_IPMac ipmac)
        {
            return TitleContains(ipmac, SpeedportLTE2_RouterName);
        }

        static bool TitleContains(CMIOB_IPMac ipmac, string name)
        {
            return ipmac != null && ipmac.HttpInfo != null && ipmac.HttpInfo.StartPageTitle != null
                && ipmac.HttpInfo.StartPageTitle.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
