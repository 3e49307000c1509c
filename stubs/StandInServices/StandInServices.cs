// Stand-in for the provider's online services the desktop program talks to (the real ones are not
// part of the tree): one plain HTTP server on 127.0.0.1 for runs and tests. One account (User,
// Password; HTTP basic authentication) is known.
//   POST /sts         token service: the credentials of the account give a token (an Assertion
//                     element naming the user), others 401.
//   POST /samClient2  session service (SOAP, samClient2 InitiateSession): a request that carries a
//                     token in its WS-Security header gets a single-sign-on address
//                     (BaseUrl + "sso?target=<applicationurl>"), others a SOAP fault.
//   GET  /sso         the single-sign-on address: redirects to the target.
//   POST /bandwidth   booked bandwidth of the line: one BookedBandwidth element (AccessTechnology,
//                     FastPath, Downstream, Upstream in kbit/s), 401 for other credentials.
//   PROPFIND /webdav/ online storage quota (RFC 4331): display name, available and used bytes.
//   GET  /inpix/...   usage reports: a 1x1 GIF; every report path is recorded in Reports.
namespace StandInServices
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Xml;

    public sealed class StandInServices : IDisposable
    {
        private static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");
        private readonly List<string> _reports = new List<string>();
        private HttpListener _listener;

        public StandInServices()
        {
            User = "kunde@example.invalid";
            Password = "geheim";
            AccessTechnology = "VDSL";
            FastPath = true;
            DownstreamKbit = 50000;
            UpstreamKbit = 10000;
            QuotaAvailableBytes = 20000000000;
            QuotaUsedBytes = 1500000000;
        }

        public string User { get; set; }
        public string Password { get; set; }
        public string AccessTechnology { get; set; }
        public bool FastPath { get; set; }
        public long DownstreamKbit { get; set; }
        public long UpstreamKbit { get; set; }
        public ulong QuotaAvailableBytes { get; set; }
        public ulong QuotaUsedBytes { get; set; }
        public int Port { get; private set; }

        public string BaseUrl
        {
            get { return "http://127.0.0.1:" + Port + "/"; }
        }

        /// <summary>Paths of the usage reports received so far.</summary>
        public string[] Reports
        {
            get { lock (_reports) return _reports.ToArray(); }
        }

        /// <summary>Port 0 takes a free port.</summary>
        public void Start(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            _listener = new HttpListener();
            _listener.Prefixes.Add(BaseUrl);
            _listener.Start();
            Thread t = new Thread(Serve);
            t.IsBackground = true;
            t.Start();
        }

        public void Dispose()
        {
            if (_listener != null)
                _listener.Close();
            _listener = null;
        }

        private void Serve()
        {
            HttpListener listener = _listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(ctx);
                }
                catch (Exception e)
                {
                    try
                    {
                        Send(ctx, 500, "text/plain", e.Message);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            string body;
            using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                body = r.ReadToEnd();

            if (path.StartsWith("/inpix/", StringComparison.OrdinalIgnoreCase))
            {
                lock (_reports) _reports.Add(path);
                ctx.Response.ContentType = "image/gif";
                ctx.Response.OutputStream.Write(Gif, 0, Gif.Length);
                ctx.Response.Close();
            }
            else if (path.Equals("/sts", StringComparison.OrdinalIgnoreCase))
            {
                if (!Authorized(ctx.Request))
                    Send(ctx, 401, "text/plain", "login refused");
                else
                    Send(ctx, 200, "text/xml", "<Assertion xmlns=\"urn:oasis:names:tc:SAML:2.0:assertion\" ID=\"_" + Guid.NewGuid().ToString("N") +
                        "\"><Subject>" + System.Security.SecurityElement.Escape(User) + "</Subject></Assertion>");
            }
            else if (path.Equals("/samClient2", StringComparison.OrdinalIgnoreCase))
            {
                HandleSession(ctx, body);
            }
            else if (path.Equals("/sso", StringComparison.OrdinalIgnoreCase))
            {
                string target = ctx.Request.QueryString["target"];
                ctx.Response.StatusCode = 302;
                ctx.Response.RedirectLocation = string.IsNullOrEmpty(target) ? BaseUrl : target;
                ctx.Response.Close();
            }
            else if (path.Equals("/bandwidth", StringComparison.OrdinalIgnoreCase))
            {
                if (!Authorized(ctx.Request))
                    Send(ctx, 401, "text/plain", "login refused");
                else
                    Send(ctx, 200, "text/xml", string.Format("<BookedBandwidth AccessTechnology=\"{0}\" FastPath=\"{1}\" Downstream=\"{2}\" Upstream=\"{3}\"/>",
                        AccessTechnology, FastPath ? "true" : "false", DownstreamKbit, UpstreamKbit));
            }
            else if (path.StartsWith("/webdav", StringComparison.OrdinalIgnoreCase) && ctx.Request.HttpMethod == "PROPFIND")
            {
                if (!Authorized(ctx.Request))
                {
                    ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"webdav\"");
                    Send(ctx, 401, "text/plain", "login refused");
                }
                else
                    Send(ctx, 207, "text/xml; charset=utf-8",
                        "<?xml version=\"1.0\" encoding=\"utf-8\"?><D:multistatus xmlns:D=\"DAV:\"><D:response><D:href>/webdav/</D:href><D:propstat><D:prop>" +
                        "<D:displayname>" + System.Security.SecurityElement.Escape(User) + "</D:displayname>" +
                        "<D:quota-available-bytes>" + QuotaAvailableBytes + "</D:quota-available-bytes>" +
                        "<D:quota-used-bytes>" + QuotaUsedBytes + "</D:quota-used-bytes>" +
                        "</D:prop><D:status>HTTP/1.1 200 OK</D:status></D:propstat></D:response></D:multistatus>");
            }
            else
            {
                Send(ctx, 404, "text/plain", "not found");
            }
        }

        private void HandleSession(HttpListenerContext ctx, string body)
        {
            const string soap = "http://schemas.xmlsoap.org/soap/envelope/";
            const string sam = "http://sam.idm.example/samClient2/";
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(body);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", soap);
            ns.AddNamespace("sam", sam);
            ns.AddNamespace("saml", "urn:oasis:names:tc:SAML:2.0:assertion");
            XmlNode token = doc.SelectSingleNode("/s:Envelope/s:Header//saml:Assertion", ns);
            XmlNode appUrl = doc.SelectSingleNode("/s:Envelope/s:Body/sam:InitiateSession/applicationurl", ns);
            if (token == null || appUrl == null)
            {
                Send(ctx, 500, "text/xml; charset=utf-8",
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + soap + "\"><soap:Body><soap:Fault>" +
                    "<faultcode>soap:Client</faultcode><faultstring>no token</faultstring></soap:Fault></soap:Body></soap:Envelope>");
                return;
            }
            string sso = BaseUrl + "sso?target=" + Uri.EscapeDataString(appUrl.InnerText);
            Send(ctx, 200, "text/xml; charset=utf-8",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + soap + "\"><soap:Body>" +
                "<InitiateSessionResponse xmlns=\"" + sam + "\"><timeout xmlns=\"\">" + XmlConvert.ToString(DateTime.UtcNow.AddHours(1), XmlDateTimeSerializationMode.Utc) +
                "</timeout><singlesignonurl xmlns=\"\">" + System.Security.SecurityElement.Escape(sso) + "</singlesignonurl></InitiateSessionResponse>" +
                "</soap:Body></soap:Envelope>");
        }

        private bool Authorized(HttpListenerRequest request)
        {
            string header = request.Headers["Authorization"];
            if (string.IsNullOrEmpty(header) || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return false;
            string pair;
            try
            {
                pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            }
            catch (FormatException)
            {
                return false;
            }
            return pair == User + ":" + Password;
        }

        private static void Send(HttpListenerContext ctx, int status, string contentType, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }
    }
}
