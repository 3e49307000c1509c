using System.Diagnostics;
using Welvetro.RtrAgent;
using Xunit;
using static Project.Tests.Router.RouterFixture;

namespace Project.Tests.Router
{
    /// <summary>
    /// Each job of the router agent once, against the stand-in router: discovery over SSDP through the
    /// native library, then the TR-064 actions over HTTP and HTTPS.
    /// </summary>
    [Collection("Router")]
    public sealed class TRtrAgentTests
    {
        private readonly StandInRouter.StandInRouter m_router;

        public TRtrAgentTests(RouterFixture fixture)
        {
            m_router = fixture.Router;
        }

        private static TDetectResult Detect(TRtrAgent agent)
        {
            EventCatcher<TRtrAgentDetectionEventArgs> detected = new EventCatcher<TRtrAgentDetectionEventArgs>();
            agent.m_TRtrAgentDetectionEventHandler += detected.Handler;
            Assert.True(agent.StartDetect(Gateway, true, Refer, 5));
            TRtrAgentDetectionEventArgs e = detected.Wait();
            Assert.Equal(Refer, e.m_referer);
            return e.m_TDetectResult[0];
        }

        [Fact]
        public void DetectFindsTheRouterOverSsdpAndReadsItOverTr064()
        {
            TDetectResult result = Detect(NewAgent());

            Assert.True(result.m_bLastDetectSuccessfull);
            Assert.True(result.m_bIsTR064);
            Assert.Equal(Mac, new MacAddress(result.m_strRouterMAcAddresse));
            Assert.Equal(Gateway, result.m_strReceivedIPAddress);
            Assert.Equal("Stand-in Router", result.m_strModelName);
            Assert.Equal("SN-4711", result.m_strSerialNumber);
            Assert.Equal(MTOCFG_ROUTERTYP.UNKNOWN, result.m_eRouterType);
            Assert.Equal("DSL", result.m_strWANAccessMode);
            Assert.Equal(16384, result.m_lDownstreamBitRate);
        }

        [Fact]
        public void DetectReadsTheWanAccessModeOfTheWanDeviceConfigService()
        {
            m_router.State["X_WANDeviceConfig"]["NewWANAccessMode"] = "Ethernet";
            try
            {
                TDetectResult result = Detect(NewAgent());

                Assert.Equal("Ethernet", result.m_strWANAccessMode);
            }
            finally
            {
                m_router.State["X_WANDeviceConfig"]["NewWANAccessMode"] = "DSL";
            }
        }

        [Fact]
        public void RouterStateAfterDetectionComesOverTr064()
        {
            TRtrAgent agent = NewAgent();
            Detect(agent);
            EventCatcher<TRtrAgentCheckStateEventArgs> state = new EventCatcher<TRtrAgentCheckStateEventArgs>();
            agent.m_TRtrAgentCheckStateEventHandler += state.Handler;

            Assert.True(agent.StartRtrState(Mac, Refer));
            TStatusResult result = state.Wait().m_TStatusResult;

            Assert.Equal(E_ACTIONRESULT.OK, result.m_eResult);
            Assert.True(result.m_bLastStatusSuccessfull);
            Assert.Equal("198.51.100.7", result.m_strWANIpAddr);
            Assert.Equal(1024, result.m_lUpstreamBitRate);
            Assert.Equal(654321u, result.m_uiNewTotalBytesReceived);
            Assert.Equal("Up", result.m_strPhysicalLinkStatus);
        }

        [Fact]
        public void WlanInfoIsRead()
        {
            TRtrAgent agent = NewAgent();
            EventCatcher<TRtrAgentWLANGetInfoEventArgs> info = new EventCatcher<TRtrAgentWLANGetInfoEventArgs>();
            agent.m_TRtrAgentRtrAgentWLANGetInfoEventHandler += info.Handler;

            Assert.True(agent.GetWLANGetInfo(Mac, Gateway, Refer));
            TWLANGetInfoResult result = info.Wait().m_TWLANGetInfoResult;

            Assert.Equal("g", result.m_NewStandard);
            Assert.Equal(32, result.m_NewMaxCharsSSID);
            Assert.Equal("02:00:00:00:00:02", result.m_NewBSSID);
        }

