namespace FENLENOR
{
    using System;
    using System.Xml;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Security.Cryptography.X509Certificates;
    using System.Threading;

    using System.Runtime.InteropServices;

    using FENLENOR.SELDEREN064_I2V2_Methods;

    using FENLENOR.AsynHttpWebResponse;
    using FENLENOR.AsynHttpWebRequest;

    /// <summary>
    /// Summary description for CHTTPSOAPWebProxy
    /// This object setup the HTTP(s)SOAP connection which is indipendant from the SOAP Message protocol
    /// this object will also be used for authentification and SSL Encryption
    /// </summary>
    public sealed partial class CHTTPSOAPWebProxy : IDisposable
    {
        /// <summary>
        /// @brief flag which will define if this connection shall be authentificated
        /// </summary>
        public bool m_bwithAuthentication;
        /// <summary>
        /// @brief flag which will define if this connection shall be authentificated with this password
        /// </summary>
        public string m_strPwdforAuthentication;

        /// <summary>
        /// @brief flag which will define if this connection shall be encrypted with SSL
        /// </summary>
        public bool m_bwithhttps;
        /// <summary>
        /// @brief flag which will call the method with this throw-exit ManualResetEvent object
        /// </summary>
        public ManualResetEvent m_heventBreak;



        /// <summary>
        /// with this member the user can change the default router IP
        /// </summary>
        public string m_strRouterIP;
        /// <summary>
        /// with this member the user can change the default router port, default 49000
        /// </summary>
        public string m_strUnsecurePort;
        /// <summary>
        /// //with this member the user can change the default router port, default 49443
        /// </summary>
        public string m_strSecurePort;


        private CRouterCertificate m_RouterCertificate;

        /// <summary>
        /// @brief create a FENLENOR multiple HTTP(s)SOAP Proxy object<br />
        /// This object is a multiple connector for connecting an SOAP Message<br />
        /// The object could also break the connection to the router by receiving an extern event<br />
        /// If user plans to create thousands of this object (which is a bad idea)<br />
        /// don't create them all in the same thread, there is a threadpool which will be busy and crash the CLR<br />
        /// </summary>
        public CHTTPSOAPWebProxy m_CHTTPSOAPWebProxy = null;

        public CHTTPSOAPWebProxy()
        {
            m_CHTTPSOAPWebProxy = null;
            m_heventBreak = null;
            m_strUnsecurePort = "49000";
        }


        /// <summary>
        /// @brief set HTTPSOAP Authentification options for IGD-Router
        /// </summary>
        /// <param name="bwithAuthentication">set Authentification true or false for this HTTPSOAP connection</param>
        /// <param name="strPwdforAuthentication">set the password for Authentification</param>
        /// <param name="strIPwPort">the router IP address in "ddd.ddd.dddd.ddd:dddd" format</param>
        /// <returns>true if the connection settings are allowed</returns>
        [return: MarshalAs( UnmanagedType.U1 )]
        public bool SetTechnicalOptions([ MarshalAs( UnmanagedType.U1 )] bool bwithAuthentication, 
            string strPwdforAuthentication,
            string strIPwPort)
        {
            m_bwithAuthentication = bwithAuthentication;
            m_strPwdforAuthentication = strPwdforAuthentication;

            int index = strIPwPort.IndexOf(":");
            int len = strIPwPort.Length - index - 1;

            if(-1 != index)
            {
                m_strRouterIP = strIPwPort.Substring(0,index);
                m_strUnsecurePort = strIPwPort.Substring(index + 1,len);
            }
            else
            {
                m_strRouterIP = strIPwPort;
            }

            return true;
        }
        /// <summary>
        /// @brief set HTTPSOAP security options for IGD-Router
        /// </summary>
        /// <param name="bwithhttps">set https, SSL-Encryption, true or false for this HTTPSOAP connection</param>
        /// <param name="strSecurityPort">set the port like "49443" else the default router https port shall be used</param>
        /// <returns>true if the connection settings are allowed</returns>
        [return: MarshalAs( UnmanagedType.U1 )]
        public bool SetSecurityOptions([ MarshalAs( UnmanagedType.U1 )] bool bwithhttps, string strSecurityPort)
        {
            bool bresult = false;

            m_bwithhttps = bwithhttps;
            if(true == bwithhttps)
            {
                if(false == strSecurityPort.Equals(""))
                {
                    m_strSecurePort = strSecurityPort;
                }
            }

            return bresult;

        }

