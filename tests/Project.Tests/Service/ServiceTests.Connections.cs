using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Xunit;

namespace Project.Tests.Service
{
    public partial class ServiceTests
    {
        /// <summary>
        /// A LAN adapter of this machine with an IPv4 address and a gateway: the scan reports the
        /// adapter Connected and keeps its LAN connection, from which the client model's
        /// GetActiveDefaultGatewayInfo (020) finds the active default gateway.
        /// </summary>
        [Fact]
        public void ConnectedLanAdapterHasALanConnectionLeadingToItsGateway()
        {
            NetworkInterface lan = NetworkInterface.GetAllNetworkInterfaces().First(n =>
                n.NetworkInterfaceType == NetworkInterfaceType.Ethernet && n.OperationalStatus == OperationalStatus.Up
                && n.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                && n.GetIPProperties().GatewayAddresses.Any(g => g.Address.AddressFamily == AddressFamily.InterNetwork));
            RecordingClientCallback callback = new RecordingClientCallback();
            Guid id = Guid.NewGuid();
            IClientInfo client = Registered(callback, id);
            try
            {
                client.StartScan(id, 1, new StartScanParams { ClientDataRootPath = root });
                Assert.True(callback.WaitFor("ServiceState Changed True", 180000));

                DateTime end = DateTime.Now.AddSeconds(180);
                while (!client.GetCMIOB_ConnectionList().Any(c => c.eConnectionType == ConnectionType.Local && c.WLANorRtrDeviceID == lan.Id)
                       && DateTime.Now < end)
                    System.Threading.Thread.Sleep(500);

                string gateway;
                CMIOB_Adapter adapter;
                CMIOB_Connection connection;
                CMIOB_IPMac gatewayDevice;
                bool isFritzBox;
                Assert.True(ClientModel(client).GetActiveDefaultGatewayInfo(out gateway, out adapter, out connection, out gatewayDevice, out isFritzBox));
                Assert.Equal(AdapterStateValues.Connected, adapter.AdapterState);
                Assert.Equal(adapter.wmiGUID, connection.AdapterGUID);
                Assert.Equal(adapter.DefaultIPGatewayIPv4[0], gateway);
                Assert.Contains(NetworkInterface.GetAllNetworkInterfaces().SelectMany(n => n.GetIPProperties().GatewayAddresses),
                    g => g.Address.ToString() == gateway);
            }
            finally
            {
                Drop(client);
            }
        }
    }
}