        [Fact]
        public void WlanInfoKeepsMultiByteCharactersThatCrossAReadChunk()
        {
            // The reply is read in 1024-byte chunks; three-byte characters over several chunks put at
            // least one chunk boundary inside a character.
            string ssid = new string('€', 1200);
            string before = m_router.State["WLANConfiguration"]["NewSSID"];
            m_router.State["WLANConfiguration"]["NewSSID"] = ssid;
            try
            {
                TRtrAgent agent = NewAgent();
                EventCatcher<TRtrAgentWLANGetInfoEventArgs> info = new EventCatcher<TRtrAgentWLANGetInfoEventArgs>();
                agent.m_TRtrAgentRtrAgentWLANGetInfoEventHandler += info.Handler;

                Assert.True(agent.GetWLANGetInfo(Mac, Gateway, Refer));

                Assert.Equal(ssid, info.Wait().m_TWLANGetInfoResult.m_NewSSID);
            }
            finally
            {
                m_router.State["WLANConfiguration"]["NewSSID"] = before;
            }
        }

        [Fact]
        public void WlanConfigurationIsReadWithThePassword()
        {
            // Through MCommon's TRtrProxy, which waits for the agent's event and hands its data on.
            MCommon.Router.TRtrProxy proxy = new MCommon.Router.TRtrProxy();
            Assert.True(proxy.Init());
            TWLANTransferConfigData result = proxy.GetWLANConfigData(
                Welvetro.MSystemHlp.Container.MACAddress.Parse("00:00:00:00:00:00"), Gateway, Password);
            proxy.Dispose();

            Assert.NotNull(result);
            Assert.Equal(E_WLAN_BEACON_TYPE.WPA2_11i, result.m_BeaconType);
            Assert.Equal("02:00:00:00:00:02", result.m_BSSID);
            Assert.Equal(m_router.State["WLANConfiguration"]["NewKeyPassphrase"], result.m_EncryptionKey);
            Assert.True(m_router.Received("https WLANConfiguration#GetSecurityKeys") > 0);
        }

        [Fact]
        public void WlanConfigurationIsSetInOneConfigurationSession()
        {
            TRtrAgent agent = NewAgent();
            TRtrAgentSetWLANConfigEventArgs last = null;
            System.Threading.ManualResetEvent ready = new System.Threading.ManualResetEvent(false);
            agent.m_TRtrAgentSetWLANConfigEventHandler += (sender, e) =>
            {
                last = e;
                if (e.m_configready)
                {
                    ready.Set();
                }
            };
            TWLANTransferConfigData data = new TWLANTransferConfigData();
            data.m_RouterConfigPwd = Password;
            data.m_RTR_CONFIG_ACTIONS = E_TRT_CONFIG_ACTIONS.START_END_CONFIGURATION | E_TRT_CONFIG_ACTIONS.SET_SSID
                | E_TRT_CONFIG_ACTIONS.SET_BEACONTYPE | E_TRT_CONFIG_ACTIONS.SET_SECURITYKEYS;
            data.m_SSID = "NeuesNetz";
            data.m_BeaconType = E_WLAN_BEACON_TYPE.WPA2_11i;
            data.m_EncryptionKey = "neues-passwort";

            Assert.True(agent.DoWLANConfigSet(Mac, Gateway, Refer, data));
            Assert.True(ready.WaitOne(40000));

            Assert.Equal("ConfigurationFinished", last.m_Actionname);
            Assert.Equal(FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ackSuccess, last.m_retTActionResultSetWLANConfigResult.eResult);
            Assert.Equal("NeuesNetz", m_router.State["WLANConfiguration"]["NewSSID"]);
            Assert.Equal("neues-passwort", m_router.State["WLANConfiguration"]["NewKeyPassphrase"]);
            Assert.Equal("11i", m_router.State["WLANConfiguration"]["NewBeaconType"]);
            Assert.True(m_router.Received("https DeviceConfig#ConfigurationStarted") > 0);
        }

