using System;
using System.Net;
using MInfraIS2Agents;
using MInfraIS2Agents.INetAvailability;
using MInfraIS2Agents.INetAvailability.StateMachine;
using MInfraIS2Mgmt;
using NETWORKLIST;
using Networking;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Web;

namespace App.Net
{
    /// <summary>
    /// The internet availability agent. It runs AgentAvailabilityStateMachine and reports through
    /// InetStateMachineCallback. A round is GetNetwork (the Network List Manager's connectivity;
    /// without it the round goes on) and FetchInpix (an HTTP GET of the online-check address,
    /// through the user's proxy); the callback's Inpix timer starts one every Interval seconds.
    /// The routers the service signals (RouterMonitor, an in-process client of the service) move
    /// it through the router states: a router's WAN address is the remote IP, and a change of its
    /// WAN link checks at once. Without an online-check address no round runs.
    /// </summary>
    internal sealed class NetAvailabilityAgent : INetAvailabilityAgent, INetSmEventSink
    {
        private const string MonitorName = "INetAvailability";

        private readonly object syncRoot = new object();
        private readonly AgentAvailabilityStateMachine machine = new AgentAvailabilityStateMachine();
        private readonly ServiceEndpoint endpoint = new ServiceEndpoint();
        private readonly InetStateMachineCallback callback;
        private readonly IManagMIOBDatabase database;
        private readonly Guid monitorId = Guid.NewGuid();
        private NetworkListEventSource networkList;
        private RouterMonitor routerMonitor;
        private InpixRequest request;
        private InternetProxySettings proxySettings;
        private string routerSerial;
        private volatile bool isActive;
        private int retryCount;
        private int interval;

        internal NetAvailabilityAgent(InetStateMachineCallback callback, IManagMIOBDatabase database)
        {
            this.callback = callback;
            this.database = database;
        }

        /// <summary>
        /// An empty or unreadable address keeps the one there is (ServiceEndpoint); the interval
        /// comes with an address.
        /// </summary>
        internal void SetOnlineCheckParams(string uri, int seconds)
        {
            endpoint.EndpointAddress = uri ?? string.Empty;
            if (!string.IsNullOrEmpty(uri))
                Interval = seconds;
            Reset();
        }

        internal void SetUserProxy(InternetProxySettings settings)
        {
            proxySettings = settings;
            Reset();
        }

        #region INetAvailabilityAgent
        public int RetryCount
        {
            get { return retryCount; }
        }

        public AgentINetAvailabilityStates CurrentState
        {
            get { return machine.CurrentState; }
        }

        public int Interval
        {
            get { return interval; }
            set { interval = value; }
        }

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        public void Start()
        {
            if (isActive)
                return;
            isActive = true;
            ((INetSmEventSink)this).OnStarted();
        }

        public void Stop()
        {
            if (CurrentState == AgentINetAvailabilityStates.stop)
                return;
            Pause();
            ((INetSmEventSink)this).OnStopped();
        }

        /// <summary>
        /// The retries start over, and a running agent checks at once with its settings.
        /// </summary>
        public void Reset()
        {
            retryCount = 0;
            if (!isActive)
                return;
            ((INetSmEventSink)this).InpixTimerInterval = interval;
            Fetch();
        }

        /// <summary>
        /// No more rounds until Start; a request on its way is dropped.
        /// </summary>
        public void Pause()
        {
            isActive = false;
            lock (syncRoot)
            {
                if (request != null)
                    request.Stop();
                request = null;
            }
            callback.ChangeInpixTimer(0);
        }

        public AgentINetAvailabilityStates Transition(AgentINetAvailabilityStates state)
        {
            return machine.Transition(state);
        }

        public void LogMessage(string message)
        {
            MTraceBase.Trace(MonitorName + ": " + message);
        }
        #endregion

        #region INetSmEventSink
        void INetSmEventSink.OnStarted()
        {
            Transition(AgentINetAvailabilityStates.start);
            Transition(AgentINetAvailabilityStates.SyncLocal);
            StartRouterMonitor();
            if (networkList == null)
                networkList = new NetworkListEventSource(null);
            ((INetSmEventSink)this).InpixTimerInterval = interval;
            Fetch();
        }

