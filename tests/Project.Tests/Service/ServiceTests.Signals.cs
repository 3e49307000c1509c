using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using MCommon;
using MCommon.MInfraIS2;
using MInfraIS2Mgmt;
using MInfraIS2Agents;
using MInfraIS2Core;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.HomePlug;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using Xunit;

namespace Project.Tests.Service
{
    public partial class ServiceTests
    {
        /// <summary>
        /// The HomePlug agent reports the device as its scanner thread does (on its scan context).
        /// </summary>
        private static void HomePlugFound(AgentHomePlugIF agent, MACAddress plc, string adapterID)
        {
            object scan = typeof(AgentHomePlugIF).GetField("ctrl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(agent);
            scan.GetType().GetMethod("OnHomePlugDeviceFound").Invoke(scan, new object[] { new HomePlugDevice { PlcMac = plc, AdapterID = adapterID } });
        }

        /// <summary>
        /// The client model (020) with the lists it reads from the service over the client.
        /// </summary>
        private static MInfraISClientInfoMain ClientModel(IClientInfo client)
        {
            ModelMain model = new ModelMain();
            model.MISClientMain.Connect(model.MISClientCBImpl);
            model.MISClientCBImpl.GetIPMacList(client);
            model.MISClientCBImpl.GetTR64RouterList(client);
            model.MISClientCBImpl.GetAdapterList(client);
            model.MISClientCBImpl.GetConnectionList(client);
            return model.MISClientMain;
        }

        private static bool WaitUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < end)
                System.Threading.Thread.Sleep(100);
            return done();
        }

        /// <summary>
        /// A file server with one visible share, seen or not seen on the LAN adapter.
        /// </summary>
        private static CMIOB_IPMac FileServer(Visibility onAdapter)
        {
            CMIOB_IPMac host = new CMIOB_IPMac(MACAddress.Parse("00:11:22:33:44:55"), MACAddress.Parse("00:00:00:00:00:00"));
            host.NBShareList.SharesEx = new[] { new NBShare("Musik") { IsSeen = true } };
            host.Adapter_RefList.Add("{LAN}", DateTime.Now, onAdapter, "", true, "", "", "");
            return host;
        }

        /// <summary>
        /// The client model as the program joins it, here over the TCP host (its callback object
        /// behind the program's ClientInfoCallback): the full list comes in through the callback
        /// object's list call, a change an agent stores is pushed and merged into the shadow
        /// list, and the model's query answers from it without reading the list again.
        /// </summary>
        [Fact]
        public void PushedChangeIsMergedAndAnswersTheQuery()
        {
            service.Start();
            service.Command(164);
            ModelMain model = new ModelMain();
            model.MISClientMain.Connect(model.MISClientCBImpl);
            IClientInfo client = new DuplexChannelFactory<IClientInfo>(new InstanceContext(new ClientInfoCallback(model.MISClientCBImpl)),
                ServiceBindings.TcpBinding, new EndpointAddress("net.tcp://localhost:" + service.Port + "/BrirenixACM")).CreateChannel();
            IManagMIOBSignals agent = Managers.IProxyFactory.GenerateProxy4Host<IManagMIOBSignals>(new AgentSignalsCallback());
            List<SignalTyp> seen = new List<SignalTyp>();
            try
            {
                client.Register(Guid.NewGuid(), ClientType.UI, "1.0", "user");
                model.MISClientCBImpl.InfoCMIOB_IPMac_Changed += (s, e) => { lock (seen) seen.Add(e.SignalTyp); };
                agent.InfoCMIOB_IPMacChange(FileServer(Visibility.NotDetected));
                Assert.True(WaitUntil(() => client.GetCMIOB_IPMacList().Length == 1));
                Assert.Single(model.MISClientCBImpl.GetIPMacList(client));
                Assert.False(model.MISClientMain.NetworkShareExists());

                agent.InfoCMIOB_IPMacChange(FileServer(Visibility.Detected));
                Assert.True(WaitUntil(() => { lock (seen) return seen.Contains(SignalTyp.Changed); }));
                Assert.True(model.MISClientMain.NetworkShareExists());
                Assert.Single(model.MISClientMain.GetIPMacObjects());
            }
            finally
            {
                Drop(client);
            }
        }