        [Fact]
        public void VoipAndWanDataAreRead()
        {
            TRtrAgent agent = NewAgent();
            EventCatcher<TRtrAgenTVoIPWANGetDataEventArgs> voip = new EventCatcher<TRtrAgenTVoIPWANGetDataEventArgs>();
            agent.m_TRtrAgenTVoIPWANGetDataEventHandler += voip.Handler;

            Assert.True(agent.GetVoIPData(Mac, Gateway, Refer, Password));
            TVoIPWANGetData result = voip.Wait().m_retTVoIPWANGetDataResult;

            Assert.Equal(E_CONNECTION_TRIGGER.ALWAYSON, result.m_ConnectionTrigger);
            Assert.Equal("user@provider", result.m_UserName);
            Assert.Equal(16384000u, result.m_Downstream);
            Assert.Equal(2, result.m_NumberOfPhoneJacks);
            Assert.Equal("0302222", result.m_PrioNumberPJ0);
            Assert.Equal("0301111", result.m_AlternativeN1PJ0);
            Assert.Equal(new object[] { "ISDN 0301111", "analoges Festnetz" }, result.m_NotVoIPEntries.ToArray());
        }

        [Fact]
        public void VoipDataEndsWhenAPhoneJackCannotBeRead()
        {
            TRtrAgent agent = NewAgent();
            EventCatcher<TRtrAgenTVoIPWANGetDataEventArgs> voip = new EventCatcher<TRtrAgenTVoIPWANGetDataEventArgs>();
            agent.m_TRtrAgenTVoIPWANGetDataEventHandler += voip.Handler;
            m_router.FaultActions["GetUsedOutbound"] = 501;
            int before = m_router.Received("https X_VoIP#GetUsedOutbound");
            try
            {
                Assert.True(agent.GetVoIPData(Mac, Gateway, Refer, Password));
                TVoIPWANGetData result = voip.Wait().m_retTVoIPWANGetDataResult;

                Assert.Equal(0, result.m_NumberOfPhoneJacks);
                Assert.Equal(before + 1, m_router.Received("https X_VoIP#GetUsedOutbound"));
            }
            finally
            {
                m_router.FaultActions.Remove("GetUsedOutbound");
            }
        }

        [Fact]
        public void ExistingNumbersAreSplitIntoVoipAndFixedLine()
        {
            TRtrAgent agent = NewAgent();
            EventCatcher<TRtrAgenTExistingTelefonNumbersEventArgs> numbers = new EventCatcher<TRtrAgenTExistingTelefonNumbersEventArgs>();
            agent.m_TRtrAgenTGetExistingTelefonNumbersEventHandler += numbers.Handler;

            Assert.True(agent.GetExistingTelefonNumbers(Mac, Gateway, Refer));
            TGetExistingNumbers result = numbers.Wait().m_retTExistingTelefonNumbersResult;

            Assert.Equal(new object[] { "SIP 0302222" }, result.m_VoIPEntries.ToArray());
            Assert.Equal(new object[] { "ISDN 0301111", "analoges Festnetz" }, result.m_NotVoIPEntries.ToArray());
        }

        [Fact]
        public void DeviceInfoIsRead()
        {
            TRtrAgent agent = NewAgent();
            EventCatcher<TRtrAgentDeviceInfoGetInfoEventArgs> info = new EventCatcher<TRtrAgentDeviceInfoGetInfoEventArgs>();
            agent.m_TRtrAgentRtrAgentDeviceInfoGetInfoEventHandler += info.Handler;

            Assert.True(agent.GetDeviceInfoGetInfo(Mac, Gateway, Refer));
            TDeviceInfoGetInfoResult result = info.Wait().m_TDeviceInfoGetInfoResult;

            Assert.Equal(E_ACTIONRESULT.OK, result.m_eResult);
            Assert.Equal("1.0.4711", result.m_Firmware);
            Assert.Equal("000.000.000.000", result.m_ProvisioningCode);
            Assert.Equal(3600u, result.m_UpTime);
        }

