using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using MInfraIS2Agents.INetAvailability;
using MInfraIS2Agents.INetAvailability.StateMachine;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.Web;

namespace MInfraIS2Agents
{
    /// <summary>
    /// The internet availability agent's WCF end. Init opens its database worker, and
    /// StartINetAvailability runs the agent (App.Net.NetAvailabilityAgent) with the online-check
    /// address, interval and proxy handed in. As the agent's InetStateMachineCallback it keeps the
    /// Inpix timer and writes the results into the IP connection object "OnlineState", which the
    /// service signals to its clients; a stopped agent's object is no longer signalled.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, Namespace = "MInfraIS2AgentsBH")]
    public sealed class AgentINetAvailabilityIF : AgentBase<IAgentINetAvailability, IAgentINetAvailabilityCallback>,
        IAgentINetAvailability, InetStateMachineCallback
    {
        /// <summary>
        /// RtrSerialnumber_Key of the object the clients take the online state from.
        /// </summary>
        private const string OnlineStateKey = "OnlineState";

        private readonly object dbLock = new object();
        private readonly DBCMIOBWorker dbWorker = new DBCMIOBWorker();
        private readonly App.Net.NetAvailabilityAgent ctrl;
        private readonly Timer inpixTimer;

        public AgentINetAvailabilityIF()
            : base(AgentType.AgentINetAvailability, false)
        {
            ctrl = new App.Net.NetAvailabilityAgent(this, dbWorker);
            inpixTimer = new Timer(delegate { ((App.Net.INetSmEventSink)ctrl).OnInpixTimeout(); });
        }

        protected override ICallbackHandler<IAgentINetAvailabilityCallback> CreateCallbackInstance()
        {
            return new AgentINetAvailabilityCallbackHandler(this);
        }

        protected override void OnDispose()
        {
            ctrl.Stop();
            inpixTimer.Dispose();
            lock (dbLock)
            {
                dbWorker.StopManagMIOBs();
            }
        }

        public AgentReturn Init()
        {
            AgentReturn ret = CheckInit();
            if (ret != AgentReturn.OK)
                return ret;
            AddCallback();
            lock (dbLock)
            {
                dbWorker.StartManagMIOBs("INetAvail-WrkDbs[" + GetShortSessionID() + "]");
            }
            Unsignal();
            SetState(AgentState.Init);
            return AgentReturn.OK;
        }

        public AgentReturn StartINetAvailability(AgentPrio prio)
        {
            AgentReturn ret = CheckStartXXX();
            if (ret != AgentReturn.OK)
                return ret;
            AddCallback();
            SetPrioSuccess(prio);
            ctrl.Start();
            SetState(AgentState.Running);
            return AgentReturn.OK;
        }

        public void SetOnlineCheckParams(string OnlineCheckURI, int OnlineCheckInterval)
        {
            AddCallback();
            ctrl.SetOnlineCheckParams(OnlineCheckURI, OnlineCheckInterval);
        }

        public void SetUserProxy(InternetProxySettings UserProxySettings)
        {
            AddCallback();
            ctrl.SetUserProxy(UserProxySettings);
        }

        public AgentReturn Cleanup()
        {
            AgentReturn ret = CheckCleanup();
            if (ret != AgentReturn.OK)
                return ret;
            ctrl.Stop();
            Unsignal();
            lock (dbLock)
            {
                dbWorker.StopManagMIOBs();
            }
            SetState(AgentState.NotInit);
            return AgentReturn.OK;
        }

        public AgentReturn Pause()
        {
            AgentReturn ret = CheckPause();
            if (ret != AgentReturn.OK)
                return ret;
            ctrl.Pause();
            SetState(AgentState.Paused);
            return AgentReturn.OK;
        }

        public AgentReturn Resume()
        {
            AgentReturn ret = CheckResume();
            if (ret != AgentReturn.OK)
                return ret;
            ctrl.Start();
            SetState(AgentState.Running);
            return AgentReturn.OK;
        }

        public AgentReturn Abort()
        {
            AgentReturn ret = CheckAbort();
            if (ret != AgentReturn.OK)
                return ret;
            ctrl.Stop();
            SetState(AgentState.Stopped);
            return AgentReturn.OK;
        }

        public void ChangePrio(AgentPrio prio)
        {
            AddCallback();
            SetPrioSuccess(prio);
        }

        public Footprint GetFootprintTable(int label)
        {
            return new Footprint(0, 0, 0, 0, 0);
        }

        #region InetStateMachineCallback
        /// <summary>
        /// Seconds between two rounds; 0 repeats none (the agent then checks at its start and on
        /// changes).
        /// </summary>
        public void ChangeInpixTimer(int interval)
        {
            int period = interval > 0 ? interval * 1000 : Timeout.Infinite;
            inpixTimer.Change(period, period);
        }

        /// <summary>
        /// A web error, time-out or missing network is a reliable "offline"; an unexpected failure
        /// of the request is not reliable.
        /// </summary>
        public void UpdateOnlineStateConnection(INetSMInpixResult res)
        {
            string carrier = UpdateBestRoutes(res);
            Write(connection =>
            {
                connection.bHttpINetAvailable = res.INetAvailable;
                connection.ReliableINetAvailable = res.Reason != HttpRequestReason.Excep;
                connection.WANConnData = carrier == null ? null : new WANConnectionData { HttpConnectionRef = carrier };
                connection.isSignaled = true;
                return true;
            });
        }

        /// <summary>
        /// True when the external address changed.
        /// </summary>
        public bool UpdateRemoteIp(string WANIpAddr)
        {
            return Write(connection =>
            {
                if (connection.ExternalIPAddress == WANIpAddr)
                    return false;
                connection.ExternalIPAddress = WANIpAddr;
                return true;
            });
        }

        /// <summary>
        /// The remote address comes with the router's signals; it has no timer of its own.
        /// </summary>
        public void ChangeRemoteIPTimer(int interval)
        {
        }

        /// <summary>
        /// The router the internet is reached through: whether it is seen and its WAN link is up.
        /// </summary>
        public void UpdateOnlineStateConnectionRtrInfo(string rtrSerialNumber)
        {
            Write(connection =>
            {
                CMIOB_TR64Router router = dbWorker.FindCMIOB_TR64Router(rtrSerialNumber);
                connection.RtrVisibile = router != null && router.Visibility == Visibility.Detected;
                connection.RtrIsWANConnected = router != null && router.IsWANConnected;
                return true;
            });
        }

        /// <summary>
        /// The router is gone, and its WAN address with it; the next check tells the state.
        /// </summary>
        public void RouteLostInpixWaiting()
        {
            Write(connection =>
            {
                connection.RtrVisibile = false;
                connection.RtrIsWANConnected = false;
                connection.ExternalIPAddress = null;
                return true;
            });
        }
        #endregion

        /// <summary>
        /// Changes the online state object (created when there is none) and hands it to the
        /// database when change says it changed.
        /// </summary>
        private bool Write(Func<CMIOB_Connection, bool> change)
        {
            lock (dbLock)
            {
                if (!dbWorker.IsInited())
                    return false;
                CMIOB_Connection connection = dbWorker.GetOrCreateCMIOB_Connection(ConnectionType.IP, OnlineStateKey);
                if (connection == null || !change(connection))
                    return false;
                connection.RtrSerialnumber_Key = OnlineStateKey;
                dbWorker.InfoCMIOB_ConnectionChange(connection);
                return true;
            }
        }

        /// <summary>
        /// False while no connection can carry a route flag (none was found since the connections
        /// were last looked through), so a round without a route asks the database nothing.
        /// </summary>
        private bool routesFlagged = true;

        /// <summary>
        /// The connections the online check goes out by: the one of the adapter the best route
        /// to the check's address leaves by is the best route, the one towards the proxy the best
        /// proxy route; the flags of the others are cleared. Returns the key of the connection that
        /// carries the check (the proxy route's when it goes through a proxy), null when the route
        /// is not known.
        /// </summary>
        private string UpdateBestRoutes(INetSMInpixResult res)
        {
            CMIOB_Connection route = ConnectionOfRoute(res.Address);
            CMIOB_Connection proxyRoute = res.Proxy == null ? null : ConnectionOfRoute(res.Proxy);
            lock (dbLock)
            {
                if (!dbWorker.IsInited() || (!routesFlagged && route == null && proxyRoute == null))
                    return null;
                routesFlagged = route != null || proxyRoute != null;
                foreach (CMIOB_Connection listed in dbWorker.GetCMIOB_ConnectionList() ?? new CMIOB_Connection[0])
                {
                    string key = listed.eConnectionTypeSNrOrBSSIDOrMACOrRuidHash;
                    bool best = route != null && key == route.eConnectionTypeSNrOrBSSIDOrMACOrRuidHash;
                    bool bestProxy = proxyRoute != null && key == proxyRoute.eConnectionTypeSNrOrBSSIDOrMACOrRuidHash;
                    if (listed.IsBestRoute == best && listed.IsBestProxyRoute == bestProxy)
                        continue;
                    using (DBCMIOBTransactions2<CMIOB_Connection>.LockTable(key, "INetAvailability"))
                    {
                        CMIOB_Connection connection = dbWorker.FindCMIOB_Connection(listed.eConnectionType, listed.GetIdentifier4eConnectionType());
                        if (connection == null)
                            continue;
                        connection.IsBestRoute = best;
                        connection.IsBestProxyRoute = bestProxy;
                        dbWorker.InfoCMIOB_ConnectionChange(connection);
                    }
                }
            }
            CMIOB_Connection carrier = proxyRoute ?? route;
            return carrier == null ? null : carrier.eConnectionTypeSNrOrBSSIDOrMACOrRuidHash;
        }

        /// <summary>
        /// The established LAN, WLAN or dial-up connection of the adapter that the IP helper's
        /// best route to the address leaves by; null where the route is not known (no IP helper,
        /// as under Mono) or no connection of the adapter is up.
        /// </summary>
        private CMIOB_Connection ConnectionOfRoute(Uri address)
        {
            if (address == null)
                return null;
            IPAddress ip;
            if (!IPAddress.TryParse(address.DnsSafeHost, out ip))
            {
                try
                {
                    ip = Array.Find(Dns.GetHostAddresses(address.DnsSafeHost), a => a.AddressFamily == AddressFamily.InterNetwork);
                }
                catch (SocketException ex)
                {
                    MTraceBase.Trace("AgentINetAvailability " + address.DnsSafeHost + ": " + ex.Message);
                    return null;
                }
                if (ip == null)
                    return null;
            }
            Guid interfaceGuid = Guid.Empty;
            IPAddress nextHop = null;
            SystemErrorCodes ret = IpRoutingHelper.GetBestRouteAndInterface(ip, null, ref interfaceGuid, ref nextHop);
            if (ret != SystemErrorCodes.ERROR_SUCCESS)
            {
                MTraceBase.Trace("AgentINetAvailability best route to " + ip + ": " + ret);
                return null;
            }
            lock (dbLock)
            {
                if (!dbWorker.IsInited())
                    return null;
                CMIOB_Adapter adapter = Array.Find(dbWorker.GetCMIOB_AdapterList() ?? new CMIOB_Adapter[0], a => a.wmiGUID == interfaceGuid);
                if (adapter == null)
                    return null;
                return Array.Find(dbWorker.GetCMIOB_ConnectionList() ?? new CMIOB_Connection[0], c =>
                    (c.eConnectionType == ConnectionType.Local && c.WLANorRtrDeviceID == adapter.DeviceID && c.LanAdapterState == AdapterStateValues.LanAutoConfigured) ||
                    (c.eConnectionType == ConnectionType.WLAN && c.WLANorRtrDeviceID == adapter.DeviceID && c.WLANConnectedState == WlanConnectionState.IsConnectedToWlan) ||
                    (c.eConnectionType == ConnectionType.RAS && c.RASConnected && c.RASEntryName == adapter.NetConnectionID));
            }
        }

        /// <summary>
        /// The object of an earlier run, or of this agent stopping, tells nothing now.
        /// </summary>
        private void Unsignal()
        {
            lock (dbLock)
            {
                if (!dbWorker.IsInited())
                    return;
                CMIOB_Connection connection = dbWorker.FindCMIOB_Connection(ConnectionType.IP, OnlineStateKey);
                if (connection == null || !connection.isSignaled)
                    return;
                connection.isSignaled = false;
                dbWorker.InfoCMIOB_ConnectionChange(connection);
            }
        }
    }

    /// <summary>
    /// The internet availability agent's callback instance: its clients get the base calls.
    /// </summary>
    public sealed class AgentINetAvailabilityCallbackHandler : AgentBaseCallbackHandler<IAgentINetAvailabilityCallback>,
        IAgentINetAvailabilityCallback
    {
        public AgentINetAvailabilityCallbackHandler(IAgentBaseMainProtected<IAgentINetAvailabilityCallback> callingAgent)
            : base(callingAgent)
        {
        }

        public override void SignalDebugOut(string str)
        {
            MTraceBase.Trace("AgentINetAvailability " + str);
        }
    }
}
