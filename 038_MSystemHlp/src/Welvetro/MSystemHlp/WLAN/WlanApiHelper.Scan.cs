using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp.WLAN
{
    /// <summary>
    /// Scanning calls of Native WiFi: trigger a scan, read the BSS list and the profile list.
    /// </summary>
    public partial class WlanApiHelper
    {
        private const int BssEntrySize = 360;
        private const int ProfileInfoSize = 516;

        [DllImport("wlanapi.dll", EntryPoint = "WlanScan")]
        private static extern int NativeWlanScan(IntPtr hClientHandle, ref Guid pInterfaceGuid, IntPtr pDot11Ssid, IntPtr pIeData, IntPtr pReserved);

        [DllImport("wlanapi.dll", EntryPoint = "WlanGetNetworkBssList")]
        private static extern int NativeWlanGetNetworkBssList(IntPtr hClientHandle, ref Guid pInterfaceGuid, IntPtr pDot11Ssid, int dot11BssType,
                                                              bool bSecurityEnabled, IntPtr pReserved, out IntPtr ppWlanBssList);

        [DllImport("wlanapi.dll", EntryPoint = "WlanGetProfileList")]
        private static extern int NativeWlanGetProfileList(IntPtr hClientHandle, ref Guid pInterfaceGuid, IntPtr pReserved, out IntPtr ppProfileList);

        public SystemErrorCodes WlanScan(Guid interfaceGuid)
        {
            return (SystemErrorCodes)NativeWlanScan(this._handle, ref interfaceGuid, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// The access points the interface has seen (WLAN_BSS_LIST, all BSS types).
        /// </summary>
        public SystemErrorCodes WlanGetNetworkBssList(Guid interfaceGuid, out WlanBssidEntryEx[] entries)
        {
            entries = new WlanBssidEntryEx[0];
            IntPtr list;
            SystemErrorCodes ret = (SystemErrorCodes)NativeWlanGetNetworkBssList(this._handle, ref interfaceGuid, IntPtr.Zero, 3, false, IntPtr.Zero, out list);
            if (ret != SystemErrorCodes.ERROR_SUCCESS)
                return ret;
            try
            {
                int count = Marshal.ReadInt32(list, 4);
                List<WlanBssidEntryEx> result = new List<WlanBssidEntryEx>(count);
                for (int i = 0; i < count; i++)
                {
                    IntPtr entry = IntPtr.Add(list, 8 + i * BssEntrySize);
                    WlanBssidEntryEx e = new WlanBssidEntryEx();
                    int ssidLength = Math.Min(Marshal.ReadInt32(entry, 0), 32);
                    byte[] ssid = new byte[ssidLength];
                    Marshal.Copy(IntPtr.Add(entry, 4), ssid, 0, ssidLength);
                    e.Ssid = Encoding.UTF8.GetString(ssid);
                    e.Bssid = new byte[6];
                    Marshal.Copy(IntPtr.Add(entry, 40), e.Bssid, 0, 6);
                    e.BssType = (Dot11BssType)Marshal.ReadInt32(entry, 48);
                    e.Rssi = Marshal.ReadInt32(entry, 56);
                    e.LinkQuality = (uint)Marshal.ReadInt32(entry, 60);
                    e.CapabilityInformation = (ushort)Marshal.ReadInt16(entry, 88);
                    e.ChannelFrequency = (uint)Marshal.ReadInt32(entry, 92);
                    e.InformationElements = new byte[Marshal.ReadInt32(entry, 356)];
                    Marshal.Copy(IntPtr.Add(entry, Marshal.ReadInt32(entry, 352)), e.InformationElements, 0, e.InformationElements.Length);
                    result.Add(e);
                }
                entries = result.ToArray();
            }
            finally
            {
                WlanFreeMemory(list);
            }
            return ret;
        }

        /// <summary>
        /// The interface's stored profiles in their order (WLAN_PROFILE_INFO_LIST).
        /// </summary>
        public SystemErrorCodes WlanGetProfileList(Guid interfaceGuid, out WLanProfileEx[] profiles)
        {
            profiles = new WLanProfileEx[0];
            IntPtr list;
            SystemErrorCodes ret = (SystemErrorCodes)NativeWlanGetProfileList(this._handle, ref interfaceGuid, IntPtr.Zero, out list);
            if (ret != SystemErrorCodes.ERROR_SUCCESS)
                return ret;
            try
            {
                int count = Marshal.ReadInt32(list, 0);
                profiles = new WLanProfileEx[count];
                for (int i = 0; i < count; i++)
                {
                    IntPtr info = IntPtr.Add(list, 8 + i * ProfileInfoSize);
                    WLanProfileEx p = new WLanProfileEx();
                    p.Name = Marshal.PtrToStringUni(info);
                    p.Flags = (WlanProfileFlags)Marshal.ReadInt32(info, 512);
                    p.Position = i;
                    profiles[i] = p;
                }
            }
            finally
            {
                WlanFreeMemory(list);
            }
            return ret;
        }
    }
}