        private TRtrAgentDoXXXEventArgs CheckPassword(string password)
        {
            TRtrAgent agent = NewAgent();
            EventCatcher<TRtrAgentDoXXXEventArgs> check = new EventCatcher<TRtrAgentDoXXXEventArgs>();
            agent.m_TRtrAgentDoCheckRouterPWDEventHandler += check.Handler;
            Assert.True(agent.CheckRouterPWD(Mac, Gateway, Refer, password));
            return check.Wait();
        }

        [Fact]
        public void RouterPasswordIsAccepted()
        {
            TRtrAgentDoXXXEventArgs result = CheckPassword(Password);

            Assert.True(result.m_configready);
            Assert.Equal(E_ACTIONRESULT.OK, result.m_eResult);
            Assert.Equal("CheckRouterPWD", result.m_Actionname);
        }

        [Fact]
        public void WrongRouterPasswordIsAnAuthorizationError()
        {
            TRtrAgentDoXXXEventArgs result = CheckPassword("falsch");

            Assert.True(result.m_configready);
            Assert.Equal(E_ACTIONRESULT.AUTHORIZATION_ERROR, result.m_eResult);
        }

        [Fact]
        public void ForceTerminationDisconnectsTheRouter()
        {
            TRtrAgent agent = NewAgent();
            EventCatcher<TRtrAgentDoXXXEventArgs> done = new EventCatcher<TRtrAgentDoXXXEventArgs>();
            agent.m_TRtrAgentDoForceTerminationEventHandler += done.Handler;
            try
            {
                Assert.True(agent.ForceTermiation(Mac, Gateway, Refer, Password));

                TRtrAgentDoXXXEventArgs result = done.Wait();

                Assert.True(result.m_configready);
                Assert.Equal(E_ACTIONRESULT.OK, result.m_eResult);
                Assert.Equal("Disconnected", m_router.State["WANPPPConnection"]["NewConnectionStatus"]);
            }
            finally
            {
                m_router.State["WANPPPConnection"]["NewConnectionStatus"] = "Connected";
            }
        }

        [Fact]
        public void RequestConnectionConnectsTheRouter()
        {
            TRtrAgent agent = NewAgent();
            EventCatcher<TRtrAgentDoXXXEventArgs> done = new EventCatcher<TRtrAgentDoXXXEventArgs>();
            agent.m_TRtrAgentDoRequestConnectionEventHandler += done.Handler;
            m_router.State["WANPPPConnection"]["NewConnectionStatus"] = "Disconnected";

            Assert.True(agent.RequestConnection(Mac, Gateway, Refer, Password));
            TRtrAgentDoXXXEventArgs result = done.Wait();

            Assert.True(result.m_configready);
            Assert.Equal(E_ACTIONRESULT.OK, result.m_eResult);
            Assert.Equal("Connected", m_router.State["WANPPPConnection"]["NewConnectionStatus"]);
        }

        [Fact]
        public void WlanChannelIsSet()
        {
            TRtrAgent agent = NewAgent();
            EventCatcher<TRtrAgentDoXXXEventArgs> done = new EventCatcher<TRtrAgentDoXXXEventArgs>();
            agent.m_TRtrAgentSetWLANChannelEventHandler += done.Handler;
            TSetWLANChannelData data = new TSetWLANChannelData();
            data.m_strRouterpwd = Password;
            data.m_uiChannel = 11;

            Assert.True(agent.DoSetWLANChannel(Mac, Gateway, Refer, data));
            TRtrAgentDoXXXEventArgs result = done.Wait();

            Assert.True(result.m_configready);
            Assert.Equal(E_ACTIONRESULT.OK, result.m_eResult);
            Assert.Equal("11", m_router.State["WLANConfiguration"]["NewChannel"]);
        }

