/*
 * Wraps a TR-064 router proxy and turns its service actions into result objects that are both
 * returned and reported through the RtrManagment event methods. Init builds the proxy, lets it
 * create its service list and sorts that list into typed service fields; every later public call
 * first checks the init flag through PrepareConfiguration. Calls that read protected data or
 * change settings also refresh the break handle and run HTTPSandAuthentication, which sets the
 * password and switches the proxy to the security port before the real action is sent. The WLAN
 * configuration path shares m_bIsStartEndConfig between StartTransaction, SetWLANConfig and
 * DoWLANConfig, and the state query keeps m_Spec_greater1_3 across calls. Set_BreakEvent has to
 * run before Init for the proxy to receive the break handle at creation; Init has to run before
 * any other public method does real work.
 */
using System.Collections;
using FENLENOR;
using FENLENOR.InternetGatewayDevice.DeviceConfig;
using FENLENOR.LANDevice.WLANConfiguration;
using FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection;
using CDeviceInfo = FENLENOR.InternetGatewayDevice.DeviceInfo.CDeviceInfo;
using CInfo = FENLENOR.LANDevice.WLANConfiguration.CInfo;
using CWANCommonInterfaceConfig = FENLENOR.WANDevice.WANCommonInterfaceConfig.CWANCommonInterfaceConfig;
using CWANDSLInterfaceConfig = FENLENOR.WANDevice.WANDSLInterfaceConfig.CWANDSLInterfaceConfig;
using CWLANConfiguration = FENLENOR.LANDevice.WLANConfiguration.CWLANConfiguration;
using CX_VoIP = FENLENOR.InternetGatewayDevice.X_VoIP.CX_VoIP;
using CX_WANDeviceConfig = FENLENOR.InternetGatewayDevice.X_WANDeviceConfig.CX_WANDeviceConfig;
using GetBeaconAdvertisementResponse = FENLENOR.LANDevice.WLANConfiguration.GetBeaconAdvertisementResponse;
using GetChannelInfoResponse = FENLENOR.LANDevice.WLANConfiguration.GetChannelInfoResponse;
using GetInfoExResponse = FENLENOR.LANDevice.WLANConfiguration.GetInfoExResponse;
using GetTotalBytesReceivedResponse = FENLENOR.WANDevice.WANCommonInterfaceConfig.GetTotalBytesReceivedResponse;
using GetTotalBytesSentResponse = FENLENOR.WANDevice.WANCommonInterfaceConfig.GetTotalBytesSentResponse;
using GetCommonLinkPropertiesResponse = FENLENOR.WANDevice.WANCommonInterfaceConfig.GetCommonLinkPropertiesResponse;
using CDeviceService = FENLENOR.CDeviceService;
using CRouterProxy = FENLENOR.CRouterProxy;
using E_ACTIONRESULT = Welvetro.RtrAgent.E_ACTIONRESULT;
using CStatusInfo = FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection.CStatusInfo;
using CStatusInfoEx = FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection.CStatusInfoEx;
using ConfigurationFinishedResponse = FENLENOR.InternetGatewayDevice.DeviceConfig.ConfigurationFinishedResponse;
using X_GenerateUUIDResponse = FENLENOR.InternetGatewayDevice.DeviceConfig.X_GenerateUUIDResponse;
using GetExternalIPAddressResponse = FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection.GetExternalIPAddressResponse;
using GetInfoResponse1 = FENLENOR.InternetGatewayDevice.DeviceInfo.GetInfoResponse;
using GetSecurityKeysResponse = FENLENOR.LANDevice.WLANConfiguration.GetSecurityKeysResponse;
using GetSecurityPortResponse = FENLENOR.InternetGatewayDevice.DeviceInfo.GetSecurityPortResponse;
using GetUsableOutboundResponse = FENLENOR.InternetGatewayDevice.X_VoIP.GetUsableOutboundResponse;
using GetUsedOutboundResponse = FENLENOR.InternetGatewayDevice.X_VoIP.GetUsedOutboundResponse;
using GetWANAccessModeResponse = FENLENOR.InternetGatewayDevice.X_WANDeviceConfig.GetWANAccessModeResponse;
using CInfo1 = FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection.CInfo;
using CDSLInfo = FENLENOR.WANDevice.WANDSLInterfaceConfig.CInfo;

namespace Welvetro.RtrAgent
{
    /// <summary>
    /// Holds one proxy and its service objects per router, so each instance talks to a single
    /// device at a time; every field below is rebuilt by Init, except the break event and the
    /// manager.
    /// </summary>
    class RtRAgentTR64
    {
        /// <summary>
        /// Created anew by each Init call; null until the first Init, so any public method reached
        /// before Init only gets past PrepareConfiguration when m_bIsInit is true, which implies
        /// this proxy exists.
        /// </summary>
        private CRouterProxy m_pCRouterProxy;
        /// <summary>
        /// Filled by assignTR64Variables from the proxy's service list; it serves GetInfo for
        /// model, firmware and serial data, and GetSecurityPort for the switch to the secure port.
        /// </summary>
        private CDeviceInfo m_pDeviceInfo;
        /// <summary>
        /// Used for PPP status, external IP address, PPP info, ForceTermination and
        /// RequestConnection; required by verifyVariables, so a successful Init guarantees it is
        /// set.
        /// </summary>
        private CWANPPPConnection m_pWANPPPConnection;
        /// <summary>
        /// Supplies the DSL line rates read in GetRtrStateInfos; required by verifyVariables.
        /// </summary>
        private CWANDSLInterfaceConfig m_pCWANDSLInterfaceConfig;
        /// <summary>
        /// Carries the transaction calls X_GenerateUUID, ConfigurationStarted and
        /// ConfigurationFinished used by the WLAN configuration path; required by verifyVariables.
        /// </summary>
        private CDeviceConfig m_pDeviceConfig;
        /// <summary>
        /// The one service field that verifyVariables does not require, so Init can succeed without
        /// it; every use is guarded by a null check.
        /// </summary>
        private CX_WANDeviceConfig m_pX_WANDeviceConfig;
        /// <summary>
        /// WLAN service used for info, beacon, security key and channel actions; required by
        /// verifyVariables.
        /// </summary>
        private CWLANConfiguration m_pWlanConfig;
        /// <summary>
        /// VoIP service used to enumerate usable and used outbound numbers by index; required by
        /// verifyVariables.
        /// </summary>
        private CX_VoIP m_pVoip;
        /// <summary>
        /// Provides common link properties and the total byte counters; required by
        /// verifyVariables.
        /// </summary>
        private CWANCommonInterfaceConfig m_WANCommonInterface;
        /// <summary>
        /// Starts true and is set to false by GetRtrStateInfos as soon as the extended status query
        /// returns anything but OK; it is never set back to true, so from then on this instance
        /// only uses the plain GetStatusInfo query.
        /// </summary>
        private bool m_Spec_greater1_3;

        /// <summary>
        /// Supplies the model-name lookup list and receives every result event this class signals.
        /// </summary>
        private RtrManagment m_RtrManagment;
        /// <summary>
        /// True only after an Init whose service list contained every service verifyVariables
        /// requires; PrepareConfiguration and HTTPSandAuthentication both refuse to work while it
        /// is false.
        /// </summary>
        private bool m_bIsInit;
        /// <summary>
        /// Set true by StartTransaction once ConfigurationStarted succeeded, read by DoWLANConfig
        /// to decide whether ConfigurationFinished must be sent, and by SetWLANConfig to choose the
        /// last event argument; several public methods reset it to false on entry so a stale
        /// transaction flag does not carry over.
        /// </summary>
        private bool m_bIsStartEndConfig;

        /// <summary>
        /// Handed to the proxy at Init and again before each authenticated action, so a replacement
        /// set through Set_BreakEvent reaches the proxy on the next such call.
        /// </summary>
        private System.Threading.ManualResetEvent m_breakEvent;

        /// <summary>
        /// Set by Init from its argument and copied as text into every detection result.
        /// </summary>
        public MacAddress _RouterMAC;
        /// <summary>
        /// Set by Init and copied into the detection result as the received IP address.
        /// </summary>
        public string _SSDP_IP;
		
		#region Constructor / Destructor
		
		/// <summary>
		/// Only stores the manager and resets fields; no network traffic happens until Init is
		/// called.
		/// </summary>
		public RtRAgentTR64(RtrManagment pRtrManagment)
        {
            m_bIsInit = false;
            m_pCRouterProxy = null;
            m_RtrManagment = pRtrManagment;
            m_pDeviceInfo = null;
            m_pWANPPPConnection = null;
            m_pCWANDSLInterfaceConfig = null;
            m_pVoip = null;

            // Begins by trying the extended PPP status query; GetRtrStateInfos turns this off
            // after the first non-OK answer.
            m_Spec_greater1_3 = true;
        }
		#endregion Constructor / Destructor
		
		#region Init

		/// <summary>
		/// Builds a fresh proxy for strIPwithPort and strService and returns whether all required
		/// services were found. The early refusal happens only when both strings are null or empty;
		/// if just one is empty, the proxy is still built from it. _RouterMAC and _SSDP_IP are
		/// stored whatever the outcome, while m_bIsInit is overwritten with the new result, so a
		/// failed re-Init disables an agent that had been working.
		/// </summary>
		public bool Init(string strIPwithPort, string strService, MacAddress routerMAC, string sSDP_IP)
        {
            bool ret = false;
            if ( (true == string.IsNullOrEmpty(strIPwithPort)) && (true == string.IsNullOrEmpty(strService)))
            {
                Ouput.WriteLine(string.Format("TRtrA: <>RtRAgentTR64.instantiateProxy(): Could not instantiate CRouterProxy due to invalid URL and/or service list"));
                ret = false;
            }
            else
            {
                Ouput.WriteLine(string.Format("TRtrA: >>RtRAgentTR64.instantiateProxy(): now instantiating CRouterProxy on Router: <{0}>", strIPwithPort));

                // The previous proxy reference is dropped before replacement; its service objects
                // are released as well, because assignTR64Variables clears every service field
                // before searching the new list.
                if (null != m_pCRouterProxy)
                {
                    Ouput.WriteLine(string.Format("TRtrA:  RtRAgentTR64.instantiateProxy delete old proxy"));
                    m_pCRouterProxy = null;
                }

                m_pCRouterProxy = new CRouterProxy(strService, strIPwithPort);

                // assignTR64Variables reads its service list from this proxy through GetServices,
                // so the services are created here first.
                m_pCRouterProxy.createServices();
                // The proxy starts without authentication and without the security port;
                // HTTPSandAuthentication switches both on later, per call, when a password and
                // security port are available.
                m_pCRouterProxy.SetAuthenticationOptions(false, "");
                // Passes whatever break event is stored at this moment, which is null unless
                // Set_BreakEvent ran before Init.
                m_pCRouterProxy.Set_Break_Handle(m_breakEvent);
                m_pCRouterProxy.SetSecurityOptions(false, "");

                // Init succeeds only if the service list holds every service verifyVariables
                // checks; the X_WANDeviceConfig service may be missing.
                m_bIsInit = assignTR64Variables();

                _RouterMAC = routerMAC;
                _SSDP_IP = sSDP_IP;

                ret = m_bIsInit;
            }

            return ret;
        }

        #endregion Init
		
        #region Detect