        void INetSmEventSink.OnStopped()
        {
            StopRouterMonitor();
            Transition(AgentINetAvailabilityStates.stop);
        }

        void INetSmEventSink.OnRouterChanged(INetSMRouter router)
        {
            if (!isActive)
                return;
            if (router.Signal == INetSMRouterSignal.RtrNotFound)
            {
                if (router.Serialnumber == routerSerial)
                    ((INetSmEventSink)this).OnRouterLost();
                return;
            }
            if (router.Serialnumber != routerSerial)
            {
                Transition(AgentINetAvailabilityStates.RouterConnecting);
                routerSerial = router.Serialnumber;
            }
            callback.UpdateOnlineStateConnectionRtrInfo(routerSerial);
            if (router.Signal == INetSMRouterSignal.RtrOnline)
            {
                Transition(AgentINetAvailabilityStates.RouterOnline);
                ((INetSmEventSink)this).OnRemoteIpUpdate(router);
                Transition(AgentINetAvailabilityStates.RouterOnlineCheck);
            }
            else
            {
                Transition(AgentINetAvailabilityStates.RouterOffline);
                Transition(AgentINetAvailabilityStates.RouterOfflineCheck);
            }
            Fetch();
        }

        void INetSmEventSink.OnInpixTimeout()
        {
            Fetch();
        }

        void INetSmEventSink.OnRouterLost()
        {
            routerSerial = null;
            Transition(AgentINetAvailabilityStates.RouterOfflineCheck);
            callback.RouteLostInpixWaiting();
            Fetch();
        }

        void INetSmEventSink.HandleError(object error)
        {
            Exception ex = error as Exception;
            LogMessage("error: " + (ex != null ? ex.Message : Convert.ToString(error)));
        }

        /// <summary>
        /// An unexpected failure of the request (no web error) leaves the reading unreliable.
        /// </summary>
        void INetSmEventSink.OnInpixResult(INetSMInpixResult result)
        {
            if (!isActive)
                return;
            retryCount = result.INetAvailable ? 0 : retryCount + 1;
            LogMessage("online " + result.INetAvailable + " (" + result.Reason + ")");
            callback.UpdateOnlineStateConnection(result);
        }

        int INetSmEventSink.InpixTimerInterval
        {
            set
            {
                interval = value;
                callback.ChangeInpixTimer(value);
            }
        }

        void INetSmEventSink.OnRemoteIpUpdate(object state)
        {
            Transition(AgentINetAvailabilityStates.ReadRemoteIp);
            INetSMRemoteIpResult result = state as INetSMRemoteIpResult;
            if (result != null)
                ((INetSmEventSink)this).OnRemoteIpResult(result);
        }

        void INetSmEventSink.OnRemoteIpResult(INetSMRemoteIpResult result)
        {
            if (!string.IsNullOrEmpty(result.WANIpAddr) && callback.UpdateRemoteIp(result.WANIpAddr))
                LogMessage("remote IP " + result.WANIpAddr);
        }
        #endregion

        /// <summary>
        /// One round; a round still waiting for its answer is not doubled. No network ends it
        /// offline without a request.
        /// </summary>
        private void Fetch()
        {
            Uri uri = endpoint.EndpointAddress as Uri;
            InpixRequest started = null;
            lock (syncRoot)
            {
                if (!isActive || request != null)
                    return;
                if (uri == null)
                {
                    LogMessage("no online-check address");
                    return;
                }
                Transition(AgentINetAvailabilityStates.GetNetwork);
                if (NetworkConnected())
                {
                    Transition(AgentINetAvailabilityStates.FetchInpix);
                    started = request = new InpixRequest();
                    request.UserProxySettings = proxySettings;
                    request.InpixResult += OnRequestResult;
                }
            }
            if (started != null)
                started.Start(null, uri, null, null);
            else
                ((INetSmEventSink)this).OnInpixResult(new InpixResult(false, HttpRequestReason.NoNetwork, uri, ProxyOf(uri)));
        }

