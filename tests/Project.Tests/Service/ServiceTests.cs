using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceProcess;
using MInfraIS2Agents;
using MInfraIS2Mgmt;
using NMInfraIS2Svc;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.HomePlug;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using Xunit;

namespace Project.Tests.Service
{
    /// <summary>
    /// The service core as WinSrvHost starts it (SrvManag Init and Start, here on a free port so
    /// runs side by side do not collide), driven through WinSrvHost's commands, with a data folder
    /// of its own and a desktop client over the TCP host that command 164 opens.
    /// </summary>
    public partial class ServiceTests : IDisposable
    {

        private sealed class Service : WinSrvHost
        {
            public readonly int Port = FreePort();

            /// <summary>
            /// What OnStart does, with the port of this test.
            /// </summary>
            public void Start()
            {
                SrvManager.MInfraIS2Server.SrvManag.Init(Port.ToString());
                SrvManager.MInfraIS2Server.SrvManag.Start();
            }

            public void Command(int command) { OnCustomCommand(command); }
            public void Power(PowerBroadcastStatus status) { OnPowerEvent(status); }
            public void Halt() { OnStop(); }
        }

        private sealed class AgentSignalsCallback : IManagMIOBSignalsCallback
        {
            public void IsInited(ManagerState State) { }
            public void IsAlive() { }
        }

        private readonly string root = Path.Combine(Path.GetTempPath(), "srvmanag-" + Guid.NewGuid().ToString("N"));
        private readonly Service service = new Service();

        public ServiceTests()
        {
            SrvManager.MInfraIS2Server.SrvManag.DataRootPath = root;
        }

        public void Dispose()
        {
            service.Halt();
            Directory.Delete(root, true);
        }

        private static int FreePort()
        {
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private IClientInfo Connect(RecordingClientCallback callback)
        {
            DuplexChannelFactory<IClientInfo> factory = new DuplexChannelFactory<IClientInfo>(
                new InstanceContext(callback), ServiceBindings.TcpBinding, new EndpointAddress("net.tcp://localhost:" + service.Port + "/BrirenixACM"));
            return factory.CreateChannel();
        }

        /// <summary>
        /// The service started with its TCP host (command 164) and a client registered over it.
        /// </summary>
        private IClientInfo Registered(RecordingClientCallback callback, Guid id)
        {
            service.Start();
            service.Command(164);
            IClientInfo client = Connect(callback);
            client.Register(id, ClientType.UI, "1.0", "user");
            return client;
        }

        private static void Drop(IClientInfo client)
        {
            ((ICommunicationObject)client).Abort();
        }

        [Fact]
        public void ClientOverTcpRegistersScansReadsInventoriesAndGetsPushedChanges()
        {
            service.Start();
            service.Command(164);
            RecordingClientCallback callback = new RecordingClientCallback();
            IClientInfo client = Connect(callback);
            Guid id = Guid.NewGuid();
            try
            {
                Assert.Empty(client.GetCMIOB_UPnPDeviceList());
                Assert.Equal(ClientRegisterReturn.Success, client.Register(id, ClientType.UI, "1.0", "user"));
                Assert.Equal(CommonReturn.CommonReturn_OK, client.SelectMask(id, CMIOBObjectMask.All));

                client.StartScan(id, 1, new StartScanParams { ClientDataRootPath = root });
                Assert.True(callback.WaitFor("ServiceState Changed True", 180000));
                Assert.True(client.GetServiceState(id).ScanActive);
                // This client and the availability agent's router monitor (an in-process client).
                Assert.Equal(2, client.GetServiceState(id).ClientCount);

                // An agent reports a device over its own in-process channel, as the agents do.
                IManagMIOBSignals agent = Managers.IProxyFactory.GenerateProxy4Host<IManagMIOBSignals>(new AgentSignalsCallback());
                CMIOB_UPnPDevice device = new CMIOB_UPnPDevice("uuid:router-1");
                device.IPAddress = "127.0.0.1";
                agent.InfoCMIOB_UPnPDeviceChange(device);
                Assert.True(callback.WaitFor("UPnPDevice NewData uuid:router-1"));
                Assert.Equal("127.0.0.1", client.GetCMIOB_UPnPDeviceList().Single(d => d.UDN == "uuid:router-1").IPAddress);

                // The adapter manager reports the system's adapters.
                string[] adapters = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Loopback
                             && n.NetworkInterfaceType != System.Net.NetworkInformation.NetworkInterfaceType.Tunnel)
                    .Select(n => n.Id).ToArray();
                DateTime end = DateTime.Now.AddSeconds(180);
                while (!adapters.All(a => client.GetCMIOB_AdapterList().Any(d => d.DeviceID == a)) && DateTime.Now < end)
                    System.Threading.Thread.Sleep(500);
                Assert.True(adapters.All(a => client.GetCMIOB_AdapterList().Any(d => d.DeviceID == a)));

                client.StopScan(id);
                Assert.True(callback.WaitFor("ServiceState Changed False", 180000));
                client.UnRegister(id);
                Assert.Empty(client.GetCMIOB_UPnPDeviceList());
            }
            finally
            {
                Drop(client);
            }
        }

