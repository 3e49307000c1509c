/*
 * Keeps a queue of tracking requests, each a URI, a category and a redirect flag, and sends them
 * in the background one at a time. Start must run first: it creates the queue and the wait events,
 * reloads entries saved for the current user, and starts a thread that arms a five-second timer.
 * Enqueue calls add to the queue under its lock, and each timer tick removes at most one entry
 * while the app reports the internet available. SendNow tries one request at once and falls back
 * to the queue, and Stop saves whatever is still queued.
 */
using System;
using System.Text;
using System.IO;
using MVShared.Model;
using System.Collections.Generic;
using System.Net;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.Web;
using System.Xml;
using System.Threading;
using MCommon;
using System.Diagnostics;

namespace BELVOLIA.Main
{
    /// <summary>
    /// Serves callers through IInPixReporting and is also handed to InpixRequest in SendNow as its
    /// callback, which asks back through IsRasOnline.
    /// </summary>
    internal class InPixReporting : IInpixRequestCB, IInPixReporting
    {
        #region private fields
        private const string FileNameReports = "InPix{0}Reports.xml";  // no leading separator: Path.Combine would take a rooted name for the drive root
        private const string LabelReportList = "Reports";
        private const string LabelReport = "Report";
        private const string LabelTime = "Time";
        private const string LabelEntry = "Value";
        private const string LabelCategory = "Type";
        private const string LabelOption = "Option";
        private int _Counter;
        /// <summary>
        /// Seconds SendNow waits in total for the immediate request, counted from before the proxy
        /// lookup.
        /// </summary>
        private int _ReadTimeout = 25;
        
        /// <summary>
        /// Created in Start; apart from the Count check in BufferChecker, every access locks on
        /// this object, so it must not be replaced while the timer runs.
        /// </summary>
        private Queue<InPixCommand> transmissionQueue = null;
        private InpixRequest _ProgramUsedInPixer = null;
        private IConfiguration _config = null;
        private ITAHMAppModelMain _lorravexApp = null;
        /// <summary>
        /// Set by Stop; SendNow tests it to choose queueing over sending, and also waits on it so a
        /// running wait ends early.
        /// </summary>
        private ManualResetEvent _heventTerminateThread = null;
        /// <summary>
        /// Set by the InpixResult handler when the immediate request ends; SendNow resets it before
        /// starting and again after waiting.
        /// </summary>
        private ManualResetEvent InPixallDone = null;
        private Thread sendingReportsThread = null;
        /// <summary>
        /// Calls BufferChecker every 5000 ms; disposed in Stop.
        /// </summary>
        private System.Threading.Timer stateTimer = null;
        /// <summary>
        /// Once Stop sets this, BufferChecker skips every tick.
        /// </summary>
        private bool isSystemShuttingDown;

        #endregion  
        
        #region construction and destruction

        /// <summary>
        /// One pending request; AllowRedirects is copied onto HttpWebRequest.AllowAutoRedirect when
        /// the entry is sent.
        /// </summary>
        private class InPixCommand
        {
            public string Category;
            public string Uri;
            public bool AllowRedirects;
        }

        #endregion  

        #region public methods and properties of IInPixReporting

        /// <summary>
        /// Every exception is swallowed, so a call before Start, while the queue is still null,
        /// simply adds nothing.
        /// </summary>
        public void EnqueueInPixFollowRedirects(string uri, string category)
        {
            _Counter++;

            try
            {
                ProcessEnqueue(uri, category, true);
            }
            catch (Exception)
            { }
        }

        public void EnqueueInPix(string uri, string category)
        {
            _Counter++;

            try
            {
                ProcessEnqueue(uri, category, false);
            }
            catch (Exception)
            { }
        }

