using System.ComponentModel;
using System.Reflection;
using DlgMisc;
using Project.Tests.Router;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using Welvetro.RtrAgent;
using WizConnectionNS.Pages.PageCnfRouterWLAN;
using Xunit;

namespace Project.Tests.WizConnection
{
    /// <summary>
    /// The router WLAN page's transfer: its progress worker hands the settings the page collected
    /// (ApplyChanges) to the router through TRtrProxy and keeps the router's last reply, which
    /// ApplyChanges then judges. Run against the stand-in router.
    /// </summary>
    [Collection("Router")]
    public class RouterWlanTransferTests
    {
        private readonly RouterFixture m_fixture;

        public RouterWlanTransferTests(RouterFixture fixture)
        {
            m_fixture = fixture;
        }

        private static void SetField(object target, string name, object value)
        {
            typeof(VMLPageCnfRouterWLAN).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>
        /// Runs the page's worker as its progress dialog does, for the router the page found and the
        /// data as ApplyChanges fills it for a switched-on WLAN; answers the reply the page kept.
        /// </summary>
        private static TRtrAgentSetWLANConfigEventArgs Transfer(string password, string ssid, string key, bool hideSsid)
        {
            VMLPageCnfRouterWLAN page = new VMLPageCnfRouterWLAN();
            CMIOB_TR64Router router = new CMIOB_TR64Router("SN-4711");
            router.LocalIPAddr = RouterFixture.Gateway;
            router.MacAddressRtr = MACAddress.Parse("00-00-00-00-00-00");
            SetField(page, "_router", router);

            TWLANTransferConfigData data = new TWLANTransferConfigData();
            data.m_SSID = ssid;
            data.m_BeaconType = E_WLAN_BEACON_TYPE.WPA2_PSK;
            data.m_EncryptionKey = key;
            data.m_RTR_CONFIG_ACTIONS = E_TRT_CONFIG_ACTIONS.BeaconType | E_TRT_CONFIG_ACTIONS.SSID | E_TRT_CONFIG_ACTIONS.SecurityKeys
                | E_TRT_CONFIG_ACTIONS.BeaconAdvertisement | E_TRT_CONFIG_ACTIONS.Enable | E_TRT_CONFIG_ACTIONS.ConfigurationFinished;
            data.m_Enable = true;
            data.m_BeaconAdvertisement = !hideSsid;
            data.m_RouterConfigPwd = password;
            SetField(page, "_newRouterWlanData", data);

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            typeof(VMLPageCnfRouterWLAN).GetMethod("DlgProgressWorkerThread", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(page, new object[] { worker, new DoWorkEventArgs(new DlgProgressSettings()) });

            return (TRtrAgentSetWLANConfigEventArgs)typeof(VMLPageCnfRouterWLAN)
                .GetField("_SetWLANConfigCBData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        [Fact]
        public void SettingsReachTheRouterInOneConfigurationSession()
        {
            TRtrAgentSetWLANConfigEventArgs reply = Transfer(RouterFixture.Password, "Assistent-WLAN", "schluessel-1234", true);

            Assert.NotNull(reply);
            Assert.Equal(FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.Success, reply.m_retTActionResultSetWLANConfigResult.eResult);
            var wlan = m_fixture.Router.State["WLANConfiguration"];
            Assert.Equal("Assistent-WLAN", wlan["NewSSID"]);
            Assert.Equal("schluessel-1234", wlan["NewKeyPassphrase"]);
            Assert.Equal("11i", wlan["NewBeaconType"]);
            Assert.Equal("false", wlan["NewBeaconAdvertisementEnabled"]);
            Assert.Equal("true", wlan["NewEnable"]);
            Assert.True(m_fixture.Router.Received("https DeviceConfig#ConfigurationFinished") > 0);
        }

        [Fact]
        public void AWrongDevicePasswordComesBackAsInvalidPasswordAndChangesNothing()
        {
            string ssidBefore = m_fixture.Router.State["WLANConfiguration"]["NewSSID"];

            TRtrAgentSetWLANConfigEventArgs reply = Transfer("falsch", "Fremdes-WLAN", "schluessel-5678", false);

            Assert.NotNull(reply);
            Assert.Equal(FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.InvalidPassword, reply.m_retTActionResultSetWLANConfigResult.eResult);
            Assert.Equal(ssidBefore, m_fixture.Router.State["WLANConfiguration"]["NewSSID"]);
        }
    }
}
