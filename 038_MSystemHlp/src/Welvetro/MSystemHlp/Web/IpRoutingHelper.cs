using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Welvetro.MSystemHlp.OS;

namespace Welvetro.MSystemHlp.Web
{
    /// <summary>
    /// The user's internet proxy settings (the WinINet values in the registry) and the route
    /// Windows would take to an address (IP helper GetBestRoute).
    /// </summary>
    public static class IpRoutingHelper
    {
        const string InternetSettingsKey = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";

        [StructLayout(LayoutKind.Sequential)]
        struct MIB_IPFORWARDROW
        {
            public uint dwForwardDest;
            public uint dwForwardMask;
            public uint dwForwardPolicy;
            public uint dwForwardNextHop;
            public uint dwForwardIfIndex;
            public uint dwForwardType;
            public uint dwForwardProto;
            public uint dwForwardAge;
            public uint dwForwardNextHopAS;
            public uint dwForwardMetric1;
            public uint dwForwardMetric2;
            public uint dwForwardMetric3;
            public uint dwForwardMetric4;
            public uint dwForwardMetric5;
        }

        [DllImport("iphlpapi.dll")]
        static extern int GetBestRoute(uint dwDestAddr, uint dwSourceAddr, out MIB_IPFORWARDROW pBestRoute);

        public static SystemErrorCodes GetProxySettings(out InternetProxySettings settings)
        {
            settings = new InternetProxySettings();
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(InternetSettingsKey))
                {
                    if (key == null)
                        return SystemErrorCodes.ERROR_SUCCESS;
                    object enable = key.GetValue("ProxyEnable");
                    if (enable is int && (int)enable != 0)
                        settings.Flags |= InternetProxySettings.ProxyTypeFlags.PROXY_TYPE_PROXY;
                    settings.ProxyServer = key.GetValue("ProxyServer") as string;
                    settings.ProxyBypass = key.GetValue("ProxyOverride") as string;
                    settings.AutoConfigUrl = key.GetValue("AutoConfigURL") as string;
                    if (!string.IsNullOrEmpty(settings.AutoConfigUrl))
                        settings.Flags |= InternetProxySettings.ProxyTypeFlags.PROXY_TYPE_AUTO_PROXY_URL;
                    using (RegistryKey conn = key.OpenSubKey("Connections"))
                    {
                        // Byte 8 of the default connection settings holds the PROXY_TYPE flags.
                        byte[] data = conn == null ? null : conn.GetValue("DefaultConnectionSettings") as byte[];
                        if (data != null && data.Length > 8 && (data[8] & (int)InternetProxySettings.ProxyTypeFlags.PROXY_TYPE_AUTO_DETECT) != 0)
                            settings.Flags |= InternetProxySettings.ProxyTypeFlags.PROXY_TYPE_AUTO_DETECT;
                    }
                }
                return SystemErrorCodes.ERROR_SUCCESS;
            }
            catch (Exception)
            {
                return SystemErrorCodes.ERROR_GEN_FAILURE;
            }
        }

        /// <summary>
        /// The adapter (by its GUID) and next hop of the best IPv4 route to destination.
        /// </summary>
        public static SystemErrorCodes GetBestRouteAndInterface(IPAddress destination, IPAddress source, ref Guid interfaceGuid, ref IPAddress nextHop)
        {
            MIB_IPFORWARDROW row;
            int rc;
            try
            {
                rc = GetBestRoute(ToUInt(destination), ToUInt(source), out row);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                return SystemErrorCodes.ERROR_NOT_SUPPORTED;
            }
            if (rc != 0)
                return (SystemErrorCodes)rc;
            nextHop = new IPAddress(row.dwForwardNextHop);
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                IPv4InterfaceProperties p = ni.Supports(NetworkInterfaceComponent.IPv4) ? ni.GetIPProperties().GetIPv4Properties() : null;
                Guid id;
                if (p != null && p.Index == row.dwForwardIfIndex && Guid.TryParse(ni.Id, out id))
                {
                    interfaceGuid = id;
                    return SystemErrorCodes.ERROR_SUCCESS;
                }
            }
            return SystemErrorCodes.ERROR_NOT_FOUND;
        }

        static uint ToUInt(IPAddress address)
        {
            return address == null ? 0 : BitConverter.ToUInt32(address.GetAddressBytes(), 0);
        }
    }
}