        private void ProcessEnqueue(string uri, string category, bool allowRedirects)
        {
            // An empty URI or category, or a URI that is not absolute and well formed, is dropped
            // without notice.
            if ((!string.IsNullOrEmpty(uri)) && (!string.IsNullOrEmpty(category)) && (Uri.IsWellFormedUriString(uri, UriKind.Absolute)))
            {
                bool enqueueingAllowed = true;

                lock (transmissionQueue)
                {
                    // The FAQ category skips the duplicate check, so several such entries can wait
                    // at once; any other category is queued only if no entry of that category is
                    // waiting, so a second bandwidth-test report is ignored until the first has
                    // been sent.
                    if (category.Equals(Program.CategoryFAQFachglossar))
                    {
                        enqueueingAllowed = true;
                    }
                    else
                    {
                        foreach (InPixCommand inpixCommand in transmissionQueue)
                        {
                            if (inpixCommand.Category.Equals(category))
                            {
                                enqueueingAllowed = false;
                                break;
                            }
                        }
                    }

                    if (enqueueingAllowed)
                    {
                        InPixCommand inpixCommand = new InPixCommand();
                        inpixCommand.Category = category;
                        inpixCommand.Uri = uri;
                        inpixCommand.AllowRedirects = allowRedirects;
                        transmissionQueue.Enqueue(inpixCommand);
                    }
                }
            }
        }

        public void Start(IConfiguration config, ITAHMAppModelMain lorravexApp)
        {
            _heventTerminateThread = new ManualResetEvent(false);
            bool rcTerminate = _heventTerminateThread.Reset();

            InPixallDone = new ManualResetEvent(false);
            bool voidallDone = InPixallDone.Reset();

            _config = config;
            _lorravexApp = lorravexApp;
            isSystemShuttingDown = false;
            // The queue must exist before LoadPersistedInpixe fills it and before the timer starts
            // reading it.
            transmissionQueue = new Queue<InPixCommand>();

            LoadPersistedInpixe();
            StartReporting();
        }

        public void Stop()
        {
            // Setting this makes a SendNow blocked in WaitAny return and queue its entry, and
            // makes later SendNow calls queue instead of sending.
            if (null != _heventTerminateThread)
            {
                bool setRes = _heventTerminateThread.Set();
            }

            if (null != _ProgramUsedInPixer)
            {
                _ProgramUsedInPixer.Stop();
                _ProgramUsedInPixer = null;
            }

            // With the app reference cleared, BufferChecker sees no internet and IsRasOnline
            // reports false.
            _config = null;
            _lorravexApp = null;
            isSystemShuttingDown = true;
            if (null != stateTimer)
            {
                stateTimer.Dispose();
            }
            // Entries still queued are written to the per-user file that Start reloads.
            PersistInpixe();
        }
        
        public bool SendNow(string uri, string category)
        {
            bool rc = false;
            _Counter++;

            // A signalled terminate event means Stop has run, so the entry is queued and saved
            // rather than sent.
            if (_heventTerminateThread.WaitOne(10, false))
            {
                EnqueueInPixFollowRedirects(uri, category);
            }
            else
            {
                DateTime startTime = DateTime.Now;

                // A previous immediate request is stopped first, so only one runs at a time.
                if (null != _ProgramUsedInPixer)
                {
                    _ProgramUsedInPixer.Stop();
                    _ProgramUsedInPixer = null;
                }

                _ProgramUsedInPixer = new InpixRequest();

                _ProgramUsedInPixer.ReadTimeout = 20;

                _ProgramUsedInPixer.InpixResult += new InpixRequest.InpixResultEventHandler(_ProgramUsedInPixer_InpixResult);

                try
                {
                    InternetProxySettings proxySetting;
                    // The return code is not checked; whatever proxy settings come back are passed
                    // on.
                    SystemErrorCodes retval = IpRoutingHelper.GetProxySettings(out proxySetting);
                    _ProgramUsedInPixer.UserProxySettings = proxySetting;


                    // Reset before Start so a signal left by an earlier request cannot end this
                    // wait at once.
                    bool voidallDone = InPixallDone.Reset();
                    _ProgramUsedInPixer.Start(this, new Uri(uri), category, Program.NetzmanagerInPixAnswerType);

                    WaitHandle[] handleList = new WaitHandle[] { _heventTerminateThread, InPixallDone };

                    int rc1;
                    // The wait is what remains of _ReadTimeout after the setup: if 3 s have passed
                    // it waits 22 s; if 25 s or more have passed it waits zero, so WaitAny only
                    // polls.
                    TimeSpan ellapsedTime = DateTime.Now - startTime;
                    TimeSpan timeOut = new TimeSpan(0, 0, _ReadTimeout);
                    if (timeOut > ellapsedTime)
                    {
                        ellapsedTime = timeOut - ellapsedTime;
                    }
                    else
                    {
                        ellapsedTime -= ellapsedTime;
                    }
                    rc1 = WaitHandle.WaitAny(handleList, ellapsedTime, false);

                    // On timeout or stop the entry is queued with redirects allowed, to be sent
                    // later by BufferChecker or saved by Stop; only a finished request returns
                    // true.
                    if (WaitHandle.WaitTimeout == rc1)
                    {
                        TimeSpan timediff = DateTime.Now - startTime;
                        EnqueueInPixFollowRedirects(uri, category);
                    }
                    else
                        if (0 == rc1) // Thread shall stop
                        {
                            EnqueueInPixFollowRedirects(uri, category);
                        }
                        else
                            if (1 == rc1) // InPix request has ended
                            {
                                rc = true;
                            }
                }
                finally
                {
                    // After unhooking, a result that arrives later no longer signals InPixallDone;
                    // removal works because delegates with the same target and method compare
                    // equal.
                    _ProgramUsedInPixer.InpixResult -= new InpixRequest.InpixResultEventHandler(_ProgramUsedInPixer_InpixResult);
                    bool voidallDone = InPixallDone.Reset();
                }
            }

            return rc;
        }

