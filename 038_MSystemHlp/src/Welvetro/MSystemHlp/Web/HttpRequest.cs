using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Welvetro.MSystemHlp.Web
{
    /// <summary>
    /// One HTTP request at a time, run on its own thread. The caller's WebCBEventHandler is asked
    /// before the response is read (IsResponseNotRead) and again with the response text; its answer
    /// lets the request go on, follow redirects or cancel. The ResultEventHandler always ends it.
    /// </summary>
    public class HttpRequest : IDisposable
    {
        const int MaxRedirects = 10;

        public enum HTTP_VERB
        {
            GET,
            POST,
            HEAD,
            PUT
        }

        public enum WebCBRet
        {
            Continue,
            NextRedirect,
            doAuthenticate,
            ReadRestOfResponseAndCancelHttpRequest,
            CancelHttpRequest
        }

        public enum EndHttpRequestReason
        {
            Done,
            Abort,
            Timeout,
            HttpRequestTimout = Timeout,
            RedirectError
        }

        public enum DownloadResultError
        {
            DoneWithoutError,
            Timeout,
            ConnectionError,
            Cancelled
        }

        public delegate WebCBRet WebCBEventHandler(object sender, WebCBEventArgs args);
        public delegate void ResultEventHandler(object sender, ResultEventArgs args);

        public class WebCBEventArgs : EventArgs
        {
            public bool IsResponseNotRead { get; internal set; }
            public WebRequest Request { get; internal set; }
            public WebResponse Response { get; internal set; }
            public StringBuilder RequestReadData { get; internal set; }
            public object UserState { get; internal set; }
        }

        public class ResultEventArgs : EventArgs
        {
            public bool Success { get; internal set; }
            public EndHttpRequestReason Reason { get; internal set; }
            public WebExceptionStatus Status { get; internal set; }
            public string WebExceptionStatusMessage { get; internal set; }
            public DownloadResultError DownloadError { get; internal set; }
            public HttpStatusCode StatusCode { get; internal set; }
            public int RequestCounter { get; internal set; }
            public object UserState { get; internal set; }
        }

        readonly object _lock = new object();
        Thread _thread;
        volatile HttpWebRequest _current;
        volatile bool _stopped;
        bool _debug;

        public HttpRequest()
        {
            KeepAlive = true;
            AllowAutoRedirect = true;
            Method = HTTP_VERB.GET;
            ReadTimeout = 30;
        }

        public bool KeepAlive { get; set; }
        public string UserAgent { get; set; }
        public bool AllowAutoRedirect { get; set; }
        public HTTP_VERB Method { get; set; }

        /// <summary>
        /// Seconds to wait for the connection and for each read.
        /// </summary>
        public int ReadTimeout { get; set; }

        public string PostData { get; set; }

        /// <summary>
        /// Sent instead of PostData when set.
        /// </summary>
        public byte[] PostDataRaw { get; set; }

        public bool DontUseProxy { get; set; }
        public bool UseSystemDefaultProxy { get; set; }

        public void EnableDebugHttpRequest(bool enable)
        {
            _debug = enable;
        }

        /// <summary>
        /// False while another request of this object is still running.
        /// </summary>
        public bool Start(WebCBEventHandler webCB, ResultEventHandler resultCB, object userState, Uri uri, ICredentials credentials)
        {
            if (uri == null)
                return false;
            lock (_lock)
            {
                if (_thread != null && _thread.IsAlive)
                    return false;
                _stopped = false;
                _thread = new Thread(() => Run(webCB, resultCB, userState, uri, credentials));
                _thread.IsBackground = true;
                _thread.Name = "HttpRequest";
                _thread.Start();
            }
            return true;
        }

        /// <summary>
        /// Aborts a running request; it then ends with Reason Abort.
        /// </summary>
        public void Stop()
        {
            _stopped = true;
            HttpWebRequest req = _current;
            if (req != null)
                req.Abort();
        }

        public void Dispose()
        {
            Stop();
        }

        void Run(WebCBEventHandler webCB, ResultEventHandler resultCB, object userState, Uri uri, ICredentials credentials)
        {
            ResultEventArgs result = new ResultEventArgs { UserState = userState, Reason = EndHttpRequestReason.Abort, DownloadError = DownloadResultError.Cancelled };
            bool followRedirects = AllowAutoRedirect;
            try
            {
                while (!_stopped)
                {
                    result.RequestCounter++;
                    HttpWebRequest req = CreateRequest(uri, credentials);
                    _current = req;
                    WebCBEventArgs cbArgs = new WebCBEventArgs { IsResponseNotRead = true, Request = req, UserState = userState };
                    WebCBRet ret = webCB != null ? webCB(this, cbArgs) : WebCBRet.Continue;
                    if (ret == WebCBRet.CancelHttpRequest)
                        break;
                    if (ret == WebCBRet.NextRedirect)
                        followRedirects = true;
                    WriteBody(req);

                    using (HttpWebResponse resp = GetResponse(req))
                    {
                        result.StatusCode = resp.StatusCode;
                        int code = (int)resp.StatusCode;
                        string location = resp.Headers[HttpResponseHeader.Location];
                        if (followRedirects && code >= 300 && code < 400 && !string.IsNullOrEmpty(location))
                        {
                            if (result.RequestCounter > MaxRedirects)
                            {
                                result.Reason = EndHttpRequestReason.RedirectError;
                                break;
                            }
                            uri = new Uri(uri, location);
                            continue;
                        }
                        cbArgs = new WebCBEventArgs { IsResponseNotRead = false, Request = req, Response = resp, RequestReadData = ReadBody(resp), UserState = userState };
                        ret = webCB != null ? webCB(this, cbArgs) : WebCBRet.Continue;
                        if (ret != WebCBRet.CancelHttpRequest)
                        {
                            result.Success = true;
                            result.Reason = EndHttpRequestReason.Done;
                            result.DownloadError = DownloadResultError.DoneWithoutError;
                        }
                    }
                    break;
                }
            }
            catch (WebException ex)
            {
                result.Status = ex.Status;
                result.WebExceptionStatusMessage = ex.Message;
                if (ex.Status == WebExceptionStatus.Timeout)
                {
                    result.Reason = EndHttpRequestReason.Timeout;
                    result.DownloadError = DownloadResultError.Timeout;
                }
                else if (ex.Status != WebExceptionStatus.RequestCanceled)
                {
                    result.DownloadError = DownloadResultError.ConnectionError;
                }
            }
            catch (Exception ex)
            {
                result.WebExceptionStatusMessage = ex.Message;
                result.DownloadError = DownloadResultError.ConnectionError;
            }
            finally
            {
                _current = null;
            }
            if (_debug)
                OutputHelper.WriteLine("HttpRequest " + uri + ": " + result.Reason + " " + result.Status + " " + result.StatusCode);
            if (resultCB != null)
                resultCB(this, result);
        }

        HttpWebRequest CreateRequest(Uri uri, ICredentials credentials)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
            req.Method = Method.ToString();
            req.UserAgent = UserAgent;
            req.KeepAlive = KeepAlive;
            req.AllowAutoRedirect = false;
            req.Timeout = req.ReadWriteTimeout = ReadTimeout * 1000;
            if (DontUseProxy)
                req.Proxy = null;
            else if (UseSystemDefaultProxy)
                req.Proxy = WebRequest.GetSystemWebProxy();
            if (credentials != null)
                req.Credentials = credentials;
            return req;
        }

        void WriteBody(HttpWebRequest req)
        {
            byte[] body = PostDataRaw ?? (PostData != null ? Encoding.UTF8.GetBytes(PostData) : null);
            if (body == null || Method == HTTP_VERB.GET || Method == HTTP_VERB.HEAD)
                return;
            req.ContentType = "application/x-www-form-urlencoded";
            req.ContentLength = body.Length;
            using (Stream s = req.GetRequestStream())
                s.Write(body, 0, body.Length);
        }

        /// <summary>
        /// An HTTP error status is a response like any other.
        /// </summary>
        static HttpWebResponse GetResponse(HttpWebRequest req)
        {
            try
            {
                return (HttpWebResponse)req.GetResponse();
            }
            catch (WebException ex)
            {
                if (ex.Status == WebExceptionStatus.ProtocolError && ex.Response is HttpWebResponse)
                    return (HttpWebResponse)ex.Response;
                throw;
            }
        }

        static StringBuilder ReadBody(HttpWebResponse resp)
        {
            Encoding enc = Encoding.UTF8;
            try
            {
                if (!string.IsNullOrEmpty(resp.CharacterSet))
                    enc = Encoding.GetEncoding(resp.CharacterSet);
            }
            catch (ArgumentException)
            {
            }
            using (StreamReader reader = new StreamReader(resp.GetResponseStream(), enc))
                return new StringBuilder(reader.ReadToEnd());
        }
    }
}