        /// <summary>
        /// Returns null when Init has not succeeded; otherwise it runs a full detection that also
        /// includes a state query, because isDetectionRequest is true. The detection data is copied
        /// field by field into a new result object and completed with the MAC and SSDP IP stored at
        /// Init; unlike GetState, no event is signalled here.
        /// </summary>
        public TDetectResult DoTR64Detect(MacAddress mac, int Refer)
        {
            TDetectResult retResult = null;
            bool isDetectionRequest = true;
            if (m_bIsInit)
            {
                TDetectResult pDetectResult = null;
                // GetDetectRouterInfos never returns null, so the copy below always has a source,
                // even when detection failed and only the error fields are filled.
                pDetectResult = GetDetectRouterInfos(isDetectionRequest);

                retResult = new TDetectResult();

                // The router MAC comes from Init, not from the mac parameter of this call.
                retResult.m_strRouterMAcAddresse = _RouterMAC.ToString();
                retResult.m_strReceivedIPAddress = _SSDP_IP;

                //Copy
                retResult.m_bIsTR064 = pDetectResult.m_bIsTR064;
                retResult.m_bLastDetectSuccessfull = pDetectResult.m_bLastDetectSuccessfull;
                retResult.m_bWanIPDetectable = pDetectResult.m_bWanIPDetectable;
                retResult.m_lDownstreamBitRate = pDetectResult.m_lDownstreamBitRate;
                retResult.m_lUpstreamBitRate = pDetectResult.m_lUpstreamBitRate;
                retResult.m_strRouterAddress = pDetectResult.m_strRouterAddress;
                retResult.m_strWANIpAddr = pDetectResult.m_strWANIpAddr;
                retResult.m_strFirmware = pDetectResult.m_strFirmware;
                retResult.m_eRouterType = pDetectResult.m_eRouterType;
                retResult.m_bIsWANConnected = pDetectResult.m_bIsWANConnected;
                retResult.m_strModelName = pDetectResult.m_strModelName;
                retResult.m_strProvisioningCode = pDetectResult.m_strProvisioningCode;
                retResult.m_strSerialNumber = pDetectResult.m_strSerialNumber;
                retResult.m_UpTime = pDetectResult.m_UpTime;
                retResult.m_strLastConnectionError = pDetectResult.m_strLastConnectionError;
                retResult.m_ConnectionStatus = pDetectResult.m_ConnectionStatus;
                retResult.m_strLastAthErrorInfo = pDetectResult.m_strLastAthErrorInfo;
                retResult.m_uiNewTotalBytesSent = pDetectResult.m_uiNewTotalBytesSent;
                retResult.m_uiNewTotalBytesReceived = pDetectResult.m_uiNewTotalBytesReceived;
                retResult.m_strWANAccessMode = pDetectResult.m_strWANAccessMode;
                retResult.m_ulTR64Errorcode = pDetectResult.m_ulTR64Errorcode;
                retResult.m_strTR64Errordescription = pDetectResult.m_strTR64Errordescription;
                retResult.m_strServiceMethod = pDetectResult.m_strServiceMethod;
                retResult.m_eResult = pDetectResult.m_eResult;

                pDetectResult = null;
            }

            return retResult;
        }

        #endregion Detect

        #region State
        /// <summary>
        /// The status is delivered through the event and returned; null only when Init has not
        /// succeeded.
        /// </summary>
        public TStatusResult GetState(MacAddress mac, int Refer, MTOCFG_ROUTERTYP m_eRouterType, string strWANAccessMode)
        {
            // Refer and mac only travel into the event arguments; the router queried is always the
            // one given to Init.
            TStatusResult retResult = null;
            bool bLastStatusSuccessfull = true;
            if (true != m_bIsInit)
            {
                Ouput.WriteLine(string.Format("TRtrA: GetState but not INIT -> ERROR "));
            }
            if (m_bIsInit)
            {
                // GetRtrStateInfos always returns an object, so the field copy below has a source
                // even when a router call failed and only error fields are set.
                retResult = GetRtrStateInfos(bLastStatusSuccessfull, m_eRouterType);

                TStatusResult pStatusResult = new TStatusResult();

                pStatusResult.m_bIsTOnlineProvider = retResult.m_bIsTOnlineProvider;
                pStatusResult.m_bIsWANConnected = retResult.m_bIsWANConnected;
                pStatusResult.m_bLastStatusSuccessfull = retResult.m_bLastStatusSuccessfull;
                pStatusResult.m_bWanIPDetectable = retResult.m_bWanIPDetectable;
                pStatusResult.m_eInetStatus = retResult.m_eInetStatus;
                pStatusResult.m_LastLanError = retResult.m_LastLanError;
                pStatusResult.m_lDownstreamBitRate = retResult.m_lDownstreamBitRate;
                pStatusResult.m_lUpstreamBitRate = retResult.m_lUpstreamBitRate;
                pStatusResult.m_strFirmware = retResult.m_strFirmware;
                pStatusResult.m_strWANIpAddr = retResult.m_strWANIpAddr;
                pStatusResult.m_UpTime = retResult.m_UpTime;
                pStatusResult.m_WANUpTime = retResult.m_WANUpTime;
                pStatusResult.m_strLastConnectionError = retResult.m_strLastConnectionError;
                pStatusResult.m_ConnectionStatus = retResult.m_ConnectionStatus;
                pStatusResult.m_strLastAthErrorInfo = retResult.m_strLastAthErrorInfo;
                pStatusResult.m_uiNewTotalBytesSent = retResult.m_uiNewTotalBytesSent;
                pStatusResult.m_uiNewTotalBytesReceived = retResult.m_uiNewTotalBytesReceived;
                // The router's own access mode wins; the caller's strWANAccessMode is a fallback
                // for when the router reported an empty string, e.g. router "" and caller "DSL"
                // gives "DSL".
                if (false == retResult.m_strWANAccessMode.Equals(string.Empty))
                {
                    pStatusResult.m_strWANAccessMode = retResult.m_strWANAccessMode;
                }
                else
                {
                    pStatusResult.m_strWANAccessMode = strWANAccessMode;
                }
                pStatusResult.m_strPhysicalLinkStatus = retResult.m_strPhysicalLinkStatus;
                
                pStatusResult.m_ulTR64Errorcode = retResult.m_ulTR64Errorcode;
                pStatusResult.m_strTR64Errordescription = retResult.m_strTR64Errordescription;
                pStatusResult.m_strServiceMethod = retResult.m_strServiceMethod;
                pStatusResult.m_eResult = retResult.m_eResult;

                retResult = pStatusResult;

                // The event carries the same object that is returned, so listeners and the caller
                // share one instance.
                m_RtrManagment.SignalTRtrAgentCheckStateEventHandler(this, new TRtrAgentCheckStateEventArgs(pStatusResult, Refer, mac));
            }

            return retResult;
        }
        #endregion State

        #region BreakEvent
        /// <summary>
        /// Only stores the event; the proxy receives it at the next Init or at the next method that
        /// calls Set_Break_Handle.
        /// </summary>
        public void Set_BreakEvent(System.Threading.ManualResetEvent breakEvent)
        {
            m_breakEvent = breakEvent;
        }
        #endregion BreakEvent

        #region GetWLANInfo

        /// <summary>
        /// Reads WLAN status without HTTPSandAuthentication, first through GetInfo and, if that
        /// fails, through GetInfoEx. If both fail, the returned object exists but keeps its default
        /// values. The event is signalled on every path, with null when Init has not succeeded.
        /// </summary>
        public TWLANGetInfoResult StartWLANGetInfo(MacAddress mac, int Refer)
        {
            // Clears any transaction flag left from an earlier configuration run, because this
            // read path never ends a transaction.
            m_bIsStartEndConfig = false;
            TWLANGetInfoResult ret = null;
            if (true == PrepareConfiguration(mac, Refer))
            {
                ret = new TWLANGetInfoResult();

                CInfo pWLANInfo = null;
                // GetInfo is tried first; only its failure leads to GetInfoEx, so the passphrase
                // limits below are filled only on the fallback path.
                FENLENOR.CTOTR64ActionResult result = m_pWlanConfig.GetInfo(ref pWLANInfo);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult)
                {
                    ret.m_NewEnable = pWLANInfo.NewEnable;
                    ret.m_NewStatus = pWLANInfo.NewStatus;
                    ret.m_NewMaxBitRate = pWLANInfo.NewMaxBitRate;
                    ret.m_NewChannel = pWLANInfo.NewChannel;
                    ret.m_NewSSID = pWLANInfo.NewSSID;
                    ret.m_NewBeaconType = pWLANInfo.NewBeaconType;
                    ret.m_NewMACAddressControlEnabled = pWLANInfo.NewMACAddressControlEnabled;
                    ret.m_NewStandard = pWLANInfo.NewStandard;
                    ret.m_NewBSSID = pWLANInfo.NewBSSID;
                    ret.m_NewBasicEncryptionModes = pWLANInfo.NewBasicEncryptionModes;
                    ret.m_NewBasicAuthenticationMode = pWLANInfo.NewBasicAuthenticationMode;
                    ret.m_NewMaxCharsSSID = pWLANInfo.NewMaxCharsSSID;
                    ret.m_NewMinCharsSSID = pWLANInfo.NewMinCharsSSID;
                    ret.m_NewAllowedCharsSSID = pWLANInfo.NewAllowedCharsSSID;
                    ret.m_NewMinCharsPSK = pWLANInfo.NewMinCharsPSK;
                    ret.m_NewMaxCharsPSK = pWLANInfo.NewMaxCharsPSK;
                    ret.m_NewAllowedCharsPSK = pWLANInfo.NewAllowedCharsPSK;
                }
                else
                {
                    // GetInfoEx is the only source of the three key passphrase fields, which stay
                    // at defaults when GetInfo succeeded.
                    GetInfoExResponse pWLANInfoEx = null;
                    FENLENOR.CTOTR64ActionResult resultEx = m_pWlanConfig.GetInfoEx(ref pWLANInfoEx);
                    if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == resultEx.eResult)
                    {
                        ret.m_NewEnable = pWLANInfoEx.NewEnable;
                        ret.m_NewStatus = pWLANInfoEx.NewStatus;
                        ret.m_NewMaxBitRate = pWLANInfoEx.NewMaxBitRate;
                        ret.m_NewChannel = pWLANInfoEx.NewChannel;
                        ret.m_NewSSID = pWLANInfoEx.NewSSID;
                        ret.m_NewBeaconType = pWLANInfoEx.NewBeaconType;
                        ret.m_NewMACAddressControlEnabled = pWLANInfoEx.NewMACAddressControlEnabled;
                        ret.m_NewStandard = pWLANInfoEx.NewStandard;
                        ret.m_NewBSSID = pWLANInfoEx.NewBSSID;
                        ret.m_NewBasicEncryptionModes = pWLANInfoEx.NewBasicEncryptionModes;
                        ret.m_NewBasicAuthenticationMode = pWLANInfoEx.NewBasicAuthenticationMode;
                        ret.m_NewMaxCharsSSID = pWLANInfoEx.NewMaxCharsSSID;
                        ret.m_NewMinCharsSSID = pWLANInfoEx.NewMinCharsSSID;
                        ret.m_NewAllowedCharsSSID = pWLANInfoEx.NewAllowedCharsSSID;
                        ret.m_NewMinCharsPSK = pWLANInfoEx.NewMinCharsPSK;
                        ret.m_NewMaxCharsPSK = pWLANInfoEx.NewMaxCharsPSK;
                        ret.m_NewAllowedCharsPSK = pWLANInfoEx.NewAllowedCharsPSK;

                        ret.m_NewMinCharsKeyPassphrase = pWLANInfoEx.NewMinCharsKeyPassphrase;
                        ret.m_NewMaxCharsKeyPassphrase = pWLANInfoEx.NewMaxCharsKeyPassphrase;
                        ret.m_NewAllowedCharsKeyPassphrase = pWLANInfoEx.NewAllowedCharsKeyPassphrase;
                    }
                }
            }

