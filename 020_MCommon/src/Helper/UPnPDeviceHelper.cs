/*
 * Answers yes/no questions about a list of UPnP devices by looking at each device's root embedded
 * device, the first entry flagged IsRootDevice. Type checks classify the root's device-type URI
 * through UPnPDeviceClassification. Model checks also require that type to be Router, then look
 * for a fixed model-name string inside the root's ModelName. The bridge check compares the root's
 * FriendlyName exactly. A null list or a device without a root never matches, and every check
 * stops at the first matching device.
 */
using System;
using System.Collections.Generic;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.UPnP;

namespace MCommon.Helper
{
    public class UPnPDeviceHelper
    {
        private const string _fritzBoxFonWLAN7390modelName = "FRITZ!Box Fon WLAN 7390";
        private const string _fritzBoxFonWLAN7270modelName = "FRITZ!Box Fon WLAN 7270";
        private const string _fritzBoxFonWLAN7170modelName = "FRITZ!Box Fon WLAN 7170";
        private const string _fritzBoxWLAN3270modelName = "FRITZ!Box WLAN 3270";
        private const string _fritzBoxWLAN3170modelName = "FRITZ!Box WLAN 3170";
        private const string _fritzBoxWLAN3370modelName = "FRITZ!Box WLAN 3370";
        private const string _speedportBridgeW102friendlyName = "Speedport W102 Bridge";


        public static Boolean IsFritzBox7170(List<CMIOB_UPnPDevice> devices)
        {
            return ContainsFritzBoxWithSpecificModelName(devices, _fritzBoxFonWLAN7170modelName);
        }

        public static Boolean IsFritzBox3270(List<CMIOB_UPnPDevice> devices)
        {
            return ContainsFritzBoxWithSpecificModelName(devices, _fritzBoxWLAN3270modelName);
        }

        public static Boolean IsFritzBox3170(List<CMIOB_UPnPDevice> devices)
        {
            return ContainsFritzBoxWithSpecificModelName(devices, _fritzBoxWLAN3170modelName);
        }

        public static Boolean IsFritzBox7270(List<CMIOB_UPnPDevice> devices)
        {
            return ContainsFritzBoxWithSpecificModelName(devices, _fritzBoxFonWLAN7270modelName);
        }

        public static Boolean IsFritzBox7390(List<CMIOB_UPnPDevice> devices)
        {
            return ContainsFritzBoxWithSpecificModelName(devices, _fritzBoxFonWLAN7390modelName);
        }

        public static Boolean IsFritzBox3370(List<CMIOB_UPnPDevice> devices)
        {
            return ContainsFritzBoxWithSpecificModelName(devices, _fritzBoxWLAN3370modelName);
        }

        public static Boolean IsPrinter(List<CMIOB_UPnPDevice> devices)
        {
            return ContainsDeviceType(devices, UPnPDeviceType.Printer);
        }

        /// <summary>
        /// Wraps the single device in a one-item list. A null device gives a list holding null,
        /// which finds no root and returns false.
        /// </summary>
        public static Boolean IsPrinter(CMIOB_UPnPDevice device)
        {
            return IsPrinter(new List<CMIOB_UPnPDevice> { device});
        }

        public static Boolean IsRouter(List<CMIOB_UPnPDevice> devices)
        {
            return ContainsDeviceType(devices, UPnPDeviceType.Router);
        }

        /// <summary>
        /// Scans the list up to twice, first for MediaRenderer and then for MediaServer.
        /// </summary>
        public static Boolean ContainsMediaDevice(List<CMIOB_UPnPDevice> devices)
        {
            if (ContainsDeviceType(devices, UPnPDeviceType.MediaRenderer))
                return true;
            if (ContainsDeviceType(devices, UPnPDeviceType.MediaServer))
                return true;
            return false;
        }

        public static Boolean ContainsSpeedportW102Bridge(List<CMIOB_UPnPDevice> devices)
        {
            return ContainsFriendlyNameForRootDevice(devices, _speedportBridgeW102friendlyName);
        }