        /// <summary>
        /// Where the Network List Manager is missing (no COM) the network counts as there and is
        /// not asked again.
        /// </summary>
        private bool NetworkConnected()
        {
            if (networkList == null)
                return true;
            try
            {
                return networkList.GetConnectivity() != NLM_CONNECTIVITY.NLM_CONNECTIVITY_DISCONNECTED;
            }
            catch (Exception ex)
            {
                ((INetSmEventSink)this).HandleError("network list not available: " + ex.Message);
                networkList = null;
                return true;
            }
        }

        private void OnRequestResult(object sender, InpixRequest.InpixResultEventArgs e)
        {
            lock (syncRoot)
            {
                if (sender != request)
                    return;
                request = null;
            }
            HttpRequestReason reason = HttpRequestReason.End;
            WebException webError = e.Error as WebException;
            if (webError != null)
                reason = webError.Status == WebExceptionStatus.Timeout ? HttpRequestReason.Timeout : HttpRequestReason.WebExcep;
            else if (e.Error != null)
                reason = HttpRequestReason.Excep;
            if (e.Error != null)
                ((INetSmEventSink)this).HandleError(e.Error);
            Uri uri = endpoint.EndpointAddress as Uri;
            ((INetSmEventSink)this).OnInpixResult(new InpixResult(e.Success, reason, uri, ProxyOf(uri)));
        }

        /// <summary>
        /// The proxy the request to the address goes through (as InpixRequest takes the user's
        /// proxy), null when it goes directly.
        /// </summary>
        private Uri ProxyOf(Uri uri)
        {
            if (uri == null)
                return null;
            try
            {
                WebProxy webProxy = InpixRequest.ProxyFor(proxySettings, uri);
                Uri proxy = webProxy == null ? null : webProxy.GetProxy(uri);
                return proxy == uri ? null : proxy;
            }
            catch (Exception ex)
            {
                ((INetSmEventSink)this).HandleError(ex);
                return null;
            }
        }

        /// <summary>
        /// Registers the router monitor with the service as an in-process client of the router
        /// objects, with the routers the database already holds.
        /// </summary>
        private void StartRouterMonitor()
        {
            ISrvManagSignals signals = Managers.SrvManagSignals;
            if (routerMonitor != null || signals == null)
                return;
            ServiceContext context = new ServiceContext();
            context.RouterChanged += delegate (RouterListEntry entry) { ((INetSmEventSink)this).OnRouterChanged(entry); };
            routerMonitor = new RouterMonitor(context, MonitorName);
            foreach (CMIOB_TR64Router router in database.GetCMIOB_TR64RouterList() ?? new CMIOB_TR64Router[0])
                routerMonitor.InfoCMIOB_TR64Router(Welvetro.MInfraIS2.SignalTyp.NewData, router);
            signals.RegisterInternally(monitorId, routerMonitor, ClientType.UI, GetType().Assembly.GetName().Version.ToString(), MonitorName, null, MonitorName);
            signals.SelectMask(monitorId, CMIOBObjectMask.TR64Router);
        }

        private void StopRouterMonitor()
        {
            RouterMonitor monitor = routerMonitor;
            routerMonitor = null;
            routerSerial = null;
            if (monitor == null)
                return;
            ISrvManagSignals signals = Managers.SrvManagSignals;
            if (signals != null)
                signals.UnRegisterInternally(monitorId, monitor);
            monitor.Dispose();
        }

        private sealed class InpixResult : INetSMInpixResult
        {
            internal InpixResult(bool available, HttpRequestReason reason, Uri address, Uri proxy)
            {
                INetAvailable = available;
                Reason = reason;
                Address = address;
                Proxy = proxy;
            }

            public bool INetAvailable { get; private set; }

            public HttpRequestReason Reason { get; private set; }

            public Uri Address { get; private set; }

            public Uri Proxy { get; private set; }
        }
    }
}