            // Signalled even when ret is null, so a listener gets an answer for each request
            // Refer.
            m_RtrManagment.SignalTRtrAgentWLANGetInfoEventHandler(this, new TRtrAgentWLANGetInfoEventArgs( ret, Refer, mac));
            return ret;
        }

        #endregion GetWLANInfo

        #region ConfigureWLAN

        /// <summary>
        /// Applies a WLAN configuration in a fixed order: authentication, an optional transaction
        /// start, the basic settings, the optional security settings and, if a transaction was
        /// started, ConfigurationFinished. Each step runs only if the previous one returned OK, and
        /// pResult always holds the result of the last call made, which is what the caller gets.
        /// Returns null only when Init has not succeeded.
        /// </summary>
        public FENLENOR.CTOTR64ActionResult DoWLANConfig(MacAddress mac, int Refer, TWLANTransferConfigData pWLANConfigSet)
        {
            m_bIsStartEndConfig = false;
            FENLENOR.CTOTR64ActionResult pResult = null;
            if (false == PrepareConfiguration(mac, Refer))
            {
                Ouput.WriteLine(string.Format("TRtrA: DoWLANConfig: SSDP failed. No Router found!"));
            }
            else
            {
                //SetBreakHandle
                m_pCRouterProxy.Set_Break_Handle(m_breakEvent);
                // This result is not tested on its own; the next step replaces pResult, so an
                // authentication failure shows only through later calls.
                pResult = HTTPSandAuthentication(Refer, pWLANConfigSet.m_RouterConfigPwd);

                // Despite its name, this flag records whether the optional transaction start
                // succeeded or was not requested; either case lets the settings step run.
                bool fValidSecurityPortFound = false;

                // The START_END_CONFIGURATION bit asks for a transaction; StartTransaction then
                // generates a UUID and announces the start, setting m_bIsStartEndConfig on
                // success.
                if (true == ((pWLANConfigSet.m_RTR_CONFIG_ACTIONS & E_TRT_CONFIG_ACTIONS.START_END_CONFIGURATION) == E_TRT_CONFIG_ACTIONS.START_END_CONFIGURATION))
                {
                    pResult = StartTransaction(mac, Refer);
                    if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == pResult.eResult)
                    {
                        fValidSecurityPortFound = true;
                    }
                }
                else
                {
                    fValidSecurityPortFound = true;
                }
                if (true == fValidSecurityPortFound)
                {
                    // Writes enable, beacon advertisement and SSID as selected by the action
                    // flags, and returns the last of those results.
                    pResult = SetWLANConfig(mac, Refer, pWLANConfigSet);

                    if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == pResult.eResult)
                    {
                        // Security is written only when the beacon type or security key bit is
                        // set; otherwise pResult still holds SetWLANConfig's result for the test
                        // below.
                        if ((pWLANConfigSet.m_RTR_CONFIG_ACTIONS & E_TRT_CONFIG_ACTIONS.SET_BEACONTYPE) == E_TRT_CONFIG_ACTIONS.SET_BEACONTYPE || (pWLANConfigSet.m_RTR_CONFIG_ACTIONS & E_TRT_CONFIG_ACTIONS.SET_SECURITYKEYS) == E_TRT_CONFIG_ACTIONS.SET_SECURITYKEYS)
                        {
                            pResult = SetWLANSecurity(mac, Refer, pWLANConfigSet);
                        }
                        if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == pResult.eResult)
                        {
                            // ConfigurationFinished is sent only if StartTransaction set the flag
                            // during this call, since the flag was cleared on entry.
                            if (true == m_bIsStartEndConfig)
                            {
                                ConfigurationFinishedResponse pConfigurationFinished = null;
                                pResult = m_pDeviceConfig.ConfigurationFinished(ref pConfigurationFinished);
                                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == pResult.eResult)
                                {
                                    // Success and failure send the same event; listeners tell them
                                    // apart by the result inside. The flag is cleared only on
                                    // success, so after a failed finish it stays true until the
                                    // next method that resets it.
                                    m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "ConfigurationFinished", true));
                                    m_bIsStartEndConfig = false;
                                }
                                else
                                {
                                    m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "ConfigurationFinished", true));
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached only when StartTransaction failed; pResult holds the failing UUID or
                    // ConfigurationStarted result.
                    m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "GetSecurityPort", true));
                }
            }

            return pResult;
        }

        #endregion ConfigureWLAN

        #region GetWLANConfigData

        /// <summary>
        /// Reads the WLAN enable state, SSID, beacon type, BSSID, beacon advertisement and key into
        /// a transfer object after authenticating with routerpwd. Returns null when Init has not
        /// succeeded, authentication fails or GetInfo fails; later reads that fail only leave their
        /// fields at defaults. Exactly one event is signalled on each path, either through the
        /// early return or the final signal.
        /// </summary>
        public TWLANTransferConfigData GetWLANConfigData(MacAddress mac, int Refer, string routerpwd)
        {
            TWLANTransferConfigData pWLANConfigRead = null;

            if (false == PrepareConfiguration(mac, Refer))
            {
                
            }
            else
            {
                //SetBreakHandle
                m_pCRouterProxy.Set_Break_Handle(m_breakEvent);

                FENLENOR.CTOTR64ActionResult retResult = HTTPSandAuthentication(Refer, routerpwd);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == retResult.eResult)
                {
                    CInfo nwWLAnInfo = null;
                    retResult = m_pWlanConfig.GetInfo(ref nwWLAnInfo);
                        if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == retResult.eResult)
                        {
                            pWLANConfigRead = new TWLANTransferConfigData();
                            pWLANConfigRead.m_Enable = nwWLAnInfo.NewEnable;
                            pWLANConfigRead.m_SSID = nwWLAnInfo.NewSSID;

                            // Maps the router's beacon type string to the enum: "None", "Basic",
                            // "WPA", "11i" and "WPAand11i" are recognised, e.g. "11i" becomes
                            // WPA2_11i; any other string becomes UNKNOWN, and
                            // ConvertBeaconEnum2String performs the reverse mapping.
                            if (nwWLAnInfo.NewBeaconType.Equals("None"))
                            {
                                pWLANConfigRead.m_BeaconType = E_WLAN_BEACON_TYPE.NONE;
                            }
                            else
                        if (nwWLAnInfo.NewBeaconType.Equals("Basic"))
                            {
                                pWLANConfigRead.m_BeaconType = E_WLAN_BEACON_TYPE.BASIC;
                            }
                            else
                        if (nwWLAnInfo.NewBeaconType.Equals("WPA"))
                            {
                                pWLANConfigRead.m_BeaconType = E_WLAN_BEACON_TYPE.WPA;
                            }
                            else
                        if (nwWLAnInfo.NewBeaconType.Equals("11i"))
                            {
                                pWLANConfigRead.m_BeaconType = E_WLAN_BEACON_TYPE.WPA2_11i;
                            }
                            else
                        if (nwWLAnInfo.NewBeaconType.Equals("WPAand11i"))
                            {
                                pWLANConfigRead.m_BeaconType = E_WLAN_BEACON_TYPE.WPAand11i;
                            }
                            else
                            {
                                pWLANConfigRead.m_BeaconType = E_WLAN_BEACON_TYPE.UNKNOWN;
                            }

                            pWLANConfigRead.m_BSSID = nwWLAnInfo.NewBSSID;
                        }
                        else
                        {
                            // The GetInfo failure path signals and returns null here so the code
                            // below, which writes into pWLANConfigRead, is never reached with no
                            // object.
                            m_RtrManagment.SignalTRtrAgentGetWLANConfigEventHandler(this, new TRtrAgentGetWLANConfigEventArgs(pWLANConfigRead, Refer, mac, "GetWLANData", true));
                            return pWLANConfigRead;
                        }

                        // A failed beacon advertisement read is not fatal; the field keeps its
                        // default and reading continues.
                        GetBeaconAdvertisementResponse pBeaConAdv = null;
                        retResult = m_pWlanConfig.GetBeaconAdvertisement(ref pBeaConAdv);
                        if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == retResult.eResult)
                        {
                            pWLANConfigRead.m_BeaconAdvertisement = pBeaConAdv.NewBeaconAdvertisementEnabled;
                        }

                        // Security keys are read only for a beacon type other than NONE; UNKNOWN
                        // still causes the call, but no key is stored for it.
                        if (E_WLAN_BEACON_TYPE.NONE != pWLANConfigRead.m_BeaconType)
                        {
                            GetSecurityKeysResponse pSecKeys = null;
                            retResult = m_pWlanConfig.GetSecurityKeys(ref pSecKeys);
                            if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == retResult.eResult)
                            {
                                if (E_WLAN_BEACON_TYPE.BASIC == pWLANConfigRead.m_BeaconType)
                                {
                                    // Basic mode stores the first WEP key, while the three WPA
                                    // variants store the key passphrase; SetWLANSecurity writes
                                    // the key into the matching slot.
                                    pWLANConfigRead.m_EncryptionKey = pSecKeys.NewWEPKey0;
                                }
                                else
                                    if (E_WLAN_BEACON_TYPE.WPAand11i == pWLANConfigRead.m_BeaconType
                                        || E_WLAN_BEACON_TYPE.WPA == pWLANConfigRead.m_BeaconType
                                        || E_WLAN_BEACON_TYPE.WPA2_11i == pWLANConfigRead.m_BeaconType)
                                    {
                                        pWLANConfigRead.m_EncryptionKey = pSecKeys.NewKeyPassphrase;
                                    }
                            }
                    }
                }
            }
            m_RtrManagment.SignalTRtrAgentGetWLANConfigEventHandler(this, new TRtrAgentGetWLANConfigEventArgs(pWLANConfigRead, Refer, mac, "GetWLANData", true));

            return pWLANConfigRead;
        }

        #endregion GetWLANConfigData

        #region GetVoIPWANData

        /// <summary>
        /// Collects PPP connection details and the phone number setup after authenticating with
        /// routerpwd. Returns null when Init has not succeeded, authentication fails or the PPP
        /// GetInfo call fails. When GetInfo succeeds it then enumerates the usable outbound numbers
        /// until the first failing index, and reads up to three sets of used outbound numbers. The
        /// event is signalled on every path.
        /// </summary>
        public TVoIPWANGetData GeTVoIPWANGetData(MacAddress mac, int Refer, string routerpwd)
        {
            TVoIPWANGetData pWANGetData = null;

            if (false == PrepareConfiguration(mac, Refer))
            {
                
            }
            else
            {
                FENLENOR.CTOTR64ActionResult ret = HTTPSandAuthentication(Refer, routerpwd);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == ret.eResult)
                {
                    CInfo1 pCWANPPPConnection = null;
                    // Only this call decides whether a result object exists; the VoIP steps below
                    // run only when it succeeded.
                    ret = m_pWANPPPConnection.GetInfo(ref pCWANPPPConnection);
                    if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == ret.eResult)
                    {

                        pWANGetData = new TVoIPWANGetData();


                        // Recognises the three trigger strings; any other value leaves
                        // m_ConnectionTrigger at its default, because no fallback branch exists.
                        if (pCWANPPPConnection.NewConnectionTrigger.Equals("OnDemand"))
                        {
                            pWANGetData.m_ConnectionTrigger = E_CONNECTION_TRIGGER.ONDEMAND;
                        }
                        else
                    if (pCWANPPPConnection.NewConnectionTrigger.Equals("AlwaysOn"))
                        {
                            pWANGetData.m_ConnectionTrigger = E_CONNECTION_TRIGGER.ALWAYSON;
                        }
                        else
                    if (pCWANPPPConnection.NewConnectionTrigger.Equals("Manual"))
                        {
                            pWANGetData.m_ConnectionTrigger = E_CONNECTION_TRIGGER.MANUAL;
                        }




                        pWANGetData.m_LastAuthErrorInfo = pCWANPPPConnection.NewLastAuthErrorInfo;
                        pWANGetData.m_extMACAddress = pCWANPPPConnection.NewMACAddress;
                        pWANGetData.m_UserName = pCWANPPPConnection.NewUserName;
                        pWANGetData.m_DNSServers = pCWANPPPConnection.NewDNSServers;
                        pWANGetData.m_ExternIP = pCWANPPPConnection.NewExternalIPAddress;
                        pWANGetData.m_Upstream = pCWANPPPConnection.NewUpstreamMaxBitRate;
                        pWANGetData.m_Downstream = pCWANPPPConnection.NewDownstreamMaxBitRate;


                        // Translates the PPP connection status string; an unrecognised string
                        // becomes UNKNOWN.
                        if (pCWANPPPConnection.NewConnectionStatus.Equals("Unconfigured"))
                        {
                            pWANGetData.m_CONNECTION_STATUS = E_CONNECTION_STATUS.UNCONFIGURED;

                        }
                        else
                    if (pCWANPPPConnection.NewConnectionStatus.Equals("Connecting"))
                        {
                            pWANGetData.m_CONNECTION_STATUS = E_CONNECTION_STATUS.CONNECTING;

                        }
                        else
                    if (pCWANPPPConnection.NewConnectionStatus.Equals("Authenticating"))
                        {
                            pWANGetData.m_CONNECTION_STATUS = E_CONNECTION_STATUS.AUTHENTICATING;


                        }
                        else
                    if (pCWANPPPConnection.NewConnectionStatus.Equals("Connected"))
                        {
                            pWANGetData.m_CONNECTION_STATUS = E_CONNECTION_STATUS.CONNECTED;


                        }
                        else
                    if (pCWANPPPConnection.NewConnectionStatus.Equals("PendingDisconnect"))
                        {
                            pWANGetData.m_CONNECTION_STATUS = E_CONNECTION_STATUS.PENDING_DISCONNECTED;


                        }
                        else
                    if (pCWANPPPConnection.NewConnectionStatus.Equals("Disconnecting"))
                        {
                            pWANGetData.m_CONNECTION_STATUS = E_CONNECTION_STATUS.DISCONNECTING;


                        }
                        else
                    if (pCWANPPPConnection.NewConnectionStatus.Equals("Disconnected"))
                        {
                            pWANGetData.m_CONNECTION_STATUS = E_CONNECTION_STATUS.DISCONNECTED;


                        }
                        else
                        {
                            pWANGetData.m_CONNECTION_STATUS = E_CONNECTION_STATUS.UNKNOWN;


                        }





                        // Translates the PPP last connection error string by exact match; any
                        // unmatched string becomes ERROR_UNKNOWN.
                        if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_NONE"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_NONE;

                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_ISP_TIME_OUT"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_ISP_TIME_OUT;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_COMMAND_ABORTED"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_COMMAND_ABORTED;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_NOT_ENABLED_FOR_INTERNET"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_NOT_ENABLED_FOR_INTERNET;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_BAD_PHONE_NUMBER"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_BAD_PHONE_NUMBER;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_USER_DISCONNECT"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_USER_DISCONNECT;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_ISP_DISCONNECT"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_ISP_DISCONNECT;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_IDLE_DISCONNECT"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_IDLE_DISCONNECT;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_FORCED_DISCONNECT"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_FORCED_DISCONNECT;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_SERVER_OUT_OF_RESOURCES"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_SERVER_OUT_OF_RESOURCES;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_RESTRICTED_LOGON_HOURS"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_RESTRICTED_LOGON_HOURS;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_ACCOUNT_DISABLED"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_ACCOUNT_DISABLED;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_ACCOUNT_EXPIRED"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_ACCOUNT_EXPIRED;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_PASSWORD_EXPIRED"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_PASSWORD_EXPIRED;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_AUTHENTICATION_FAILURE"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_AUTHENTICATION_FAILURE;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_NO_DIALTONE"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_NO_DIALTONE;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_NO_CARRIER"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_NO_CARRIER;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_NO_ANSWER"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_NO_ANSWER;


                        }
                        else
                            if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_NO_ANSWER"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_NO_ANSWER;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_LINE_BUSY"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_LINE_BUSY;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_UNSUPPORTED_BITSPERSECOND"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_UNSUPPORTED_BITSPERSECOND;


                        }
                        else
                            if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_TOO_MANY_LINE_ERRORS"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_TOO_MANY_LINE_ERRORS;


                        }
                        else
                    if (pCWANPPPConnection.NewLastConnectionError.Equals("ERROR_IP_CONFIGURATION"))
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_IP_CONFIGURATION;


                        }
                        else
                        {
                            pWANGetData.m_LastConnetionError = E_PPP_LAST_CONNECTION_ERROR.ERROR_UNKNOWN;


                        }
                    }

                    // A non-null object means the GetInfo call succeeded, so ret is OK and the
                    // enumeration loop below runs at least once.
                    if (null != pWANGetData)
                    {
                        // A fresh list per call; only usable numbers classed as non-VoIP are
                        // stored here.
                        pWANGetData.m_NotVoIPEntries = new ArrayList();

                        uint iPhoneJack;
                        // Asks for index 0, 1, 2 and so on until the first GetUsableOutbound that
                        // is not OK, which both ends the loop and leaves that failing result in
                        // ret; the log shows the index plus one.
                        for (iPhoneJack = 0; FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == ret.eResult; iPhoneJack++)
                        {
                            GetUsableOutboundResponse pUsedNumbers = null;
                            ret = m_pVoip.GetUsableOutbound(iPhoneJack, ref pUsedNumbers);
                            if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == ret.eResult)
                            {
                                // The entries "Automatisch" and "Nicht verwenden" are skipped; a
                                // label containing "ISDN" or "MSN", or one of the three fixed-line
                                // labels, is stored as non-VoIP, e.g. a label "MSN 1" is added.
                                // Other labels are ignored here, unlike in
                                // GetExistingTelefonNumbers.
                                if (!pUsedNumbers.NewUsableNumber.Equals("Automatisch") && (!pUsedNumbers.NewUsableNumber.Equals("Nicht verwenden")))
                                {
                                    if (pUsedNumbers.NewUsableNumber.Contains("ISDN") || pUsedNumbers.NewUsableNumber.Contains("MSN"))
                                    {
                                        pWANGetData.m_NotVoIPEntries.Add(pUsedNumbers.NewUsableNumber);
                                    }
                                    else
                                if (pUsedNumbers.NewUsableNumber.Contains("analoges Festnetz") || pUsedNumbers.NewUsableNumber.Contains("Standard-Anschluss") || pUsedNumbers.NewUsableNumber.Contains("T-Net Anschluss"))
                                    {
                                        pWANGetData.m_NotVoIPEntries.Add(pUsedNumbers.NewUsableNumber);
                                    }
                                }
                            }
                            Ouput.WriteLine(string.Format("TRtrA: GeTVoIPWANGetData X_VoIP.GetUsableOutbound i:" + (iPhoneJack + 1)));
                        }

                        // Counts the used outbound sets read successfully; it also selects which
                        // of the three field groups gets filled.
                        uint i = 0;
                        // Reads the used outbound numbers of at most three jacks, indices 0 to 2.
                        // Stops on the first failed call (TR-064 error 713 or 702 after the last jack)
                        // or after the third jack.
                        do
                        {
                            // The do-while runs its first iteration even though ret still holds
                            // the failure that ended the previous loop, so index 0 is always
                            // requested.
                            GetUsedOutboundResponse pUsedVoipEntris = null;
                            ret = m_pVoip.GetUsedOutbound(i, ref pUsedVoipEntris);
                            if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == ret.eResult)
                            {
                                // Index 0, 1 and 2 fill the PJ0, PJ1 and PJ2 fields; i advances
                                // only after a successful read.
                                if (i == 0)
                                {
                                    pWANGetData.m_PrioNumberPJ0 = pUsedVoipEntris.NewPrioNumber;
                                    pWANGetData.m_AlternativeN1PJ0 = pUsedVoipEntris.NewAlternativeOneNumber;
                                    pWANGetData.m_AlternativeN2PJ0 = pUsedVoipEntris.NewAlternativeTwoNumber;
                                }

                                if (i == 1)
                                {
                                    pWANGetData.m_PrioNumberPJ1 = pUsedVoipEntris.NewPrioNumber;
                                    pWANGetData.m_AlternativeN1PJ1 = pUsedVoipEntris.NewAlternativeOneNumber;
                                    pWANGetData.m_AlternativeN2PJ1 = pUsedVoipEntris.NewAlternativeTwoNumber;
                                }

                                if (i == 2)
                                {
                                    pWANGetData.m_PrioNumberPJ2 = pUsedVoipEntris.NewPrioNumber;
                                    pWANGetData.m_AlternativeN1PJ2 = pUsedVoipEntris.NewAlternativeOneNumber;
                                    pWANGetData.m_AlternativeN2PJ2 = pUsedVoipEntris.NewAlternativeTwoNumber;
                                }
                                i++;
                            }
                        }
                        while (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == ret.eResult && (713 != (int)ret.ulTR64Errorcode) && ((702 != (int)ret.ulTR64Errorcode)) && (2 >= i));

                        // Equals the number of successful GetUsedOutbound calls, from 0 to 3: e.g.
                        // two successes followed by a failure give 2, and three successes stop the
                        // loop at i = 3.
                        pWANGetData.m_NumberOfPhoneJacks = (int)i;
                    }
                }
                else
                {
                    Ouput.WriteLine(string.Format("TRtrA: GeTVoIPWANGetData error HTTPSandAuthentication"));
                }
            }

            m_RtrManagment.SignalTRtrAgenTVoIPWANGetDataEventHandler(this, new TRtrAgenTVoIPWANGetDataEventArgs(pWANGetData, Refer, mac, "VOIP", true));

            return pWANGetData;
        }

        #endregion GetVoIPWANData

        #region GetExistingTelefonNumbers

        /// <summary>
        /// Lists every usable outbound number, split into VoIP and non-VoIP lists, without running
        /// HTTPSandAuthentication. Indices are requested from 0 upward until the first call that is
        /// not OK. Returns null when Init has not succeeded; otherwise both lists exist, even if
        /// empty, and the event is signalled either way.
        /// </summary>
        public TGetExistingNumbers GetExistingTelefonNumbers(MacAddress mac, int Refer)
        {
            TGetExistingNumbers pVoIPandNotVoIPNumbers = null;
            int i = 0;
            if (false == PrepareConfiguration(mac, Refer))
            {
                
            }
            else
            {
                i = 0;
                pVoIPandNotVoIPNumbers = new TGetExistingNumbers();
                pVoIPandNotVoIPNumbers.m_NotVoIPEntries = new ArrayList();
                pVoIPandNotVoIPNumbers.m_VoIPEntries = new ArrayList();
                FENLENOR.CTOTR64ActionResult result;
                do
                {
                    GetUsableOutboundResponse prmOutboundResponse = null;
                    // The index cast is safe for the loop's counting range, which starts at 0 and
                    // only grows by one per call.
                    result = m_pVoip.GetUsableOutbound((uint)i, ref prmOutboundResponse);
                    if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult)
                    {
                        // The entries "Automatisch" and "Nicht verwenden" go into neither list.
                        if (!prmOutboundResponse.NewUsableNumber.Equals("Automatisch") && (!prmOutboundResponse.NewUsableNumber.Equals("Nicht verwenden")))
                        {
                            if (prmOutboundResponse.NewUsableNumber.Contains("ISDN") || prmOutboundResponse.NewUsableNumber.Contains("MSN"))
                            {
                                pVoIPandNotVoIPNumbers.m_NotVoIPEntries.Add(prmOutboundResponse.NewUsableNumber);
                            }
                            else
                             if (prmOutboundResponse.NewUsableNumber.Contains("analoges Festnetz") || prmOutboundResponse.NewUsableNumber.Contains("Standard-Anschluss") || prmOutboundResponse.NewUsableNumber.Contains("T-Net Anschluss"))
                            {
                                pVoIPandNotVoIPNumbers.m_NotVoIPEntries.Add(prmOutboundResponse.NewUsableNumber);
                            }

                            // This test is the exact negation of the two above, so each accepted
                            // label lands in exactly one list: one containing none of the five
                            // markers becomes a VoIP entry.
                            if (!prmOutboundResponse.NewUsableNumber.Contains("analoges Festnetz")
                                && !prmOutboundResponse.NewUsableNumber.Contains("Standard-Anschluss")
                                && !prmOutboundResponse.NewUsableNumber.Contains("T-Net Anschluss")
                                && !prmOutboundResponse.NewUsableNumber.Contains("ISDN")
                                && !prmOutboundResponse.NewUsableNumber.Contains("MSN"))
                            {
                                pVoIPandNotVoIPNumbers.m_VoIPEntries.Add(prmOutboundResponse.NewUsableNumber);
                            }
                        }
                    }
                    Ouput.WriteLine(string.Format("TRtrA: GetExistingTelefonNumbers X_VoIP.GetUsableOutbound i:" + i));
                    // Increments after every call, including the failing one, so the final log
                    // shows the number of calls made: three successes and one failure give 4.
                    i++;
                } while (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult);
            }
            m_RtrManagment.SignalTRtrAgenTGetExistingTelefonNumbersEventHandler(this, new TRtrAgenTExistingTelefonNumbersEventArgs(pVoIPandNotVoIPNumbers, Refer, mac, "VOIP", true));
            Ouput.WriteLine(string.Format("TRtrA: <<GetExistingTelefonNumbers i:" + i));
            return pVoIPandNotVoIPNumbers;
        }

        #endregion GetExistingTelefonNumbers


        #region GetDeviceInfoGetInfo
        /// <summary>
        /// Reads the device info without authentication and looks up the router type from the
        /// manager's model-name list. Returns null when Init has not succeeded; if GetInfo fails,
        /// the returned object exists but keeps its default values. The event is signalled on every
        /// path.
        /// </summary>
        public TDeviceInfoGetInfoResult GetDeviceInfoGetInfo(MacAddress mac, int Refer)
        {
            // Clears any transaction flag left from an earlier WLAN configuration run.
            m_bIsStartEndConfig = false;
            TDeviceInfoGetInfoResult retResult = null;

            if (true == PrepareConfiguration(mac, Refer))
            {
                retResult = new TDeviceInfoGetInfoResult();

                GetInfoResponse1 pWANDeviceInfo = null;
                FENLENOR.CTOTR64ActionResult result = m_pDeviceInfo.GetInfo(ref pWANDeviceInfo);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult)
                {
                    // The enum cast maps by numeric value between the proxy's result enum and the
                    // local E_ACTIONRESULT.
                    retResult.m_eResult = (E_ACTIONRESULT)result.eResult;
                    retResult.m_Firmware = pWANDeviceInfo.NewSoftwareVersion;
                    int i;
                    // Walks the model list from index 0 until an entry's model name equals the
                    // reported one, or an entry with router type UNKNOWN is reached; the lookup
                    // relies on the list holding such an UNKNOWN entry as its fallback. A name
                    // matching entry 2 yields entry 2's type, and an unmatched name yields
                    // UNKNOWN.
                    for (i = 0; pWANDeviceInfo.NewModelName != m_RtrManagment.m_TRtrAgent.m_TR64ModelNameList[i].m_strModelName; i++)
                    {
                        if (MTOCFG_ROUTERTYP.UNKNOWN == m_RtrManagment.m_TRtrAgent.m_TR64ModelNameList[i].m_eRouterTyp)
                        {
                            break;
                        }
                    }
                    retResult.m_eRouterType = m_RtrManagment.m_TRtrAgent.m_TR64ModelNameList[i].m_eRouterTyp;
                    retResult.m_ModelName = pWANDeviceInfo.NewModelName;
                    retResult.m_SerialNumber = pWANDeviceInfo.NewSerialNumber;
                    retResult.m_ProvisioningCode = pWANDeviceInfo.NewProvisioningCode;
                    retResult.m_UpTime = pWANDeviceInfo.NewUpTime;
                }
            }

            // Signalled with null when Init has not succeeded, so listeners receive one event for
            // every request.
            m_RtrManagment.SignalTRtrAgentDeviceInfoGetInfoEventHandler(this, new TRtrAgentDeviceInfoGetInfoEventArgs(retResult, Refer, mac));
            return retResult;
        }
        #endregion GetDeviceInfoGetInfo

        #region CheckRouterPWD

        /// <summary>
        /// Checks the router password by authenticating with it and then reading the WLAN security
        /// keys; the key read's result becomes the answer. Returns null when Init has not
        /// succeeded, and the failing GetSecurityPort result when switching to the secure port
        /// fails.
        /// </summary>
        public FENLENOR.CTOTR64ActionResult CheckRouterPWD(MacAddress mac, int Refer, string routerpwd)
        {
            FENLENOR.CTOTR64ActionResult retResult = null;
            if (false == PrepareConfiguration(mac, Refer))
            {
                
            }
            else
            {
                //SetBreakHandle
                m_pCRouterProxy.Set_Break_Handle(m_breakEvent);

                retResult = HTTPSandAuthentication(Refer, routerpwd);

                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == retResult.eResult)
                {
                    GetSecurityKeysResponse pWLANSecurityRead = null;

                    // The keys themselves are discarded; only the call's outcome matters here.
                    retResult = m_pWlanConfig.GetSecurityKeys(ref pWLANSecurityRead);
                }
            }

            m_RtrManagment.SignalTRtrAgentDoCheckRouterPWDEventHandler(this, new TRtrAgentDoXXXEventArgs(retResult, Refer, mac, "CheckRouterPWD", true));

            return retResult;
        }

        #endregion CheckRouterPWD

        #region ForceTermination
        /// <summary>
        /// Authenticates with routerpwd and, on success, asks the PPP service to end the WAN
        /// connection. Returns null when Init has not succeeded, otherwise the authentication
        /// failure or the ForceTermination result; the event is signalled on every path.
        /// </summary>
        public FENLENOR.CTOTR64ActionResult ForceTermination(MacAddress mac, int Refer, string routerpwd)
        {
            FENLENOR.CTOTR64ActionResult retResult = null;
            if (false == PrepareConfiguration(mac, Refer))
            {
                
            }
            else
            {
                //SetBreakHandle
                m_pCRouterProxy.Set_Break_Handle(m_breakEvent);
                retResult = HTTPSandAuthentication(Refer, routerpwd);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == retResult.eResult)
                {
                    retResult = m_pWANPPPConnection.ForceTermination();
                }
            }

            m_RtrManagment.SignalTRtrAgentDoForceTerminationEventHandler(this, new TRtrAgentDoXXXEventArgs(retResult, Refer, mac, "ForceTermination", true));

            return retResult;
        }
        #endregion ForceTermination

        #region RequestConnection

        /// <summary>
        /// Authenticates with routerpwd and, on success, asks the PPP service to set up the WAN
        /// connection. The result handling matches ForceTermination: null when Init has not
        /// succeeded, otherwise the authentication or action result, and one event per call.
        /// </summary>
        public FENLENOR.CTOTR64ActionResult RequestConnection(MacAddress mac, int Refer, string routerpwd)
        {
            FENLENOR.CTOTR64ActionResult retResult = null;
            if (false == PrepareConfiguration(mac, Refer))
            {
                
            }
            else
            {
                //SetBreakHandle
                m_pCRouterProxy.Set_Break_Handle(m_breakEvent);

                retResult = HTTPSandAuthentication(Refer, routerpwd);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == retResult.eResult)
                {
                    retResult = m_pWANPPPConnection.RequestConnection();
                }
            }

            m_RtrManagment.SignalTRtrAgentDoRequestConnectionEventHandler(this, new TRtrAgentDoXXXEventArgs(retResult, Refer, mac, "RequestConnection", true));

            return retResult;
        }
        #endregion RequestConnection

        #region SetWLANChannel
        /// <summary>
        /// Authenticates with the password from pSetWLANChannel and then sets the WLAN channel to
        /// m_uiChannel. Returns null when Init has not succeeded, otherwise the authentication
        /// failure or the SetChannel result, always followed by one event.
        /// </summary>
        public FENLENOR.CTOTR64ActionResult DoSetWLANChannel(MacAddress mac, int Refer, TSetWLANChannelData pSetWLANChannel)
        {
            FENLENOR.CTOTR64ActionResult retResult = null;
            if (false == PrepareConfiguration(mac, Refer))
            {
                
            }
            else
            {
                //SetBreakHandle
                m_pCRouterProxy.Set_Break_Handle(m_breakEvent);
                retResult = HTTPSandAuthentication(Refer, pSetWLANChannel.m_strRouterpwd);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == retResult.eResult)
                {
                    retResult = m_pWlanConfig.SetChannel(pSetWLANChannel.m_uiChannel);
                }
            }

            m_RtrManagment.SignalTRtrAgentSetWLANChannelEventHandler(this, new TRtrAgentDoXXXEventArgs(retResult, Refer, mac, "DoSetWLANChannel", true));

            return retResult;
        }
        #endregion SetWLANChannel

        #region Break

        /// <summary>
        /// Always returns true and touches no state.
        /// </summary>
        public bool Break()
        {
            bool bRetVal = true;
            return bRetVal;
        }

        #endregion Break

        #region GetChannelInfo
        /// <summary>
        /// Reads the current and possible WLAN channels without authentication. Error code,
        /// description, service method and result are copied whether or not the call succeeded, so
        /// a failure is visible in the returned object; null is returned only when Init has not
        /// succeeded, and the event is signalled either way.
        /// </summary>
        public TWLANGetChannelInfoResult StartWLANGetChannelInfo(MacAddress mac, int Refer)
        {
            TWLANGetChannelInfoResult ret = null;

            if (true == PrepareConfiguration(mac, Refer))
            {
                ret = new TWLANGetChannelInfoResult();
                GetChannelInfoResponse pWLANChannelInfo = null;
                FENLENOR.CTOTR64ActionResult result = m_pWlanConfig.GetChannelInfo(ref pWLANChannelInfo);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult)
                {
                    ret.m_uiNewChannel = pWLANChannelInfo.NewChannel;
                    ret.m_strNewPossibleChannels = pWLANChannelInfo.NewPossibleChannels;
                }
                ret.m_ulTR64Errorcode = result.ulTR64Errorcode;
                ret.m_strTR64Errordescription = result.strTR64Errordescription;
                ret.m_strServiceMethod = result.strServiceMethod;
                ret.m_eResult = (E_ACTIONRESULT)result.eResult;
            }

            m_RtrManagment.SignalTRtrAgentWLANGetChannelInfoEventHandler(this, new TRtrAgentWLANGetChannelInfoEventArgs(ret, Refer, mac));
            return ret;
        }
        #endregion GetChannelInfo

        #region StartWANCommonGetTotalBytes
        /// <summary>
        /// Reads the WAN sent and received byte counters without authentication. The received
        /// counter is asked for only after the sent counter succeeded, and the error fields come
        /// from the last call made: sent OK and received failing reports the received failure.
        /// Returns null only when Init has not succeeded.
        /// </summary>
        public TWANCommonGetTotalBytes StartWANCommonGetTotalBytes(MacAddress mac, int Refer)
        {
            // Clears any transaction flag left from an earlier WLAN configuration run.
            m_bIsStartEndConfig = false;
            TWANCommonGetTotalBytes ret = null;

            if (true == PrepareConfiguration(mac, Refer))
            {
                ret = new TWANCommonGetTotalBytes();
                GetTotalBytesSentResponse pBytesSent = null;
                GetTotalBytesReceivedResponse pBytesReceived = null;
                FENLENOR.CTOTR64ActionResult result = m_WANCommonInterface.GetTotalBytesSent(ref pBytesSent);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult)
                {
                    ret.m_uiNewTotalBytesSent = pBytesSent.NewTotalBytesSent;
                    result = m_WANCommonInterface.GetTotalBytesReceived(ref pBytesReceived);
                    if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult)
                    {
                        ret.m_uiNewTotalBytesReceived = pBytesReceived.NewTotalBytesreceived;
                    }
                }
                ret.m_ulTR64Errorcode = result.ulTR64Errorcode;
                ret.m_strTR64Errordescription = result.strTR64Errordescription;
                ret.m_strServiceMethod = result.strServiceMethod;
                ret.m_eResult = (E_ACTIONRESULT)result.eResult;
            }

            m_RtrManagment.SignalTRtrAgentWANCommonGetTotalBytesEventHandler(this, new TRtrAgentWANCommonGetTotalBytesEventArgs(ret, Refer, mac));
            return ret;
        }
        #endregion StartWANCommonGetTotalBytes

        #region GetDetectRouterInfos

        /// <summary>
        /// Builds a detection result from device info, WAN access mode and, for a detection
        /// request, a full state query. If verifyVariables fails, the result only carries
        /// m_bLastDetectSuccessfull = false; if GetInfo fails, the error details are filled and the
        /// later steps are skipped.
        /// </summary>
        private TDetectResult GetDetectRouterInfos(bool isDetectionRequest)
        {
            TDetectResult pDetectResult = new TDetectResult();
            pDetectResult.m_bLastDetectSuccessfull = false;

            if (verifyVariables())
            {
                GetInfoResponse1 pWANDeviceInfo = null;
                FENLENOR.CTOTR64ActionResult result = m_pDeviceInfo.GetInfo(ref pWANDeviceInfo);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult)
                {
                    pDetectResult.m_eResult = (E_ACTIONRESULT)result.eResult;
                    pDetectResult.m_strFirmware = pWANDeviceInfo.NewSoftwareVersion;
                    int i;
                    // Same model lookup as in GetDeviceInfoGetInfo: stops at the matching name or
                    // at the UNKNOWN fallback entry.
                    for (i = 0; pWANDeviceInfo.NewModelName != m_RtrManagment.m_TRtrAgent.m_TR64ModelNameList[i].m_strModelName; i++)
                    {
                        if (MTOCFG_ROUTERTYP.UNKNOWN == m_RtrManagment.m_TRtrAgent.m_TR64ModelNameList[i].m_eRouterTyp)
                        {
                            break;
                        }
                    }
                    pDetectResult.m_eRouterType = m_RtrManagment.m_TRtrAgent.m_TR64ModelNameList[i].m_eRouterTyp;
                    pDetectResult.m_strModelName = pWANDeviceInfo.NewModelName;
                    pDetectResult.m_strSerialNumber = pWANDeviceInfo.NewSerialNumber;
                    pDetectResult.m_strProvisioningCode = pWANDeviceInfo.NewProvisioningCode;
                    pDetectResult.m_UpTime = (int)pWANDeviceInfo.NewUpTime;
                    // A successful GetInfo alone marks the device as TR-064 capable and the
                    // detection as successful; later steps only add details.
                    pDetectResult.m_bIsTR064 = true;
                    pDetectResult.m_bLastDetectSuccessfull = true;
                    pDetectResult.m_bWanIPDetectable = true;

                    // The optional X_WANDeviceConfig service gives the first access mode value; a
                    // failed call leaves the field at its default.
                    if (null != m_pX_WANDeviceConfig)
                    {
                        GetWANAccessModeResponse pWANAccessModeResponse = null;
                        result = m_pX_WANDeviceConfig.GetWANAccessMode(ref pWANAccessModeResponse);
                        if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult)
                        {
                            pDetectResult.m_strWANAccessMode = pWANAccessModeResponse.NewWANAccessMode;
                        }
                    }
                    // The common link properties replace the access mode when the optional service
                    // is missing, or when it reported "DSL", e.g. "DSL" is replaced by
                    // NewWANAccessType.
                    if ( (null != m_pX_WANDeviceConfig && pDetectResult.m_strWANAccessMode.Equals("DSL"))
                       || null == m_pX_WANDeviceConfig)
                    {
                        GetCommonLinkPropertiesResponse pCLPResponse = null;
                        FENLENOR.CTOTR64ActionResult temRes = m_WANCommonInterface.GetCommonLinkProperties(ref pCLPResponse);
                        if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == temRes.eResult)
                        {
                            pDetectResult.m_strWANAccessMode = pCLPResponse.NewWANAccessType;
                        }
                    }

                    if (true == isDetectionRequest)
                    {
                        // Passes the router type just found, so GetRtrStateInfos chooses its
                        // access mode queries for this model.
                        TStatusResult StatusResult = GetRtrStateInfos(false, pDetectResult.m_eRouterType);
                        pDetectResult.m_bIsWANConnected = StatusResult.m_bIsWANConnected;
                        pDetectResult.m_lDownstreamBitRate = StatusResult.m_lDownstreamBitRate;
                        pDetectResult.m_lUpstreamBitRate = StatusResult.m_lUpstreamBitRate;
                        pDetectResult.m_strWANIpAddr = StatusResult.m_strWANIpAddr;
                        pDetectResult.m_WANUpTime = StatusResult.m_WANUpTime;
                        pDetectResult.m_ConnectionStatus = StatusResult.m_ConnectionStatus;
                        pDetectResult.m_strLastConnectionError = StatusResult.m_strLastConnectionError;
                        pDetectResult.m_strLastAthErrorInfo = StatusResult.m_strLastAthErrorInfo;
                        pDetectResult.m_uiNewTotalBytesSent = StatusResult.m_uiNewTotalBytesSent;
                        pDetectResult.m_uiNewTotalBytesReceived = StatusResult.m_uiNewTotalBytesReceived;
                        // A non-empty access mode from the state query wins over the one found
                        // above.
                        if (false == StatusResult.m_strWANAccessMode.Equals(string.Empty))
                        {
                            pDetectResult.m_strWANAccessMode = StatusResult.m_strWANAccessMode;
                        }

                        if (E_ACTIONRESULT.OK != pDetectResult.m_eResult)
                        {
                            pDetectResult.m_eResult = StatusResult.m_eResult;
                            pDetectResult.m_strServiceMethod = StatusResult.m_strServiceMethod;
                            pDetectResult.m_strTR64Errordescription = StatusResult.m_strTR64Errordescription;
                            pDetectResult.m_ulTR64Errorcode = StatusResult.m_ulTR64Errorcode;
                        }
                    }
                }
                else
                {
                    // Logs the failing action before copying its error details into the result.
                    Ouput.WriteLine(string.Format("TRtrA: GetDetectRouterInfos DeviceInfo->GetInfo failed: with " + (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT)result.eResult));
                    Ouput.WriteLine(string.Format("TRtrA: GetDetectRouterInfos DeviceInfo->GetInfo: TR64Errordescription " + result.strTR64Errordescription));
                    Ouput.WriteLine(string.Format("TRtrA: GetDetectRouterInfos DeviceInfo->GetInfo: ServiceMethod " + result.strServiceMethod));

                    pDetectResult.m_bLastDetectSuccessfull = false;
                    pDetectResult.m_eResult = (E_ACTIONRESULT)result.eResult;
                    pDetectResult.m_strServiceMethod = result.strServiceMethod;
                    pDetectResult.m_strTR64Errordescription = result.strTR64Errordescription;
                    pDetectResult.m_ulTR64Errorcode = result.ulTR64Errorcode;
                }
            }
            return pDetectResult;
        }
        #endregion GetDetectRouterInfos

        #region GetRtrStateInfos

        /// <summary>
        /// Queries the WAN state in a fixed order: access mode for the listed router types, link
        /// properties, PPP status, external IP, DSL rates, then the sent and received byte
        /// counters. A failure at the PPP status, external IP, DSL or sent-bytes step stores that
        /// call's error details and jumps to the single return, so the fields of later steps stay
        /// at their defaults. Returns an object with m_bLastStatusSuccessfull false and nothing
        /// else set when verifyVariables fails.
        /// </summary>
        private TStatusResult GetRtrStateInfos(bool isStateRequest, MTOCFG_ROUTERTYP m_eRouterType)
        {
            TStatusResult pStatusResult = new TStatusResult(); 

            CDSLInfo pDSLIfConfigInfo = null;
            CStatusInfo pPPPStatusInfo = null;
            CStatusInfoEx pPPPStatusInfoEx = null;
            GetExternalIPAddressResponse pGetExternalIPAddressResponse = null;
            FENLENOR.CTOTR64ActionResult resultUpstreamResponse = null;
            FENLENOR.CTOTR64ActionResult resultEthernetUpstreamResponse = null;
            pStatusResult.m_bLastStatusSuccessfull = false;

            if (verifyVariables())
            {

                // Stays null unless the access mode call below runs; the link properties condition
                // tests this.
                FENLENOR.CTOTR64ActionResult result = null;

                // Only these router types ask the optional X_WANDeviceConfig service for the
                // access mode.
                if (MTOCFG_ROUTERTYP.UNKNOWN == m_eRouterType
                || MTOCFG_ROUTERTYP.TR64_W921_V == m_eRouterType
                || MTOCFG_ROUTERTYP.SPW900_V == m_eRouterType
                || MTOCFG_ROUTERTYP.TR64_W723_VTA == m_eRouterType
                || MTOCFG_ROUTERTYP.TR64_W723_VTB == m_eRouterType
                || MTOCFG_ROUTERTYP.TR64_W722_VTA == m_eRouterType
                || MTOCFG_ROUTERTYP.TR64_W722_VTB == m_eRouterType
                || MTOCFG_ROUTERTYP.TR64_W504_VTA == m_eRouterType
                || MTOCFG_ROUTERTYP.TR64_W504_VTB == m_eRouterType)
                {
                    if (null != m_pX_WANDeviceConfig)
                    {
                        GetWANAccessModeResponse pWANAccessModeResponse = null;
                        result = m_pX_WANDeviceConfig.GetWANAccessMode(ref pWANAccessModeResponse);
                        if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult)
                        {
                            pStatusResult.m_strWANAccessMode = pWANAccessModeResponse.NewWANAccessMode;
                        }
                    }
                }

                // For these types the link properties are read when the optional service reported
                // "DSL", is missing, or its call failed. For TR64_W700_V and TR64_W701_V, which
                // are not in the first list, result is still null here, so only the first two
                // conditions can apply.
                if (MTOCFG_ROUTERTYP.UNKNOWN == m_eRouterType
                || MTOCFG_ROUTERTYP.TR64_W921_V == m_eRouterType
                || MTOCFG_ROUTERTYP.TR64_W700_V == m_eRouterType
                || MTOCFG_ROUTERTYP.TR64_W701_V == m_eRouterType)
                {
                    // && binds tighter than ||, so the first line is one condition, and the null
                    // test keeps a call that never ran from counting as a failure.
                    if (null != m_pX_WANDeviceConfig && pStatusResult.m_strWANAccessMode.Equals("DSL")
                       || null == m_pX_WANDeviceConfig || (null != result && FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK != result.eResult))
                    {
                        GetCommonLinkPropertiesResponse pCLPResponse = null;
                        FENLENOR.CTOTR64ActionResult temRes = m_WANCommonInterface.GetCommonLinkProperties(ref pCLPResponse);
                        if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == temRes.eResult)
                        {
                            pStatusResult.m_strWANAccessMode = pCLPResponse.NewWANAccessType;
                            pStatusResult.m_strPhysicalLinkStatus = pCLPResponse.NewPhysicalLinkStatus;
                        }
                    }
                }


                // The extended status query is tried while m_Spec_greater1_3 holds. A result whose
                // numeric value is 1 turns it off without touching result; any other non-OK answer
                // turns it off as well, and in both cases the plain GetStatusInfo below runs in
                // this same call. On OK, the extended fields are copied into a plain status object
                // so the mapping below handles both paths alike.
                if (true == m_Spec_greater1_3)
                {
                    FENLENOR.CTOTR64ActionResult resultEx;
                    resultEx = m_pWANPPPConnection.GetStatusInfoEx(ref pPPPStatusInfoEx);
                    if ((FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT)1 == resultEx.eResult)
                    {
                        m_Spec_greater1_3 = false;
                    }
                    else
                        if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == resultEx.eResult)
                    {
                        //copy data
                        pPPPStatusInfo = new CStatusInfo();
                        pPPPStatusInfo.NewConnectionStatus = pPPPStatusInfoEx.NewConnectionStatus;
                        pPPPStatusInfo.NewLastConnectionError = pPPPStatusInfoEx.NewLastConnectionError;
                        pPPPStatusInfo.NewUpTime = pPPPStatusInfoEx.NewUpTime;
                        // Only the extended query supplies the last authentication error text;
                        // with the plain query this field stays at its default.
                        pStatusResult.m_strLastAthErrorInfo = pPPPStatusInfoEx.NewLastAuthErrorInfo;

                        //copy Result
                        result = resultEx;
                    }
                    else
                    {
                        //on any other error just do the orginal stuff
                        m_Spec_greater1_3 = false;
                        result = resultEx;
                    }
                }

                // Runs the plain query when the extended path is switched off or produced no
                // status object, and overwrites result with its outcome.
                if (true != m_Spec_greater1_3 || null == pPPPStatusInfo)
                {
                    result = m_pWANPPPConnection.GetStatusInfo(ref pPPPStatusInfo);
                }

                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult)
                {
                    pStatusResult.m_eResult = (E_ACTIONRESULT)result.eResult;
                    pStatusResult.m_bLastStatusSuccessfull = true;

                    // Maps the PPP status string to the enum and the connected flag; any unlisted
                    // string becomes UNKNOWN with m_bIsWANConnected false.
                    if (pPPPStatusInfo.NewConnectionStatus == "Connected")
                    {
                        pStatusResult.m_ConnectionStatus = E_CONNECTION_STATUS.CONNECTED;
                        pStatusResult.m_bIsWANConnected = true;
                        pStatusResult.m_bLastStatusSuccessfull = false;
                    }
                    else
                    if (pPPPStatusInfo.NewConnectionStatus == "Unconfigured")
                    {
                        pStatusResult.m_ConnectionStatus = E_CONNECTION_STATUS.UNCONFIGURED;
                        pStatusResult.m_bIsWANConnected = false;
                    }
                    else
                    if (pPPPStatusInfo.NewConnectionStatus == "Authenticating")
                    {
                        pStatusResult.m_ConnectionStatus = E_CONNECTION_STATUS.AUTHENTICATING;
                        pStatusResult.m_bIsWANConnected = false;
                    }
                    else
                    if (pPPPStatusInfo.NewConnectionStatus == "Connecting")
                    {
                        pStatusResult.m_ConnectionStatus = E_CONNECTION_STATUS.CONNECTING;
                        pStatusResult.m_bIsWANConnected = false;
                    }
                    else
                    if (pPPPStatusInfo.NewConnectionStatus == "PendingDisconnect")
                    {
                        pStatusResult.m_ConnectionStatus = E_CONNECTION_STATUS.PENDING_DISCONNECTED;
                        pStatusResult.m_bIsWANConnected = false;
                    }
                    else
                    if (pPPPStatusInfo.NewConnectionStatus == "Disconnected")
                    {
                        pStatusResult.m_ConnectionStatus = E_CONNECTION_STATUS.DISCONNECTED;
                        pStatusResult.m_bIsWANConnected = false;
                    }
                    else
                    if (pPPPStatusInfo.NewConnectionStatus == "Disconnecting")
                    {
                        pStatusResult.m_ConnectionStatus = E_CONNECTION_STATUS.DISCONNECTING;
                    }
                    else
                    {
                        pStatusResult.m_ConnectionStatus = E_CONNECTION_STATUS.UNKNOWN;
                        pStatusResult.m_bIsWANConnected = false;
                    }
                    // Uptime and last connection error come from whichever status query succeeded.
                    pStatusResult.m_WANUpTime = (int)pPPPStatusInfo.NewUpTime;
                    pStatusResult.m_strLastConnectionError = pPPPStatusInfo.NewLastConnectionError;
                }
                else
                {
                    pStatusResult.m_bLastStatusSuccessfull = false;
                    pStatusResult.m_eResult = (E_ACTIONRESULT)result.eResult;
                    pStatusResult.m_strServiceMethod = result.strServiceMethod;
                    pStatusResult.m_strTR64Errordescription = result.strTR64Errordescription;
                    pStatusResult.m_ulTR64Errorcode = result.ulTR64Errorcode;
                    // A failed status query skips every later router call, leaving rates, IP and
                    // counters at their defaults.
                    goto L_TRtrAgentCheckStateSig;    //in erreor case skip this device
                }

                // Reaching this line means result is OK, so the else-if below always holds and any
                // failure of this call ends the query with its error details.
                resultEthernetUpstreamResponse = m_pWANPPPConnection.GetExternalIPAddress(ref pGetExternalIPAddressResponse);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == resultEthernetUpstreamResponse.eResult)
                {
                }
                else
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult)
                {
                    pStatusResult.m_bLastStatusSuccessfull = false;
                    pStatusResult.m_eResult = (E_ACTIONRESULT)resultEthernetUpstreamResponse.eResult;
                    pStatusResult.m_strServiceMethod = resultEthernetUpstreamResponse.strServiceMethod;
                    pStatusResult.m_strTR64Errordescription = resultEthernetUpstreamResponse.strTR64Errordescription;
                    pStatusResult.m_ulTR64Errorcode = resultEthernetUpstreamResponse.ulTR64Errorcode;
                    goto L_TRtrAgentCheckStateSig;
                }

                // Both earlier results are OK whenever this line is reached, so a failing DSL
                // GetInfo also ends the query.
                resultUpstreamResponse = m_pCWANDSLInterfaceConfig.GetInfo(ref pDSLIfConfigInfo);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == resultUpstreamResponse.eResult)
                {
                }
                else
                    if ((FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult) && (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == resultEthernetUpstreamResponse.eResult))
                    {
                        pStatusResult.m_bLastStatusSuccessfull = false;
                        pStatusResult.m_eResult = (E_ACTIONRESULT)resultUpstreamResponse.eResult;
                        pStatusResult.m_strServiceMethod = resultUpstreamResponse.strServiceMethod;
                        pStatusResult.m_strTR64Errordescription = resultUpstreamResponse.strTR64Errordescription;
                        pStatusResult.m_ulTR64Errorcode = resultUpstreamResponse.ulTR64Errorcode;
                        goto L_TRtrAgentCheckStateSig;
                    }

                // The external IP call succeeded on every path that arrives here, because both
                // failure branches jump away.
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == resultEthernetUpstreamResponse.eResult)
                {
                        pStatusResult.m_bLastStatusSuccessfull = true;
                        pStatusResult.m_bWanIPDetectable = true;

                        if (null != pDSLIfConfigInfo && FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == resultUpstreamResponse.eResult)
                        {
                            // Only the upstream rate decides the scaling: above 100000 both rates
                            // are divided by 1000 with truncation, e.g. upstream 1000999 and
                            // downstream 16000000 give 1000 and 16000; otherwise, e.g. upstream
                            // 800, both rates are kept unchanged.
                            if (pDSLIfConfigInfo.NewUpstreamCurrRate > 100000)
                            {
                                pStatusResult.m_lDownstreamBitRate = (int)(pDSLIfConfigInfo.NewDownstreamCurrRate / 1000);
                                pStatusResult.m_lUpstreamBitRate = (int)(pDSLIfConfigInfo.NewUpstreamCurrRate / 1000);
                            }
                            else
                            {
                                pStatusResult.m_lDownstreamBitRate = (int)pDSLIfConfigInfo.NewDownstreamCurrRate;
                                pStatusResult.m_lUpstreamBitRate = (int)pDSLIfConfigInfo.NewUpstreamCurrRate;
                            }
                        }

                        if (null != pGetExternalIPAddressResponse)
                        {
                            pStatusResult.m_strWANIpAddr = pGetExternalIPAddressResponse.NewExternalIPAddress;
                        }
                }

                GetTotalBytesReceivedResponse pTotalBytesReceivedResponse = null;
                GetTotalBytesSentResponse pTotalBytesSentResponse = null;
                // The sent counter is read before the received counter; its failure ends the
                // query, while a received failure only records error details and falls through to
                // the same return.
                result = m_WANCommonInterface.GetTotalBytesSent(ref pTotalBytesSentResponse);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult)
                {
                    pStatusResult.m_uiNewTotalBytesSent = pTotalBytesSentResponse.NewTotalBytesSent;
                }
                else
                {
                    pStatusResult.m_bLastStatusSuccessfull = false;
                    pStatusResult.m_eResult = (E_ACTIONRESULT)result.eResult;
                    pStatusResult.m_strServiceMethod = result.strServiceMethod;
                    pStatusResult.m_strTR64Errordescription = result.strTR64Errordescription;
                    pStatusResult.m_ulTR64Errorcode = result.ulTR64Errorcode;
                    goto L_TRtrAgentCheckStateSig;
                }

                result = m_WANCommonInterface.GetTotalBytesReceived(ref pTotalBytesReceivedResponse);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == result.eResult)
                {
                    pStatusResult.m_uiNewTotalBytesReceived = pTotalBytesReceivedResponse.NewTotalBytesreceived;
                }
                else
                {
                    pStatusResult.m_bLastStatusSuccessfull = false;
                    pStatusResult.m_eResult = (E_ACTIONRESULT)result.eResult;
                    pStatusResult.m_strServiceMethod = result.strServiceMethod;
                    pStatusResult.m_strTR64Errordescription = result.strTR64Errordescription;
                    pStatusResult.m_ulTR64Errorcode = result.ulTR64Errorcode;
                }
            }

        // Single exit for all failure jumps; the object returned holds whatever was filled before
        // the jump.
        L_TRtrAgentCheckStateSig:

            return pStatusResult;
        }
        #endregion GetRtrStateInfos

        #region Private Funtions

        #region Helper Functions

        #region ConvertBeaconEnum2String

        /// <summary>
        /// Converts the beacon enum back to the string SetBeaconType expects, the inverse of the
        /// mapping in GetWLANConfigData; UNKNOWN, or any other value, yields null.
        /// </summary>
        private string ConvertBeaconEnum2String(E_WLAN_BEACON_TYPE BeaconTypeEnum)
        {
            string retString = null;
            if (E_WLAN_BEACON_TYPE.NONE == BeaconTypeEnum)
            {
                retString = "None";
            }
            else
            if (E_WLAN_BEACON_TYPE.BASIC == BeaconTypeEnum)
            {
                retString = "Basic";
            }
            else
            if (E_WLAN_BEACON_TYPE.WPA == BeaconTypeEnum)
            {
                retString = "WPA";
            }
            else
            if (E_WLAN_BEACON_TYPE.WPA2_11i == BeaconTypeEnum)
            {
                retString = "11i";
            }
            else
            if (E_WLAN_BEACON_TYPE.WPAand11i == BeaconTypeEnum)
            {
                retString = "WPAand11i";
            }

            return retString;
        }

        #endregion ConvertBeaconEnum2String

        #endregion Helper Functions

        #region PrepareConfiguration

        /// <summary>
        /// Only checks that Init succeeded, logging when it did not; every public configuration or
        /// read method uses it as its guard.
        /// </summary>
        private bool PrepareConfiguration(MacAddress mac, int Refer)
        {
            bool bRetVal = true;
            if (true != m_bIsInit)
            {
                bRetVal = false;
                Ouput.WriteLine(string.Format("TRtrA: PrepareConfiguration but not INIT -> ERROR "));
            }

            return (bRetVal);
        }

        #endregion PrepareConfiguration

        #region HTTPSandAuthentication

        /// <summary>
        /// Sets the password and switches the proxy to the router's security port before protected
        /// actions. An empty password turns authentication off, anything else turns it on with that
        /// password, and this happens before GetSecurityPort, so that request already uses the new
        /// credentials. If the port query fails, the proxy keeps its previous security settings and
        /// the failing result is returned; null is returned when Init has not succeeded.
        /// </summary>
        private FENLENOR.CTOTR64ActionResult HTTPSandAuthentication(int Refer, string RouterPwd)
        {
            FENLENOR.CTOTR64ActionResult pResult = null;
            if (m_bIsInit)
            {

                //set Password
                if (RouterPwd.Equals(""))
                {
                    m_pCRouterProxy.SetAuthenticationOptions(false, "");
                }
                else
                {
                    m_pCRouterProxy.SetAuthenticationOptions(true, RouterPwd);
                }

                GetSecurityPortResponse prmGetSecurityPort = null;
                pResult = m_pDeviceInfo.GetSecurityPort(ref prmGetSecurityPort);

                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == pResult.eResult)
                {
                    // The port reported by the router becomes the proxy's secure connection target
                    // for all following calls on this agent.
                    m_pCRouterProxy.SetSecurityOptions(true, prmGetSecurityPort.NewSecurityPort);
                }
            }

            return pResult;
        }

        #endregion HTTPSandAuthentication

        #region StartTransaction
        /// <summary>
        /// Opens a configuration transaction: a UUID is generated by the router and then passed to
        /// ConfigurationStarted. m_bIsStartEndConfig becomes true only when both calls succeed, and
        /// DoWLANConfig later closes the transaction with ConfigurationFinished. Every outcome
        /// signals an event with the last argument false, and the first failing or the final result
        /// is returned.
        /// </summary>
        private FENLENOR.CTOTR64ActionResult StartTransaction(MacAddress mac, int Refer)
        {
            FENLENOR.CTOTR64ActionResult retResult;
            X_GenerateUUIDResponse pUUID = null;
            retResult = m_pDeviceConfig.X_GenerateUUID(ref pUUID);
            if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == retResult.eResult)
            {
                // Reports the UUID step before the start call, so listeners see both steps in
                // order.
                m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(retResult, Refer, mac, "GeneratedUUID", false));
                retResult = m_pDeviceConfig.ConfigurationStarted(pUUID.NewUUID);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == retResult.eResult)
                {
                    m_bIsStartEndConfig = true;
                    m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(retResult, Refer, mac, "ConfigurationStarted", false));
                }
                else
                {
                    m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(retResult, Refer, mac, "ConfigurationStarted", false));
                }
            }
            else
            {
                m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(retResult, Refer, mac, "ConfigurationStarted", false));
            }

            return retResult;
        }
        #endregion StartTransaction

        #region SetWLANConfig
        /// <summary>
        /// Applies up to three basic WLAN settings in the order enable, beacon advertisement and
        /// SSID, each only when its action bit is set. A failing enable or beacon advertisement
        /// call is reported and skips the remaining settings through RET; a failing SSID call is
        /// only reported. Returns the last result, or null when none of the three bits is set.
        /// </summary>
        private FENLENOR.CTOTR64ActionResult SetWLANConfig(MacAddress mac, int Refer, TWLANTransferConfigData pWLANConfigSet)
        {
            FENLENOR.CTOTR64ActionResult pResult = null;

            if ((pWLANConfigSet.m_RTR_CONFIG_ACTIONS & E_TRT_CONFIG_ACTIONS.SET_ENABLE) == E_TRT_CONFIG_ACTIONS.SET_ENABLE)
            {
                pResult = m_pWlanConfig.SetEnable(pWLANConfigSet.m_Enable);
                // Only the enable step tests its result for null; the other two read eResult
                // directly.
                if (null != pResult)
                {
                    if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK != pResult.eResult)
                    {
                        m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "SetEnable", true));
                        goto RET;
                    }

                    // Inside a transaction the success event carries false as its last argument,
                    // outside one true, matching the false used by StartTransaction's events.
                    if (true == m_bIsStartEndConfig)
                    {
                        m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "SetEnable", false));
                    }
                    else
                    {
                        m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "SetEnable", true));
                    }
                }
            }

            if ((pWLANConfigSet.m_RTR_CONFIG_ACTIONS & E_TRT_CONFIG_ACTIONS.SET_BEACONADVERTISEMENT) == E_TRT_CONFIG_ACTIONS.SET_BEACONADVERTISEMENT)
            {
                pResult = m_pWlanConfig.SetBeaconAdvertisement(pWLANConfigSet.m_BeaconAdvertisement);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK != pResult.eResult)
                {
                    m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "SetBeaconAdvertisement", true));
                    goto RET;
                }
                m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "SetBeaconAdvertisement", false));
            }

            if ((pWLANConfigSet.m_RTR_CONFIG_ACTIONS & E_TRT_CONFIG_ACTIONS.SET_SSID) == E_TRT_CONFIG_ACTIONS.SET_SSID)
            {
                pResult = m_pWlanConfig.SetSSID(pWLANConfigSet.m_SSID);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK != pResult.eResult)
                {
                    m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "SetSSID", true));
                }
                else
                {
                    m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "SetSSID", false));
                }
            }

        // Shared exit for early failures, so the returned result is the failing one.
        RET:

            return pResult;
        }
        #endregion SetWLANConfig

        #region SetWLANSecurity
        /// <summary>
        /// Writes the beacon type and, when asked, the matching security key. Nothing happens and
        /// null is returned unless SET_BEACONTYPE is set; the key is written only after
        /// SetBeaconType succeeded and SET_SECURITYKEYS is set. Returns the last action result.
        /// </summary>
        private FENLENOR.CTOTR64ActionResult SetWLANSecurity(MacAddress mac, int Refer, TWLANTransferConfigData pWLANConfigSet)
        {
            FENLENOR.CTOTR64ActionResult pResult = null;

            if ((pWLANConfigSet.m_RTR_CONFIG_ACTIONS & E_TRT_CONFIG_ACTIONS.SET_BEACONTYPE) == E_TRT_CONFIG_ACTIONS.SET_BEACONTYPE)
            {
                // The enum is converted to the router's string form, e.g. WPA2_11i becomes "11i".
                string NewBeaconType = ConvertBeaconEnum2String(pWLANConfigSet.m_BeaconType);
                pResult = m_pWlanConfig.SetBeaconType(NewBeaconType);
                if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK != pResult.eResult)
                {
                    m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "SetBeaconType", true));
                }
                else
                {
                    m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "SetBeaconType", false));
                    if ((pWLANConfigSet.m_RTR_CONFIG_ACTIONS & E_TRT_CONFIG_ACTIONS.SET_SECURITYKEYS) == E_TRT_CONFIG_ACTIONS.SET_SECURITYKEYS)
                    {
                        if (E_WLAN_BEACON_TYPE.BASIC == pWLANConfigSet.m_BeaconType)
                        {
                            // Basic mode places the key in the first of the six key arguments and
                            // leaves the rest empty, matching the first WEP key that
                            // GetWLANConfigData reads back.
                            pResult = m_pWlanConfig.SetSecurityKeys(pWLANConfigSet.m_EncryptionKey.ToString(), "", "", "", "", "");
                            if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK != pResult.eResult)
                            {
                                m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "SetSecurityKeys", true));
                            }
                            else
                            {
                                m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "SetSecurityKeys", false));
                            }
                        }
                        else
                        if (E_WLAN_BEACON_TYPE.WPAand11i == pWLANConfigSet.m_BeaconType
                        || E_WLAN_BEACON_TYPE.WPA == pWLANConfigSet.m_BeaconType
                        || E_WLAN_BEACON_TYPE.WPA2_11i == pWLANConfigSet.m_BeaconType)
                        {
                            // WPA variants place the key in the last argument, the passphrase slot
                            // that GetWLANConfigData reads back; beacon type NONE or UNKNOWN
                            // writes no key.
                            pResult = m_pWlanConfig.SetSecurityKeys("", "", "", "", "", pWLANConfigSet.m_EncryptionKey);
                            if (FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK != pResult.eResult)
                            {
                                m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "SetSecurityKeys", true));
                            }
                            else
                            {
                                m_RtrManagment.SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(pResult, Refer, mac, "SetSecurityKeys", false));
                            }
                        }
                    }
                }
            }

            return pResult;
        }
        #endregion SetWLANSecurity

        #region assignTR64Variables
        /// <summary>
        /// Sorts the proxy's service list into the typed service fields. All fields are cleared
        /// first, then each service is tried against each still-empty field in a fixed order; the
        /// first match fills that field and moves on to the next service. With duplicates, the
        /// first service of a type wins, and a service matching no type is ignored. Returns whether
        /// verifyVariables accepts the result.
        /// </summary>
        private bool assignTR64Variables()
        {
            CDeviceService tr064Proxy = null;
            bool bIsInitCompleted = false;
            ArrayList services = m_pCRouterProxy.GetServices();

            m_pDeviceInfo = null;
            m_pDeviceConfig = null;
            m_pWlanConfig = null;
            m_pWANPPPConnection = null;
            m_pCWANDSLInterfaceConfig = null;
            m_WANCommonInterface = null;
            m_pX_WANDeviceConfig = null;
            m_pVoip = null;
            for (int i = 0; i < services.Count; i++)
            {
                // An entry that is not a CDeviceService becomes null here, so every cast below
                // fails and the entry is skipped.
                tr064Proxy = services[i] as CDeviceService;
                if (null == m_pDeviceInfo)
                {
                    m_pDeviceInfo = tr064Proxy as CDeviceInfo;
                    if (null != m_pDeviceInfo)
                    {
                        continue;
                    }
                }

                if (null == m_pWlanConfig)
                {
                    m_pWlanConfig = tr064Proxy as CWLANConfiguration;
                    if (null != m_pWlanConfig)
                    {
                        continue;
                    }
                }

                if (null == m_pWANPPPConnection)
                {
                    m_pWANPPPConnection = tr064Proxy as CWANPPPConnection;
                    if (null != m_pWANPPPConnection)
                    {
                        continue;
                    }
                }

                if (null == m_pVoip)
                {
                    m_pVoip = tr064Proxy as CX_VoIP;
                    if (null != m_pVoip)
                    {
                        continue;
                    }
                }

                if (null == m_pDeviceConfig)
                {
                    m_pDeviceConfig = tr064Proxy as CDeviceConfig;
                    if (null != m_pDeviceConfig)
                    {
                        continue;
                    }
                }

                if (null == m_WANCommonInterface)
                {
                    m_WANCommonInterface = tr064Proxy as CWANCommonInterfaceConfig;
                    if (null != m_WANCommonInterface)
                    {
                        continue;
                    }
                }

                if (null == m_pCWANDSLInterfaceConfig)
                {
                    m_pCWANDSLInterfaceConfig = tr064Proxy as CWANDSLInterfaceConfig;
                    if (null != m_pCWANDSLInterfaceConfig)
                    {
                        continue;
                    }
                }

                if (null == m_pX_WANDeviceConfig)
                {
                    m_pX_WANDeviceConfig = tr064Proxy as CX_WANDeviceConfig;
                    if (null != m_pX_WANDeviceConfig)
                    {
                        continue;
                    }
                }
            }
            // The optional X_WANDeviceConfig field is not checked here, so its absence does not
            // fail Init.
            if (true == this.verifyVariables())
            {
                bIsInitCompleted = true;
            }
            return (bIsInitCompleted);
        }
        #endregion assignTR64Variables

        #region verifyVariables

        /// <summary>
        /// Returns true only when all seven required service fields are set: device info, PPP
        /// connection, DSL interface, device config, WLAN, VoIP and WAN common interface.
        /// X_WANDeviceConfig is not among them. Init, detection and state queries all rely on this
        /// check.
        /// </summary>
        private bool verifyVariables()
        {
            int bVarFound;
            if (null != m_pDeviceInfo
            && null != m_pWANPPPConnection
            && null != m_pCWANDSLInterfaceConfig
            && null != m_pDeviceConfig
            && null != m_pWlanConfig
            && null != m_pVoip
            && null != m_WANCommonInterface
            )
            {
                bVarFound = 1;
            }
            else
            {
                bVarFound = 0;
            }

            bool bRetVal = (bVarFound != 0);

            return bRetVal;
        }

        #endregion verifyVariables

        #endregion Private Funtions
    }
}
