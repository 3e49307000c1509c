using System.Collections.Generic;
using System.Threading;
using System.Xml;
using FENLENOR.SELDEREN064_I2V2_Methods;
using TRtrAgentI2;
using Xunit;

namespace Project.Tests.Router
{
    /// <summary>
    /// The I2 agent's jobs against the stand-in router: device description over HTTP, then the RPC
    /// methods over HTTPS. Its parameter paths are hidden strings (placeholders here), so only the
    /// parameters it names in clear carry real values.
    /// </summary>
    [Collection("Router")]
    public sealed class TRtrAgentI2Tests
    {
        private readonly StandInRouter.StandInRouter m_router;
        private readonly ManualResetEvent m_break = new ManualResetEvent(false);

        public TRtrAgentI2Tests(RouterFixture fixture)
        {
            m_router = fixture.Router;
        }

        private TOTR64I2DataContainer Detected(TRtrAgentI2.TRtrAgentI2 agent)
        {
            SSDP_Data ssdp = new SSDP_Data();
            ssdp.m_SSDP_Location = m_router.Location;
            ssdp.mac = RouterFixture.Mac.ToString();
            TOTR64I2DataContainer container = new TOTR64I2DataContainer(ssdp);
            TR64I2DetectResult detect = new TR64I2DetectResult();
            Assert.True(agent.DoTR64Detect(container, ref detect, m_break));
            return container;
        }

        [Fact]
        public void DetectReadsTheDeviceOverHttps()
        {
            TRtrAgentI2.TRtrAgentI2 agent = new TRtrAgentI2.TRtrAgentI2();
            SSDP_Data ssdp = new SSDP_Data();
            ssdp.m_SSDP_Location = m_router.Location;
            TOTR64I2DataContainer container = new TOTR64I2DataContainer(ssdp);
            TR64I2DetectResult detect = new TR64I2DetectResult();
            int before = m_router.Received("https RPC#GetParameterValues");

            Assert.True(agent.DoTR64Detect(container, ref detect, m_break));

            Assert.True(detect.m_bLastDetectSuccessfull);
            Assert.Equal("Stand-in Router", detect.m_ModelName);
            Assert.Equal("SN-4711", detect.m_SerialNumber);
            Assert.Equal("1.0.4711", detect.m_FirmwareVersion);
            Assert.Equal("127.0.0.1", detect.m_LocalIP);
            Assert.Equal(AGENT_RTRI2Type.UNKNOWN, detect.m_rtrType);
            Assert.Equal(1u, container.m_RadioNumberOfEntries);
            Assert.True(m_router.Received("https RPC#GetParameterValues") > before);
        }

        [Fact]
        public void StatusReadsTheWanAccess()
        {
            TRtrAgentI2.TRtrAgentI2 agent = new TRtrAgentI2.TRtrAgentI2();
            TOTR64I2DataContainer container = Detected(agent);
            TR64I2StatusResult status = new TR64I2StatusResult();

            Assert.True(agent.DoGetStatus(container, ref status, m_break));

            Assert.True(status.m_bLastStatusSuccessfull);
            Assert.Equal("DSL", status.m_WAN_AccessType);
            Assert.Equal("InternetGatewayDevice.WANDevice.1.WANConnectionDevice.1.WANPPPConnection.1", container.m_WANAccessIPInterface);
            Assert.Equal(TR64V2_MethodResponseFault.E_METHODRESULT.SUCCESS, status.methodResp.eResult);
        }

        private const string VoiceServices = "InternetGatewayDevice.Services.X_VoIP.NumberOfEntries";

        /// <summary>
        /// Runs job with the stand-in's parameters changed as given (name, value, ...), then puts them back.
        /// A hidden path is named as the string-table stand-in gives it ("#" + id + ".").
        /// </summary>
        private void WithParameters(System.Action job, params object[] namesAndValues)
        {
            Dictionary<string, object> saved = new Dictionary<string, object>(m_router.Parameters);
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                m_router.Parameters[(string)namesAndValues[i]] = namesAndValues[i + 1];
            }
            try
            {
                job();
            }
            finally
            {
                m_router.Parameters.Clear();
                foreach (KeyValuePair<string, object> parameter in saved)
                {
                    m_router.Parameters[parameter.Key] = parameter.Value;
                }
            }
        }