        [Fact]
        public void WlanChannelInfoIsRead()
        {
            TRtrAgent agent = NewAgent();
            EventCatcher<TRtrAgentWLANGetChannelInfoEventArgs> info = new EventCatcher<TRtrAgentWLANGetChannelInfoEventArgs>();
            agent.m_TRtrAgentWLANGetChannelInfoEventHandler += info.Handler;

            Assert.True(agent.GetWLANChannelInfo(Mac, Gateway, Refer));
            TWLANGetChannelInfoResult result = info.Wait().m_TWLANGetChannelInfoResult;

            Assert.Equal(E_ACTIONRESULT.OK, result.m_eResult);
            Assert.Equal(uint.Parse(m_router.State["WLANConfiguration"]["NewChannel"]), result.m_uiNewChannel);
            Assert.Equal("1-13", result.m_strNewPossibleChannels);
        }

        [Fact]
        public void WanByteCountersAreRead()
        {
            TRtrAgent agent = NewAgent();
            EventCatcher<TRtrAgentWANCommonGetTotalBytesEventArgs> bytes = new EventCatcher<TRtrAgentWANCommonGetTotalBytesEventArgs>();
            agent.m_TRtrAgentRtrAgentWANCommonGetTotalBytesEventHandler += bytes.Handler;

            Assert.True(agent.GetWANCommonTotalBytes(Mac, Gateway, Refer));
            TWANCommonGetTotalBytes result = bytes.Wait().m_TWANCommonGetTotalBytesResult;

            Assert.Equal(E_ACTIONRESULT.OK, result.m_eResult);
            Assert.Equal(123456u, result.m_uiNewTotalBytesSent);
            Assert.Equal(654321u, result.m_uiNewTotalBytesReceived);
        }

        [Fact]
        public void FaultingActionReportsTheRoutersErrorCode()
        {
            TRtrAgent agent = NewAgent();
            EventCatcher<TRtrAgentWANCommonGetTotalBytesEventArgs> bytes = new EventCatcher<TRtrAgentWANCommonGetTotalBytesEventArgs>();
            agent.m_TRtrAgentRtrAgentWANCommonGetTotalBytesEventHandler += bytes.Handler;
            m_router.FaultActions["GetTotalBytesSent"] = 501;
            try
            {
                Assert.True(agent.GetWANCommonTotalBytes(Mac, Gateway, Refer));
                TWANCommonGetTotalBytes result = bytes.Wait().m_TWANCommonGetTotalBytesResult;

                Assert.Equal(E_ACTIONRESULT.CPEERROR, result.m_eResult);
                Assert.Equal(501u, result.m_ulTR64Errorcode);
                Assert.Equal("Action Failed", result.m_strTR64Errordescription);
            }
            finally
            {
                m_router.FaultActions.Remove("GetTotalBytesSent");
            }
        }

        [Fact]
        public void BreakEndsAPendingRequest()
        {
            TRtrAgent agent = NewAgent();
            EventCatcher<TRtrAgentWLANGetChannelInfoEventArgs> info = new EventCatcher<TRtrAgentWLANGetChannelInfoEventArgs>();
            agent.m_TRtrAgentWLANGetChannelInfoEventHandler += info.Handler;
            int before = m_router.Received("http WLANConfiguration#GetChannelInfo");
            m_router.DelayActions["GetChannelInfo"] = 20000;
            try
            {
                Assert.True(agent.GetWLANChannelInfo(Mac, Gateway, Refer));
                Stopwatch waited = Stopwatch.StartNew();
                while (m_router.Received("http WLANConfiguration#GetChannelInfo") == before)
                {
                    Assert.True(waited.ElapsedMilliseconds < 20000);
                    System.Threading.Thread.Sleep(20);
                }

                agent.Break();

                Assert.Equal(E_ACTIONRESULT.USERBREAK, info.Wait().m_TWLANGetChannelInfoResult.m_eResult);
                Assert.True(waited.ElapsedMilliseconds < 15000);
            }
            finally
            {
                m_router.DelayActions.Remove("GetChannelInfo");
            }
        }
    }
}
