using System;
using System.Runtime.InteropServices;

namespace Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup
{
    /// <summary>
    /// The calls of the Native WiFi API (wlanapi.dll) the WPS helpers need: scan, the BSS list
    /// with its information elements, and the list of WLAN interfaces.
    /// </summary>
    internal static class WlanNative
    {
        internal const int ERROR_SUCCESS = 0;
        internal const int ERROR_INVALID_PARAMETER = 87;
        internal const int ERROR_NOT_FOUND = 1168;
        internal const int ERROR_DEVICE_NOT_AVAILABLE = 4319;

        [StructLayout(LayoutKind.Sequential)]
        internal struct WLAN_BSS_ENTRY
        {
            public uint uSSIDLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public byte[] ucSSID;
            public uint uPhyId;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public byte[] dot11Bssid;
            public int dot11BssType;
            public int dot11BssPhyType;
            public int lRssi;
            public uint uLinkQuality;
            public byte bInRegDomain;
            public ushort usBeaconPeriod;
            public ulong ullTimestamp;
            public ulong ullHostTimestamp;
            public ushort usCapabilityInformation;
            public uint ulChCenterFrequency;
            public uint uRateSetLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 126)] public ushort[] usRateSet;
            public uint ulIeOffset;
            public uint ulIeSize;
        }

        [DllImport("wlanapi.dll")]
        internal static extern int WlanOpenHandle(int dwClientVersion, IntPtr pReserved, out int pdwNegotiatedVersion, out IntPtr phClientHandle);

        [DllImport("wlanapi.dll")]
        internal static extern int WlanCloseHandle(IntPtr hClientHandle, IntPtr pReserved);

        [DllImport("wlanapi.dll")]
        internal static extern int WlanScan(IntPtr hClientHandle, ref Guid pInterfaceGuid, IntPtr pDot11Ssid, IntPtr pIeData, IntPtr pReserved);

        [DllImport("wlanapi.dll")]
        internal static extern int WlanGetNetworkBssList(IntPtr hClientHandle, ref Guid pInterfaceGuid, IntPtr pDot11Ssid, int dot11BssType,
                                                         bool bSecurityEnabled, IntPtr pReserved, out IntPtr ppWlanBssList);

        [DllImport("wlanapi.dll")]
        internal static extern int WlanEnumInterfaces(IntPtr hClientHandle, IntPtr pReserved, out IntPtr ppInterfaceList);

        [DllImport("wlanapi.dll")]
        internal static extern void WlanFreeMemory(IntPtr pMemory);

        /// <summary>
        /// Opens a client handle; a missing API gives a failure code instead of an exception.
        /// </summary>
        internal static int Open(out IntPtr handle)
        {
            handle = IntPtr.Zero;
            int negotiated;
            try
            {
                return WlanOpenHandle(2, IntPtr.Zero, out negotiated, out handle);
            }
            catch (Exception exc) when (exc is DllNotFoundException || exc is EntryPointNotFoundException)
            {
                return ERROR_DEVICE_NOT_AVAILABLE;
            }
        }

        /// <summary>
        /// Whether the interface with this GUID is present.
        /// </summary>
        internal static bool HasInterface(IntPtr handle, Guid interfaceGuid)
        {
            IntPtr list;
            if (WlanEnumInterfaces(handle, IntPtr.Zero, out list) != ERROR_SUCCESS)
            {
                return false;
            }
            try
            {
                int count = Marshal.ReadInt32(list, 0);
                const int itemSize = 16 + 512 + 4;
                for (int i = 0; i < count; i++)
                {
                    byte[] guid = new byte[16];
                    Marshal.Copy(new IntPtr(list.ToInt64() + 8 + i * itemSize), guid, 0, 16);
                    if (new Guid(guid) == interfaceGuid)
                    {
                        return true;
                    }
                }
                return false;
            }
            finally
            {
                WlanFreeMemory(list);
            }
        }

        /// <summary>
        /// Whether an access point with this SSID currently announces an active WPS push button
        /// (WPS information element: Selected Registrar set, Device Password ID "push button").
        /// Returns the API's error code; a missing interface gives ERROR_NOT_FOUND.
        /// </summary>
        internal static int IsPushButtonActive(IntPtr handle, Guid interfaceGuid, string ssid, out bool active)
        {
            active = false;
            IntPtr list;
            int ret = WlanGetNetworkBssList(handle, ref interfaceGuid, IntPtr.Zero, 3, false, IntPtr.Zero, out list);
            if (ret != ERROR_SUCCESS)
            {
                return ret;
            }
            try
            {
                int count = Marshal.ReadInt32(list, 4);
                int entrySize = Marshal.SizeOf(typeof(WLAN_BSS_ENTRY));
                for (int i = 0; i < count && !active; i++)
                {
                    IntPtr entryPtr = new IntPtr(list.ToInt64() + 8 + i * entrySize);
                    WLAN_BSS_ENTRY entry = (WLAN_BSS_ENTRY)Marshal.PtrToStructure(entryPtr, typeof(WLAN_BSS_ENTRY));
                    string entrySsid = System.Text.Encoding.UTF8.GetString(entry.ucSSID, 0, (int)Math.Min(entry.uSSIDLength, 32u));
                    if (entrySsid != ssid || entry.ulIeSize == 0)
                    {
                        continue;
                    }
                    byte[] ies = new byte[entry.ulIeSize];
                    Marshal.Copy(new IntPtr(entryPtr.ToInt64() + entry.ulIeOffset), ies, 0, ies.Length);
                    active = WpsPushButtonActive(ies);
                }
            }
            finally
            {
                WlanFreeMemory(list);
            }
            return ERROR_SUCCESS;
        }

        /// <summary>
        /// Looks through the information elements for the WPS element (vendor specific,
        /// OUI 00:50:F2, type 4) and its attributes Selected Registrar (0x1041) and Device
        /// Password ID (0x1012, 4 = push button).
        /// </summary>
        internal static bool WpsPushButtonActive(byte[] ies)
        {
            int pos = 0;
            while (pos + 2 <= ies.Length)
            {
                int id = ies[pos];
                int len = ies[pos + 1];
                int data = pos + 2;
                if (data + len > ies.Length)
                {
                    break;
                }
                if (id == 221 && len >= 4 && ies[data] == 0x00 && ies[data + 1] == 0x50 && ies[data + 2] == 0xF2 && ies[data + 3] == 0x04)
                {
                    bool selectedRegistrar = false;
                    int passwordId = -1;
                    int attr = data + 4;
                    while (attr + 4 <= data + len)
                    {
                        int type = (ies[attr] << 8) | ies[attr + 1];
                        int attrLen = (ies[attr + 2] << 8) | ies[attr + 3];
                        int value = attr + 4;
                        if (value + attrLen > data + len)
                        {
                            break;
                        }
                        if (type == 0x1041 && attrLen >= 1)
                        {
                            selectedRegistrar = ies[value] != 0;
                        }
                        else if (type == 0x1012 && attrLen >= 2)
                        {
                            passwordId = (ies[value] << 8) | ies[value + 1];
                        }
                        attr = value + attrLen;
                    }
                    if (selectedRegistrar && passwordId == 0x0004)
                    {
                        return true;
                    }
                }
                pos = data + len;
            }
            return false;
        }
    }
}
