using System;
using System.Net.NetworkInformation;

namespace Welvetro.Statistics.ConnectionsDatabase
{
    /// <summary>
    /// A connection measured on its network interface: found by the adapter's id ("{GUID}") or,
    /// for a dial-up connection, by the interface name (the phonebook entry).
    /// </summary>
    public class NetworkInterfaceConnection : IConnectionObject
    {
        private readonly string _interfaceIdOrName;

        public NetworkInterfaceConnection(string key, string interfaceIdOrName, WideAreaNetworkType wideType, LocalAreaNetworkType localType)
        {
            Key = key;
            _interfaceIdOrName = interfaceIdOrName;
            WideType = wideType;
            LocalType = localType;
        }

        public string Key { get; private set; }
        public WideAreaNetworkType WideType { get; private set; }
        public LocalAreaNetworkType LocalType { get; private set; }

        public bool GetTransferredBytes(out long received, out long sent)
        {
            received = sent = 0;
            if (string.IsNullOrEmpty(_interfaceIdOrName)) return false;
            try
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (string.Equals(ni.Id, _interfaceIdOrName, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(ni.Name, _interfaceIdOrName, StringComparison.OrdinalIgnoreCase))
                    {
                        IPv4InterfaceStatistics stats = ni.GetIPv4Statistics();
                        received = stats.BytesReceived;
                        sent = stats.BytesSent;
                        return true;
                    }
                }
            }
            catch (NetworkInformationException)
            {
            }
            return false;
        }
    }
}
