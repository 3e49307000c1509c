// Stand-in for a TR-064 router (a device is not rebuilt here): a plain server on 127.0.0.1 for runs
// and tests of the router agents. It answers SSDP M-SEARCH for the InternetGatewayDevice, serves the
// device description (service list and URLBase), and answers the SOAP actions the agents call, over
// HTTP and, on the port GetSecurityPort names, over HTTPS with its own self-signed certificate.
// The configuring actions (setters, configuration session, connection control, reading the keys) are
// answered only over HTTPS with HTTP Basic authentication by the router password (any user name);
// over plain HTTP they fault with 606. Setters keep what they set; faults are HTTP 500 with a
// UPnP error code (713 after the last phone jack or outbound number, 401 for an unknown action).
// The I2 RPC service (SELDEREN064:2 at "/") keeps a parameter table: SetParameterValues stores,
// GetParameterValues answers from it, a partial path (a name ending in '.') with all the parameters
// whose names start with it, and a parameter it does not hold with 0. The table names the I2 agent's
// hidden paths as its string-table stand-in spells them ("#" + id + ".", see Tr64Bridge.d in 034). Its
// response element names are the ones the I2 client reads, which the client's string-table stand-in
// gives as "_" + id (see Common.EmbeddedResource in 031); they are not the names a real router uses.
namespace StandInRouter
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Security;
    using System.Net.Sockets;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Threading;
    using System.Xml;

    public sealed class StandInRouter : IDisposable
    {
        public const string DeviceType = "urn:dslforum-org:device:InternetGatewayDevice:1";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string RpcServiceType = "urn:dslforum-org:service:SELDEREN064:2";

        /// <summary>Control URL and short service name of every TR-064 service of the description.</summary>
        private static readonly string[,] Services =
        {
            { "DeviceInfo", "/upnp/control/deviceinfo" },
            { "DeviceConfig", "/upnp/control/deviceconfig" },
            { "WLANConfiguration", "/upnp/control/wlanconfig" },
            { "WANPPPConnection", "/upnp/control/wanpppc-pppoeilnkc0" },
            { "WANDSLInterfaceConfig", "/upnp/control/wandslifconfig1" },
            { "X_VoIP", "/upnp/control/x_voip" },
            { "WANCommonInterfaceConfig", "/upnp/control/wancommonifcfg1" },
            { "X_WANDeviceConfig", "/upnp/control/x_wan_scj" },
        };

        /// <summary>The out-arguments of each answered action ("Service#Action").</summary>
        private static readonly Dictionary<string, string[]> OutArguments = new Dictionary<string, string[]>
        {
            { "DeviceInfo#GetInfo", new[] { "NewManufacturerName", "NewManufacturerOUI", "NewModelName", "NewDescription", "NewSerialNumber", "NewSoftwareVersion", "NewHardwareVersion", "NewSpecVersion", "NewProvisioningCode", "NewUpTime" } },
            { "DeviceInfo#GetSecurityPort", new[] { "NewSecurityPort" } },
            { "DeviceConfig#X_GenerateUUID", new[] { "NewUUID" } },
            { "DeviceConfig#ConfigurationStarted", new string[0] },
            { "DeviceConfig#ConfigurationFinished", new[] { "NewStatus" } },
            { "WLANConfiguration#GetInfo", new[] { "NewEnable", "NewStatus", "NewMaxBitRate", "NewChannel", "NewSSID", "NewBeaconType", "NewMACAddressControlEnabled", "NewStandard", "NewBSSID", "NewBasicEncryptionModes", "NewBasicAuthenticationMode", "NewMaxCharsSSID", "NewMinCharsSSID", "NewAllowedCharsSSID", "NewMinCharsPSK", "NewMaxCharsPSK", "NewAllowedCharsPSK" } },
            { "WLANConfiguration#GetInfoEx", new[] { "NewEnable", "NewStatus", "NewMaxBitRate", "NewChannel", "NewSSID", "NewBeaconType", "NewMACAddressControlEnabled", "NewStandard", "NewBSSID", "NewBasicEncryptionModes", "NewBasicAuthenticationMode", "NewMaxCharsSSID", "NewMinCharsSSID", "NewAllowedCharsSSID", "NewMinCharsPSK", "NewMaxCharsPSK", "NewAllowedCharsPSK", "NewMinCharsKeyPassphrase", "NewMaxCharsKeyPassphrase", "NewAllowedCharsKeyPassphrase" } },
            { "WLANConfiguration#GetBeaconAdvertisement", new[] { "NewBeaconAdvertisementEnabled" } },
            { "WLANConfiguration#GetSecurityKeys", new[] { "NewWEPKey0", "NewWEPKey1", "NewWEPKey2", "NewWEPKey3", "NewPreSharedKey", "NewKeyPassphrase" } },
            { "WLANConfiguration#GetChannelInfo", new[] { "NewChannel", "NewPossibleChannels" } },
            { "WLANConfiguration#SetEnable", new string[0] },
            { "WLANConfiguration#SetBeaconAdvertisement", new string[0] },
            { "WLANConfiguration#SetSSID", new string[0] },
            { "WLANConfiguration#SetBeaconType", new string[0] },
            { "WLANConfiguration#SetSecurityKeys", new string[0] },
            { "WLANConfiguration#SetChannel", new string[0] },
            { "WANPPPConnection#GetInfo", new[] { "NewEnable", "NewConnectionType", "NewPossibleConnectionTypes", "NewConnectionStatus", "NewName", "NewUptime", "NewUpstreamMaxBitRate", "NewDownstreamMaxBitRate", "NewLastConnectionError", "NewLastAuthErrorInfo", "NewConnectionTrigger", "NewRSIPAvailable", "NewNATEnabled", "NewUserName", "NewExternalIPAddress", "NewMACAddress", "NewDNSEnabled", "NewDNSOverrideAllowed", "NewDNSServers", "NewTransportType", "NewPPPoEACName", "NewPPPoEServiceName", "NewRouteProtocolRx", "NewMaxCharsUsername", "NewMinCharsUsername", "NewAllowedCharsUsername", "NewMinCharsPassword", "NewMaxCharsPassword", "NewAllowedCharsPassword" } },
            { "WANPPPConnection#GetStatusInfo", new[] { "NewConnectionStatus", "NewLastConnectionError", "NewUptime" } },
            { "WANPPPConnection#GetStatusInfoEx", new[] { "NewConnectionStatus", "NewLastConnectionError", "NewUptime", "NewLastAuthErrorInfo" } },
            { "WANPPPConnection#GetExternalIPAddress", new[] { "NewExternalIPAddress" } },
            { "WANPPPConnection#RequestConnection", new string[0] },
            { "WANPPPConnection#ForceTermination", new string[0] },
            { "WANDSLInterfaceConfig#GetInfo", new[] { "NewEnable", "NewStatus", "NewUpstreamCurrRate", "NewDownstreamCurrRate", "NewUpstreamMaxRate", "NewDownstreamMaxRate", "NewUpstreamNoiseMargin", "NewDownstreamNoiseMargin", "NewUpstreamAttenuation", "NewDownstreamAttenuation", "NewUpstreamPower", "NewDownstreamPower", "NewATURVendor", "NewATURCountry" } },
            { "X_VoIP#GetUsableOutbound", new[] { "NewUsableNumber" } },
            { "X_VoIP#GetUsedOutbound", new[] { "NewPrioNumber", "NewAlternativeOneNumber", "NewAlternativeTwoNumber" } },
            { "WANCommonInterfaceConfig#GetCommonLinkProperties", new[] { "NewWANAccessType", "NewLayer1UpstreamMaxBitRate", "NewLayer1DownstreamMaxBitRate", "NewPhysicalLinkStatus" } },
            { "WANCommonInterfaceConfig#GetTotalBytesSent", new[] { "NewTotalBytesSent" } },
            { "WANCommonInterfaceConfig#GetTotalBytesReceived", new[] { "NewTotalBytesReceived" } },
            { "X_WANDeviceConfig#GetWANAccessMode", new[] { "NewWANAccessMode" } },
        };

        /// <summary>Actions that change the router or reveal keys: over plain HTTP they fault with 606.</summary>
        private static readonly HashSet<string> ConfiguringActions = new HashSet<string>
        {
            "X_GenerateUUID", "ConfigurationStarted", "ConfigurationFinished", "GetSecurityKeys", "SetEnable",
            "SetBeaconAdvertisement", "SetSSID", "SetBeaconType", "SetSecurityKeys", "SetChannel",
            "RequestConnection", "ForceTermination", "SetParameterValues",
        };

        /// <summary>State variables per service, as the setters leave them.</summary>
        public readonly Dictionary<string, Dictionary<string, string>> State = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>X_VoIP outbound numbers, by table index.</summary>
        public readonly List<string> UsableNumbers = new List<string> { "Automatisch", "ISDN 0301111", "SIP 0302222", "analoges Festnetz" };
        /// <summary>X_VoIP phone jacks: prio, first and second alternative number.</summary>
        public readonly List<string[]> PhoneJacks = new List<string[]> { new[] { "0302222", "0301111", "" }, new[] { "0301111", "", "" } };
        /// <summary>The I2 parameter table: name to string, uint, int or bool value.</summary>
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
        /// <summary>Set by a test: the action named faults with the UPnP error code given.</summary>
        public readonly Dictionary<string, int> FaultActions = new Dictionary<string, int>();
        /// <summary>Set by a test: the action named is answered only after this many milliseconds.</summary>
        public readonly Dictionary<string, int> DelayActions = new Dictionary<string, int>();
        private readonly List<string> m_requests = new List<string>();

        public string Password;
        public int SsdpPort { get; private set; }
        public int HttpPort { get; private set; }
        public int HttpsPort { get; private set; }
        public string Location { get { return "http://127.0.0.1:" + HttpPort + "/tr64desc.xml"; } }

        private readonly object m_lock = new object();
        private readonly X509Certificate2 m_certificate;
        private TcpListener m_http;
        private TcpListener m_https;
        private UdpClient m_ssdp;
        private volatile bool m_stopped;

        public StandInRouter(string password)
        {
            Password = password;
            using (Stream pfx = typeof(StandInRouter).Assembly.GetManifestResourceStream("router.pfx"))
            {
                byte[] data = new byte[pfx.Length];
                pfx.Read(data, 0, data.Length);
                m_certificate = new X509Certificate2(data, "router");
            }
            Set("DeviceInfo", "NewManufacturerName", "Stand-in", "NewManufacturerOUI", "000000", "NewModelName", "Stand-in Router",
                "NewDescription", "TR-064 stand-in router", "NewSerialNumber", "SN-4711", "NewSoftwareVersion", "1.0.4711",
                "NewHardwareVersion", "1", "NewSpecVersion", "1.0", "NewProvisioningCode", "000.000.000.000", "NewUpTime", "3600");
            Set("DeviceConfig", "NewStatus", "ChangesApplied");
            Set("WLANConfiguration", "NewEnable", "1", "NewStatus", "Up", "NewMaxBitRate", "Auto", "NewChannel", "6", "NewSSID", "StandIn",
                "NewBeaconType", "11i", "NewMACAddressControlEnabled", "0", "NewStandard", "g", "NewBSSID", "02:00:00:00:00:02",
                "NewBasicEncryptionModes", "None", "NewBasicAuthenticationMode", "None", "NewMaxCharsSSID", "32", "NewMinCharsSSID", "1",
                "NewAllowedCharsSSID", "", "NewMinCharsPSK", "64", "NewMaxCharsPSK", "64", "NewAllowedCharsPSK", "0123456789ABCDEFabcdef",
                "NewMinCharsKeyPassphrase", "8", "NewMaxCharsKeyPassphrase", "63", "NewAllowedCharsKeyPassphrase", "",
                "NewBeaconAdvertisementEnabled", "1", "NewWEPKey0", "", "NewWEPKey1", "", "NewWEPKey2", "", "NewWEPKey3", "",
                "NewPreSharedKey", "", "NewKeyPassphrase", "standin-passphrase", "NewPossibleChannels", "1-13");
            Set("WANPPPConnection", "NewEnable", "1", "NewConnectionType", "IP_Routed", "NewPossibleConnectionTypes", "IP_Routed",
                "NewConnectionStatus", "Connected", "NewName", "Internet", "NewUptime", "1800", "NewUpstreamMaxBitRate", "1024000",
                "NewDownstreamMaxBitRate", "16384000", "NewLastConnectionError", "ERROR_NONE", "NewLastAuthErrorInfo", "",
                "NewConnectionTrigger", "AlwaysOn", "NewRSIPAvailable", "0", "NewNATEnabled", "1", "NewUserName", "user@provider",
                "NewExternalIPAddress", "198.51.100.7", "NewMACAddress", "02:00:00:00:00:01", "NewDNSEnabled", "1",
                "NewDNSOverrideAllowed", "0", "NewDNSServers", "198.51.100.53", "NewTransportType", "PPPoE", "NewPPPoEACName", "",
                "NewPPPoEServiceName", "", "NewRouteProtocolRx", "Off", "NewMaxCharsUsername", "128", "NewMinCharsUsername", "1",
                "NewAllowedCharsUsername", "", "NewMinCharsPassword", "1", "NewMaxCharsPassword", "128", "NewAllowedCharsPassword", "");
            Set("WANDSLInterfaceConfig", "NewEnable", "1", "NewStatus", "Up", "NewUpstreamCurrRate", "1024", "NewDownstreamCurrRate", "16384",
                "NewUpstreamMaxRate", "1200", "NewDownstreamMaxRate", "18000", "NewUpstreamNoiseMargin", "60", "NewDownstreamNoiseMargin", "70",
                "NewUpstreamAttenuation", "20", "NewDownstreamAttenuation", "30", "NewUpstreamPower", "120", "NewDownstreamPower", "130",
                "NewATURVendor", "STDI", "NewATURCountry", "0");
            Set("WANCommonInterfaceConfig", "NewWANAccessType", "DSL", "NewLayer1UpstreamMaxBitRate", "1200000",
                "NewLayer1DownstreamMaxBitRate", "18000000", "NewPhysicalLinkStatus", "Up", "NewTotalBytesSent", "123456",
                "NewTotalBytesReceived", "654321");
            Set("X_WANDeviceConfig", "NewWANAccessMode", "DSL");
            Set("X_VoIP");
            Parameters["InternetGatewayDevice.DeviceInfo.SerialNumber"] = "SN-4711";
            Parameters["InternetGatewayDevice.DeviceInfo.ModelName"] = "Stand-in Router";
            Parameters["InternetGatewayDevice.DeviceInfo.SoftwareVersion"] = "1.0.4711";
            Parameters["InternetGatewayDevice.LANDevice.1.WLANConfiguration.NumberOfEntries"] = 1u;
            Parameters["InternetGatewayDevice.LANDevice.1.WLANConfiguration.SSIDNumberOfEntries"] = 1u;
            Parameters["InternetGatewayDevice.LANDevice.1.WLANConfiguration.RadioNumberOfEntries"] = 1u;
            Parameters["InternetGatewayDevice.Services.X_VoIP.NumberOfEntries"] = 1u;
            Parameters["InternetGatewayDevice.WANDevice.1.WANCommonInterfaceConfig.WANAccessType"] = "DSL";
            Parameters["InternetGatewayDevice.WANDevice.1.WANCommonInterfaceConfig.WANAccessProvider"] = "InternetGatewayDevice.WANDevice.1.WANConnectionDevice.1.WANPPPConnection.1.";
            // Access point 1 refers to SSID 1; interface stack entry 1 has SSID 1 as higher and radio 1 as lower layer.
            Parameters["#6989.1#7038."] = "#6875.1";
            Parameters["#6476.1#6570."] = "#6875.1";
            Parameters["#6476.1#6595."] = "#6739.1";
        }

        private void Set(string service, params string[] pairs)
        {
            Dictionary<string, string> vars;
            if (!State.TryGetValue(service, out vars))
            {
                vars = new Dictionary<string, string>();
                State[service] = vars;
            }
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                vars[pairs[i]] = pairs[i + 1];
            }
        }

        /// <summary>
        /// Opens the HTTP and HTTPS listeners on free ports of 127.0.0.1 and the SSDP socket on
        /// ssdpPort (0: a free port).
        /// </summary>
        public void Start(int ssdpPort)
        {
            m_http = new TcpListener(IPAddress.Loopback, 0);
            m_http.Start();
            HttpPort = ((IPEndPoint)m_http.LocalEndpoint).Port;
            m_https = new TcpListener(IPAddress.Loopback, 0);
            m_https.Start();
            HttpsPort = ((IPEndPoint)m_https.LocalEndpoint).Port;
            Set("DeviceInfo", "NewSecurityPort", HttpsPort.ToString());
            m_ssdp = new UdpClient(new IPEndPoint(IPAddress.Loopback, ssdpPort));
            SsdpPort = ((IPEndPoint)m_ssdp.Client.LocalEndPoint).Port;
            StartThread(() => Accept(m_http, false));
            StartThread(() => Accept(m_https, true));
            StartThread(AnswerSearches);
        }

        private static void StartThread(ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Dispose()
        {
            m_stopped = true;
            m_http.Stop();
            m_https.Stop();
            m_ssdp.Close();
        }

        private void AnswerSearches()
        {
            while (!m_stopped)
            {
                try
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    string search = Encoding.ASCII.GetString(m_ssdp.Receive(ref from));
                    if (!search.StartsWith("M-SEARCH", StringComparison.Ordinal))
                    {
                        continue;
                    }
                    string st = Header(search, "ST");
                    if (st != "ssdp:all" && st != DeviceType)
                    {
                        continue;
                    }
                    string answer = "HTTP/1.1 200 OK\r\nCACHE-CONTROL: max-age=1800\r\nEXT:\r\nLOCATION: " + Location +
                        "\r\nSERVER: Linux UPnP/1.0 StandInRouter/1.0\r\nST: " + DeviceType +
                        "\r\nUSN: uuid:00000000-0000-0000-0000-000000004711::" + DeviceType + "\r\n\r\n";
                    byte[] data = Encoding.ASCII.GetBytes(answer);
                    m_ssdp.Send(data, data.Length, from);
                }
                catch (Exception)
                {
                    if (m_stopped)
                    {
                        return;
                    }
                }
            }
        }

        private static string Header(string message, string name)
        {
            foreach (string line in message.Split(new[] { "\r\n" }, StringSplitOptions.None))
            {
                int colon = line.IndexOf(':');
                if (colon > 0 && string.Equals(line.Substring(0, colon).Trim(), name, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(colon + 1).Trim();
                }
            }
            return null;
        }

        private void Accept(TcpListener listener, bool secure)
        {
            while (!m_stopped)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                StartThread(() => Serve(client, secure));
            }
        }

        private void Serve(TcpClient client, bool secure)
        {
            try
            {
                using (client)
                {
                    Stream stream = client.GetStream();
                    if (secure)
                    {
                        SslStream ssl = new SslStream(stream);
                        ssl.AuthenticateAsServer(m_certificate, false, System.Security.Authentication.SslProtocols.Tls12, false);
                        stream = ssl;
                    }
                    string head = ReadHead(stream);
                    if (head == null)
                    {
                        return;
                    }
                    string[] requestLine = head.Substring(0, head.IndexOf("\r\n", StringComparison.Ordinal)).Split(' ');
                    int length;
                    int.TryParse(Header(head, "Content-Length"), out length);
                    byte[] body = new byte[length];
                    for (int read = 0; read < length;)
                    {
                        int n = stream.Read(body, read, length - read);
                        if (n <= 0)
                        {
                            break;
                        }
                        read += n;
                    }
                    Respond(stream, secure, requestLine[0], requestLine[1], head, Encoding.UTF8.GetString(body));
                }
            }
            catch (Exception)
            {
            }
        }

        private static string ReadHead(Stream stream)
        {
            StringBuilder head = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0)
            {
                head.Append((char)b);
                if (head.Length >= 4 && head.ToString(head.Length - 4, 4) == "\r\n\r\n")
                {
                    return head.ToString();
                }
            }
            return null;
        }

        private static void Write(Stream stream, string status, string extraHeaders, string body)
        {
            byte[] content = Encoding.UTF8.GetBytes(body);
            string head = "HTTP/1.1 " + status + "\r\nContent-Type: text/xml; charset=\"utf-8\"\r\nContent-Length: " + content.Length +
                "\r\nConnection: close\r\n" + extraHeaders + "\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            stream.Write(headBytes, 0, headBytes.Length);
            stream.Write(content, 0, content.Length);
            stream.Flush();
        }

        private void Respond(Stream stream, bool secure, string method, string path, string head, string body)
        {
            if (method == "GET" && path == "/tr64desc.xml")
            {
                Write(stream, "200 OK", "", Description());
                return;
            }
            string soapAction = (Header(head, "SOAPAction") ?? "").Trim('"');
            int hash = soapAction.IndexOf('#');
            string action = hash < 0 ? "" : soapAction.Substring(hash + 1);
            string serviceType = hash < 0 ? "" : soapAction.Substring(0, hash);
            if (secure && ConfiguringActions.Contains(action) && !string.IsNullOrEmpty(Password) && !Authorized(Header(head, "Authorization")))
            {
                Write(stream, "401 Unauthorized", "WWW-Authenticate: Basic realm=\"HTTPS Access\"\r\n", "");
                return;
            }
            string service = null;
            for (int i = 0; i < Services.GetLength(0); i++)
            {
                if (Services[i, 1] == path)
                {
                    service = Services[i, 0];
                }
            }
            int delay;
            lock (m_lock)
            {
                m_requests.Add((secure ? "https " : "http ") + (service ?? "RPC") + "#" + action);
                DelayActions.TryGetValue(action, out delay);
            }
            Thread.Sleep(delay);
            lock (m_lock)
            {
                int faultCode;
                if (FaultActions.TryGetValue(action, out faultCode))
                {
                    Fault(stream, faultCode, "Action Failed");
                }
                else if (!secure && ConfiguringActions.Contains(action))
                {
                    Fault(stream, 606, "Action not authorized");
                }
                else if (path == "/" && serviceType == RpcServiceType)
                {
                    Rpc(stream, action, body);
                }
                else if (service == null || serviceType != "urn:dslforum-org:service:" + service + ":1" ||
                         !OutArguments.ContainsKey(service + "#" + action))
                {
                    Fault(stream, 401, "Invalid Action");
                }
                else
                {
                    Action(stream, service, serviceType, action, Arguments(body, action));
                }
            }
        }

        /// <summary>
        /// How many requests arrived as "http|https Service#Action" (Service is "RPC" for the I2 service).
        /// </summary>
        public int Received(string request)
        {
            lock (m_lock)
            {
                return m_requests.FindAll(r => r == request).Count;
            }
        }

        private bool Authorized(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            string userAndPassword = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
            return userAndPassword.Substring(userAndPassword.IndexOf(':') + 1) == Password;
        }

        private static Dictionary<string, string> Arguments(string body, string action)
        {
            Dictionary<string, string> arguments = new Dictionary<string, string>();
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(body);
            foreach (XmlNode node in doc.GetElementsByTagName("*"))
            {
                if (node.LocalName == action && node.ParentNode != null && node.ParentNode.LocalName == "Body")
                {
                    foreach (XmlNode argument in node.ChildNodes)
                    {
                        if (argument.NodeType == XmlNodeType.Element)
                        {
                            arguments[argument.LocalName] = argument.InnerText;
                        }
                    }
                }
            }
            return arguments;
        }

        private void Action(Stream stream, string service, string serviceType, string action, Dictionary<string, string> arguments)
        {
            Dictionary<string, string> vars = State[service];
            Dictionary<string, string> outValues = new Dictionary<string, string>();
            if (action == "GetUsableOutbound" || action == "GetUsedOutbound")
            {
                string indexText;
                arguments.TryGetValue(action == "GetUsableOutbound" ? "NewUsableTableIndex" : "NewPhoneJackNr", out indexText);
                int index;
                int count = action == "GetUsableOutbound" ? UsableNumbers.Count : PhoneJacks.Count;
                if (!int.TryParse(indexText, out index) || index < 0 || index >= count)
                {
                    Fault(stream, 713, "SpecifiedArrayIndexInvalid");
                    return;
                }
                if (action == "GetUsableOutbound")
                {
                    outValues["NewUsableNumber"] = UsableNumbers[index];
                }
                else
                {
                    outValues["NewPrioNumber"] = PhoneJacks[index][0];
                    outValues["NewAlternativeOneNumber"] = PhoneJacks[index][1];
                    outValues["NewAlternativeTwoNumber"] = PhoneJacks[index][2];
                }
            }
            else
            {
                foreach (KeyValuePair<string, string> argument in arguments)
                {
                    vars[argument.Key] = argument.Value;
                }
                if (action == "X_GenerateUUID")
                {
                    vars["NewUUID"] = "uuid:" + Guid.NewGuid();
                }
                else if (action == "RequestConnection")
                {
                    vars["NewConnectionStatus"] = "Connected";
                }
                else if (action == "ForceTermination")
                {
                    vars["NewConnectionStatus"] = "Disconnected";
                    vars["NewLastConnectionError"] = "ERROR_USER_DISCONNECT";
                }
            }
            StringBuilder response = new StringBuilder();
            response.Append("<u:").Append(action).Append("Response xmlns:u=\"").Append(serviceType).Append("\">");
            foreach (string name in OutArguments[service + "#" + action])
            {
                string value;
                if (!outValues.TryGetValue(name, out value))
                {
                    vars.TryGetValue(name, out value);
                }
                response.Append('<').Append(name).Append('>').Append(Escape(value ?? "")).Append("</").Append(name).Append('>');
            }
            response.Append("</u:").Append(action).Append("Response>");
            Write(stream, "200 OK", "", Envelope(response.ToString()));
        }

        // Element names the I2 client reads (placeholders of its string table, see the file header).
        private const string ListElement = "_366", NameElement = "_102", ValueElement = "_111", TypeAttribute = "_558";
        private const string StringType = "_251", IntType = "_303", UIntType = "_272", BoolType = "_318";

        private void Rpc(Stream stream, string action, string body)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(body);
            StringBuilder response = new StringBuilder();
            response.Append("<u:").Append(action).Append("Response xmlns:u=\"").Append(RpcServiceType).Append("\">");
            if (action == "GetParameterValues")
            {
                response.Append('<').Append(ListElement).Append('>');
                foreach (XmlNode name in doc.GetElementsByTagName("*"))
                {
                    if (name.LocalName != "string" || name.ParentNode == null || name.ParentNode.LocalName != "ParameterNames")
                    {
                        continue;
                    }
                    List<KeyValuePair<string, object>> answers = new List<KeyValuePair<string, object>>();
                    if (name.InnerText.EndsWith(".", StringComparison.Ordinal))
                    {
                        answers.AddRange(new List<KeyValuePair<string, object>>(Parameters).FindAll(p => p.Key.StartsWith(name.InnerText, StringComparison.Ordinal)));
                    }
                    if (answers.Count == 0)
                    {
                        object held;
                        answers.Add(new KeyValuePair<string, object>(name.InnerText, Parameters.TryGetValue(name.InnerText, out held) ? held : 0u));
                    }
                    foreach (KeyValuePair<string, object> answer in answers)
                    {
                        object value = answer.Value;
                        string type = value is string ? StringType : value is int ? IntType : value is bool ? BoolType : UIntType;
                        string text = value is bool ? ((bool)value ? "1" : "0") : Convert.ToString(value);
                        response.Append("<ParameterValueStruct><").Append(NameElement).Append('>').Append(Escape(answer.Key))
                            .Append("</").Append(NameElement).Append("><").Append(ValueElement).Append(' ').Append(TypeAttribute)
                            .Append("=\"").Append(type).Append("\">").Append(Escape(text)).Append("</").Append(ValueElement).Append("></ParameterValueStruct>");
                    }
                }
                response.Append("</").Append(ListElement).Append('>');
            }
            else if (action == "SetParameterValues")
            {
                foreach (XmlNode item in doc.GetElementsByTagName("ParameterValueStruct"))
                {
                    XmlNode name = item.FirstChild;
                    XmlNode value = name.NextSibling;
                    string typeName = StringType;
                    foreach (XmlAttribute attribute in value.Attributes)
                    {
                        if (attribute.LocalName == TypeAttribute)
                        {
                            typeName = attribute.Value;
                        }
                    }
                    Parameters[name.InnerText] = typeName == UIntType ? (object)uint.Parse(value.InnerText)
                        : typeName == IntType ? (object)int.Parse(value.InnerText)
                        : typeName == BoolType ? (object)(value.InnerText == "1") : value.InnerText;
                }
                response.Append("<Status>0</Status>");
            }
            else
            {
                Fault(stream, 9000, "Method not supported");
                return;
            }
            response.Append("</u:").Append(action).Append("Response>");
            Write(stream, "200 OK", "", Envelope(response.ToString()));
        }

        private static string Envelope(string body)
        {
            return "<?xml version=\"1.0\"?><s:Envelope xmlns:s=\"" + SoapNamespace +
                "\" s:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><s:Body>" + body + "</s:Body></s:Envelope>";
        }

        private static void Fault(Stream stream, int code, string description)
        {
            Write(stream, "500 Internal Server Error", "", Envelope("<s:Fault><faultcode>s:Client</faultcode><faultstring>UPnPError</faultstring>" +
                "<detail><UPnPError xmlns=\"urn:dslforum-org:control-1-0\"><errorCode>" + code + "</errorCode><errorDescription>" +
                description + "</errorDescription></UPnPError></detail></s:Fault>"));
        }

        private static string Escape(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }

        private string Description()
        {
            StringBuilder services = new StringBuilder();
            for (int i = 0; i < Services.GetLength(0); i++)
            {
                services.Append("<service><serviceType>urn:dslforum-org:service:").Append(Services[i, 0]).Append(":1</serviceType><serviceId>urn:")
                    .Append(Services[i, 0]).Append("-com:serviceId:").Append(Services[i, 0]).Append("1</serviceId><controlURL>")
                    .Append(Services[i, 1]).Append("</controlURL><eventSubURL>").Append(Services[i, 1]).Append("</eventSubURL><SCPDURL>/")
                    .Append(Services[i, 0]).Append("SCPD.xml</SCPDURL></service>");
            }
            return "<?xml version=\"1.0\"?><root xmlns=\"urn:dslforum-org:device-1-0\"><specVersion><major>1</major><minor>0</minor></specVersion>" +
                "<URLBase>https://127.0.0.1:" + HttpsPort + "</URLBase><device><deviceType>" + DeviceType + "</deviceType>" +
                "<friendlyName>Stand-in Router</friendlyName><manufacturer>Stand-in</manufacturer><modelName>Stand-in Router</modelName>" +
                "<UDN>uuid:00000000-0000-0000-0000-000000004711</UDN><serviceList>" + services + "</serviceList></device></root>";
        }
    }
}
