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
        /// adapter Connected and keeps its LAN connection, which the client takes as 020's
        /// GetActiveDefaultGatewayInfo does (type Local, auto-configured, its adapter's first IPv4
        /// gateway; the signalled flag is set by the database's Save).
        /// </summary>
        [Fact]
        public void ConnectedLanAdapterHasALanConnectionLeadingToItsGateway()
        {
            NetworkInterface lan = NetworkInterface.GetAllNetworkInterfaces().First(n =>
                n.NetworkInterfaceType == NetworkInterfaceType.Ethernet && n.OperationalStatus == OperationalStatus.Up
                && n.GetIPProperties().UnicastAddresses.Any(a => a.Address.AddressFamily == AddressFamily.InterNetwork)
                && n.GetIPProperties().GatewayAddresses.Any(g => g.Address.AddressFamily == AddressFamily.InterNetwork));
            service.Start();
            service.Command(164);
            RecordingClientCallback callback = new RecordingClientCallback();
            IClientInfo client = Connect(callback);
            Guid id = Guid.NewGuid();
            try
            {
                client.Register(id, ClientType.UI, "1.0", "user");
                client.StartScan(id, 1, new StartScanParams { ClientDataRootPath = root });
                Assert.True(callback.WaitFor("ServiceState Changed True", 180000));

                Func<CMIOB_Connection, bool> activeLan = c => c.eConnectionType == ConnectionType.Local
                    && c.LanAdapterState == AdapterStateValues.LanAutoConfigured && c.WLANorRtrDeviceID == lan.Id;
                DateTime end = DateTime.Now.AddSeconds(180);
                while (!client.GetCMIOB_ConnectionList().Any(activeLan) && DateTime.Now < end)
                    System.Threading.Thread.Sleep(500);
                CMIOB_Connection connection = client.GetCMIOB_ConnectionList().Single(activeLan);

                CMIOB_Adapter adapter = client.GetCMIOB_AdapterList().Single(a => a.DeviceID == connection.WLANorRtrDeviceID);
                Assert.Equal(AdapterStateValues.Connected, adapter.AdapterState);
                Assert.Equal(adapter.wmiGUID, connection.AdapterGUID);
                Assert.Equal(lan.GetIPProperties().GatewayAddresses.First(g => g.Address.AddressFamily == AddressFamily.InterNetwork).Address.ToString(),
                    adapter.DefaultIPGatewayIPv4[0]);
            }
            finally
            {
                Drop(client);
            }
        }
    }
}
