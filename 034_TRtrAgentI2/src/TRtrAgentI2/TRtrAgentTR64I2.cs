using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Xml;
using System.Threading;
using System.Diagnostics;

using FENLENOR;
using FENLENOR.TOTR064_I2V2_Methods;
using FENLENOR.SELDEREN064_I2V2_Methods;

/// <summary>
/// The namespace of the router agent. The data container classes, the router agent class and some data conversion classes are included.
/// </summary>
namespace TRtrAgentI2
{
    /// <summary>
    /// Class which detects TR64 supporting routers in the network and manages requests to and responses from this router.
    /// </summary>
    public sealed partial class TRtrAgentI2
    {
        bool bInitialized;

        public TRtrAgentI2( )
        {
            bInitialized = false;
        }

        private string GetChildObjectName( TOTR64I2DataContainer s, string searchStr, string child )
        {
            List<string> children = null;
            if (s.m_InterfaceStack.TryGetValue(child, out children))
            {
                for (int i = 0; i < children.Count; ++i)
                {
                    if (children[i].Contains(searchStr))
                        return children[i];
                }
            }
            return "";
        }

        private bool CheckTR64Availability( TOTR64I2DataContainer s, ref TR64I2DetectResult detectresult, System.Threading.ManualResetEvent breakEvent )
        {
            Uri parseURL = null;
            bool bSuccess = false;

            bSuccess = this.XMLDescriptorAvailable( s, breakEvent );
            if (!bSuccess)
                return bSuccess;

            string localIP = null;
            bool decimalPort = true;

            try
            {
                parseURL = new Uri(s.m_strBase);

                localIP = parseURL.Host + ":" + parseURL.Port;

                detectresult.m_LocalIP = parseURL.Host;
            }
            catch (Exception)
            {
                //something wrong with parsing Base-Url, try the original url get from SSDP
                localIP = s.m_strBase;
            }

            if((s.m_strBase.Contains("7547")) || (s.m_strBase.Contains("49000")))
            {
                decimalPort = true;
            }

            s.m_Routerproxy = new CRouterProxyI2("", localIP);

            bool bSet = s.m_Routerproxy.Set_Break_Handle(breakEvent);
            s.m_Routerproxy.createServices();
            ArrayList lstServices = s.m_Routerproxy.GetCreateAllGetServices();

            bool boolAuthenticationTest = s.m_Routerproxy.SetAuthenticationOptions(false, "");

            if( decimalPort == true )
            {
                try
                {
                    String strPort;
                    if (parseURL == null)
                    {
                        int ind = localIP.LastIndexOf(":");
                        int len = localIP.Length;
                        strPort = localIP.Substring(ind + 1, len - ind - 1);
                    }
                    else
                    {
                       strPort = Convert.ToString(parseURL.Port);
                    }
                    boolAuthenticationTest = s.m_Routerproxy.SetSecurityOptions(true, strPort);
                }
                catch (Exception ex)
                {
                    bSuccess = false;
                    Debug.WriteLine("CheckTR64Availability() ERROR:");
                    Debug.WriteLine(ex);
                }
            }

            CDeviceService oTemp = lstServices[0] as CRPCMethods;
            if( null == s.m_CRPCMethods )
            {
                s.m_CRPCMethods = oTemp as CRPCMethods;

                if (s.m_CRPCMethods != null)
                {
                    bSuccess = true;
                    bInitialized = true;
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Obtains the XML description file of a found TR64I2 router.
        /// </summary>
        /// <param name="s">the details round the TR64I2 router </param>
        /// <param name="breakEvent">the event on which the procedure may be cancelled</param>
        /// <returns>true if the file was retrieved successfully</returns>
        private bool XMLDescriptorAvailable( TOTR64I2DataContainer s, ManualResetEvent breakEvent )
        {
            bool bSuccess = false;

            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.CreateDefault(new Uri(s.m_SSDPData.m_SSDP_Location));
            httpWebRequest.Proxy = new WebProxy();
            httpWebRequest.KeepAlive = false;
            httpWebRequest.Method = "GET";
            httpWebRequest.Accept = "text/html, application/xml;q=0.9, application/xhtml+xml, image/png, image/jpeg, image/gif, image/x-xbitmap, */*;q=0.1";
            httpWebRequest.Timeout = 150000;

            TextReader documentStream;
            XmlDocument resultTR64 = new XmlDocument();

            FENLENOR.AsynHttpWebResponse.CAsynHttpWebResponse asyncHttpResponse = new FENLENOR.AsynHttpWebResponse.CAsynHttpWebResponse( breakEvent );
            int result = 10000;

            try
            {
                documentStream = asyncHttpResponse.MakeAsyncResponse( httpWebRequest, ref result );

                switch (result)
                {
                    case 1: // connection timed out

                        Debug.WriteLine("CheckTR64Availability() HTTP GET Request Timout!");
                        break;

                    case 258: //Break requested

                        Debug.WriteLine("CheckTR64Availability() HTTP GET Request cancelled while waiting for connection establishment!");
                        break;

                    default:

                        if (null != documentStream)
                        {
                            resultTR64.Load(documentStream);

                            XmlNodeList xmlLocationNodeList = resultTR64.GetElementsByTagName("URLBase", "urn:dslforum-org:device-1-0");

                            String strLocationOrig = xmlLocationNodeList.Item(0).InnerText.ToString();
                            s.m_strBase = strLocationOrig;

                            bSuccess = true;
                        }
                        else
                        {
                            Debug.WriteLine("Could not get HTTP Stream.");

                        }
                        break;
                }

            }
            catch (WebException wex)
            {
#if DEBUG
                System.Diagnostics.Debug.WriteLine("CheckTR64Availability() HTTP GET WebException: " + wex.Message);
#endif
            }
            catch (ProtocolViolationException pex)
            {
#if DEBUG
                System.Diagnostics.Debug.WriteLine("CheckTR64Availability() HTTP GET ProtocolViolationException: " + pex.Message);
#endif
            }
            catch( Exception e )
            {
#if DEBUG
                System.Diagnostics.Debug.WriteLine("CheckTR64Availability() HTTP GET failed: " + e.Message);
#endif
            }

            if (s.m_strBase == null)
                bSuccess = false;

            return bSuccess;
        }


        /// <summary>
        /// Reads the interface stack of the TR64I2 router and records which lower layer objects belong to which higher layer object.
        /// </summary>
        /// <param name="s"> the details round the TR64I2 router </param>
        /// <param name="detectresult"> the overall result of the detect method of the supervising detect class</param>
        /// <returns> true if the interface stack was read successfully </returns>
        private bool Detect( TOTR64I2DataContainer s, ref TR64I2DetectResult detectresult )
        {
            bool bSuccess = false;
            string strHigherLayer = null;

            TR64V2_MethodResponseFault result;
            GetParameterValuesResp o_Resp = new GetParameterValuesResp();
            GetParameterValuesIN o_IN = new GetParameterValuesIN();
            o_IN.ParameterNames = new string[1];
            o_IN.ParameterNames[0] = Tr64Bridge.d.ah(6476);

            result = null;
            if (null != s.m_CRPCMethods)
            {
                result = s.m_CRPCMethods.GetParameterValues(o_IN, ref o_Resp);
                if (result.eResult == TR64V2_MethodResponseFault.E_METHODRESULT.SUCCESS)
                {
                    bSuccess = true;

                    List<string> children = null;
                    for (int i = 0; i < o_Resp.ParameterList.Length; ++i)
                    {
                        if (o_Resp.ParameterList[i].Value.ToString() == "DeviceInfo.ManufacturerOUI")
                            s.LTE_Exists = true;

                        if (o_Resp.ParameterList[i].Name.EndsWith(Tr64Bridge.d.ah(6570)))
                        {
                            if (!s.m_InterfaceStack.TryGetValue(o_Resp.ParameterList[i].Value.ToString(), out children))
                            {
                                children = new List<string>();
                                s.m_InterfaceStack.Add(o_Resp.ParameterList[i].Value.ToString(), children);
                            }
                            strHigherLayer = o_Resp.ParameterList[i].Value.ToString();
                        }
                        else if (o_Resp.ParameterList[i].Name.EndsWith(Tr64Bridge.d.ah(6595)))
                        {
                            if (s.m_InterfaceStack.TryGetValue(strHigherLayer, out children))
                                children.Add(o_Resp.ParameterList[i].Value.ToString());
                            else
                                Debug.WriteLine(Tr64Bridge.d.ah(6618));
                        }
                    }
                }
                else
                {
                    bSuccess = false;
                    bool valSetLastErr = FillMethResult(result, Tr64Bridge.d.ah(6651));
                }
            }
            else
            {
                System.Diagnostics.Debug.WriteLine("DoSoap Did not get called.");
            }

            detectresult.methodResp = result;

            return bSuccess;
        }

        /// <summary>
        /// Obtains the radio, SSID and access point settings of all WLAN configurations of the router.
        /// </summary>
        /// <param name="s"> the details on the TR64I2 router </param>
        /// <param name="resultExtra"> the data container which receives the WLAN entries </param>
        /// <returns> true if the request was answered and each access point's SSID and radio were found </returns>
        private bool GetWLAN_Info( ref TOTR64I2DataContainer s, ref TR64I2ExtraData resultExtra )
        {
            bool bSuccess = false;
            object oValue;

            TR64V2_MethodResponseFault result;
            GetParameterValuesResp o_Resp = new GetParameterValuesResp();
            GetParameterValuesIN o_IN = new GetParameterValuesIN();
            List<String> varNames = new List<string>();

            for (uint i = 1; i <= s.m_RadioNumberOfEntries; ++i)
            {
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6739), i.ToString(), Tr64Bridge.d.ah(6776)));
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6739), i.ToString(), Tr64Bridge.d.ah(6823)));
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6739), i.ToString(), ".Channel"));
            }

            for (uint i = 1; i <= s.m_SSIDNumberOfEntries; ++i)
            {
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6875), i.ToString(), Tr64Bridge.d.ah(6910)));
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6875), i.ToString(), ".Enable"));
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6875), i.ToString(), Tr64Bridge.d.ah(6950)));
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6875), i.ToString(), Tr64Bridge.d.ah(6965)));
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6875), i.ToString(), ".SSID"));
            }

            for (uint i = 1; i <= s.m_AccessPointNumberOfEntries; ++i)
            {
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), Tr64Bridge.d.ah(7038)));
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), ".SSIDAdvertisementEnabled"));
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), Tr64Bridge.d.ah(7118)));
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), ".X_AVM-DE_InviteSupported"));
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), ".WEPKeyIndex"));
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), Tr64Bridge.d.ah(7243)));
                varNames.Add(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), ".X_AVM-DE_PSK"));
            }

            for (uint i = 1; i <= s.m_VoiceServiceNumberOfEntries; ++i)
            {
                varNames.Add(String.Concat(Tr64Bridge.d.ah(7335), i.ToString(), Tr64Bridge.d.ah(7394)));
            }

            o_IN.ParameterNames = new string[varNames.Count];
            o_IN.ParameterNames = varNames.ToArray();

            if (null != s.m_CRPCMethods)
            {
                result = s.m_CRPCMethods.GetParameterValues(o_IN, ref o_Resp);
                if (result.eResult == TR64V2_MethodResponseFault.E_METHODRESULT.SUCCESS)
                {
                    resultExtra.methodResp = result;

                    Dictionary<string, object> values = new Dictionary<string, object>();
                    for (uint i = 0; i < Convert.ToUInt32(o_Resp.ParameterListLength); ++i)
                        values.Add(o_Resp.ParameterList[(int)i].Name, o_Resp.ParameterList[(int)i].Value);

                    for (uint i = 1; i <= s.m_AccessPointNumberOfEntries; ++i)
                    {
                        TR64I2ExtraDataWLAN o_ExtraWLAN = new TR64I2ExtraDataWLAN();
                        o_ExtraWLAN.m_Index = (int)i;
                        o_ExtraWLAN.m_AP_TR181Instance = String.Concat(Tr64Bridge.d.ah(6989), i.ToString());

                        if (values.TryGetValue(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), Tr64Bridge.d.ah(7038)), out oValue))
                            o_ExtraWLAN.m_AP_SSIDReference = oValue.ToString();

                        if (values.TryGetValue(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), ".SSIDAdvertisementEnabled"), out oValue))
                            o_ExtraWLAN.m_AP_SSIDAdvertisementEnabled = Convert.ToBoolean(oValue);

                        if (values.TryGetValue(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), Tr64Bridge.d.ah(7118)), out oValue))
                            o_ExtraWLAN.m_AP_S_ModesSupported = oValue.ToString();

                        if (values.TryGetValue(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), ".X_AVM-DE_InviteSupported"), out oValue))
                            o_ExtraWLAN.m_AP_S_ModeEnabled = oValue.ToString();

                        if (values.TryGetValue(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), ".WEPKeyIndex"), out oValue))
                            o_ExtraWLAN.m_AP_S_WEPKey = oValue.ToString();

                        if (values.TryGetValue(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), Tr64Bridge.d.ah(7243)), out oValue))
                            o_ExtraWLAN.m_AP_S_PreSharedKey = oValue.ToString();

                        if (values.TryGetValue(String.Concat(Tr64Bridge.d.ah(6989), i.ToString(), ".X_AVM-DE_PSK"), out oValue))
                            o_ExtraWLAN.m_AP_S_Passphrase = oValue.ToString();

                        if (!String.IsNullOrEmpty(o_ExtraWLAN.m_AP_SSIDReference))
                        {
                            o_ExtraWLAN.m_S_TR181Instance = o_ExtraWLAN.m_AP_SSIDReference;

                            if (values.TryGetValue(String.Concat(o_ExtraWLAN.m_AP_SSIDReference, ".Enable"), out oValue))
                                o_ExtraWLAN.m_S_Enable = Convert.ToBoolean(oValue);

                            if (values.TryGetValue(String.Concat(o_ExtraWLAN.m_AP_SSIDReference, Tr64Bridge.d.ah(6950)), out oValue))
                                o_ExtraWLAN.m_S_SSID_Status = oValue.ToString();

                            if (values.TryGetValue(String.Concat(o_ExtraWLAN.m_AP_SSIDReference, Tr64Bridge.d.ah(6965)), out oValue))
                                o_ExtraWLAN.m_S_BSSID = oValue.ToString();

                            if (values.TryGetValue(String.Concat(o_ExtraWLAN.m_AP_SSIDReference, ".SSID"), out oValue))
                                o_ExtraWLAN.m_S_SSID = oValue.ToString();

                            List<string> children;
                            if (s.m_InterfaceStack.TryGetValue(o_ExtraWLAN.m_AP_SSIDReference, out children))
                            {
                                String strRadioTR181entry = children[0];
                                o_ExtraWLAN.m_R_TR181Instance = strRadioTR181entry;

                                if (values.TryGetValue(String.Concat(strRadioTR181entry, Tr64Bridge.d.ah(6776)), out oValue))
                                    o_ExtraWLAN.m_R_OperatingFrequencyBand = oValue.ToString();

                                if (values.TryGetValue(String.Concat(strRadioTR181entry, Tr64Bridge.d.ah(6823)), out oValue))
                                    o_ExtraWLAN.m_R_PossibleChannels = oValue.ToString();

                                if (values.TryGetValue(String.Concat(strRadioTR181entry, ".Channel"), out oValue))
                                    o_ExtraWLAN.m_R_Channel = oValue.ToString();
                            }
                            else
                            {
                                Debug.WriteLine(Tr64Bridge.d.ah(7455));
                                bSuccess = false;
                                resultExtra.methodResp.eResult = TR64V2_MethodResponseFault.E_METHODRESULT.ERROR;
                                resultExtra.methodResp.strServiceMethod = Tr64Bridge.d.ah(7518);
                                resultExtra.methodResp.faultcodeSOAP = "";
                                resultExtra.methodResp.faultstringSOAP = "";
                                resultExtra.methodResp.FaultCodeCWMP = 9003u;
                                resultExtra.methodResp.FaultStringCWMP = "Invalid Arguments";
                                break;
                            }

                            resultExtra.m_valid_WLAN_GetInfo = true;
                        }
                        else
                        {
                            Debug.WriteLine(Tr64Bridge.d.ah(7624));
                            resultExtra.methodResp.eResult = TR64V2_MethodResponseFault.E_METHODRESULT.ERROR;
                            resultExtra.methodResp.strServiceMethod = Tr64Bridge.d.ah(7717);
                            resultExtra.methodResp.faultcodeSOAP = "";
                            resultExtra.methodResp.faultstringSOAP = "";
                            resultExtra.methodResp.FaultCodeCWMP = 9003u;
                            resultExtra.methodResp.FaultStringCWMP = "Invalid Arguments";
                            break;
                        }

                        resultExtra.m_TR64I2ExtraDataWLAN.Add(o_ExtraWLAN);
                    }

                    // An access point whose SSID or radio could not be resolved recorded an error above.
                    bSuccess = (resultExtra.methodResp.eResult == TR64V2_MethodResponseFault.E_METHODRESULT.SUCCESS);
                }
                else
                {
                    bSuccess = false;
                    resultExtra.methodResp = result;
                }
            }
            else
            {
                bSuccess = false;
                Debug.WriteLine("DoSoap Did not get called.");
            }

            return bSuccess;
        }

        /// <summary>
        /// Obtains the phone lines of all voice services of the router.
        /// </summary>
        /// <param name="s"> the details on the TR64I2 router </param>
        /// <param name="resultExtra"> the data container which receives the phone entries </param>
        /// <returns> always true </returns>
        private bool GetPhoneNumbers( ref TOTR64I2DataContainer s, ref TR64I2ExtraData resultExtra )
        {
            object oValue;
            Dictionary<string, object> dictVoiceObjects = new Dictionary<string, object>();

            TR64V2_MethodResponseFault result;
            GetParameterValuesResp o_Resp = new GetParameterValuesResp();
            GetParameterValuesIN o_IN = new GetParameterValuesIN();
            List<String> varNames = new List<string>();
            List<String> lineInstances = new List<string>();

            for (uint i = 1; i <= s.m_VoiceServiceNumberOfEntries; ++i)
            {
                String strVoiceService = String.Concat(Tr64Bridge.d.ah(7335), i.ToString());
                varNames.Add(String.Concat(strVoiceService, Tr64Bridge.d.ah(7394)));
                dictVoiceObjects.Add(String.Concat(Tr64Bridge.d.ah(7786), i.ToString()), strVoiceService);
            }

            o_IN.ParameterNames = new string[varNames.Count];
            o_IN.ParameterNames = varNames.ToArray();

            if (null != s.m_CRPCMethods)
            {
                result = s.m_CRPCMethods.GetParameterValues(o_IN, ref o_Resp);
                if (result.eResult != TR64V2_MethodResponseFault.E_METHODRESULT.SUCCESS)
                    return true;

                resultExtra.methodResp = result;

                List<String> profileNames = new List<string>();
                for (uint i = 0; i < Convert.ToUInt32(o_Resp.ParameterListLength); ++i)
                {
                    uint profileCount = (uint)Convert.ToInt32(o_Resp.ParameterList[(int)i].Value);
                    uint serviceIndex = i + 1;

                    for (uint j = 1; j <= profileCount; ++j)
                    {
                        String strProfile = String.Concat(Tr64Bridge.d.ah(7335), serviceIndex.ToString(), Tr64Bridge.d.ah(7825), j.ToString());
                        profileNames.Add(String.Concat(strProfile, Tr64Bridge.d.ah(7858)));
                        profileNames.Add(String.Concat(strProfile, ".Enable"));
                        dictVoiceObjects.Add(String.Concat(Tr64Bridge.d.ah(7887), serviceIndex.ToString(), ".", j.ToString()), strProfile);
                    }
                }

                o_IN.ParameterNames = new string[profileNames.Count];
                o_IN.ParameterNames = profileNames.ToArray();

                if (null == s.m_CRPCMethods)
                    return true;

                result = s.m_CRPCMethods.GetParameterValues(o_IN, ref o_Resp);
                if (result.eResult == TR64V2_MethodResponseFault.E_METHODRESULT.SUCCESS)
                {
                    resultExtra.methodResp = result;

                    List<String> lineNames = new List<string>();
                    uint profileIndex = 0;
                    for (uint i = 0; i < Convert.ToUInt32(o_Resp.ParameterListLength); ++i)
                    {
                        if (o_Resp.ParameterList[(int)i].Name.EndsWith(Tr64Bridge.d.ah(7858)))
                        {
                            uint lineCount = (uint)Convert.ToInt32(o_Resp.ParameterList[(int)i].Value);
                            int pos = o_Resp.ParameterList[(int)i].Name.LastIndexOf(".");
                            String strProfile = o_Resp.ParameterList[(int)i].Name.Substring(0, pos - 2);

                            // The profile's own index, the digit cut off above: profiles are numbered per voice service.
                            profileIndex = Convert.ToUInt32(o_Resp.ParameterList[(int)i].Name.Substring(pos - 1, 1));
                            String strProfileInstance = String.Concat(String.Concat(strProfile, "."), profileIndex.ToString());
                            strProfile = String.Concat(String.Concat(String.Concat(strProfile, "."), profileIndex.ToString()), Tr64Bridge.d.ah(7814));

                            for (uint j = 1; j <= lineCount; ++j)
                            {
                                String strLine = String.Concat(strProfile, ".", j.ToString());
                                lineInstances.Add(strLine);
                                lineNames.Add(String.Concat(strProfileInstance, ".Enable"));
                                lineNames.Add(String.Concat(strProfile, ".", j.ToString(), Tr64Bridge.d.ah(7916)));
                                lineNames.Add(String.Concat(strProfile, ".", j.ToString(), ".Enable"));
                                lineNames.Add(String.Concat(strProfile, ".", j.ToString(), Tr64Bridge.d.ah(6950)));
                            }
                        }
                        else
                        {
                            dictVoiceObjects.Add(o_Resp.ParameterList[(int)i].Name, o_Resp.ParameterList[(int)i].Value);
                        }
                    }

                    if (lineNames.Count > 0)
                    {
                        o_IN.ParameterNames = new string[lineNames.Count];
                        o_IN.ParameterNames = lineNames.ToArray();

                        if (null != s.m_CRPCMethods)
                        {
                            result = s.m_CRPCMethods.GetParameterValues(o_IN, ref o_Resp);
                            if (result.eResult == TR64V2_MethodResponseFault.E_METHODRESULT.SUCCESS)
                            {
                                Dictionary<string, object> values = new Dictionary<string, object>();
                                for (uint i = 0; i < Convert.ToUInt32(o_Resp.ParameterListLength); ++i)
                                {
                                    try
                                    {
                                        values.Add(o_Resp.ParameterList[(int)i].Name, o_Resp.ParameterList[(int)i].Value);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }

                                for (int i = 0; i < lineInstances.Count; ++i)
                                {
                                    TR64I2ExtraPhone o_Phone = new TR64I2ExtraPhone();
                                    String strLine = lineInstances[i];
                                    int pos = strLine.IndexOf(Tr64Bridge.d.ah(7949), 0);
                                    String strNetwork = strLine.Substring(0, pos);

                                    if (values.TryGetValue(String.Concat(strNetwork, Tr64Bridge.d.ah(7958)), out oValue))
                                        o_Phone.m_NW_Enable = oValue.ToString();

                                    if (values.TryGetValue(String.Concat(strLine, Tr64Bridge.d.ah(7916)), out oValue))
                                        o_Phone.m_Line_DirectoryNumber = oValue.ToString();

                                    if (values.TryGetValue(String.Concat(strLine, Tr64Bridge.d.ah(6950)), out oValue))
                                        o_Phone.m_Line_Status = oValue.ToString();

                                    if (values.TryGetValue(String.Concat(strLine, ".Enable"), out oValue))
                                        o_Phone.m_Line_Enable = oValue.ToString();

                                    resultExtra.m_TR64I2ExtraPhoneNumbers.Add(o_Phone);
                                    resultExtra.methodResp = result;
                                }

                                resultExtra.m_valid_GetExistingNumbers = true;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks whether the router offers bonding and marks it in the data container.
        /// </summary>
        /// <param name="s"> the details on the TR64I2 router </param>
        /// <returns> always true </returns>
        private bool DetectBonding( TOTR64I2DataContainer s )
        {
            bool bSuccess = true;

            TR64V2_MethodResponseFault result;
            GetParameterValuesResp o_Resp = new GetParameterValuesResp();
            GetParameterValuesIN o_IN = new GetParameterValuesIN();
            o_IN.ParameterNames = new string[1];
            o_IN.ParameterNames[0] = Tr64Bridge.d.ah(7971);

            result = null;
            if (null != s.m_CRPCMethods)
            {
                result = s.m_CRPCMethods.GetParameterValues(o_IN, ref o_Resp);
                if (result.eResult == TR64V2_MethodResponseFault.E_METHODRESULT.SUCCESS)
                {
                    s.Bonding_Exists = true;
                    bSuccess = true;
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Reads the status values of the WAN interface objects found before and fills the status result.
        /// </summary>
        /// <param name="s"> the details on the TR64I2 router </param>
        /// <param name="resultStatus"> the connection status details </param>
        /// <returns> true if the retrieval was done successfully </returns>
        private bool DoGetStatus( TOTR64I2DataContainer s, ref TR64I2StatusResult resultStatus )
        {
            bool bSuccess = false;
            String strObject;

            resultStatus.m_bLastStatusSuccessfull = false;

            TR64V2_MethodResponseFault result;
            GetParameterValuesResp o_Resp = new GetParameterValuesResp();
            GetParameterValuesIN o_IN = new GetParameterValuesIN();

            resultStatus.m_LTE_Exists = s.LTE_Exists;
            resultStatus.m_Bonding_Exists = s.Bonding_Exists;

            List<String> varNames = new List<string>();
            varNames.Add(Tr64Bridge.d.ah(8048));
            varNames.Add(Tr64Bridge.d.ah(8117));

            if (s.m_Dict_WAN_InterfaceObjects.TryGetValue("WANIPPPConnectionInterface", out strObject))
            {
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(6950)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8179)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8202)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8251)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8292)));
            }
            else
            {
                Debug.WriteLine(Tr64Bridge.d.ah(8325));
                varNames.AddRange(new String[5]);
            }

            if (s.m_Dict_WAN_InterfaceObjects.TryGetValue("WANIPConnectionInterface", out strObject))
            {
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8401)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8179)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8442)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8477)));
            }
            else
            {
                Debug.WriteLine(Tr64Bridge.d.ah(8554));
                varNames.AddRange(new String[4]);
            }

            if (s.m_Dict_WAN_InterfaceObjects.TryGetValue("WANDSLInterfaceConfigTR181", out strObject))
            {
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8648)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8687)));
            }
            else
            {
                Debug.WriteLine(Tr64Bridge.d.ah(8722));
                varNames.AddRange(new String[2]);
            }

            if (s.m_Dict_WAN_InterfaceObjects.TryGetValue("WANDSLDiagnostics", out strObject))
            {
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8774)));
            }
            else
            {
                Debug.WriteLine(Tr64Bridge.d.ah(8797));
                varNames.AddRange(new String[1]);
            }

            if (s.m_Dict_WAN_InterfaceObjects.TryGetValue("Cable", out strObject))
            {
                varNames.Add(String.Concat(strObject, ".Enable"));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(6950)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8827)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8856)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8897)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8942)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8979)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(8994)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(9023)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(9060)));
            }
            else
            {
                Debug.WriteLine(Tr64Bridge.d.ah(9105));
                varNames.AddRange(new String[10]);
            }

            if (s.m_Dict_WAN_InterfaceObjects.TryGetValue("WANCommonInterfaceConfig", out strObject))
            {
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(9153)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(9174)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(9191)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(9200)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(9241)));
            }
            else
            {
                Debug.WriteLine(Tr64Bridge.d.ah(9282));
                varNames.AddRange(new String[5]);
            }

            if (s.m_Dict_WAN_InterfaceObjects.TryGetValue("Ethernet", out strObject))
            {
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(6950)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(9340)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(9365)));
                varNames.Add(String.Concat(strObject, Tr64Bridge.d.ah(9390)));
            }
            else
            {
                Debug.WriteLine(Tr64Bridge.d.ah(9419));
                varNames.AddRange(new String[4]);
            }

            // Each value has a fixed place in varNames; an object the router lacks leaves its places
            // empty (null), and only the names present are requested.
            o_IN.ParameterNames = new string[varNames.Count];
            o_IN.ParameterNames = varNames.FindAll(delegate (String name) { return null != name; }).ToArray();

            if (null != s.m_CRPCMethods)
            {
                result = s.m_CRPCMethods.GetParameterValues(o_IN, ref o_Resp);
                if (result.eResult == TR64V2_MethodResponseFault.E_METHODRESULT.SUCCESS)
                {
                    resultStatus.methodResp = result;
                    // The answers are mapped by the fixed places, whichever objects were requested.
                    o_IN.ParameterNames = varNames.ToArray();

                    for (int i = 0; i < Convert.ToInt32(o_Resp.ParameterListLength); ++i)
                    {
                        String strName = o_Resp.ParameterList[i].Name;
                        object oValue = o_Resp.ParameterList[i].Value;

                        if (strName == o_IN.ParameterNames[0])
                            resultStatus.m_ProvisioningCode = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[1])
                            resultStatus.m_UpTime = Convert.ToUInt32(oValue);
                        else if (strName == o_IN.ParameterNames[2])
                        {
                            resultStatus.m_Status_IP_WAN = oValue.ToString();
                            if (resultStatus.m_Status_IP_WAN == Tr64Bridge.d.ah(1886))
                                resultStatus.m_bIsWANConnected = true;
                            else
                                resultStatus.m_bIsWANConnected = false;
                        }
                        else if (strName == o_IN.ParameterNames[3])
                            resultStatus.m_LastChange_IP_WAN = Convert.ToUInt32(oValue);
                        else if (strName == o_IN.ParameterNames[4])
                        {
                            resultStatus.m_IPAddress_IP_WAN = oValue.ToString();
                            resultStatus.m_bWanIPDetectable = true;
                        }
                        else if (strName == o_IN.ParameterNames[5])
                            resultStatus.m_BytesReceived_IP_WAN = Convert.ToUInt32(oValue);
                        else if (strName == o_IN.ParameterNames[6])
                            resultStatus.m_BytesSent_IP_WAN = Convert.ToUInt32(oValue);
                        else if (strName == o_IN.ParameterNames[7])
                            resultStatus.m_LastConnectionErrorPPP = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[8])
                            resultStatus.m_LastChangePPP = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[9])
                        {
                            resultStatus.m_ConnectionStatusPPP = oValue.ToString();
                            if (resultStatus.m_ConnectionStatusPPP == Tr64Bridge.d.ah(1774) && s.m_WANAccessType == "DSL")
                                resultStatus.m_bIsWANConnected = true;
                            else
                                resultStatus.m_bIsWANConnected = false;
                        }
                        else if (strName == o_IN.ParameterNames[10])
                            resultStatus.m_LastAuthErrorInfoPPP = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[11])
                            resultStatus.m_DownstreamCurrRate_DSLChannel = Convert.ToUInt32(oValue);
                        else if (strName == o_IN.ParameterNames[12])
                            resultStatus.m_UpstreamCurrRate_DSLChannel = Convert.ToUInt32(oValue);
                        else if (strName == o_IN.ParameterNames[13])
                            resultStatus.m_LinkStatus_DSL_Line = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[14])
                            resultStatus.m_Enable_LTE = Convert.ToBoolean(oValue);
                        else if (strName == o_IN.ParameterNames[15])
                            resultStatus.m_Status_LTE = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[16])
                            resultStatus.m_ServiceStatus_LTE = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[17])
                            resultStatus.m_CurrentUpstreamRate_LTE = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[18])
                            resultStatus.m_CurrentDownstreamRate_LTE = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[19])
                            resultStatus.m_RegisteredNetwork_LTE = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[20])
                            resultStatus.m_CellID_LTE = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[21])
                            resultStatus.m_SignalQuality_LTE = Convert.ToInt32(oValue);
                        else if (strName == o_IN.ParameterNames[22])
                            resultStatus.m_SignalStrengthRaw_LTE = Convert.ToInt32(oValue);
                        else if (strName == o_IN.ParameterNames[23])
                            resultStatus.m_SignalStrengthPercent_LTE = (int)Convert.ToUInt32(oValue.ToString());
                        else if (strName == o_IN.ParameterNames[24])
                            resultStatus.m_SIMStatus_LTE = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[25])
                            resultStatus.m_SIMIMSI_LTE = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[26])
                            resultStatus.m_SIM_GroupID_LTE = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[27])
                            resultStatus.m_PINRetriesAvailable_LTE = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[28])
                            resultStatus.m_PUKRetriesAvailable_LTE = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[29])
                            resultStatus.m_Status_Bonding = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[30])
                            resultStatus.m_BondingMode_Bonding = oValue.ToString();
                        else if (strName == o_IN.ParameterNames[31])
                            resultStatus.m_AvailableBW_Bonding = Convert.ToUInt32(oValue);
                        else if (strName == o_IN.ParameterNames[32])
                            resultStatus.m_LastErrorInfo_Bonding = oValue.ToString();
                    }

                    bSuccess = true;
                    resultStatus.m_bLastStatusSuccessfull = true;
                }
                else
                {
                    bSuccess = false;
                    FillMethResult(result, "DoGetStatus");
                    resultStatus.m_bLastStatusSuccessfull = false;
                    resultStatus.methodResp = result;
                }
            }
            else
            {
                bSuccess = false;
                Debug.WriteLine("DoSoap Did not get called.");
            }

            return bSuccess;
        }


        /// <summary>
        /// Obtains the WLAN configurations and the phone lines of the router.
        /// </summary>
        /// <param name="TOTR64I2DataCon">the details on the TR64I2 router</param>
        /// <param name="resultExtra"> the data which category set is determined by the derivation of TR64I2ExtraData class (TR64I2ExtraDataWLAN, TR64I2ExtraPhone).</param>
        /// <param name="breakEvent">the event on which the procedure may be cancelled</param>
        /// <returns> true if the retrieval was done successfully </returns>
        public bool DoGetExtraData( ref TOTR64I2DataContainer TOTR64I2DataCon, ref TR64I2ExtraData resultExtra, System.Threading.ManualResetEvent breakEvent )
        {
            bool bAll = true;
            bool bResult = false;

            TOTR64I2DataCon.m_Routerproxy.Set_Break_Handle(breakEvent);
            resultExtra.m_valid_WLAN_GetInfo = false;
            resultExtra.m_valid_GetExistingNumbers = false;

            bResult = GetWLAN_Info(ref TOTR64I2DataCon, ref resultExtra );
            if (bResult)
            {
                TOTR64I2DataCon.m_TR64I2ExtraDataWLAN = resultExtra.m_TR64I2ExtraDataWLAN;

                bResult = GetPhoneNumbers(ref TOTR64I2DataCon, ref resultExtra);
            }

            if( bResult == bAll )
            {
                DateTime dt = DateTime.Now;
                resultExtra.m_LastDataRead = dt;
            }

            return bResult;
        }

        /// <summary>
        /// Check if a suspected TR64I2 router is available and which services are available. 
        /// </summary>
        /// <param name="TOTR64I2DataCon"> the details on the TR64I2 router </param>
        /// <param name="detectres"> the result of the detection as a whole </param>
        /// <param name="breakEvent">the event on which the procedure may be cancelled </param>
        /// <returns> true if the detection was done successfully </returns>
        public bool DoTR64Detect( TOTR64I2DataContainer TOTR64I2DataCon, ref TR64I2DetectResult detectres, System.Threading.ManualResetEvent breakEvent )
        {
            bool bAll = true;
            int i;
            bool bSuccess = false;

            detectres.m_bLastDetectSuccessfull = false;

            if (null == TOTR64I2DataCon.m_CRPCMethods)
                bSuccess = CheckTR64Availability(TOTR64I2DataCon, ref detectres, breakEvent );
            else
                bSuccess = true;

            if (!bSuccess)
                return false;

            TR64V2_MethodResponseFault result;
            GetParameterValuesResp o_Resp = new GetParameterValuesResp();
            GetParameterValuesIN o_IN = new GetParameterValuesIN();
            o_IN.ParameterNames = new string[7];

            o_IN.ParameterNames[0] = "InternetGatewayDevice.DeviceInfo.SerialNumber";
            o_IN.ParameterNames[1] = "InternetGatewayDevice.DeviceInfo.ModelName";
            o_IN.ParameterNames[2] = "InternetGatewayDevice.DeviceInfo.SoftwareVersion";
            o_IN.ParameterNames[3] = "InternetGatewayDevice.LANDevice.1.WLANConfiguration.NumberOfEntries";
            o_IN.ParameterNames[4] = "InternetGatewayDevice.LANDevice.1.WLANConfiguration.SSIDNumberOfEntries";
            o_IN.ParameterNames[5] = "InternetGatewayDevice.LANDevice.1.WLANConfiguration.RadioNumberOfEntries";
            o_IN.ParameterNames[6] = "InternetGatewayDevice.Services.X_VoIP.NumberOfEntries";
            
            result = null;
            if( null != TOTR64I2DataCon.m_CRPCMethods )
            {
                result = TOTR64I2DataCon.m_CRPCMethods.GetParameterValues( o_IN, ref o_Resp );
                if( result.eResult == TR64V2_MethodResponseFault.E_METHODRESULT.SUCCESS )
                {
                    detectres.methodResp = result;
                    bSuccess = true;

                    for( i = 0; i < Convert.ToInt32(o_Resp.ParameterListLength); ++i )
                    {
                        if( o_Resp.ParameterList[i].Name == "InternetGatewayDevice.DeviceInfo.SerialNumber" )
                          detectres.m_SerialNumber = o_Resp.ParameterList[i].Value.ToString();

                        else if( o_Resp.ParameterList[i].Name == "InternetGatewayDevice.DeviceInfo.ModelName" )
                        {
                          detectres.m_ModelName = o_Resp.ParameterList[i].Value.ToString();
                          if (detectres.m_ModelName == "Actiontec")
                              detectres.m_rtrType = AGENT_RTRI2Type.SPEEDPORT_HYBRID;

                          else
                             detectres.m_rtrType = AGENT_RTRI2Type.UNKNOWN;

                        }

                        else if( o_Resp.ParameterList[i].Name == "InternetGatewayDevice.DeviceInfo.SoftwareVersion" )
                            detectres.m_FirmwareVersion = o_Resp.ParameterList[i].Value.ToString();

                        else if( o_Resp.ParameterList[i].Name == "InternetGatewayDevice.LANDevice.1.WLANConfiguration.NumberOfEntries" )
                            TOTR64I2DataCon.m_AccessPointNumberOfEntries = Convert.ToUInt32( o_Resp.ParameterList[i].Value );

                       else if( o_Resp.ParameterList[i].Name == "InternetGatewayDevice.LANDevice.1.WLANConfiguration.SSIDNumberOfEntries" )
                            TOTR64I2DataCon.m_SSIDNumberOfEntries = Convert.ToUInt32( o_Resp.ParameterList[i].Value );

                        else if( o_Resp.ParameterList[i].Name == "InternetGatewayDevice.LANDevice.1.WLANConfiguration.RadioNumberOfEntries" )
                            TOTR64I2DataCon.m_RadioNumberOfEntries = Convert.ToUInt32( o_Resp.ParameterList[i].Value );

                        else if (o_Resp.ParameterList[i].Name == "InternetGatewayDevice.Services.X_VoIP.NumberOfEntries")
                            TOTR64I2DataCon.m_VoiceServiceNumberOfEntries = Convert.ToUInt32(o_Resp.ParameterList[i].Value);
                    }

                    detectres.methodResp = result;
                    bSuccess = Detect( TOTR64I2DataCon, ref detectres );

                    bool bBonding_Exists = DetectBonding( TOTR64I2DataCon );
                    
                }
                else
                {
                    bSuccess = false;
                    FillMethResult(result, "DoTR64Detect");
                    detectres.m_bLastDetectSuccessfull = false;
                    detectres.methodResp = result;
                }
            }
            else
            {
                System.Diagnostics.Debug.WriteLine( "DoSoap Did not get called." );
            }

            if (bSuccess == bAll)
                detectres.m_bLastDetectSuccessfull = true;

            return bSuccess;
        }
        
        /// <summary>
        /// Obtains data from the TR64I2 device in the given configuration container about the connection status. Result is a corresponding struct type.
        /// </summary>
        /// <param name="TOTR64I2DataContainer"> the details on the TR64I2 router </param>
        /// <param name="resultStatus"> the connection status details from WANDeviceConnection service </param>
        /// <param name="breakEvent"> the event on which the procedure may be cancelled </param>
        /// <returns> true if the retrieval was done successfully </returns>
        public bool DoGetStatus( TOTR64I2DataContainer TOTR64I2DataContainer, ref TR64I2StatusResult resultStatus, System.Threading.ManualResetEvent breakEvent )
        {
            bool bAll = true;
            bool bSuccess = false;

            int i;
            String strFirstLightEntryTR181;
            String strCompleteObject = null;
            
            resultStatus.m_bLastStatusSuccessfull = false;

            TOTR64I2DataContainer.m_Routerproxy.Set_Break_Handle(breakEvent);

            TR64V2_MethodResponseFault result;
            GetParameterValuesResp o_Resp = new GetParameterValuesResp();
            GetParameterValuesIN o_IN = new GetParameterValuesIN();
            List<String> varNames = new List<string>();

            varNames.Add("InternetGatewayDevice.WANDevice.1.WANCommonInterfaceConfig.WANAccessType");
            varNames.Add("InternetGatewayDevice.WANDevice.1.WANCommonInterfaceConfig.WANAccessProvider");

            if(TOTR64I2DataContainer.Bonding_Exists==true)
                varNames.Add("InternetGatewayDevice.WANDevice.1.X_INTERNAL_DOWNSTREAMDUMMY");

            o_IN.ParameterNames = new string[varNames.Count];
            o_IN.ParameterNames = varNames.ToArray();

            result = null;
            if (null != TOTR64I2DataContainer.m_CRPCMethods)
            {
                result = TOTR64I2DataContainer.m_CRPCMethods.GetParameterValues(o_IN, ref o_Resp);
                if (result.eResult == TR64V2_MethodResponseFault.E_METHODRESULT.SUCCESS)
                {
                    resultStatus.methodResp = result;
                    for( i = 0; i < Convert.ToInt32(o_Resp.ParameterListLength); ++i )
                    {
                        if( o_Resp.ParameterList[i].Name == o_IN.ParameterNames[0] )
                        {
                            TOTR64I2DataContainer.m_WANAccessType = o_Resp.ParameterList[i].Value.ToString();
                            resultStatus.m_WAN_AccessType = TOTR64I2DataContainer.m_WANAccessType;
                        }
                        else if( o_Resp.ParameterList[i].Name == o_IN.ParameterNames[1] )
                        {
                            String strSomeServiceID = o_Resp.ParameterList[i].Value.ToString();
                            if (strSomeServiceID.EndsWith(".")) 
                            {
                                TOTR64I2DataContainer.m_WANAccessIPInterface = strSomeServiceID.Substring(0, strSomeServiceID.Length - 1);
                            }
                            else 
                            {
                                TOTR64I2DataContainer.m_WANAccessIPInterface = o_Resp.ParameterList[i].Value.ToString();
                            }
                        }

                        else if( o_Resp.ParameterList[i].Name == o_IN.ParameterNames[2] )
                        {
                            strFirstLightEntryTR181 = o_Resp.ParameterList[i].Value.ToString();
                            if( strFirstLightEntryTR181.EndsWith( "." ) )
                                strCompleteObject = strFirstLightEntryTR181.Substring( 0, strFirstLightEntryTR181.Length - 1 ); // cut off .
                            else
                                strCompleteObject = o_Resp.ParameterList[i].Value.ToString();
                        }
                    }
                    
                    bSuccess = true;
                    
                    TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects = new Dictionary<String,String>();

                    if( TOTR64I2DataContainer.m_WANAccessType == "DSL" )
                    {
                        TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add( "WANIPPPConnectionInterface", TOTR64I2DataContainer.m_WANAccessIPInterface );
                        
                        String strWAN_IPPPPConnection = GetChildObjectName( TOTR64I2DataContainer, "WANIPPPConnection", TOTR64I2DataContainer.m_WANAccessIPInterface );
                        TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add( "WANIPConnectionInterface", strWAN_IPPPPConnection );
                        
                        String strWanDslInterfaceConfig = GetChildObjectName( TOTR64I2DataContainer,"WANDSLInterfaceConfig", strWAN_IPPPPConnection );
                        String strWanDslLinkConfig = GetChildObjectName( TOTR64I2DataContainer,"WANDSLLinkConfig", strWanDslInterfaceConfig );
                        String strWanDslInterfaceConfig2 = GetChildObjectName( TOTR64I2DataContainer,"WANDslInterfaceConfig",strWanDslLinkConfig );
                        String strWanDslLinkConfig2 = GetChildObjectName( TOTR64I2DataContainer, "WANDslLinkConfig", strWanDslInterfaceConfig2 );
                        
                        TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add( "WANDSLInterfaceConfigTR181", strWanDslLinkConfig2 );
                        
                        String strWanDslDiagnostics = GetChildObjectName( TOTR64I2DataContainer, "WANDSLDiagnostics", strWanDslLinkConfig2 );
                        TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add( "WANDSLDiagnostics", strWanDslDiagnostics );

                        if (TOTR64I2DataContainer.LTE_Exists == true)
                            TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("Cable", "DeviceInfo.ManufacturerOUI");

                        TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("WANCommonInterfaceConfig", "Services.X_VoIP");
                        if (TOTR64I2DataContainer.Bonding_Exists == true)
                            TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("Ethernet", "DeviceInfo.MemoryStatus");
                    }
                    else if( TOTR64I2DataContainer.m_WANAccessType == "Cable" )
                    {
                        TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("WANIPPPConnectionInterface", TOTR64I2DataContainer.m_WANAccessIPInterface);
                        if (TOTR64I2DataContainer.LTE_Exists == true)
                        {
                            String strWAN_IPPPPConnection1 = GetChildObjectName(TOTR64I2DataContainer, "WNA", TOTR64I2DataContainer.m_WANAccessIPInterface);
                            String strWANCellularInterfaceConfig1 = GetChildObjectName(TOTR64I2DataContainer, "WANDSLLinkConfig", strWAN_IPPPPConnection1);
                            
                            TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("Cable", "DeviceInfo.ManufacturerOUI");
                            TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("WANCommonInterfaceConfig", "Services.X_VoIP");

                            String strWanCommonInterfaceConfig1 = GetChildObjectName(TOTR64I2DataContainer, "DeviceInfo.ManufacturerOUI", strWANCellularInterfaceConfig1);
                        }

                        if( TOTR64I2DataContainer.Bonding_Exists == true )
                            TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("Ethernet", "DeviceInfo.MemoryStatus" );

                        String strSomeLevel = "";
                        if( TOTR64I2DataContainer.Bonding_Exists == true )
                        {
                            String strSomeServiceID = strCompleteObject;
                            while( true )
                            {
                                strSomeLevel = GetChildObjectName( TOTR64I2DataContainer, "WANIPPPConnection", strSomeServiceID );
                                if( strSomeLevel.Contains( "WANIPPPConnection" ) )
                                    break;
                                strSomeLevel = GetChildObjectName( TOTR64I2DataContainer, "WNA", strSomeServiceID );
                                strSomeServiceID = strSomeLevel;
                                if( strSomeLevel == "" )
                                    break;
                            }

                            TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("WANIPConnectionInterface", strSomeLevel);

                            String strWanDslInterfaceConfig = GetChildObjectName( TOTR64I2DataContainer, "WANDSLInterfaceConfig", strSomeLevel );
                            String strWanDslLinkConfig = GetChildObjectName( TOTR64I2DataContainer, "WANDSLLinkConfig", strWanDslInterfaceConfig );
                            String strWanDslInterfaceConfig2 = GetChildObjectName( TOTR64I2DataContainer, "WANDslInterfaceConfig", strWanDslLinkConfig );
                            String strWanDslLinkConfig2 = GetChildObjectName( TOTR64I2DataContainer, "WANDslLinkConfig", strWanDslInterfaceConfig2 );
                            TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("WANDSLInterfaceConfigTR181", strWanDslLinkConfig2);

                            String strWanDslDiagnostics = GetChildObjectName( TOTR64I2DataContainer, "WANDSLDiagnostics", strWanDslLinkConfig2 );
                            TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("WANDSLDiagnostics", strWanDslDiagnostics);
                        }
                    }
                    else if( TOTR64I2DataContainer.m_WANAccessType == "Ethernet" )
                    {
                        TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add( "WANIPPPConnectionInterface", TOTR64I2DataContainer.m_WANAccessIPInterface );

                        String strSomeServiceID = TOTR64I2DataContainer.m_WANAccessIPInterface;
                        String strSomeLevel = "";
                        while( true )
                        {
                            strSomeLevel = GetChildObjectName( TOTR64I2DataContainer, "WANIPPPConnection", strSomeServiceID );
                            if( strSomeLevel.Contains( "WANIPPPConnection" ) )
                                break;
                            strSomeLevel = GetChildObjectName( TOTR64I2DataContainer, "WNA", strSomeServiceID );
                            strSomeServiceID = strSomeLevel;
                            if( strSomeServiceID == "" )
                                break;
                        }

                        TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("WANIPConnectionInterface", strSomeLevel);

                        String strWANAccessConfig = GetChildObjectName( TOTR64I2DataContainer, "WANDSLInterfaceConfig", strSomeLevel );
                        String strWANETHConfig = GetChildObjectName( TOTR64I2DataContainer, "WANDSLLinkConfig", strWANAccessConfig );
                        String strWAND_DSLETHConfigLinkConfig = GetChildObjectName( TOTR64I2DataContainer, "WANDslInterfaceConfig", strWANETHConfig );
                        String strWAND_DSLETHConfigLinkConfig2 = GetChildObjectName( TOTR64I2DataContainer, "WANDslLinkConfig", strWAND_DSLETHConfigLinkConfig );

                        TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("WANDSLInterfaceConfigTR181", strWAND_DSLETHConfigLinkConfig2);

                        String strWanDslDiagnostics = GetChildObjectName( TOTR64I2DataContainer, "WANDSLDiagnostics", strWAND_DSLETHConfigLinkConfig2 );
                        TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("WANDSLDiagnostics", strWanDslDiagnostics);

                        if (TOTR64I2DataContainer.LTE_Exists == true)
                        {
                            TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("Cable", "DeviceInfo.ManufacturerOUI");
                            TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("WANCommonInterfaceConfig", "Services.X_VoIP");
                        }

                        if (TOTR64I2DataContainer.Bonding_Exists == true)
                            TOTR64I2DataContainer.m_Dict_WAN_InterfaceObjects.Add("Ethernet", "DeviceInfo.MemoryStatus");
                    }
                    
                    bSuccess = DoGetStatus( TOTR64I2DataContainer, ref resultStatus );
                    
                }
                else
                {
                    bSuccess = false;
                    FillMethResult(result, "DoGetStatus");

                    resultStatus.m_bLastStatusSuccessfull = false;
                    resultStatus.methodResp = result;
                }
            }
            else
            {
                Debug.WriteLine( (bool)true, "DoSoap Did not get called." );
            }

            if (bSuccess == bAll)
            {
                resultStatus.m_bLastStatusSuccessfull = true;
            }
            return bSuccess;
        }

        /// <summary>
        /// Sets values for the SSID of the WLAN configuration. The data has to come from the given parameter.
        /// </summary>
        /// <param name="TOTR64I2DataCon"> the details on the TR64I2 router which contains access information for the communication </param>
        /// <param name="SSID"> the SSID of the WLAN which to  set values for </param>
        /// <param name="setParamValues">  the values from the set paramter configuration which to set </param>
        /// <param name="resultSetParam"> the result struct of the operation</param>
        /// <param name="routerpwd"> the password used to authenticate at the router </param>
        /// <param name="breakEvent"> the event on which the procedure may be cancelled</param>
        /// <returns> true if the values could be set successfully </returns>
        public bool DoSetWLAN_Data( ref TOTR64I2DataContainer TOTR64I2DataCon, String SSID, TR64I2ExtraDataWLAN setParamValues, ref TR64I2SetParamValueResult resultSetParam, string routerpwd, System.Threading.ManualResetEvent breakEvent )
        {
            String strWLANConfigurationOfAP = null;
            String strSomeWLANConfiguration_TR181 = null;
            String strRadioTR181entry = null;

            bool bSuccess = false;

            bool bAll = TOTR64I2DataCon.m_Routerproxy.Set_Break_Handle(breakEvent);

            TR64V2_MethodResponseFault result;
            SetParameterValuesResp o_Resp = new SetParameterValuesResp();
            SetParameterValuesIN o_IN = new SetParameterValuesIN();

            bool bAuth = TOTR64I2DataCon.m_Routerproxy.SetAuthenticationOptions(true, routerpwd);

            for (int i = 0; i < TOTR64I2DataCon.m_TR64I2ExtraDataWLAN.Count; ++i)
            {
                TR64I2ExtraDataWLAN o_ExtraWLAN = TOTR64I2DataCon.m_TR64I2ExtraDataWLAN[i];
                if (o_ExtraWLAN.m_S_SSID.Equals(SSID))
                {
                    strRadioTR181entry = o_ExtraWLAN.m_R_TR181Instance;
                    strSomeWLANConfiguration_TR181 = o_ExtraWLAN.m_S_TR181Instance;
                    strWLANConfigurationOfAP = o_ExtraWLAN.m_AP_TR181Instance;
                    break;
                }
            }

            if (  (!String.IsNullOrEmpty(strRadioTR181entry))
                && (!String.IsNullOrEmpty(strSomeWLANConfiguration_TR181))
                && (!String.IsNullOrEmpty(strWLANConfigurationOfAP)) 
               )
            {
                o_IN.ParameterList = new ParameterValueStruct[6];

                ParameterValueStruct newParamValue = new ParameterValueStruct();

                newParamValue.Name = String.Concat(strSomeWLANConfiguration_TR181, ".", "SSID");
                newParamValue.Value = setParamValues.m_S_SSID;
                o_IN.ParameterList[0] = newParamValue;

                newParamValue = new ParameterValueStruct();
                newParamValue.Name = String.Concat(strSomeWLANConfiguration_TR181, ".", "Enable");
                newParamValue.Value = setParamValues.m_S_Enable;
                o_IN.ParameterList[1] = newParamValue;

                newParamValue = new ParameterValueStruct();
                newParamValue.Name = String.Concat(strRadioTR181entry, ".", "Channel");
                newParamValue.Value = setParamValues.m_R_Channel;
                o_IN.ParameterList[2] = newParamValue;

                newParamValue = new ParameterValueStruct();
                newParamValue.Name = String.Concat(strWLANConfigurationOfAP, ".", "SSIDAdvertisementEnabled");
                newParamValue.Value = setParamValues.m_AP_SSIDAdvertisementEnabled;
                o_IN.ParameterList[3] = newParamValue;

                newParamValue = new ParameterValueStruct();
                newParamValue.Name = String.Concat(strWLANConfigurationOfAP, ".", "X_AVM-DE_InviteSupported");
                newParamValue.Value = setParamValues.m_AP_S_ModeEnabled;
                o_IN.ParameterList[4] = newParamValue;

                if (setParamValues.m_AP_S_ModeEnabled.Equals(Tr64Bridge.d.ah(4056)))
                {
                    newParamValue = new ParameterValueStruct();
                    newParamValue.Name = String.Concat(strWLANConfigurationOfAP, ".", "WEPKeyIndex");
                    newParamValue.Value = setParamValues.m_AP_S_WEPKey;
                    o_IN.ParameterList[5] = newParamValue;
                }
                else
                {
                    newParamValue = new ParameterValueStruct();
                    newParamValue.Name = String.Concat(strWLANConfigurationOfAP, ".", "X_AVM-DE_PSK");
                    newParamValue.Value = setParamValues.m_AP_S_Passphrase;
                    o_IN.ParameterList[5] = newParamValue;
                }


                result = null;
                if (null != TOTR64I2DataCon.m_CRPCMethods)
                {
                    result = TOTR64I2DataCon.m_CRPCMethods.SetParameterValues(o_IN, ref o_Resp);

                    if (result.eResult == TR64V2_MethodResponseFault.E_METHODRESULT.SUCCESS)
                    {
                        resultSetParam.methodResp = result;

                        bSuccess = true;
                    }
                    else
                    {
                        bSuccess = false;
                        FillMethResult(result, "DoSetWLAN_Data");
                        
                        resultSetParam.methodResp = result;
                    }


                }
            }
            else
            {
                bSuccess = false;
                resultSetParam.methodResp.eResult = TR64V2_MethodResponseFault.E_METHODRESULT.ERROR;
                resultSetParam.methodResp.strServiceMethod = "DoSetWLAN_Data() unvalid identifier string";
                resultSetParam.methodResp.faultcodeSOAP = "";
                resultSetParam.methodResp.faultstringSOAP = "";
                resultSetParam.methodResp.FaultCodeCWMP = 9003u;
                resultSetParam.methodResp.FaultStringCWMP = "Invalid Arguments";
            }

            return bSuccess;
        }
    }
}