        [Fact]
        public void ExtraDataIsRead()
        {
            TRtrAgentI2.TRtrAgentI2 agent = new TRtrAgentI2.TRtrAgentI2();
            TOTR64I2DataContainer container = Detected(agent);
            TR64I2ExtraData extra = new TR64I2ExtraData();

            Assert.True(agent.DoGetExtraData(ref container, ref extra, m_break));

            Assert.NotEqual(default(System.DateTime), extra.m_LastDataRead);
            Assert.Same(extra.m_TR64I2ExtraDataWLAN, container.m_TR64I2ExtraDataWLAN);
        }

        [Fact]
        public void ExtraDataFailsForAnAccessPointWithoutRadio()
        {
            // Access point 1 refers to SSID 2, which the interface stack does not hold.
            WithParameters(delegate
            {
                TRtrAgentI2.TRtrAgentI2 agent = new TRtrAgentI2.TRtrAgentI2();
                TOTR64I2DataContainer container = Detected(agent);
                TR64I2ExtraData extra = new TR64I2ExtraData();

                Assert.False(agent.DoGetExtraData(ref container, ref extra, m_break));

                Assert.Equal(TR64V2_MethodResponseFault.E_METHODRESULT.ERROR, extra.methodResp.eResult);
                Assert.Equal(9003u, (uint)extra.methodResp.FaultCodeCWMP);
            }, "#6989.1#7038.", "#6875.2");
        }

        [Fact]
        public void PhoneNumbersOfTwoVoiceServicesWithProfileOneAreRead()
        {
            WithParameters(delegate
            {
                TRtrAgentI2.TRtrAgentI2 agent = new TRtrAgentI2.TRtrAgentI2();
                TOTR64I2DataContainer container = Detected(agent);
                TR64I2ExtraData extra = new TR64I2ExtraData();

                Assert.True(agent.DoGetExtraData(ref container, ref extra, m_break));

                Assert.NotEqual(default(System.DateTime), extra.m_LastDataRead);
            }, VoiceServices, 2u, "#7335.1#7394.", 1u, "#7335.2#7394.", 1u);
        }

        [Fact]
        public void StatusMapsTheValuesAfterAMissingObject()
        {
            // The stand-in router has no LTE, so the LTE names are not requested; the SIM and bonding
            // values that follow them in the status list are text.
            WithParameters(delegate
            {
                TRtrAgentI2.TRtrAgentI2 agent = new TRtrAgentI2.TRtrAgentI2();
                TOTR64I2DataContainer container = Detected(agent);
                TR64I2StatusResult status = new TR64I2StatusResult();

                Assert.True(agent.DoGetStatus(container, ref status, m_break));

                Assert.False(status.m_LTE_Exists);
                Assert.Equal("Ready", status.m_SIMStatus_LTE);
                Assert.Equal("Up", status.m_Status_Bonding);
            }, "Services.X_VoIP#9153.", "Ready", "DeviceInfo.MemoryStatus#6950.", "Up");
        }

        private static TR64I2ExtraDataWLAN KnownWlan()
        {
            // The WLAN entry a read of the extra data leaves in the container; written here because a read
            // against the stand-in gives the hidden paths' placeholders, not these names.
            TR64I2ExtraDataWLAN wlan = new TR64I2ExtraDataWLAN();
            wlan.m_S_SSID = "StandIn";
            wlan.m_S_TR181Instance = "Device.WiFi.SSID.1";
            wlan.m_R_TR181Instance = "Device.WiFi.Radio.1";
            wlan.m_AP_TR181Instance = "Device.WiFi.AccessPoint.1";
            return wlan;
        }

