using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.Web;
using Xunit;

namespace Project.Tests.MInfraIS2
{
    public class ContractSerializationTests
    {
        private static T RoundTrip<T>(T value)
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(T));
            using (MemoryStream ms = new MemoryStream())
            {
                serializer.WriteObject(ms, value);
                ms.Position = 0;
                return (T)serializer.ReadObject(ms);
            }
        }

        [Fact]
        public void CMIOBObjectsRoundTrip()
        {
            CMIOB_Connection conn = new CMIOB_Connection(ConnectionType.WLAN, "00:1A:2B:3C:4D:5E");
            conn.WLANBSSID_Key = MACAddress.Parse("00:1A:2B:3C:4D:5E");
            conn.WLANConnectedState = WlanConnectionState.IsConnectedToWlan;
            conn.WLANSSID = "Home";
            conn.Visibility = Visibility.Detected;
            conn.isSignaled = true;

            CMIOB_Connection back = RoundTrip(conn);
            Assert.True(back.DBEqual(conn));
            Assert.Equal(ConnectionType.WLAN, back.eConnectionType);
            Assert.Equal(WlanConnectionState.Connected, back.WLANConnectedState);
            Assert.Equal(conn.WLANBSSID_Key, back.WLANBSSID_Key);
            Assert.Equal("Home", back.WLANSSID);
            Assert.Equal(Visibility.Detected, back.Visibility);
            Assert.True(back.isSignaled);
            Assert.Equal(0, back.Merge(conn));

            CMIOB_IPMac ipmac = new CMIOB_IPMac(MACAddress.Parse("00:1A:2B:3C:4D:5E"), MACAddress.Null);
            ipmac.ChangeLastVisibleState2Detected(DateTime.Now, "gw", true);
            CMIOB_IPMac ipmacBack = RoundTrip(ipmac);
            Assert.True(ipmacBack.DBEqual(ipmac));
            Assert.Equal(Visibility.Detected, ipmacBack.LastVisibleState);

            RoundTrip(new CMIOB_Adapter("dev1"));
            RoundTrip(new CMIOB_WLanBssid(MACAddress.Null, "dev1"));
            RoundTrip(new CMIOB_WLanProfile("profile", "dev1"));
            RoundTrip(new CMIOB_RASEntry(Guid.NewGuid()));
            RoundTrip(new CMIOB_TR64Router());
        }

        [Fact]
        public void ServiceStateAndAgentStateRoundTrip()
        {
            ServiceState state = new ServiceState();
            state.UserProxySettings = new InternetProxySettings { Flags = InternetProxySettings.ProxyTypeFlags.PROXY_TYPE_PROXY, ProxyServer = "proxy:8080" };
            state.HotspotSsidsWhispr = new Dictionary<string, List<string>> { { "DE", new List<string> { "Hotspot" } } };
            ServiceState back = RoundTrip(state);
            Assert.Equal("proxy:8080", back.UserProxySettings.ProxyServer);
            Assert.Equal("Hotspot", back.HotspotSsidsWhispr["DE"][0]);

            StateChange change = new StateChange { actState = AgentState.AGT_RUNNING, lastState = AgentState.AgtStateIdle };
            StateChange changeBack = RoundTrip(change);
            Assert.Equal(AgentState.Running, changeBack.actState);
            Assert.Equal(AgentState.Init, changeBack.lastState);
        }

        [Fact]
        public void ServiceContractsAreValidWcfContracts()
        {
            Type[] contracts = typeof(IClientInfo).Assembly.GetTypes()
                .Where(t => t.IsInterface && t.IsDefined(typeof(ServiceContractAttribute), false)).ToArray();
            Assert.Contains(typeof(IAgentAdapter), contracts);
            foreach (Type contract in contracts)
            {
                // Throws for a duplicate operation name, a non-serializable message or a callback
                // contract that does not extend the base contract's callback.
                ContractDescription description = ContractDescription.GetContract(contract);
                Assert.NotNull(description.CallbackContractType);
            }
        }

        [Fact]
        public void ScanModeCommandParametersReadBackAtTheService()
        {
            // The client sends the mode and the trigger as strings; the service parses them back.
            ServiceScanModeParams sent = new ServiceScanModeParams { ScanMode = Welvetro.MInfraIS2.DB.ScanningModus.Medium, OnDemandRepeatCount = 3 };
            ServiceScanModeParams read;
            bool triggerNow;
            Assert.True(ClientCommandWrapper.TryParse_ScanningMode(Convert.ToString(sent), Convert.ToString(true), out read, out triggerNow));
            Assert.Equal(Welvetro.MInfraIS2.DB.ScanningModus.Medium, read.ScanMode);
            Assert.Equal(3, read.OnDemandRepeatCount);
            Assert.True(triggerNow);
        }
    }
}
