using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MInfraIS2Agents;
using MInfraIS2Core;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Xunit;

namespace Project.Tests.Agents
{
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class UPnPCallback : IAgentUPnPCallback
    {
        public readonly ManualResetEvent Received = new ManualResetEvent(false);
        public CMIOB_UPnPDevice[] Devices;

        public int Count;

        public void DeviceListReceived(CMIOB_UPnPDevice[] deviceList) { Devices = deviceList; Interlocked.Increment(ref Count); Received.Set(); }
        public void StateChanged(StateChange e) { }
        public void PrioChanged(PrioChange e) { }
        public void IsAlive() { }
    }

    /// <summary>
    /// The SSDP end of UPnP devices on 127.0.0.1: each search is answered with one LOCATION per path
    /// of the description server on httpPort; the agents' search is pointed at it (UPNP_SSDP_ENDPOINT).
    /// </summary>
    public sealed class SsdpResponder : IDisposable
    {
        private readonly UdpClient ssdp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));

        public SsdpResponder(int httpPort, params string[] paths)
        {
            new Thread(() =>
            {
                try
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    while (true)
                    {
                        string search = Encoding.ASCII.GetString(ssdp.Receive(ref from));
                        if (!search.StartsWith("M-SEARCH") || search.IndexOf("ssdp:discover") < 0)
                            continue;
                        foreach (string path in paths)
                        {
                            byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nST: upnp:rootdevice\r\nUSN: uuid:" + path + "::upnp:rootdevice\r\n" +
                                "LOCATION: http://127.0.0.1:" + httpPort + path + "\r\n\r\n");
                            ssdp.Send(answer, answer.Length, from);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
            Environment.SetEnvironmentVariable("UPNP_SSDP_ENDPOINT", "127.0.0.1:" + ((IPEndPoint)ssdp.Client.LocalEndPoint).Port);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("UPNP_SSDP_ENDPOINT", null);
            ssdp.Close();
        }
    }

    /// <summary>
    /// The UPnP agent as the service's AgentManager starts it, against a device on 127.0.0.1 that
    /// answers the SSDP search and serves its description.
    /// </summary>
    [Collection("LocalPorts")]
    public class UPnPAgentTests
    {
        private const string Description =
            "<?xml version=\"1.0\"?><root xmlns=\"urn:schemas-upnp-org:device-1-0\"><device>" +
            "<deviceType>urn:schemas-upnp-org:device:InternetGatewayDevice:1</deviceType>" +
            "<friendlyName>Box</friendlyName><manufacturer>AVM</manufacturer><modelName>FRITZ!Box Fon WLAN 7390</modelName>" +
            "<UDN>uuid:box-1</UDN><serviceList><service><serviceType>urn:schemas-upnp-org:service:Layer3Forwarding:1</serviceType>" +
            "<serviceId>urn:upnp-org:serviceId:L3Forwarding1</serviceId><controlURL>/ctl</controlURL></service></serviceList>" +
            "<deviceList><device><deviceType>urn:schemas-upnp-org:device:WANDevice:1</deviceType><friendlyName>WAN</friendlyName>" +
            "<UDN>uuid:wan-1</UDN></device></deviceList></device></root>";

        private static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void DeviceAnsweringTheSsdpSearchIsReadStoredAndReported()
        {
            int httpPort = FreePort();
            using (AgentDatabase db = new AgentDatabase())
            using (new LocalHttpServer(httpPort, (method, path, body) => Description))
            using (new SsdpResponder(httpPort, "/desc.xml"))
            {
                UPnPCallback cb = new UPnPCallback();
                IAgentUPnP agent = InProcFactory.GenerateHostWithProxy<AgentUPnPIF, IAgentUPnP>(cb);
                Assert.Equal(AgentState.NotInit, agent.GetState().actState);
                Assert.Equal(AgentReturn.OK, agent.Init());
                Assert.Equal(AgentReturn.OK, agent.StartUPnPScan(new AgentPrio(1)));
                Assert.True(cb.Received.WaitOne(30000));

                CMIOB_UPnPDevice device = Assert.Single(cb.Devices);
                Assert.Equal("uuid:box-1", device.UDN);
                Assert.Equal("127.0.0.1", device.IPAddress);
                Assert.Equal(2, device.EmbeddedDevices.Devices.Length);
                Assert.Equal("FRITZ!Box Fon WLAN 7390", device.EmbeddedDevices.Devices[0].ModelName);
                Assert.Equal("Box", device.EmbeddedDevices.Devices[1].RootFriendlyName);
                Assert.Equal("/ctl", device.EmbeddedDevices.Devices[0].Services.Services[0].ControlURL);
                Assert.Equal(Visibility.Detected, db.Database.FindCMIOB_UPnPDevice("uuid:box-1").Visibility);
                Assert.Equal(AgentState.Running, agent.GetState().actState);
                Assert.Equal(1, cb.Count);
                Assert.Equal(AgentReturn.OK, agent.Abort());
                InProcFactory.CloseProxy(agent);
            }
        }

        /// <summary>
        /// The agent initialised and scanning, after its first round's list has arrived.
        /// </summary>
        private static IAgentUPnP StartedAgent(UPnPCallback cb)
        {
            IAgentUPnP agent = InProcFactory.GenerateHostWithProxy<AgentUPnPIF, IAgentUPnP>(cb);
            Assert.Equal(AgentReturn.OK, agent.Init());
            Assert.Equal(AgentReturn.OK, agent.StartUPnPScan(new AgentPrio(1)));
            Assert.True(cb.Received.WaitOne(30000));
            return agent;
        }

        [Fact]
        public void DescriptionWithoutUdnIsSkippedAndTheOtherDevicesAreReported()
        {
            int httpPort = FreePort();
            using (new AgentDatabase())
            using (new LocalHttpServer(httpPort, (method, path, body) => path == "/desc.xml" ? Description : Description.Replace("<UDN>uuid:box-1</UDN>", "")))
            using (new SsdpResponder(httpPort, "/no-udn.xml", "/desc.xml"))
            {
                UPnPCallback cb = new UPnPCallback();
                IAgentUPnP agent = StartedAgent(cb);
                Assert.Equal("uuid:box-1", Assert.Single(cb.Devices).UDN);
                Assert.Equal(AgentReturn.OK, agent.Abort());
                InProcFactory.CloseProxy(agent);
            }
        }

        [Fact]
        public void UserInfoOfAStoredDeviceIsKeptWhenTheDeviceIsReadAgain()
        {
            int httpPort = FreePort();
            using (AgentDatabase db = new AgentDatabase())
            using (new LocalHttpServer(httpPort, (method, path, body) => Description))
            using (new SsdpResponder(httpPort, "/desc.xml"))
            {
                UPnPCallback cb = new UPnPCallback();
                IAgentUPnP agent = StartedAgent(cb);
                // What the service's SetUserInfos does: the user's info on the stored object.
                db.Database.FindCMIOB_UPnPDevice("uuid:box-1").UserInfo = new UserInfo { Description = "Wohnzimmer" };
                cb.Received.Reset();
                agent.ForceRefresh();
                Assert.True(cb.Received.WaitOne(30000));
                UserInfo kept = db.Database.FindCMIOB_UPnPDevice("uuid:box-1").UserInfo;
                Assert.NotNull(kept);
                Assert.Equal("Wohnzimmer", kept.Description);
                Assert.Equal(AgentReturn.OK, agent.Abort());
                InProcFactory.CloseProxy(agent);
            }
        }

        [Fact]
        public async Task SearchThatFailsEndsTheScanWithAnError()
        {
            // a host name where the search setting takes an address: the scan thread fails at once
            Environment.SetEnvironmentVariable("UPNP_SSDP_ENDPOINT", "localhost:1900");
            try
            {
                using (new AgentDatabase())
                {
                    IAgentUPnP agent = InProcFactory.GenerateHostWithProxy<AgentUPnPIF, IAgentUPnP>(new UPnPCallback());
                    Assert.Equal(AgentReturn.OK, agent.Init());
                    Assert.Equal(AgentReturn.OK, agent.StartUPnPScan(new AgentPrio(1)));
                    // polled without holding a thread: the scanner's finish report runs on the pool
                    StateChange state = agent.GetState();
                    for (int i = 0; i < 300 && state.actState == AgentState.Running; i++)
                    {
                        await Task.Delay(100);
                        state = agent.GetState();
                    }
                    Assert.Equal(AgentState.Stopped, state.actState);
                    Assert.Equal(1, state.lastError);
                    InProcFactory.CloseProxy(agent);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("UPNP_SSDP_ENDPOINT", null);
            }
        }
    }
}
