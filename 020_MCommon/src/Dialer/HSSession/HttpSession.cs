/*
 * Runs one HTTP request at a time and blocks until it ends, returning an HttpFile that collects
 * the response. Navigate first configures the shared HttpRequest and tells the optional
 * ISessionNavigateCB before and after starting. It then waits on up to three events: one set by
 * ResultEventHandler when the request ends, one set by Break, and an optional caller-supplied
 * user-break event. WebCBEventHandler and ResultEventHandler fill the same _HttpFile that Navigate
 * created, so that field is state shared between the waiting call and the request callbacks.
 * Navigate always returns a non-null HttpFile whose NavigateCode tells how the wait ended.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Net;
using Welvetro.MSystemHlp.Web;
using Welvetro.MInfraIS2.Info;

namespace MCommon.Dialer.HSSession
{
    internal class HttpSession
    {
        /// <summary>
        /// Receives each Navigate call's HttpFile twice: before the request starts, and right after
        /// Start returns. When Start succeeds, that second call comes before the response has
        /// arrived.
        /// </summary>
        public interface ISessionNavigateCB
        {
            void OnNavigate_PreRequest(HttpFile httpFile);
            void OnNavigate_PostRequest(HttpFile httpFile);
        };

        #region private values
        /// <summary>
        /// Optional external event. When it is set, Navigate waits on it as the third handle and
        /// maps it to USERBREAK. When it is null, no user break is watched.
        /// </summary>
        private ManualResetEvent m_hUserBreakEvent;
        /// <summary>
        /// Set by Break and reset at the start of every Navigate. A Break issued before that reset
        /// is therefore discarded; one issued afterwards ends the wait with NAVIGATE_NOTOK.
        /// </summary>
        private ManualResetEvent m_hDestroyEvent;
        private String _UserAgent;
        /// <summary>
        /// Created anew by each Navigate and written by the request callbacks, so it always refers
        /// to the latest Navigate's result.
        /// </summary>
        private HttpFile _HttpFile ;
        private HttpRequest _HttpRequest;
        /// <summary>
        /// Set by ResultEventHandler when the request ends. Navigate resets it before each start so
        /// a signal left over from an earlier request cannot end the new wait.
        /// </summary>
        private ManualResetEvent _heventTerminateThread;
        private HttpFile m_hWorking;
        private ISessionNavigateCB m_pcSessionNavigateCB;
        #endregion ..
        public void SetUserBreakEvent(ManualResetEvent hUserBreakEvent)
        {
            m_hUserBreakEvent = hUserBreakEvent;
        }

        public void Break()
        {
            if (m_hDestroyEvent != null)
                m_hDestroyEvent.Set();										// watch downloadthread
        }

        /// <summary>
        /// Held for the whole of Navigate, so concurrent callers are serialized and never share
        /// _HttpRequest settings or _HttpFile. Break does not take this lock, which lets it reach a
        /// Navigate that is waiting.
        /// </summary>
        private object _RequestEngineLock = new object();

        public HttpSession()
        {
            _UserAgent = "Mozilla/4.0 (compatible; Netzmanager V1.201 talvozo_wispr1)";

            _heventTerminateThread = new ManualResetEvent(false);
            _heventTerminateThread.Reset();

            m_hDestroyEvent = new ManualResetEvent(false);
            m_hDestroyEvent.Reset();
            m_hUserBreakEvent = null;

            _HttpRequest = new HttpRequest();
            _HttpRequest.EnableDebugHttpRequest(true);
            _HttpRequest.KeepAlive = false;

            _HttpFile = null;
        }

        public HttpFile Navigate(HttpRequest.HTTP_VERB nVerb, String strUrl, Boolean bAllowSecurityUserPrompt, Int64 dwRequestServiceType, String lpOptional)
        {
            return this.Navigate(nVerb, strUrl, bAllowSecurityUserPrompt, dwRequestServiceType, lpOptional, 22);
        }



        public HttpFile Navigate(HttpRequest.HTTP_VERB nVerb, String strUrl, Boolean bAllowSecurityUserPrompt, Int64 dwRequestServiceType, String lpOptional, Int32 ReadTimeout)
        {
            // Overall wait limit in seconds, separate from the ReadTimeout handed to HttpRequest.
            // It bounds how long Navigate blocks even if no callback ever ends the request.
            const Int32 navigateTimeOut = 42;
            WLANERRES NavigateReturnValue = WLANERRES.NONE;
            DateTime dtWaitStart;
            WaitHandle[] arrayWaitHandles;
            Int32 waitResult;
            TimeSpan tsWaitMaxTime;

            TimeSpan tsWaitTimePassed;

            lock (this._RequestEngineLock)
            {
                _HttpRequest.UserAgent = this._UserAgent;
                _HttpRequest.AllowAutoRedirect = false;										// workaround: link to new login/redirect site (authenticate) must be catched in first pass optionally
                _HttpRequest.Method = nVerb;
                _HttpRequest.ReadTimeout = ReadTimeout;

                _HttpRequest.PostData = lpOptional;

                _heventTerminateThread.Reset();
                m_hDestroyEvent.Reset();

                _HttpFile = new HttpFile();


                SignalNavigate_PreRequest(_HttpFile);

                // If the request cannot be started, the caller still receives a finished HttpFile
                // marked BadRequest and NAVIGATE_NOTOK, with empty headers, instead of null.
                if (!_HttpRequest.Start(WebCBEventHandler, ResultEventHandler, typeof(HttpSession).Name, new Uri(strUrl), null))
                {
                    NavigateReturnValue = WLANERRES.NAVIGATE_NOTOK;
                    _HttpFile.Headers = new WebHeaderCollection();
                    _HttpFile.StatusCode = HttpStatusCode.BadRequest;
                    _HttpFile.NavigateCode = NavigateReturnValue;
                    _HttpFile.IsFinished = true;

                    // Navigate - ReportProgress - PostRequest
                    SignalNavigate_PostRequest(_HttpFile);
                }
                else
                {
                    // Navigate - ReportProgress - PostRequest
                    SignalNavigate_PostRequest(_HttpFile);

                    // warten auf das Ende des Downloads
                    dtWaitStart = System.DateTime.Now;
                    // The user-break handle goes last. WaitAny returns the lowest signaled index,
                    // so a finished request (0) wins over Break (1), and Break wins over a user
                    // break (2).
                    if (m_hUserBreakEvent != null)
                    {
                        arrayWaitHandles = new WaitHandle[] { _heventTerminateThread, m_hDestroyEvent, m_hUserBreakEvent };
                    }
                    else
                    {
                        arrayWaitHandles = new WaitHandle[] { _heventTerminateThread, m_hDestroyEvent };
                    }

                    // Remaining wait is the limit minus the time passed since dtWaitStart. Taken
                    // right after dtWaitStart, this is nearly the full 42 seconds. If the elapsed
                    // time had reached the limit, the else branch subtracts it from itself to get
                    // zero, so WaitAny only polls the handles once.
                    tsWaitTimePassed = DateTime.Now - dtWaitStart;
                    tsWaitMaxTime = new TimeSpan(0, 0, navigateTimeOut);
                    if (tsWaitMaxTime > tsWaitTimePassed)
                    {
                        tsWaitTimePassed = tsWaitMaxTime - tsWaitTimePassed;
                    }
                    else
                    {
                        tsWaitTimePassed -= tsWaitTimePassed;
                    }

                    waitResult = WaitHandle.WaitAny(arrayWaitHandles, tsWaitTimePassed, false);
                    // On timeout, destroy or user break, the HttpFile is returned as the callbacks
                    // left it. Its headers, content and IsFinished may therefore be unset.
                    if (WaitHandle.WaitTimeout == waitResult)
                    {
                        /* upper layer(WiFiLoginHandler) expects a hfile to call NewClientsession. This void changed the ultimate result to a Timeoutstate though we don't have secret information included currently like login succeeded (and need to wait for a provider internet event) . */
                        NavigateReturnValue = WLANERRES.NAVIGATE_NOTOK;
                    }
                    else if (waitResult == 0)
                    {
                        // erg der Session kommt via Event
                        NavigateReturnValue = _HttpFile.NavigateCode;
                    }
                    else if (waitResult == 1) // error from provider shutdown e.g. NavigateCancel, Hostsmacc:cannot say connection problem though a webrequest problem
                    {
                        // Destroy during wait is not finished
                        NavigateReturnValue = WLANERRES.NAVIGATE_NOTOK;
                    }
                    else if (waitResult == 2)
                    {
                        NavigateReturnValue = WLANERRES.USERBREAK;
                    }
                    // Written back so the returned HttpFile carries the outcome of the wait, not
                    // only what ResultEventHandler set. On index 0 this rewrites the same value.
                    _HttpFile.NavigateCode = NavigateReturnValue;
                }
                return _HttpFile;
            }

        }

        /// <summary>
        /// Request callback. It is called with IsResponseNotRead true before the response is read,
        /// and with it false afterwards. Its return value tells HttpRequest whether to continue,
        /// read the rest and stop, or cancel.
        /// </summary>
        private HttpRequest.WebCBRet WebCBEventHandler(object sender, HttpRequest.WebCBEventArgs args)
        {
            HttpRequest.WebCBRet returned = HttpRequest.WebCBRet.ReadRestOfResponseAndCancelHttpRequest;

            if (args.IsResponseNotRead)
            {
                // The certificate and address are copied before the response is read, so they are
                // present even if no response follows.
                HttpWebRequest httpwebreq = (HttpWebRequest)args.Request;
                if (httpwebreq != null)
                {
                    _HttpFile.ServicePoint_Certificate = httpwebreq.ServicePoint.Certificate;
                    _HttpFile.Address = httpwebreq.Address;
                }
                returned = HttpRequest.WebCBRet.Continue;
            }
            else
            {
                Boolean bResponseFinished = false;

                HttpWebRequest httpwebreq = (HttpWebRequest)args.Request;
                if (httpwebreq != null)
                {
                    _HttpFile.ServicePoint_Certificate = httpwebreq.ServicePoint.Certificate;
                    _HttpFile.Address = httpwebreq.Address;
                }

                // A missing response leaves IsFinished false and cancels the request. A present
                // one fills in the headers, status code and body text, then asks HttpRequest to
                // read the rest and stop.
                HttpWebResponse httpwebresp = (HttpWebResponse)args.Response;
                if (httpwebresp != null)
                {
                    _HttpFile.Headers = httpwebresp.Headers;
                    bResponseFinished = true;

                    _HttpFile.StatusCode = httpwebresp.StatusCode;
                    _HttpFile.Content = args.RequestReadData.ToString();
                    _HttpFile.IsFinished = true;
                }
                if (!bResponseFinished)
                    returned = HttpRequest.WebCBRet.CancelHttpRequest;
                else
                {
                    returned = HttpRequest.WebCBRet.ReadRestOfResponseAndCancelHttpRequest;
                }
            }
            return returned;
        }

        /// <summary>
        /// Completion callback: it maps the outcome onto NavigateCode and WebStatus, then wakes
        /// Navigate at wait index 0. A timeout becomes TIMEOUT with an empty message; other
        /// failures keep the status and message from args.
        /// </summary>
        private void ResultEventHandler(Object sender, HttpRequest.ResultEventArgs args)
        {
            if (args.Success)
            {
                _HttpFile.NavigateCode = WLANERRES.NONE;
            }
            else
            {
                if (args.Reason == HttpRequest.EndHttpRequestReason.HttpRequestTimout)
                {
                    _HttpFile.NavigateCode = WLANERRES.TIMEOUT;
                    _HttpFile.WebStatus = WebExceptionStatus.Timeout;
                    _HttpFile.WebExceptionStatusMessage = String.Empty;
                }
                else
                {
                    _HttpFile.NavigateCode = WLANERRES.NAVIGATE_NOTOK;
                    _HttpFile.WebStatus = args.Status;
                    _HttpFile.WebExceptionStatusMessage = args.WebExceptionStatusMessage;
                }
            }
            // Set only after the HttpFile fields are written, so Navigate reads the final
            // NavigateCode when it wakes.
            _heventTerminateThread.Set();
        }


        private void SignalNavigate_PreRequest(HttpFile httpFile)
        {
            if (m_pcSessionNavigateCB != null)
            {
                this.m_pcSessionNavigateCB.OnNavigate_PreRequest(httpFile);
            }
        }

        private void SignalNavigate_PostRequest(HttpFile httpFile)
        {
            this.m_hWorking = httpFile;

            if (this.m_pcSessionNavigateCB != null)
            {
                this.m_pcSessionNavigateCB.OnNavigate_PostRequest(httpFile);
            }
        }

        /// <summary>
        /// The listener is read at each notification, so a change takes effect on the next request.
        /// Passing null turns notifications off.
        /// </summary>
        public void SetSessionNavigateCB(ISessionNavigateCB pcSessionNavigateCB)
        {
            this.m_pcSessionNavigateCB = pcSessionNavigateCB;
        }

        /// <summary>
        /// Unless TRACE_ON is defined, the compiler drops every call to Trace, including the
        /// evaluation of its arguments.
        /// </summary>
        [Conditional("TRACE_ON")]
        private void Trace(string str)
        {
        }
    }
}
