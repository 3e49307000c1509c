namespace FENLENOR
{
    using System;
    using System.Collections.Specialized;
    using System.IO;
    using System.Net;
    using System.Xml;

    using FENLENOR.AsynHttpWebRequest;
    using FENLENOR.AsynHttpWebResponse;

    public sealed partial class CHTTPSOAPWebProxy
    {
        private const string SOAPEnvelopeNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        /// <summary>
        /// The user name sent with the router password (TR-064's configuration user). An empty name
        /// makes the HTTP client send no credentials at all.
        /// </summary>
        private const string TR64UserName = "dslf-config";

        /// <summary>
        /// Invokes one TR-064 action the way the RPC overload does: builds the envelope with the action
        /// element (namespace = service type) and one child per in-argument, posts it over HTTP(S) with
        /// the options set on this proxy, and fills outValues with the text of the response children
        /// named in outNames, in that order (null for a child that is missing). A SOAP fault in an HTTP 500
        /// answer gives ACTIONRESULT_CPEERROR with the UPnP errorCode and errorDescription.
        /// </summary>
        public CTOTR64ActionResult InvokeSOAPMessage(string strServiceControlURL, string strServiceType, string strAction,
            StringCollection inNames, StringCollection inValues, StringCollection outNames, StringCollection outValues)
        {
            CTOTR64ActionResult result = new CTOTR64ActionResult();
            result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK;
            result.strServiceMethod = strAction;

            // The service proxies that CRouterProxy creates carry their whole service-list fragment
            // ("<service><serviceType>urn:...</serviceType>...") as service type: the URN is taken from it.
            const string TypeTag = "<serviceType>";
            int typeStart = strServiceType.IndexOf(TypeTag, StringComparison.Ordinal);
            if (typeStart >= 0)
            {
                typeStart += TypeTag.Length;
                strServiceType = strServiceType.Substring(typeStart, strServiceType.IndexOf("</serviceType>", typeStart, StringComparison.Ordinal) - typeStart);
            }

            ServicePointManager.CertificatePolicy = new CRouterCertificatePolicy();
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.CheckCertificateRevocationList = false;

            string myURI;
            if (true == m_bwithhttps)
            {
                myURI = ((m_strSecurePort != null) && (!m_strSecurePort.Equals("")))
                    ? "https://" + m_strRouterIP + ":" + m_strSecurePort
                    : "https://" + m_strRouterIP;
            }
            else
            {
                myURI = "http://" + m_strRouterIP + ":" + m_strUnsecurePort;
            }
            myURI += strServiceControlURL;

            HttpWebRequest request = (HttpWebRequest)WebRequest.CreateDefault(new Uri(myURI));
            request.Proxy = new WebProxy();
            if (true == m_bwithAuthentication)
            {
                request.Credentials = new NetworkCredential(TR64UserName, m_strPwdforAuthentication);
                request.AllowWriteStreamBuffering = true;
            }
            request.KeepAlive = false;
            request.PreAuthenticate = true;
            request.Method = "POST";
            request.Accept = "text/xml";
            request.ContentType = "text/xml; charset=utf-8";
            request.Headers.Add("SOAPAction", strServiceType + "#" + strAction);
            request.Timeout = 30000;

            XmlDocument envelope = new XmlDocument();
            XmlElement envelopeNode = envelope.CreateElement("SOAP-ENV", "Envelope", SOAPEnvelopeNamespace);
            envelope.AppendChild(envelopeNode);
            envelopeNode.SetAttribute("encodingStyle", SOAPEnvelopeNamespace, "http://schemas.xmlsoap.org/soap/encoding/");
            XmlElement bodyNode = envelope.CreateElement("SOAP-ENV", "Body", SOAPEnvelopeNamespace);
            envelopeNode.AppendChild(bodyNode);
            XmlElement actionNode = envelope.CreateElement("u", strAction, strServiceType);
            bodyNode.AppendChild(actionNode);
            for (int i = 0; i < inNames.Count; i++)
            {
                XmlElement argNode = envelope.CreateElement(inNames[i]);
                argNode.InnerText = (i < inValues.Count && inValues[i] != null) ? inValues[i] : "";
                actionNode.AppendChild(argNode);
            }

            Stream receiveStream = null;
            try
            {
                int lAsyncShutDown = 10000;
                CAsynHttpWebRequest objAsyncRequest = new CAsynHttpWebRequest(m_heventBreak);
                objAsyncRequest.MakeAsyncRequest(request, ref lAsyncShutDown, envelope);
                if (1 == lAsyncShutDown)
                {
                    result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_USERBREAK;
                    return result;
                }

                int lErrorRequest = 10000;
                CAsynHttpWebResponse objAsyncResponse = new CAsynHttpWebResponse(m_heventBreak);
                TextReader stream = objAsyncResponse.MakeAsyncResponse(request, ref lErrorRequest);
                if (1 == lErrorRequest)
                {
                    result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_USERBREAK;
                    return result;
                }
                if (258 == lErrorRequest || null == stream)
                {
                    result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_WEBEXCEPTIONNOSOAPFAULTPACKET;
                    return result;
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(stream);
                if (!DecodeActionFault(doc, result))
                {
                    XmlNodeList responseNodes = doc.GetElementsByTagName(strAction + "Response", strServiceType);
                    if (0 == responseNodes.Count)
                    {
                        result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_EXPECTEDVALUENOTFOUND;
                        return result;
                    }
                    for (int i = 0; i < outNames.Count; i++)
                    {
                        string value = null;
                        foreach (XmlNode child in responseNodes[0].ChildNodes)
                        {
                            if (child.NodeType == XmlNodeType.Element && child.LocalName == outNames[i])
                            {
                                value = child.InnerText;
                                break;
                            }
                        }
                        outValues.Add(value);
                    }
                }
            }
            catch (WebException wex)
            {
                HttpWebResponse httpResponse = wex.Response as HttpWebResponse;
                if (null != httpResponse && httpResponse.StatusCode == HttpStatusCode.Unauthorized)
                {
                    result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_AUTHORIZATION_ERROR;
                    result.strSOAPFaultstring = wex.Message;
                }
                else if (null != httpResponse && httpResponse.StatusCode == HttpStatusCode.InternalServerError)
                {
                    result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_WEBEXCEPTIONNOSOAPFAULTPACKET;
                    try
                    {
                        receiveStream = httpResponse.GetResponseStream();
                        XmlDocument doc = new XmlDocument();
                        doc.Load(receiveStream);
                        DecodeActionFault(doc, result);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_WEBEXCEPTIONNOSOAPFAULTPACKET;
                    result.strSOAPFaultstring = wex.Message;
                }
            }
            catch (ProtocolViolationException e)
            {
                result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_PROTOCOLVIOLATIONEXEPTION;
                result.strSOAPFaultstring = e.Message;
            }
            catch (Exception e)
            {
                result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_INVALIDOPERATIONEXEPTION;
                result.strSOAPFaultstring = e.Message;
            }
            finally
            {
                if (receiveStream != null)
                {
                    receiveStream.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Reads a SOAP fault into the result (faultstring, UPnPError errorCode and errorDescription) and
        /// marks it ACTIONRESULT_CPEERROR. Returns false when the document holds no fault.
        /// </summary>
        private static bool DecodeActionFault(XmlDocument doc, CTOTR64ActionResult result)
        {
            if (0 == doc.GetElementsByTagName("Fault", SOAPEnvelopeNamespace).Count)
            {
                return false;
            }
            result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CPEERROR;
            foreach (XmlNode node in doc.GetElementsByTagName("*"))
            {
                if (node.LocalName == "faultstring")
                {
                    result.strSOAPFaultstring = node.InnerText;
                }
                else if (node.LocalName == "errorCode")
                {
                    uint code;
                    if (uint.TryParse(node.InnerText.Trim(), out code))
                    {
                        result.ulTR64Errorcode = code;
                    }
                }
                else if (node.LocalName == "errorDescription")
                {
                    result.strTR64Errordescription = node.InnerText;
                }
            }
            return true;
        }

        /// <summary>
        /// This proxy keeps no configuration session of its own: the session ID travels only as the
        /// in-argument of DeviceConfig.ConfigurationStarted. There is nothing to reset.
        /// </summary>
        public void ResetConfigurationSessionID()
        {
        }
    }
}