        /// <summary>
        /// A powerline device the HomePlug agent finds and a TR-064 I2 router the I2 router agent
        /// finds (the stand-in router) on adapter "dev-lan" reach a client so that the client
        /// model's own lookups find them; after a restart on the same data folder the loaded
        /// objects are listed but not signalled, so the lookups miss them until found again.
        /// </summary>
        [Fact]
        public void FoundObjectsPassTheClientLookupsAndLoadedOnesOnlyWhenFoundAgain()
        {
            MACAddress plc = MACAddress.Parse("00:B0:52:11:22:33");
            CMIOB_Connection line = new CMIOB_Connection { WLANorRtrDeviceID = "dev-lan" };
            string ssdpPort = Environment.GetEnvironmentVariable("TOTR64DEVICE_SSDP_PORT");
            StandInRouter.StandInRouter standIn = new StandInRouter.StandInRouter("geheim");
            standIn.Start(0);
            Environment.SetEnvironmentVariable("TOTR64DEVICE_SSDP_PORT", standIn.SsdpPort.ToString());
            service.Start();
            service.Command(164);
            RecordingClientCallback callback = new RecordingClientCallback();
            IClientInfo client = Connect(callback);
            AgentHomePlugIF homePlug = new AgentHomePlugIF();
            IAgentRouterI2 routerAgent = InProcFactory.GenerateHostWithProxy<AgentRouterI2IF, IAgentRouterI2>(new Agents.StateRecorder());
            try
            {
                client.Register(Guid.NewGuid(), ClientType.UI, "1.0", "user");
                Assert.Equal(AgentReturn.OK, homePlug.Init());
                HomePlugFound(homePlug, plc, "dev-lan");
                Assert.Equal(AgentReturn.OK, routerAgent.Init());
                Assert.Equal(AgentReturn.OK, routerAgent.StartScan(new AgentPrio(1), "127.0.0.1", "dev-lan"));
                Assert.True(callback.WaitFor("IPMac Changed HomePlug"));
                Assert.True(callback.WaitFor("TR64Router Changed SN-4711", 60000));
                MInfraISClientInfoMain model = ClientModel(client);
                Assert.NotNull(model.GetAvailableHomePlugIPMac4Mac(plc));
                Assert.Equal("SN-4711", model.GetFirstBestTR64Router4Connection(line)?.Serialnumber);
            }
            finally
            {
                routerAgent.Cleanup();
                InProcFactory.CloseProxy(routerAgent);
                homePlug.Cleanup();
                Drop(client);
                standIn.Dispose();
                Environment.SetEnvironmentVariable("TOTR64DEVICE_SSDP_PORT", ssdpPort);
            }

            service.Halt();
            service.Start();
            service.Command(164);
            callback = new RecordingClientCallback();
            client = Connect(callback);
            homePlug = new AgentHomePlugIF();
            Guid id = Guid.NewGuid();
            try
            {
                client.Register(id, ClientType.UI, "1.0", "user");
                MInfraISClientInfoMain model = ClientModel(client);
                Assert.False(client.GetCMIOB_IPMacList().Single().isSignaled);
                Assert.False(client.GetCMIOB_TR64RouterList().Single().isSignaled);
                Assert.Null(model.GetAvailableHomePlugIPMac4Mac(plc));
                Assert.Null(model.GetFirstBestTR64Router4Connection(line));

                // The user naming the router does not make it found.
                client.SetUserInfos(id, client.GetCMIOB_TR64RouterList().Single().ID, CMIOBObjectType.TR64Router, new UserInfo { Description = "Box" });
                Assert.True(callback.WaitFor("TR64Router Changed SN-4711"));
                Assert.False(client.GetCMIOB_TR64RouterList().Single().isSignaled);

                Assert.Equal(AgentReturn.OK, homePlug.Init());
                HomePlugFound(homePlug, plc, "dev-lan");
                Assert.True(callback.WaitFor("IPMac Changed HomePlug"));
                Assert.NotNull(ClientModel(client).GetAvailableHomePlugIPMac4Mac(plc));
            }
            finally
            {
                homePlug.Cleanup();
                Drop(client);
            }
        }
    }
}
