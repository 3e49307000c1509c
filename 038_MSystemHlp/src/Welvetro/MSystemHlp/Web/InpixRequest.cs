using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;

namespace Welvetro.MSystemHlp.Web
{
    /// <summary>
    /// One usage report (a tracking-pixel request): an HTTP GET of the report address in a worker
    /// thread, answered when the response has the expected content type. The result is raised
    /// as InpixResult, also on failure. No report is sent over a dial-up connection (it would
    /// keep the line busy); that counts as failed.
    /// </summary>
    public class InpixRequest
    {
        public delegate void InpixResultEventHandler(object sender, InpixResultEventArgs e);

        public class InpixResultEventArgs : EventArgs
        {
            public string Category { get; private set; }
            public bool Success { get; private set; }
            public Exception Error { get; private set; }

            public InpixResultEventArgs(string category, bool success, Exception error)
            {
                Category = category;
                Success = success;
                Error = error;
            }
        }

        private HttpWebRequest _request;
        private volatile bool _stopped;

        public event InpixResultEventHandler InpixResult;

        /// <summary>Seconds the request may take.</summary>
        public int ReadTimeout { get; set; }

        public InternetProxySettings UserProxySettings { get; set; }

        public InpixRequest()
        {
            ReadTimeout = 25;
        }

        public void Start(IInpixRequestCB callback, Uri uri, string category, string answerType)
        {
            _stopped = false;
            var thread = new Thread(() => Send(callback, uri, category, answerType));
            thread.IsBackground = true;
            thread.Name = "InpixRequest";
            thread.Start();
        }

        public void Stop()
        {
            _stopped = true;
            HttpWebRequest request = _request;
            if (request != null) request.Abort();
        }

        /// <summary>
        /// The server of the list for the scheme: "host:port" serves every scheme, of
        /// "http=host:port;https=host:port" the entry of the scheme (none: no proxy).
        /// </summary>
        private static string ProxyServerFor(string servers, string scheme)
        {
            if (string.IsNullOrEmpty(servers) || servers.IndexOf('=') < 0)
                return servers;
            foreach (string entry in servers.Split(new[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int separator = entry.IndexOf('=');
                if (separator > 0 && entry.Substring(0, separator).Equals(scheme, StringComparison.OrdinalIgnoreCase))
                    return entry.Substring(separator + 1);
            }
            return null;
        }

        /// <summary>
        /// The user's proxy for a request to the address as the settings say, null when it goes
        /// directly: only with PROXY_TYPE_PROXY, the server of the request's scheme, the bypass list
        /// read as Windows writes it (&lt;local&gt; = local addresses, * and ? wildcards).
        /// </summary>
        public static WebProxy ProxyFor(InternetProxySettings proxy, Uri uri)
        {
            string server = proxy == null || (proxy.Flags & InternetProxySettings.ProxyTypeFlags.PROXY_TYPE_PROXY) == 0
                ? null : ProxyServerFor(proxy.ProxyServer, uri.Scheme);
            if (string.IsNullOrEmpty(server))
                return null;
            var webProxy = new WebProxy(server);
            foreach (string entry in (proxy.ProxyBypass ?? string.Empty).Split(new[] { ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (entry.Equals("<local>", StringComparison.OrdinalIgnoreCase))
                    webProxy.BypassProxyOnLocal = true;
                else
                    webProxy.BypassArrayList.Add("^(?:.*://)?" + Regex.Escape(entry).Replace(@"\*", ".*").Replace(@"\?", ".") + "(?::[0-9]{1,5})?$");
            }
            return webProxy;
        }

        private void Send(IInpixRequestCB callback, Uri uri, string category, string answerType)
        {
            bool success = false;
            Exception error = null;
            try
            {
                if (callback != null && callback.IsRasOnline())
                {
                    throw new InvalidOperationException("dial-up connection online");
                }
                var request = (HttpWebRequest)WebRequest.Create(uri);
                request.Timeout = ReadTimeout * 1000;
                request.ReadWriteTimeout = ReadTimeout * 1000;
                WebProxy webProxy = ProxyFor(UserProxySettings, uri);
                if (webProxy != null)
                    request.Proxy = webProxy;
                _request = request;
                using (WebResponse response = request.GetResponse())
                {
                    success = string.IsNullOrEmpty(answerType) ||
                        (response.ContentType ?? string.Empty).StartsWith(answerType, StringComparison.OrdinalIgnoreCase);
                }
            }
            catch (Exception e)
            {
                error = e;
            }
            finally
            {
                _request = null;
            }
            if (_stopped) return;
            InpixResultEventHandler handler = InpixResult;
            if (handler != null) handler(this, new InpixResultEventArgs(category, success, error));
        }
    }
}