        /// <summary>
        /// The online check the scan starts: the client gets the "OnlineState" object online while
        /// the check's server answers, with the WAN address of the router the service knows,
        /// offline once the server is gone, and no longer signalled when the scan stops.
        /// </summary>
        [Fact]
        public void OnlineCheckOfTheScanReachesTheClient()
        {
            int port = FreePort();
            Agents.LocalHttpServer server = new Agents.LocalHttpServer(port, (method, path, body) => "online");
            service.Start();
            service.Command(164);
            RecordingClientCallback callback = new RecordingClientCallback();
            IClientInfo client = Connect(callback);
            Guid id = Guid.NewGuid();
            try
            {
                client.Register(id, ClientType.UI, "1.0", "user");
                client.StartScan(id, 1, new StartScanParams { ClientDataRootPath = root, OnlineCheckURI = "http://127.0.0.1:" + port + "/check", OnlineCheckInterval = 2 });
                Assert.True(callback.WaitFor("Connection Changed OnlineState True True True", 180000));
                CMIOB_TR64Router router = new CMIOB_TR64Router("SN-1");
                router.Visibility = Visibility.Detected;
                router.IsWANConnected = true;
                router.WANIpAddr = "198.51.100.7";
                Managers.MioDatabase4Signal.Save(router);
                Assert.True(callback.WaitFor("Connection Changed OnlineState True True True 198.51.100.7"));

                server.Dispose();
                Assert.True(callback.WaitFor("Connection Changed OnlineState True False True", 6000));

                client.StopScan(id);
                Assert.True(callback.WaitFor("Connection Changed OnlineState True False False", 180000));
            }
            finally
            {
                server.Dispose();
                Drop(client);
            }
        }

        [Fact]
        public void AutoScanIsKeptInTheSettings()
        {
            service.Start();
            service.Command(164);
            RecordingClientCallback callback = new RecordingClientCallback();
            IClientInfo client = Connect(callback);
            Guid id = Guid.NewGuid();
            string settings = Path.Combine(root, "SrvManag.xml");
            try
            {
                client.Register(id, ClientType.UI, "1.0", "user");
                client.AutoScan(id, true);
                Assert.True(client.GetServiceState(id).AutoScan);
                Assert.Equal(1, new SrvManager.Config.Config(new FileInfo(settings)).ReadStartScan());
                client.AutoScan(id, false);
                Assert.False(client.GetServiceState(id).AutoScan);
                Assert.Equal(0, new SrvManager.Config.Config(new FileInfo(settings)).ReadStartScan());
            }
            finally
            {
                Drop(client);
            }
        }

        [Fact]
        public void ScanRunsUntilTheLastClientStopsOrTheComputerSuspends()
        {
            service.Start();
            service.Command(164);
            RecordingClientCallback first = new RecordingClientCallback();
            RecordingClientCallback second = new RecordingClientCallback();
            IClientInfo firstClient = Connect(first);
            IClientInfo secondClient = Connect(second);
            Guid firstId = Guid.NewGuid();
            Guid secondId = Guid.NewGuid();
            try
            {
                firstClient.Register(firstId, ClientType.UI, "1.0", "a");
                secondClient.Register(secondId, ClientType.UI, "1.0", "b");
                firstClient.StartScan(firstId, 1, null);
                secondClient.StartScan(secondId, 1, null);
                Assert.True(first.WaitFor("ServiceState Changed True", 180000));

                firstClient.StopScan(firstId);
                System.Threading.Thread.Sleep(1000);
                Assert.True(secondClient.GetServiceState(secondId).ScanActive);

                service.Power(PowerBroadcastStatus.Suspend);
                Assert.True(second.WaitFor("ServiceState Changed False", 180000));
                Assert.False(secondClient.GetServiceState(secondId).ScanActive);
            }
            finally
            {
                Drop(firstClient);
                Drop(secondClient);
            }
        }

        [Fact]
        public void UserSettingsReachTheDatabaseAndTheServiceState()
        {
            service.Start();
            service.Command(164);
            RecordingClientCallback callback = new RecordingClientCallback();
            IClientInfo client = Connect(callback);
            Guid id = Guid.NewGuid();
            try
            {
                client.Register(id, ClientType.UI, "1.0", "user");
                client.SetMedienCenterInfos("anna", new Welvetro.MSystemHlp.WebDAVDriveInfo { DisplayName = "Anna", QuotaUsed = 5, wasSuccessful = true });
                Assert.True(callback.WaitFor("MedienCenter Changed"));
                CMIOB_MedienCenter center = client.GetCMIOB_MedienCenterList().Single();
                Assert.Equal("Anna", center.displayName);
                Assert.True(center.isValid);

                client.SetUserInfos(id, center.ID, CMIOBObjectType.MedienCenter, new UserInfo { Description = "Annas Cloud" });
                DateTime end = DateTime.Now.AddSeconds(30);
                while (client.GetCMIOB_MedienCenterList().Single().UserInfo == null && DateTime.Now < end)
                    System.Threading.Thread.Sleep(100);
                Assert.Equal("Annas Cloud", client.GetCMIOB_MedienCenterList().Single().UserInfo.Description);

                client.SetOnlineCheckParams(id, "http://127.0.0.1/check", 30);
                Assert.True(callback.WaitFor("ServiceState Changed False"));
                Assert.Equal("http://127.0.0.1/check", client.GetServiceState(id).OnlineCheckURI);
            }
            finally
            {
                Drop(client);
            }
        }

