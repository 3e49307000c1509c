using System;
using System.Runtime.InteropServices;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// RASENTRYW (Windows 7 layout): the properties of a phonebook entry. The members the program
    /// reads or sets are public; the rest only keep the native layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
    public struct RasEntry
    {
        internal int dwSize;
        internal uint dwfOptions;
        internal int dwCountryID;
        internal int dwCountryCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.RAS_MaxAreaCode + 1)]
        public string szAreaCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.RAS_MaxPhoneNumber + 1)]
        public string szLocalPhoneNumber;
        internal int dwAlternateOffset;
        internal int ipaddr;
        internal int ipaddrDns;
        internal int ipaddrDnsAlt;
        internal int ipaddrWins;
        internal int ipaddrWinsAlt;
        internal int dwFrameSize;
        internal uint dwfNetProtocols;
        internal uint dwFramingProtocol;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.MAX_PATH)]
        internal string szScript;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.MAX_PATH)]
        internal string szAutodialDll;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.MAX_PATH)]
        internal string szAutodialFunc;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.RAS_MaxDeviceType + 1)]
        public string szDeviceType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.RAS_MaxDeviceName + 1)]
        public string szDeviceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        internal string szX25PadType;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 201)]
        internal string szX25Address;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 201)]
        internal string szX25Facilities;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 201)]
        internal string szX25UserData;
        internal int dwChannels;
        internal int dwReserved1;
        internal int dwReserved2;
        internal int dwSubEntries;
        internal int dwDialMode;
        internal int dwDialExtraPercent;
        internal int dwDialExtraSampleSeconds;
        internal int dwHangUpExtraPercent;
        internal int dwHangUpExtraSampleSeconds;
        internal int dwIdleDisconnectSeconds;
        public RasEntryTypes dwType;
        internal int dwEncryptionType;
        internal int dwCustomAuthKey;
        public Guid guidId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.MAX_PATH)]
        public string szCustomDialDll;
        internal int dwVpnStrategy;
        public RasEntryOptions2 dwfOptions2;
        internal int dwfOptions3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        internal string szDnsSuffix;
        internal int dwTcpWindowSize;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.MAX_PATH)]
        internal string szPrerequisitePbk;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RasHelper.RAS_MaxEntryName + 1)]
        internal string szPrerequisiteEntry;
        internal int dwRedialCount;
        internal int dwRedialPause;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] ipv6addrDns;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] ipv6addrDnsAlt;
        internal int dwIPv4InterfaceMetric;
        internal int dwIPv6InterfaceMetric;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        internal byte[] ipv6addr;
        internal int dwIPv6PrefixLength;
        internal int dwNetworkOutageTime;

        /// <summary>
        /// A new entry for the given device, dialing localPhoneNumber (empty for PPPoE) with the
        /// area code areaCode. PPPoE devices give a broadband entry, all others a phone entry;
        /// both use PPP over IP and request their addresses from the server.
        /// </summary>
        public RasEntry(string deviceType, string deviceName, string localPhoneNumber, string areaCode)
            : this()
        {
            this.szDeviceType = deviceType;
            this.szDeviceName = deviceName;
            this.szLocalPhoneNumber = localPhoneNumber;
            this.szAreaCode = areaCode;
            this.dwType = RasHelper.RasIsPppoeType(deviceType) ? RasEntryTypes.PPPoE : RasEntryTypes.RASET_Phone;
            this.dwfNetProtocols = RasHelper.RASNP_Ip;
            this.dwFramingProtocol = RasHelper.RASFP_Ppp;
            this.dwfOptions = RasHelper.RASEO_RemoteDefaultGateway | RasHelper.RASEO_ModemLights | RasHelper.RASEO_PreviewUserPw
                | RasHelper.RASEO_ShowDialingProgress;
            this.dwEncryptionType = RasHelper.ET_Optional;
            this.dwRedialCount = 3;
            this.dwRedialPause = 60;
        }
    }
}