        public static Boolean IsSpeedportW102Bridge(CMIOB_UPnPDevice device)
        {
            return ContainsSpeedportW102Bridge(new List<CMIOB_UPnPDevice> { device});
        }


        /// <summary>
        /// A device whose root has an empty type URI is skipped before its model name is looked at.
        /// </summary>
        private static Boolean ContainsFritzBoxWithSpecificModelName(List<CMIOB_UPnPDevice> devices, String modelName)
        {
            if (devices == null)
                return false;
            foreach (CMIOB_UPnPDevice device in devices)
            {
                String rootDeviceType = GetRootEmbeddedDeviceDeviceTypeUri(device);
                if (String.IsNullOrEmpty(rootDeviceType))
                    continue;

                UPnPDeviceType type = UPnPDeviceClassification.GetDeviceType(rootDeviceType);
                if (type == UPnPDeviceType.Router)
                {
                    UPnPEmbeddedDevice rootDevice = GetRootEmbeddedDevice(device);

                    // Contains is an ordinal, case-sensitive substring test, so a ModelName with
                    // extra text around the constant still matches, but one differing only in
                    // letter case does not. rootDevice is non-null here because a non-empty type
                    // URI was just read from it.
                    if (!String.IsNullOrEmpty(rootDevice.ModelName) && rootDevice.ModelName.Contains(modelName))
                        return true;
                }

            }
            return false;
        }

        private static Boolean ContainsDeviceType(List<CMIOB_UPnPDevice> devices, UPnPDeviceType targetDeviceType)
        {
            Boolean result = false;
            if (devices == null)
                return false;
            foreach (CMIOB_UPnPDevice device in devices)
            {
                String rootDeviceType = GetRootEmbeddedDeviceDeviceTypeUri(device);
                if (String.IsNullOrEmpty(rootDeviceType))
                    continue;
                UPnPDeviceType type = UPnPDeviceClassification.GetDeviceType(rootDeviceType);
                if (type == targetDeviceType)
                    return true;
            }
            return result;
        }

        private static Boolean ContainsFriendlyNameForRootDevice(List<CMIOB_UPnPDevice> devices, String friendlyName)
        {
            Boolean result = false;
            if ((devices != null) && !String.IsNullOrEmpty(friendlyName))
            {
                foreach (CMIOB_UPnPDevice device in devices)
                {
                    UPnPEmbeddedDevice rootDevice = GetRootEmbeddedDevice(device);

                    if ((rootDevice != null) && !String.IsNullOrEmpty(rootDevice.FriendlyName))
                    {
                        // String.Compare without options is culture-sensitive and case-sensitive.
                        // Unlike the model checks, no device type is required here.
                        if (String.Compare(rootDevice.FriendlyName, friendlyName) == 0)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        private static String GetRootEmbeddedDeviceDeviceTypeUri(CMIOB_UPnPDevice device)
        {
            String result = null;
            UPnPEmbeddedDevice rootDevice = GetRootEmbeddedDevice(device);
            if (rootDevice != null)
            {
                result = rootDevice.DeviceTypeURI;
            }
            return result;
        }

        /// <summary>
        /// Returns null when the device or its embedded-device collection is missing, and also when
        /// no entry is flagged as root. If several entries are flagged, the first one wins.
        /// </summary>
        private static UPnPEmbeddedDevice GetRootEmbeddedDevice(CMIOB_UPnPDevice device)
        {
            UPnPEmbeddedDevice result = null;
            if ((device == null) || (device.EmbeddedDevices == null)
                || (device.EmbeddedDevices.Devices == null) || (device.EmbeddedDevices.Devices.Length < 0))
                return result;

            foreach (UPnPEmbeddedDevice edevice in device.EmbeddedDevices.Devices)
            {
                if (edevice.IsRootDevice)
                {
                    result = edevice;
                    break;
                }
            }
            return result;
        }

    }
}