        [Fact]
        public void FirmwareUpgradeRequestReportsItsResultToTheClients()
        {
            service.Start();
            service.Command(164);
            RecordingClientCallback callback = new RecordingClientCallback();
            IClientInfo client = Connect(callback);
            Guid id = Guid.NewGuid();
            string firmware = Path.Combine(root, "firmware");
            Directory.CreateDirectory(firmware);
            Welvetro.MSystemHlp.Container.MACAddress lea = Welvetro.MSystemHlp.Container.MACAddress.Parse("00:1A:2B:3C:4D:5E");
            Welvetro.MSystemHlp.Container.MACAddress adapter = Welvetro.MSystemHlp.Container.MACAddress.Parse("00:1A:2B:3C:4D:5F");
            try
            {
                client.Register(id, ClientType.UI, "1.0", "user");
                client.StartLEASpeedportFWUpgrade(id, lea, adapter, firmware);
                Assert.True(callback.WaitFor("LEASpeedportFWUpgrade Started"));
                Assert.True(callback.WaitFor("LEASpeedportFWUpgrade Finished 2"));
                lock (callback.Received)
                    Assert.Single(callback.Received, e => e.StartsWith("LEASpeedportFWUpgrade Started"));

                // With firmware and parameter file the connector library does the upgrade; there
                // is none on this system.
                File.WriteAllText(Path.Combine(firmware, "lea.nvm"), "nvm");
                File.WriteAllText(Path.Combine(firmware, "lea.pib"), "pib");
                client.StartLEASpeedportFWUpgrade(id, lea, adapter, firmware);
                Assert.True(callback.WaitFor("LEASpeedportFWUpgrade Finished 50"));
            }
            finally
            {
                Drop(client);
            }
        }

        [Fact]
        public void ClientThatCannotBeReachedIsUnregistered()
        {
            service.Start();
            service.Command(164);
            RecordingClientCallback gone = new RecordingClientCallback();
            RecordingClientCallback staying = new RecordingClientCallback();
            IClientInfo goneClient = Connect(gone);
            IClientInfo stayingClient = Connect(staying);
            Guid stayingId = Guid.NewGuid();
            try
            {
                goneClient.Register(Guid.NewGuid(), ClientType.UI, "1.0", "a");
                stayingClient.Register(stayingId, ClientType.UI, "1.0", "b");
                Assert.Equal(2, stayingClient.GetServiceState(stayingId).ClientCount);

                Drop(goneClient);
                Managers.MioDatabase4Signal.GetOrCreateCMIOB_TR64Router("SN-1");
                Assert.True(staying.WaitFor("TR64Router NewData SN-1"));
                DateTime end = DateTime.Now.AddSeconds(10);
                while (stayingClient.GetServiceState(stayingId).ClientCount != 1 && DateTime.Now < end)
                    System.Threading.Thread.Sleep(100);
                Assert.Equal(1, stayingClient.GetServiceState(stayingId).ClientCount);
            }
            finally
            {
                Drop(stayingClient);
            }
        }

        [Fact]
        public void HomePlugDeviceTheAgentFindsIsStoredAndPushedToTheClients()
        {
            service.Start();
            service.Command(164);
            RecordingClientCallback callback = new RecordingClientCallback();
            IClientInfo client = Connect(callback);
            AgentHomePlugIF agent = new AgentHomePlugIF();
            try
            {
                client.Register(Guid.NewGuid(), ClientType.UI, "1.0", "user");
                Assert.Equal(AgentReturn.OK, agent.Init());

                // Raised on the agent's scan context as its scanner thread raises it.
                object scan = typeof(AgentHomePlugIF).GetField("ctrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(agent);
                HomePlugDevice found = new HomePlugDevice { PlcMac = MACAddress.Parse("00:B0:52:11:22:33"), AdapterID = "dev-lan" };
                scan.GetType().GetMethod("OnHomePlugDeviceFound").Invoke(scan, new object[] { found });

                Assert.True(callback.WaitFor("IPMac Changed HomePlug"));
                CMIOB_IPMac device = client.GetCMIOB_IPMacList().Single();
                Assert.Equal("00:B0:52:11:22:33", device.MacAddress.ToString());
                Assert.NotNull(device.HomePlugInfo);
            }
            finally
            {
                agent.Cleanup();
                Drop(client);
            }
        }
    }
}