        #endregion

        #region public specialized methods and properties of IInPixReporting

        /// <summary>
        /// Queues only when availability is known to be true; null or false returns without
        /// queueing.
        /// </summary>
        public void EnqueueFAQFachglossar(bool? inetAvailability)
        {
            if (inetAvailability != true)
            {
                return;
            }

            EnqueueInPixFollowRedirects(Program.InPixUriFaqFachglossar, Program.CategoryFAQFachglossar);
        }

        public void EnqueueInPixCnfWLANChannelCalled()
        {
            EnqueueInPixFollowRedirects(Program.InPixUriCnfWLANChannelCalled, Program.CategoryCnfWLANChannelCalled);
        }

        public void EnqueueInPixCnfWLANChannelSuccess()
        {
            EnqueueInPixFollowRedirects(Program.InPixUriCnfWLANChannelSuccess, Program.CategoryCnfWLANChannelSuccess);
        }

        public void EnqueueInPixBandwidthTestCalled()
        {
            EnqueueInPixFollowRedirects(Program.InPixUriBandwidthTestCalled, Program.CategoryBandwidthTestCalled);
        }

        public void EnqueueInPixReepaterW100FirmwareupgradeSuccess()
        {
            // The category is built with string.Format from the current time of day in seconds, so
            // if the format uses that value, each call yields new text and passes the per-category
            // duplicate check.
            EnqueueInPixFollowRedirects(Program.InPixUriRepeaterW100FirmwareupgradeSuccess, string.Format(Program.CategoryRepeaterW100FirmwareupgradeSuccess, DateTime.Now.TimeOfDay.TotalSeconds));
        }
        
        #endregion

        #region public specialized methods and properties of IInpixRequestCB

        /// <summary>
        /// Reports false when the app or its client info object is not available.
        /// </summary>
        bool IInpixRequestCB.IsRasOnline()
        {
            bool isRasOnLine = false;
            if (null != _lorravexApp)
            {
                MInfraISClientInfoMain MInfraISClientInfoMain = _lorravexApp.GetMInfraISClientInfoMain();
                if (null != MInfraISClientInfoMain)
                {
                    isRasOnLine = MInfraISClientInfoMain.IsRasOnline();
                }
            }

            return isRasOnLine;
        }

        #endregion        

        #region Events of this instances sending consumers