        private static TR64I2ExtraDataWLAN NewSettings()
        {
            TR64I2ExtraDataWLAN settings = new TR64I2ExtraDataWLAN();
            settings.m_S_SSID = "NeuesI2Netz";
            settings.m_S_Enable = true;
            settings.m_R_Channel = "11";
            settings.m_AP_SSIDAdvertisementEnabled = true;
            settings.m_AP_S_ModeEnabled = "WPA2-Personal";
            settings.m_AP_S_Passphrase = "i2-passwort";
            return settings;
        }

        [Fact]
        public void WlanIsSetWithThePassword()
        {
            TRtrAgentI2.TRtrAgentI2 agent = new TRtrAgentI2.TRtrAgentI2();
            TOTR64I2DataContainer container = Detected(agent);
            container.m_TR64I2ExtraDataWLAN.Add(KnownWlan());
            TR64I2SetParamValueResult result = new TR64I2SetParamValueResult();

            Assert.True(agent.DoSetWLAN_Data(ref container, "StandIn", NewSettings(), ref result, RouterFixture.Password, m_break));

            Assert.Equal(TR64V2_MethodResponseFault.E_METHODRESULT.SUCCESS, result.methodResp.eResult);
            Assert.Equal("NeuesI2Netz", m_router.Parameters["Device.WiFi.SSID.1.SSID"]);
            Assert.Equal(true, m_router.Parameters["Device.WiFi.SSID.1.Enable"]);
            Assert.Equal("11", m_router.Parameters["Device.WiFi.Radio.1.Channel"]);
            Assert.Equal("i2-passwort", m_router.Parameters["Device.WiFi.AccessPoint.1.X_AVM-DE_PSK"]);
        }

        [Fact]
        public void WlanIsNotSetWithAWrongPassword()
        {
            TRtrAgentI2.TRtrAgentI2 agent = new TRtrAgentI2.TRtrAgentI2();
            TOTR64I2DataContainer container = Detected(agent);
            TR64I2ExtraDataWLAN wlan = KnownWlan();
            wlan.m_S_TR181Instance = "Device.WiFi.SSID.2";
            container.m_TR64I2ExtraDataWLAN.Add(wlan);
            TR64I2SetParamValueResult result = new TR64I2SetParamValueResult();

            Assert.False(agent.DoSetWLAN_Data(ref container, "StandIn", NewSettings(), ref result, "falsch", m_break));

            Assert.Equal(TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_AUTHORIZATION_ERROR, result.methodResp.eResult);
            Assert.False(m_router.Parameters.ContainsKey("Device.WiFi.SSID.2.SSID"));
        }

        [Fact]
        public void CwmpFaultReplyIsDecoded()
        {
            XmlDocument reply = new XmlDocument();
            reply.LoadXml("<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\"><SOAP-ENV:Body><SOAP-ENV:Fault>" +
                "<faultcode>SOAP-ENV:Client</faultcode><faultstring>Fault</faultstring><detail><fault>" +
                "<FaultCode>9003</FaultCode><FaultString>Invalid arguments</FaultString><SetParameterValuesFault>" +
                "<ParameterName>Device.WiFi.SSID.1.SSID</ParameterName><FaultCode>9007</FaultCode><FaultString>Invalid parameter value</FaultString>" +
                "</SetParameterValuesFault></fault></detail></SOAP-ENV:Fault></SOAP-ENV:Body></SOAP-ENV:Envelope>");
            TR64V2_MethodResponseFault fault = new TR64V2_MethodResponseFault();

            Assert.True(fault.DecodeXML(reply));

            Assert.Equal("SOAP-ENV:Client", fault.faultcodeSOAP);
            Assert.Equal(9003u, (uint)fault.FaultCodeCWMP);
            Assert.Equal("Invalid arguments", fault.FaultStringCWMP);
            Assert.Equal("Device.WiFi.SSID.1.SSID", fault.SetParameterValuesFaultList[0].ParameterName);
            Assert.Equal(9007u, fault.SetParameterValuesFaultList[0].FaultCode);
        }
    }
}
