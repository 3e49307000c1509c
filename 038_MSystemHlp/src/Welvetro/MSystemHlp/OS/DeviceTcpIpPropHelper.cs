using System;
using Microsoft.Win32;

namespace Welvetro.MSystemHlp.OS
{
    /// <summary>TCP/IP tuning values of a network adapter (registry of the Tcpip service); a value not set counts as default.</summary>
    public static class DeviceTcpIpPropHelper
    {
        public class TcpIpProperties
        {
            public int Tcp1323Opts;
            public bool IsDefaultMTU = true;
            public int MTU;
            public bool IsDefaultTcpRecvSegmentSize = true;
            public int TcpRecvSegmentSize;
            public bool IsDefaultTcpSendSegmentSize = true;
            public int TcpSendSegmentSize;
            public bool IsDefaultTcpWindowSize = true;
            public int TcpWindowSize;
        }

        private const string Parameters = @"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters";

        /// <summary>The values of the adapter with this GUID ("{...}"); null when they can't be read.</summary>
        public static TcpIpProperties QueryDeviceTcpIpProperties(string adapterGuid)
        {
            if (string.IsNullOrEmpty(adapterGuid)) return null;
            string guid = adapterGuid.StartsWith("{") ? adapterGuid : "{" + adapterGuid + "}";
            try
            {
                var p = new TcpIpProperties();
                using (RegistryKey global = Registry.LocalMachine.OpenSubKey(Parameters))
                {
                    if (global == null) return null;
                    object v = global.GetValue("Tcp1323Opts");
                    if (v is int) p.Tcp1323Opts = (int)v;
                    ReadValue(global, "TcpWindowSize", ref p.IsDefaultTcpWindowSize, ref p.TcpWindowSize);
                }
                using (RegistryKey k = Registry.LocalMachine.OpenSubKey(Parameters + @"\Interfaces\" + guid))
                {
                    if (k == null) return null;
                    ReadValue(k, "MTU", ref p.IsDefaultMTU, ref p.MTU);
                    ReadValue(k, "TcpRecvSegmentSize", ref p.IsDefaultTcpRecvSegmentSize, ref p.TcpRecvSegmentSize);
                    ReadValue(k, "TcpSendSegmentSize", ref p.IsDefaultTcpSendSegmentSize, ref p.TcpSendSegmentSize);
                    ReadValue(k, "TcpWindowSize", ref p.IsDefaultTcpWindowSize, ref p.TcpWindowSize);
                }
                return p;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static void ReadValue(RegistryKey key, string name, ref bool isDefault, ref int value)
        {
            object v = key.GetValue(name);
            if (v is int)
            {
                isDefault = false;
                value = (int)v;
            }
        }
    }
}