        /// <summary>
        /// @brief get HTTPSOAP security Certificate for current IGD-Router connection
        /// </summary>
        /// <param name="pCRouterCertificate">Object, which contain current IGD-Router connection certificate information</param>
        /// <returns>true if the connection is open and if the certificate pointer is passed correctly</returns>
        [return: MarshalAs( UnmanagedType.U1 )]
        public bool GetRouterCertificate(ref CRouterCertificate pCRouterCertificate)
        {
            bool bresult = false;
            if(null != m_RouterCertificate)
            {
                pCRouterCertificate = m_RouterCertificate;
                bresult = true;
            }
            return bresult;
        }


        /// <summary>
        /// @brief Invokes (issues) the SOAP Remote Procedure Call (RPC) over HTTP(s)SOAP <br />
        /// This method covers the creation of the request protocol as well as the processing <br />
        /// of the response protocol. The error handling of the protocol is also covered by this method.
        /// </summary>
        /// <param name="strServiceControlURL">the Service-Control URL, from the Device.xml schema</param>
        /// <param name="strServiceType">the Service-Type, from the Device.xml schema</param>
        /// <param name="strMethode">the Method-Name, from the Service.xml schema</param>
        /// <param name="MethodInParam">the parameter of the Service-Method-In call</param>
        /// <param name="MethodResp">the parameter of the Service-Method-Out call for the XML-creation of the response</param>
        /// <returns>the result state of the HTTPSOAP and the SOAPEnvelope in/out-protocol</returns>
        public TR64V2_MethodResponseFault InvokeSOAPMessage(
            string strServiceControlURL,
            string strServiceType,
            string strMethode, 
            TR064_I2V2_MethodIn MethodInParam,
            TR064_I2V2_MethodResponse MethodResp)
        {
            Stream receiveStream =null;
            TR64V2_MethodResponseFault MethodRetFault = new TR64V2_MethodResponseFault();


            MethodRetFault.eResult = TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_OK;
            MethodRetFault.strServiceMethod = strMethode;

            string strServiceType2 = "" + strServiceType;

            HttpWebRequest request ;         
            NetworkCredential pNetworkCredential = null;

            CredentialCache pCredCache = null;
            

            ServicePointManager.CertificatePolicy = new CRouterCertificatePolicy();
            ServicePointManager.Expect100Continue = false;//for performance enhancements
            ServicePointManager.CheckCertificateRevocationList = false;

            string myURI;


            if(true == m_bwithhttps)
            {
                if ( (m_strSecurePort != null)&&(!m_strSecurePort.Equals("")) )
                {
                    myURI = "https://" + m_strRouterIP + ":" +  m_strSecurePort;
                }
                else
                {
                    myURI = "https://" + m_strRouterIP;
                }
                myURI += strServiceControlURL;
            }
            else
            {
                myURI = "http://" + m_strRouterIP + ":" +  m_strUnsecurePort;
                myURI += strServiceControlURL;
            }
        

            Uri uri = new Uri(myURI);

            request = (HttpWebRequest) WebRequest.CreateDefault(uri);
       
            //Before you issue any request, set the Timeout property of the web request.
            //This property is set in milliseconds.
            //The 100-Continue behavior is no longer conditionally issued.


            // Get an empty WebProxy.
            request.Proxy = new WebProxy();
        
            if(true == m_bwithAuthentication)
            {
                pNetworkCredential = new NetworkCredential(TR64UserName,m_strPwdforAuthentication);
                request.Credentials = pNetworkCredential;
                request.AllowWriteStreamBuffering = true;
                request.KeepAlive = false;
            }

            if (null != pCredCache)
            {
                request.Credentials = pCredCache;
            }    

            //When you issue multiple HTTP requests from the same thread or a thread pool thread,
            //you might want to disable connection reuse and sharing by setting the KeepAlive property
            //to false on the HttpWebRequest
            request.KeepAlive = false;
            // For better performance we will use authenticate
            // -> 401 HTTP-Answer will be used to trigger a re-try with username/pwd
            request.PreAuthenticate = true;  // note: the CONNECT-method is not SOAP-conform

            request.Method = "POST"; 

            //Remember some IGD-devices are case sensitive for the ContentType attributes
            request.Accept = "text/xml"; 
            request.ContentType = "text/xml; charset=utf-8";

            request.Headers.Add("SOAPAction", strServiceType2 + "#" + strMethode);


            //BODY DATA
            System.Xml.XmlDocument strSOAPEnvelope = new System.Xml.XmlDocument();
            strSOAPEnvelope.PreserveWhitespace=true;

            XmlNode NodeenvelopeNode, NodeattributEnvelopeStyle, NodeattributeNamespace, NodeattributeNamespaceStd, NodeattributeNamespaceDevice;
            XmlNode NodeBody;

            try
            {
                // create and append the SOAPEnvelope Node
                NodeenvelopeNode = strSOAPEnvelope.CreateNode(XmlNodeType.Element, "SOAP-ENV", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");

                    XmlNode NodenodeApended = strSOAPEnvelope.AppendChild(NodeenvelopeNode);
                    //-----------------------------------------
                    // create SOAPEnvelope Node default attribute
                    NodeattributEnvelopeStyle = strSOAPEnvelope.CreateNode(XmlNodeType.Attribute, "encodingStyle", "");
                        NodeattributEnvelopeStyle.Value = "http://schemas.xmlsoap.org/soap/encoding/";
                
                    XmlNode NodenodeStyle = NodeenvelopeNode.Attributes.SetNamedItem(NodeattributEnvelopeStyle);
                    //-----------------------------------------
                    // create SOAPEnvelope NS1 NameSpace attribute
                    NodeattributeNamespace = strSOAPEnvelope.CreateNode(XmlNodeType.Attribute, "xmlns", "NS1", "http://www.w3.org/2000/xmlns/");
                        NodeattributeNamespace.Value = "urn:schemas-upnp-org:service:WANPPPConnection:1";
                
                    XmlNode NodeNS1 = NodeenvelopeNode.Attributes.SetNamedItem(NodeattributeNamespace);
                    //-----------------------------------------         
                    // create SOAPEnvelope NSU NameSpace attribute
                    NodeattributeNamespaceStd = strSOAPEnvelope.CreateNode(XmlNodeType.Attribute, "xmlns", "NSU", "http://www.w3.org/2000/xmlns/");
                        NodeattributeNamespaceStd.Value = "urn:schemas-upnp-org:service";

                    XmlNode NodeNSU = NodeenvelopeNode.Attributes.SetNamedItem(NodeattributeNamespaceStd);
                    //-----------------------------------------
                    // create SOAPEnvelope device NameSpace attribute
                    NodeattributeNamespaceDevice = strSOAPEnvelope.CreateNode(XmlNodeType.Attribute, "xmlns", "NS2", "http://www.w3.org/2000/xmlns/");
                        NodeattributeNamespaceDevice.Value = "urn:dslforum-org:service";

                    XmlNode NodeNS2 = NodeenvelopeNode.Attributes.SetNamedItem(NodeattributeNamespaceDevice);
                    //-----------------------------------------
                    // create and append the SOAPBody Node
                    NodeBody = strSOAPEnvelope.CreateNode(XmlNodeType.Element,"SOAP-ENV", "Body", "http://schemas.xmlsoap.org/soap/envelope/");

                    XmlNode NodeBodyAppended = NodeenvelopeNode.AppendChild(NodeBody);
                    //-----------------------------------------
                    bool bMethodInParam_Created = MethodInParam.CreateXML(ref NodeBody,strSOAPEnvelope);

            }
            catch(Exception)
            {
                
            }


            //-- asnyc
            CAsynHttpWebRequest objAsyncRequest = new CAsynHttpWebRequest(m_heventBreak);
            int lAsyncShutDown = 10000;
            try
            {
                bool bAsyncRequest_Created = objAsyncRequest.MakeAsyncRequest(request, ref lAsyncShutDown,strSOAPEnvelope);
            }
            catch (WebException)
            {
            }
            catch (Exception)
            {
            }

            if(1 == lAsyncShutDown)//--if the user called a break, lAsyncShutDown is 1
            {
                MethodRetFault.eResult =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_USERBREAK;
                return MethodRetFault;
            }


            //-----
            // In .NET Service-point objects maintain the state of connections and coordinate making new connections. 
            // They monitor problems with a connection and do not allow the use of a connection that 
            // appears to be unsatisfactory. Service-point objects can support any number of connections
            // There is a default connection  limit of two connections. To change the connection limit,
            // the ConnectionLimit property can be set after creation of the webrequest object.
            //
            // To set the maximum idle time (in milliseconds) of a Service Point object, use the MaxIdleTime property.
            // If the default value 100 seconds is too long it can be reset - only before the first connection is spawned
            // from the thread the time value will be effective.

            ServicePoint pServicePoint = request.ServicePoint;
            if (pServicePoint != null)
            {
                if (pServicePoint.MaxIdleTime > 2000)
                {
                    pServicePoint.MaxIdleTime = 2000;
                }
                if (pServicePoint.ConnectionLimit < 4)
                {
                    pServicePoint.ConnectionLimit = 4;
                }
            }
            //-----

            XmlDocument doc = new System.Xml.XmlDocument();

            request.PreAuthenticate = true;

            request.Timeout = 30000;

            //async response
            CAsynHttpWebResponse objAsyncResponse = new CAsynHttpWebResponse(m_heventBreak);

            int lErrorRequest = 10000;


            try
            {
                TextReader stream = objAsyncResponse.MakeAsyncResponse(request, ref lErrorRequest);

                if(1 == lErrorRequest)//--if the user called a break, lErrorRequest is 1
                {
                    MethodRetFault.eResult =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_USERBREAK;
                    return MethodRetFault;
                }

                if(258 == lErrorRequest)//--if the wait timed out, lErrorRequest is 258
                {
                    MethodRetFault.eResult =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_WEBEXCEPTIONNOSOAPFAULTPACKET;
                    return MethodRetFault;
                }

                if (null != stream)
                {
                    doc.Load(stream);
                }

                ServicePoint pServicePoint3 = request.ServicePoint;
                if (null!=pServicePoint3)
                {
                   X509Certificate myCertificate = pServicePoint3.Certificate;
                    if (null!=myCertificate)
                    {
                        if( null == m_RouterCertificate)
                        {
                            m_RouterCertificate = new CRouterCertificate();
                        }
                        
                        if (null != m_RouterCertificate )
                        {       
                            m_RouterCertificate.strName=myCertificate.Subject;
                            m_RouterCertificate.strIssuerName=myCertificate.Issuer;
                            m_RouterCertificate.strEffectiveDate = myCertificate.GetEffectiveDateString();
                            m_RouterCertificate.strExpirationDate = myCertificate.GetExpirationDateString();
                            m_RouterCertificate.strFormat = myCertificate.GetFormat();
                            m_RouterCertificate.strFingerPrint = myCertificate.GetCertHashString();
                            m_RouterCertificate.strKeyAlgorithm = myCertificate.GetKeyAlgorithm();
                            m_RouterCertificate.strKeyAlgorithmParameters = myCertificate.GetKeyAlgorithmParametersString();
                            m_RouterCertificate.strPublicKey = myCertificate.GetPublicKeyString();
                            m_RouterCertificate.strRawCertData = myCertificate.GetRawCertDataString();
                            m_RouterCertificate.strSerialNumber = myCertificate.GetSerialNumberString();
                        }
                    } 
                }

                XmlNodeList faultList=doc.GetElementsByTagName("Fault","http://schemas.xmlsoap.org/soap/envelope/");

                if(0!=faultList.Count)
                {
                    MethodRetFault.DecodeXML(doc);
                    MethodRetFault.eResult  =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_CPEERROR;
                    return MethodRetFault;
                }
                else
                {
                    MethodRetFault.eResult =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_OK;
                }

                //to be eventually overriden
                bool bMethodRespXML_Parser_result = MethodResp.DecodeXML(doc);
            }
            catch(WebException wex) //https, shall catch WebException: The underlying connection was closed
            {

                ServicePoint pServicePoint3 = request.ServicePoint; 
                if (null!=pServicePoint3)
                {  
                    X509Certificate myCertificate = pServicePoint3.Certificate;
                    if (null!=myCertificate)
                    {
                        if( null == m_RouterCertificate)
                        {
                            m_RouterCertificate = new CRouterCertificate();
                        }
                        
                        if (null != m_RouterCertificate )
                        {       
                            m_RouterCertificate.strName=myCertificate.Subject;
                            m_RouterCertificate.strIssuerName=myCertificate.Issuer;
                            m_RouterCertificate.strEffectiveDate = myCertificate.GetEffectiveDateString();
                            m_RouterCertificate.strExpirationDate = myCertificate.GetExpirationDateString();
                            m_RouterCertificate.strFormat = myCertificate.GetFormat();
                            m_RouterCertificate.strFingerPrint = myCertificate.GetCertHashString();
                            m_RouterCertificate.strKeyAlgorithm = myCertificate.GetKeyAlgorithm();
                            m_RouterCertificate.strKeyAlgorithmParameters = myCertificate.GetKeyAlgorithmParametersString();
                            m_RouterCertificate.strPublicKey = myCertificate.GetPublicKeyString();
                            m_RouterCertificate.strRawCertData = myCertificate.GetRawCertDataString();
                            m_RouterCertificate.strSerialNumber = myCertificate.GetSerialNumberString();
                        }
                    } 
                }

                WebResponse resp = wex.Response;
                try
                {
                    HttpWebResponse http_e= wex.Response as HttpWebResponse;
                    WebHeaderCollection pHeaderCollection = http_e.Headers;

                    if(http_e.StatusCode == HttpStatusCode.Unauthorized)
                    {
                         MethodRetFault.faultcodeSOAP = wex.Message;
                        MethodRetFault.eResult =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_AUTHORIZATION_ERROR;                     
                    }
                    else
                    {
                        receiveStream= resp.GetResponseStream();

                        if(http_e.StatusCode == HttpStatusCode.InternalServerError)//-- 500 HTTP packet
                        {
                            //-- service-methode fault-response,  trying to read back : xml response block
                            doc.Load(receiveStream);
                            XmlNodeList faultList2=doc.GetElementsByTagName("Fault","http://schemas.xmlsoap.org/soap/envelope/");

                            if(1 == faultList2.Count)//--SOAP response packet
                            {
                                bool bMethodRespXML_Parser_result = MethodRetFault.DecodeXML(doc);
                                MethodRetFault.eResult =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_CPEERROR;
                            }
                        }
                        else
                        {
                            MethodRetFault.eResult =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_WEBEXCEPTIONNOSOAPFAULTPACKET;
                            MethodRetFault.faultcodeSOAP="WEBEXCEPTION_HTTP_BADREQUESTPACKET_400";
                        }
                    }
                }
                catch (System.Exception )
                {
                    MethodRetFault.eResult =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_WEBEXCEPTIONNOSOAPFAULTPACKET;
                    MethodRetFault.faultcodeSOAP="WEBEXCEPTIONNOSOAPFAULTPACKET";
                }
            }
            catch (System.Net.ProtocolViolationException)
            {
                MethodRetFault.eResult =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_PROTOCOLVIOLATIONEXEPTION;
                MethodRetFault.faultcodeSOAP="METHODRESULT_PROTOCOLVIOLATIONEXEPTION";
            }
            catch (System.InvalidOperationException)
            {
                MethodRetFault.eResult =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_INVALIDOPERATIONEXEPTION;
                MethodRetFault.faultcodeSOAP="METHODRESULT_INVALIDOPERATIONEXEPTION";
            }
            catch (System.Xml.XmlException)
            {
                MethodRetFault.eResult =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_INVALIDOPERATIONEXEPTION;
                MethodRetFault.faultcodeSOAP="METHODRESULT_XMLINVALIDOPERATIONEXEPTION";
            }
            catch (System.NullReferenceException)
            {
                MethodRetFault.eResult =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_INVALIDOPERATIONEXEPTION;
                MethodRetFault.faultcodeSOAP="METHODRESULT_NULLREFERENCEEXCEPTION";
            }
            catch (System.Exception)
            {
                MethodRetFault.eResult =  TR64V2_MethodResponseFault.E_METHODRESULT.METHODRESULT_INVALIDOPERATIONEXEPTION;
                MethodRetFault.faultcodeSOAP="METHODRESULT_OTHERINVALIDOPERATIONEXEPTION";
            }
            finally
            {
                if (receiveStream != null)
                {
                    receiveStream.Close();
                }
            }

            return MethodRetFault;
        }

        /// <summary>
        /// set or reset the Break_Handle in this particular object<br />
        /// @brief change the Break_Handle, for the reset of the object, use: null
        /// </summary>
        /// <param name="heventBreak">the Break_Handle manualresetevent, if that parameter is null, then the Break_Handle is reseted</param>
        /// <returns>if the Break_Handle has been changed successfully</returns>
        [return: MarshalAs( UnmanagedType.U1 )]
        public bool Set_Break_Handle(ManualResetEvent heventBreak)
        {
            m_heventBreak = heventBreak;
            return true;
        }

        // perform the destroy of this object
        private void DestroyObject()
        {

        }

        /// <summary>
        /// @brief free the CHTTPSOAPWebProxy from memory
        /// the connection shall be released
        /// </summary>
        public void DestroyCHTTPSOAPWebProxy()
        {
            if (null != m_CHTTPSOAPWebProxy)
            {
                m_CHTTPSOAPWebProxy = null; // avoid double deletes
            }
        }



        /// <summary>
        /// in this stage not debugger engine supported yet
        /// </summary>
        public static void  logstring(string strlog)
        {
        }


        /// <summary>
        /// will be performed when the user release this object
        /// </summary>
        /// <param name="disposing">if the dispose called from a user or the finilizer</param>
        protected void Dispose([ MarshalAs( UnmanagedType.U1 )] bool disposing)
        {
 
            // if disposing equals true, the method has been called directly
            // or indirectly by a user's code. Managed and unmanaged resources
            // can be disposed.
            if(disposing)
            {
                DestroyObject();
            }

        }
 

        /// <summary>
        /// @brief use this method to dispose the object instead of the dtor
        /// </summary>
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