        public void _ProgramUsedInPixer_InpixResult(object sender, InpixRequest.InpixResultEventArgs e)
        {
            // Releases the WaitAny in SendNow with index 1, which makes SendNow return true.
            bool rcSetDone = InPixallDone.Set();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Reads the per-user file from Resources storage and queues each Report element that has
        /// both a Value (URI) and a Type (category) attribute; the Time attribute is ignored. These
        /// entries bypass ProcessEnqueue, so they get no duplicate or URI check. Any exception,
        /// such as a missing or malformed file, keeps the entries queued up to that point.
        /// </summary>
        private void LoadPersistedInpixe()
        {
            string uriEntry = string.Empty;
            string catEntry = string.Empty;
            string timeEntry = string.Empty;
            string labelEntry = string.Empty;
            string optionEntry = string.Empty;
            try
            {
                XmlDocument retVal = ELBEREN.CoreStorage.ELBERENCoreStorage.ReadDocument(ELBEREN.CoreStorage.ELBERENStorageLocation.Resources,
                    String.Format(FileNameReports, Environment.UserName));

                if (retVal != null &&
                    retVal.DocumentElement != null)
                {
                    XmlNodeList dataEntries = retVal.DocumentElement.SelectNodes(LabelReport);

                    foreach (XmlElement item in dataEntries)
                    {
                        if (string.IsNullOrEmpty(uriEntry = item.GetAttribute(LabelEntry)))
                        {
                            continue;
                        }

                        if (string.IsNullOrEmpty(catEntry = item.GetAttribute(LabelCategory)))
                        {
                            continue;
                        }

                        bool allowRedirects = false;
                        optionEntry = item.GetAttribute(LabelOption);
                        if(!string.IsNullOrEmpty(optionEntry))
                        {
                            // Redirects are allowed only when the Option text contains the allow
                            // marker; a missing or different option means no redirects.
                            if (optionEntry.Contains(Program.OptionAllowRedirects))
                            {
                                allowRedirects = true;
                            }
                        }
                        
                        lock (transmissionQueue)
                        {
                            InPixCommand inpixCommand = new InPixCommand();
                            inpixCommand.Category = catEntry;
                            inpixCommand.Uri = uriEntry;
                            inpixCommand.AllowRedirects = allowRedirects;
                            transmissionQueue.Enqueue(inpixCommand);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Builds a Reports document with one Report element per queued entry, in queue order, each
        /// stamped with the current time, and writes it to the per-user file. Errors are swallowed,
        /// so a failed write loses the queue.
        /// </summary>
        private void PersistInpixe()
        {
            try
            {
                if (null != transmissionQueue)
                {
                    XmlElement item;
                    XmlDocument doc = new XmlDocument();

                    // The declaration's encoding name comes from UTF-8, whatever the variable is
                    // called.
                    Encoding isoLatin9Encoding = Encoding.UTF8;
                    XmlDeclaration xmldecl;
                    xmldecl = doc.CreateXmlDeclaration("1.0", isoLatin9Encoding.BodyName, null);

                    XmlElement rootNode = doc.CreateElement(LabelReportList);
                    XmlNode node1i = doc.AppendChild(rootNode);
                    // The declaration is inserted before the root element so it stays the first
                    // node.
                    XmlNode node2i = doc.InsertBefore(xmldecl, doc.DocumentElement);

                    lock (transmissionQueue)
                    {
                        foreach (InPixCommand inpixCommand in transmissionQueue)
                        {
                            item = doc.CreateElement(LabelReport);
                            item.SetAttribute(LabelTime, DateTime.Now.ToString());
                            item.SetAttribute(LabelCategory, inpixCommand.Category);
                            item.SetAttribute(LabelEntry, inpixCommand.Uri);
                            item.SetAttribute(LabelOption, inpixCommand.AllowRedirects ? Program.OptionAllowRedirects : Program.OptionNoRedirects);
                            XmlNode node = rootNode.AppendChild(item);
                        }
                    }
                    
                    ELBEREN.CoreStorage.ELBERENCoreStorage.WriteDocument(ELBEREN.CoreStorage.ELBERENStorageLocation.Resources,
                                                                               String.Format(FileNameReports, Environment.UserName),
                                                                               doc);
                }
            }
            catch (Exception)
            {

            }
        }

        #region start methods

        private void StartReporting()
        {
            // The thread only creates the timer and then ends; the sending itself runs in timer
            // callbacks on thread-pool threads.
            sendingReportsThread = new Thread(ReportingThread);
            sendingReportsThread.Name = Program.ThreadInstanceInPixReporting;
            sendingReportsThread.Priority = ThreadPriority.Lowest;
            sendingReportsThread.IsBackground = true;
            sendingReportsThread.Start();
        }

        private void ReportingThread()
        {
            try
            {
                TimerCallback timerDelegate = new TimerCallback(BufferChecker);

                // First tick after 5 s and then every 5 s, so at most one queued entry is sent per
                // tick.
                stateTimer = new System.Threading.Timer(timerDelegate, null, 5000, 5000);
            }
            catch (Exception)
            {
                
            }
        }
        #endregion

        /// <summary>
        /// Skips the tick when the app is missing, reports no internet, reports unknown (null), or
        /// Stop has run. Otherwise it removes one entry and sends a GET. The entry is already out
        /// of the queue, so a request that throws drops it.
        /// </summary>
        private void BufferChecker(Object stateInfo)
        {
            WebRequest webRequester;
            bool isINetAvailable = false;
            string uri = string.Empty;
            bool allowRedirects = false;

            try
            {
                isINetAvailable = false;
                bool? resINetAvailable = null;
                if (null != _lorravexApp)
                {
                    resINetAvailable = _lorravexApp.IsINetAvailable();
                    if (resINetAvailable != null)
                    {
                        isINetAvailable = (bool)resINetAvailable;
                    }
                }

                if (!isINetAvailable)
                {
                    return;
                }

                if (isSystemShuttingDown)
                {
                    return;
                }
                
                if (transmissionQueue.Count > 0)
                {
                    InPixCommand inpixCommand;
                    lock (transmissionQueue)
                    {
                        inpixCommand = transmissionQueue.Dequeue();
                    }

                    uri = inpixCommand.Uri;
                    allowRedirects = inpixCommand.AllowRedirects;
                    
                    webRequester = System.Net.WebRequest.Create(uri);
                    // A fixed browser user-agent string is sent with each request.
                    string userAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.3; Trident" + "/4.0)";
                    ((HttpWebRequest)webRequester).UserAgent = userAgent;
                    // AllowAutoRedirect is changed only when it differs from the new request's
                    // default.
                    if (((HttpWebRequest)webRequester).AllowAutoRedirect != allowRedirects)
                    {
                        ((HttpWebRequest)webRequester).AllowAutoRedirect = allowRedirects;
                    }

                    WebResponse response = webRequester.GetResponse();

                    // An HTML reply may carry a client-side redirect, which is followed; the final
                    // response is closed either way.
                    if (response.ContentType.ToLower().StartsWith("text/html"))
                    {
                        response = GetClientRedirectResponse(response);
                    }

                    response.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the whole body. If it contains the marker, it takes the text up to the next ;"&gt;
        /// as a new URL, closes the first response and returns the response to a HEAD request. For
        /// a body holding URL = next/page;"&gt; the new URL is next/page. Without the marker it
        /// returns the original response, whose stream is already read, and any exception returns
        /// the response held at that point.
        /// </summary>
        public WebResponse GetClientRedirectResponse(WebResponse response)
        {
            try
            {
                System.IO.StreamReader reader = new System.IO.StreamReader(response.GetResponseStream());

                string responseString = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();

                if (!String.IsNullOrEmpty(responseString))
                {
                    string redirectUrlStartTag = "URL = ";
                    string redirectUrlStopTag = ";\">";
                    // The search and IndexOf below are both case-sensitive, so the marker must
                    // appear exactly as written.
                    if (responseString.Contains(redirectUrlStartTag))
                    {
                        int startTagPos = responseString.IndexOf(redirectUrlStartTag) + redirectUrlStartTag.Length;
                        // If the stop marker is missing, IndexOf gives -1, the negative length
                        // makes Substring throw, and the catch returns the original response.
                        int stopTagPos = responseString.IndexOf(redirectUrlStopTag, startTagPos);
                        string newUrl = responseString.Substring(startTagPos, stopTagPos - startTagPos);

                        if (!String.IsNullOrEmpty(newUrl))
                        {
                            response.Close();
                            WebRequest request = System.Net.WebRequest.Create(newUrl);
                            string userAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 6.3; Trident" + "/4.0)";
                            ((HttpWebRequest)request).UserAgent = userAgent;
                            request.Method = "HEAD"; // send head request it is faster.
                            response = request.GetResponse();
                        }
                    }
                }
                return response;
            }
            catch (Exception)
            {
                return response;
            }

        }

        /// <summary>
        /// Calls to this method are kept only when DEBUG is defined.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugOut(string str)
        {
            Welvetro.MSystemHlp.OutputHelper.WriteLine("[InpixReporting] " + str);
        }

        #endregion
    }
}
