/*
 * Client-side model that connects to the service, turns its connection and access point callbacks
 * into higher-level events, and watches whether the service is still alive. Init must run first:
 * it connects, registers under ID, starts a scan, reads the current state once and then subscribes
 * to change callbacks; Cleanup reverses this. Online state flows from the IP connection record
 * keyed "OnlineState" into three events, and hotspot visibility flows into
 * HotSpotAvailableChanged. A lock-guarded list tracks connections added by callers until the
 * service reports them disconnected. A one-shot watchdog timer, re-armed by the service's alive
 * requests, raises ServiceStateChanged when probing the scan state throws.
 */
#define DEBUG_OUT

using System;
using System.Threading;
using System.Diagnostics;
using MCommon.Helper;
using MCommon.Container;
using System.Collections.Generic;
namespace MCommon
{
    public class ModelMain : IMInfraISSerivceWatcher
    {
        #region Events

        /// <summary>
        /// Raised with the raw online state each time a signaled online-state record arrives, even
        /// when the value has not changed.
        /// </summary>
        public event EventHandler<MISCBCustomEventArgs<Nullable<bool>>> INetAvailableStateChanged;

        private void RaiseINetAvailableStateChanged(Nullable<bool> state)
        {
            EventHandler<MISCBCustomEventArgs<Nullable<bool>>> handler = this.INetAvailableStateChanged;
            if (handler != null)
            {
                handler(this, new MISCBCustomEventArgs<Nullable<bool>>(state));
            }
        }

        public event EventHandler<InetAvailabilityStateArgs> InetAvailabilityStateChanged;
        public Nullable<DateTime> OfflineSince { get; set; }
        public Nullable<DateTime> OnlineSince { get; set; }
        /// <summary>
        /// Raises InetAvailabilityStateChanged only on a transition: from unknown or false to true,
        /// or from unknown or true to false. Each transition also resets the timestamps; for
        /// example, going online sets OnlineSince to now and clears OfflineSince. A repeated true
        /// report changes nothing.
        /// </summary>
        private void RaiseINetAvailabilityChanged(bool state)
        {
            bool raiseEvent = false;
            // Captured before the update so the event can report the previous state, which is null
            // on the first report.
            Nullable<bool> oldState = this._lastOnlineState;
            if (state == true)
            {
                if (this._lastOnlineState == null || this._lastOnlineState.HasValue == false || this._lastOnlineState.Value == false)
                {
                    this._lastOnlineState = true;
                    this.OfflineSince = null;
                    this.OnlineSince = DateTime.Now;
                    raiseEvent = true;
                }
            }
            else if (state == false)
            {
                if (this._lastOnlineState == null || this._lastOnlineState.HasValue == false ||this._lastOnlineState.Value == true)
                {
                    this._lastOnlineState = false;
                    this.OfflineSince = DateTime.Now;
                    this.OnlineSince = null;
                    raiseEvent = true;
                }
            }
            if (raiseEvent && this.InetAvailabilityStateChanged != null)
                this.InetAvailabilityStateChanged(this, new InetAvailabilityStateArgs(oldState, state));
        }

        public event EventHandler<MISCBCustomEventArgs<Nullable<bool>>> INetAvailability4OnlineNotifyChanged;

        /// <summary>
        /// Asks the helper whether the current default internet connection and state warrant a
        /// notification. The event fires only when the helper answers true, so its argument is
        /// always true.
        /// </summary>
        private void CheckAndRaiseINetAvail4OnlineNotifyChanged(bool inetState)
        {
            Welvetro.MInfraIS2.Info.CMIOB_Connection inetConn = this.MISClientMain.GetDefaultInetConnection();
            bool res = _inetAvail4OnlineNotifyHelper.CheckConnections(inetState, inetConn);
            if (res == false)
                return;
            EventHandler<MISCBCustomEventArgs<Nullable<bool>>> handler = this.INetAvailability4OnlineNotifyChanged;
            if (handler != null)
            {
                handler(this, new MISCBCustomEventArgs<Nullable<bool>>(res));
            }
        }

        public event EventHandler<ServiceStateEventArgs> ServiceStateChanged;

        /// <summary>
        /// Carries the signal type; this class only ever sends DisconnectedModel.
        /// </summary>
        public class ServiceStateEventArgs : EventArgs
        {
            public Welvetro.MInfraIS2.SignalTyp SignalTyp { get; set; }
        }

        private void RaiseServiceStateChanged()
        {
            EventHandler<ServiceStateEventArgs> handler = this.ServiceStateChanged;
            if (handler != null)
            {
                // Raised when the service no longer answers, so the model is disconnected.
                handler(this, new ServiceStateEventArgs { SignalTyp = Welvetro.MInfraIS2.SignalTyp.DisconnectedModel });
            }
        }

        public event EventHandler<MISCBCustomEventArgs<bool>> HotSpotAvailableChanged;

        private void RaiseHotSpotAvailableChanged(bool state)
        {
            EventHandler<MISCBCustomEventArgs<bool>> handler = this.HotSpotAvailableChanged;
            if (handler != null)
            {
                handler(this, new MISCBCustomEventArgs<bool>(state));
            }
        }
        #endregion Events

        #region PublicProperties

        public Guid ID { get; set; }

        public MInfraISClientInfoMain MISClientMain { get; set; }
        public MInfraISClientInfoCBImpl MISClientCBImpl { get; set; }

        #endregion PublicProperties

        /// <summary>
        /// Set once in the constructor and handed to the callback implementation.
        /// </summary>
        readonly bool UseShadowsLists;
        /// <summary>
        /// Last online state passed to RaiseINetAvailabilityChanged; null until the first report.
        /// </summary>
        private Nullable<bool> _lastOnlineState = null;
        private readonly InetAvail4OnlineNotifyHelper _inetAvail4OnlineNotifyHelper = new InetAvail4OnlineNotifyHelper();
        /// <summary>
        /// Last hotspot visibility raised, so HotSpotAvailableChanged fires only on change. It
        /// starts false, so no event is sent when no hotspot is seen at startup.
        /// </summary>
        private bool _lastHotspotAvailableState = false;
        /// <summary>
        /// Connections registered by callers, removed when the service reports them disconnected.
        /// Every access takes _lockConnectedConnectionsFromNM.
        /// </summary>
        private readonly List<MConnection> _connectedConnectionsFromNM = new List<MConnection>();
        private readonly object _lockConnectedConnectionsFromNM = new object();
        /// <summary>
        /// Gates the watchdog: while it is false, InitializeTimer creates no timer and TimerElapsed
        /// does nothing. Set by Init, Cleanup and power events.
        /// </summary>
        protected bool _CanObserveService;
        private Timer _serviceTimer;
        /// <summary>
        /// Watchdog timeout in milliseconds: 90000 ms means 90 seconds without an alive request
        /// before the scan state is probed.
        /// </summary>
        private int _defaultCloseTime = 90000;

        /// <summary>
        /// Creates the client and callback objects and a fresh random ID; nothing talks to the
        /// service until Init is called.
        /// </summary>
        public ModelMain()
        {
            UseShadowsLists = true;
            this.MISClientMain = new MInfraISClientInfoMain();
            this.MISClientCBImpl = new MInfraISClientInfoCBImpl(this, this.UseShadowsLists);
            this.ID = Guid.NewGuid();
        }

        /// <summary>
        /// Order matters. The callback object is connected before Register so the service can reach
        /// it. The initial reads of connections and access points run before subscribing, so
        /// startup state is raised first and later changes come through the handlers. Any exception
        /// is logged and reported as FailureNoSpecialInfo, and if Register does not return Success,
        /// no handlers are attached.
        /// </summary>
        public Welvetro.MInfraIS2.ClientRegisterReturn Init(string ClientDataRootPath)
        {
            Welvetro.MInfraIS2.ClientRegisterReturn val = Welvetro.MInfraIS2.ClientRegisterReturn.FailureNoSpecialInfo;
            try
            {
                // Enabled first so that alive requests received from now on can arm the watchdog.
                _CanObserveService = true;
                this.MISClientMain.Connect(this.MISClientCBImpl);
                val = this.MISClientMain.Register(this.ID);
                if (val == Welvetro.MInfraIS2.ClientRegisterReturn.Success)
                {
                    this.MISClientMain.SelectMask(Welvetro.MInfraIS2.CMIOBObjectMask.All);
                    this.MISClientMain.StartScan(1, ClientDataRootPath);

                    GetConnectionsAndExtractGlobalOnlineState();
                    this.MISClientCBImpl.InfoCMIOB_Connection_Changed += new EventHandler<MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_Connection>>(MISClientCBImpl_InfoCMIOB_Connection_Changed);

                    GetBssidsAndExtractHotSpotAvailability();
                    this.MISClientCBImpl.InfoCMIOB_WLanBssid_Changed += new EventHandler<MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_WLanBssid>>(MISClientCBImpl_InfoCMIOB_WLanBssid_Changed);

                    // A second handler on the same callback keeps the caller-registered connection
                    // list in step with disconnects.
                    this.MISClientCBImpl.InfoCMIOB_Connection_Changed += new EventHandler<MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_Connection>>(MISClientCBImpl_InfoCMIOB_Connection_Changed_ConnectedConnectionsFromNM);
                }
            }
            catch (Exception ex)
            {
                Debugout("Verbindung zu MInfraIS2 konnte nicht hergestellt werden! Exception:" + ex.Message);
                val = Welvetro.MInfraIS2.ClientRegisterReturn.FailureNoSpecialInfo;
            }

            return val;
        }

        /// <summary>
        /// Turns observation off and drops the timer first, so a pending watchdog is cancelled and
        /// later alive requests cannot re-arm it. It then stops the scan, unregisters, disconnects
        /// and detaches the handlers. Returns true when done or when there is no client, and false
        /// if any step throws, leaving the later steps undone.
        /// </summary>
        public bool Cleanup()
        {
            if (this.MISClientMain == null)
                return true;
            bool ret = false;
            try 
            {
                _CanObserveService = false;
                DisposeTimer();
                this.MISClientMain.StopScan();
                this.MISClientMain.Unregister();
                this.MISClientMain.Disconnect();
                // Removing with a new delegate instance works because delegates compare equal when
                // target and method match.
                this.MISClientCBImpl.InfoCMIOB_Connection_Changed -= new EventHandler<MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_Connection>>(MISClientCBImpl_InfoCMIOB_Connection_Changed);
                this.MISClientCBImpl.InfoCMIOB_WLanBssid_Changed -= new EventHandler<MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_WLanBssid>>(MISClientCBImpl_InfoCMIOB_WLanBssid_Changed);
                this.MISClientCBImpl.InfoCMIOB_Connection_Changed -= new EventHandler<MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_Connection>>(MISClientCBImpl_InfoCMIOB_Connection_Changed_ConnectedConnectionsFromNM);
                ret = true;
            }
            catch (Exception ex)
            {
                Debugout("Cleanup not possible. Exception:" + ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// Reads all connection records once and stops at the first online-state record, which may
        /// raise the online events if that record is signaled. Errors, including a null entry in
        /// the list, are only logged.
        /// </summary>
        protected void GetConnectionsAndExtractGlobalOnlineState()
        {
            try
            {
                var conns = this.MISClientMain.GetConnectionObjects();
                if (conns != null)
                {
                    foreach (var conn in conns)
                    {
                        if (DetectOnlineStateConnectionAndRaiseEvent(conn))
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debugout("GetConnectionsAndExtractGlobalOnlineState not possible. Exception:" + ex.Message);
            }
        }

        //Gibt true wenn es sich um den korrekten Zustand handelt
        private bool DetectOnlineStateConnectionAndRaiseEvent(Welvetro.MInfraIS2.Info.CMIOB_Connection conn)
        {
            // Returns true for the IP record keyed "OnlineState" that reports reliable
            // availability, whether or not it is signaled, so the caller can stop searching.
            // Events fire only when the record is signaled, and all of them carry
            // bHttpINetAvailable.
            bool ret = false;
            if (conn.eConnectionType == Welvetro.MInfraIS2.Info.ConnectionType.IP)
            {
                if (conn.RtrSerialnumber_Key == "OnlineState" && conn.ReliableINetAvailable == true)
                {
                    ret = true;
                    if (conn.isSignaled)
                    {
                        this.RaiseINetAvailabilityChanged(conn.bHttpINetAvailable);
                        this.RaiseINetAvailableStateChanged(conn.bHttpINetAvailable);
                        Debugout("ModelMain -- lan onlinestate changed to:" + conn.bHttpINetAvailable);
                        this.CheckAndRaiseINetAvail4OnlineNotifyChanged(conn.bHttpINetAvailable);
                    }
                }
            }
            return ret;
        }

        protected void MISClientCBImpl_InfoCMIOB_Connection_Changed(object sender, MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_Connection> e)
        {
            // Other signal types are ignored; only new or changed records can update the online
            // state.
            if (e.SignalTyp == Welvetro.MInfraIS2.SignalTyp.NewData || e.SignalTyp == Welvetro.MInfraIS2.SignalTyp.Changed)
            {
                DetectOnlineStateConnectionAndRaiseEvent(e.Data);
            }
        }

        /// <summary>
        /// Searches for any visible hotspot access point and raises HotSpotAvailableChanged only
        /// when the result differs from _lastHotspotAvailableState. For example, if the last state
        /// is true and no visible hotspot is found, false is raised; if the last state is true and
        /// one is found, nothing is raised.
        /// </summary>
        protected void GetBssidsAndExtractHotSpotAvailability()
        {
            try
            {
                bool found = false;
                var bssids = this.MISClientMain.GetWLanBssidObjects();
                if (bssids != null)
                {
                    foreach (var bssid in bssids)
                    {
                        if (bssid.IsHotspot && bssid.Visibility == Welvetro.MInfraIS2.Info.Visibility.visible)
                        {
                            found = true;
                            if (this._lastHotspotAvailableState == true)
                                break;
                            this._lastHotspotAvailableState = true;
                            this.RaiseHotSpotAvailableChanged(this._lastHotspotAvailableState);
                            break;
                        }
                    }
                }
                if (found == false && this._lastHotspotAvailableState == true)
                {
                    this._lastHotspotAvailableState = false;
                    this.RaiseHotSpotAvailableChanged(this._lastHotspotAvailableState);
                }
            }
            catch (Exception ex)
            {
                Debugout("GetConnectionsAndExtractGlobalOnlineState not possible. Exception:" + ex.Message);
            }
        }

        /// <summary>
        /// Every access point change triggers a full rescan of the access point list rather than
        /// inspecting e.
        /// </summary>
        protected void MISClientCBImpl_InfoCMIOB_WLanBssid_Changed(object sender, MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_WLanBssid> e)
        {
            this.GetBssidsAndExtractHotSpotAvailability();
        }

        #region ConnectedConnectionsFromNetworkManager

        /// <summary>
        /// Finds the first tracked connection matching the record and removes it when the record
        /// shows it is down. A WLAN entry stays while its state is SSID or IP; a RAS entry goes
        /// when RASConnected is false. At most one entry is removed per callback, and null events
        /// are ignored.
        /// </summary>
        protected void MISClientCBImpl_InfoCMIOB_Connection_Changed_ConnectedConnectionsFromNM(object sender, MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_Connection> e)
        {
            if (e == null || e.Data == null)
                return;
            lock (this._lockConnectedConnectionsFromNM)
            {
                MConnection del = null;
                foreach (var conn in this._connectedConnectionsFromNM)
                {
                    if (conn.CompareToCMIOB_Connection(e.Data))
                    {
                        if (conn.Type == MConnectionType.WLAN)
                        {
                            if (e.Data.WLANConnectedState == Welvetro.MInfraIS2.Info.WlanConnectionState.SSID || e.Data.WLANConnectedState == Welvetro.MInfraIS2.Info.WlanConnectionState.IP)
                                continue;
                            del = conn;
                            break;
                        }
                        else if (conn.Type == MConnectionType.RAS && e.Data.RASConnected == false)
                        {
                            del = conn;
                            break;
                        }
                    }
                }

                if (del != null)
                    this._connectedConnectionsFromNM.Remove(del);
            }
        }

        /// <summary>
        /// Returns a copy of the list taken under the lock, or null rather than an empty array when
        /// nothing is tracked, so callers must check for null.
        /// </summary>
        public MConnection[] GetEstablishedConnectionsFromNM()
        {
            MConnection[] ids = null;
            lock (this._lockConnectedConnectionsFromNM)
            {
                if (this._connectedConnectionsFromNM.Count > 0)
                    ids = this._connectedConnectionsFromNM.ToArray();
            }
            return ids;

        }

        /// <summary>
        /// Ignores null and any connection already tracked by Equals, that is, one with the same
        /// adapter GUID, BSSID and RAS entry name.
        /// </summary>
        public void AddConnectedConnectionFromNM(MConnection connection)
        {
            if (connection == null)
                return;
            lock (this._lockConnectedConnectionsFromNM)
            {
                foreach (var conn in this._connectedConnectionsFromNM)
                {
                    if (conn.Equals(connection))
                        return;
                }
                this._connectedConnectionsFromNM.Add(connection);
            }
        }
        public void ClearConnectedConnectionsFromNM()
        {
            lock (this._lockConnectedConnectionsFromNM)
            {
                this._connectedConnectionsFromNM.Clear();
            }
        }


        #endregion ConnectedConnectionsFromNetworkManager

        /// <summary>
        /// Counts entries that are hotspot WLAN or RAS connections; singleconnection receives the
        /// match only when there is exactly one. For example, [RAS a, non-hotspot WLAN b] gives 1
        /// with a, and [RAS a, RAS c] gives 2 with null. Null or empty input gives 0.
        /// </summary>
        public int CountOfDisconnectableConnections(MConnection[] connections, out MConnection singleconnection)
        {
            int ret = 0;
            singleconnection = null;
            if (connections == null || connections.Length == 0)
                return ret;
            foreach (var el in connections)
            {
                if (IsDisconnectableHotSpotConnection(el) || IsDisconnectableRASConnection(el))
                {
                    if (singleconnection == null)
                        singleconnection = el;
                    ret++;
                }
            }
            if (ret > 1)
                singleconnection = null;
            return ret;
        }

        /// <summary>
        /// True only for a WLAN connection whose BSSID the service knows and marks as a hotspot;
        /// unknown BSSIDs give false.
        /// </summary>
        public bool IsDisconnectableHotSpotConnection(MConnection connection)
        {
            bool ret = false;
            if (connection == null)
                return ret;
            if(connection.Type != MConnectionType.WLAN)
                return ret;
            var bssid = this.MISClientMain.GetWLanBssid4Bssid(connection.WLANBSSID);
            if (bssid == null)
                return ret;
            if (bssid.IsHotspot)
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Any RAS connection counts as disconnectable; no further check is made.
        /// </summary>
        public bool IsDisconnectableRASConnection(MConnection connection)
        {
            bool ret = false;
            if (connection == null)
                return ret;
            if (connection.Type == MConnectionType.RAS)
            {
                ret = true;
            }
            return ret;
        }

        #region ServiceObservation

        #region Timer-handling
        /// <summary>
        /// Replaces any existing timer with one whose first tick and period both equal period
        /// milliseconds. Does nothing while observation is disabled.
        /// </summary>
        private void InitializeTimer(int period)
        {
            Debugout("InitializeTimer(" + period.ToString() + ") CanObserveService: " + _CanObserveService.ToString());
            if (_CanObserveService == false)
                return;
            TimerCallback timerCallback = new TimerCallback(TimerElapsed);

            if (_serviceTimer != null)
            {
                DisposeTimer();
            }

            _serviceTimer = new Timer(timerCallback, null, period, period);
        }
        /// <summary>
        /// Calling it when no timer exists does nothing. The field is cleared so later checks see
        /// no timer.
        /// </summary>
        private void DisposeTimer()
        {
            if (_serviceTimer != null)
            {
                Debugout("DisposeTimer");
                _serviceTimer.Dispose();
                _serviceTimer = null;
            }
        }
        #endregion Timer-handling

        #region IMInfraISSerivceWatcher

        /// <summary>
        /// Clears all lists the callback object keeps, so records from a previous service
        /// connection are not mixed with the new one.
        /// </summary>
        void IMInfraISSerivceWatcher.SignalConnected2NewService()
        {
            Debugout(">>SignalConnected2NewService so clear all old lists");
            this.MISClientCBImpl.ClearAllListsWithSignals();
            Debugout("<<SignalConnected2NewService");
        }

        /// <summary>
        /// Alive request from the service: pushes the watchdog deadline out by _defaultCloseTime,
        /// or creates the timer if none exists. With the default 90000 ms, each request restarts a
        /// 90-second countdown.
        /// </summary>
        void IMInfraISSerivceWatcher.SignalRequestAlive()
        {
            if (this._serviceTimer != null)
                this._serviceTimer.Change(this._defaultCloseTime, this._defaultCloseTime);
            else
                this.InitializeTimer(this._defaultCloseTime);
        }

        /// <summary>
        /// A report of an active scan restarts the watchdog with a fresh timer; a null state or an
        /// inactive scan leaves it alone.
        /// </summary>
        void IMInfraISSerivceWatcher.InfoServiceState(Welvetro.MInfraIS2.ServiceState ServiceState)
        {
            if (ServiceState != null)
            {
                if (ServiceState.ScanActive)
                {
                    this.InitializeTimer(this._defaultCloseTime);
                }
            }
        }

        /// <summary>
        /// Suspend stops observation and drops the timer. Resume only re-enables observation; the
        /// timer is recreated by the next alive request or active-scan report.
        /// </summary>
        void IMInfraISSerivceWatcher.SignalPowerEvent(Microsoft.Win32.PowerModes Mode)
        {
            Debugout("SignalPowerEvent: " + Mode.ToString());
            switch (Mode)
            {
                case Microsoft.Win32.PowerModes.Resume:
                    _CanObserveService = true;
                    break;
                case Microsoft.Win32.PowerModes.Suspend:
                    _CanObserveService = false;
                    DisposeTimer();
                    break;
            }
        }
        #endregion IMInfraISSerivceWatcher

        /// <summary>
        /// Fires when no alive request came within the timeout. Disposing the timer first makes it
        /// one-shot; it is re-armed here only through SignalRequestAlive, when IsScanActive returns
        /// null. An active or inactive scan result only logs, and an exception from the probe
        /// raises ServiceStateChanged.
        /// </summary>
        private void TimerElapsed(Object state)
        {
            Debugout("TimerElapsed CanObserveService: " + _CanObserveService.ToString());
            DisposeTimer();
            if (_CanObserveService == false)
                return;
            try
            {
                Debugout("TimerElapsed >>IsScanActive: ");
                Nullable<bool> isActive = this.MISClientMain.IsScanActive();
                if (isActive == null)
                {
                    Debugout("TimerElapsed >>IsScanActive: service lost?");
                    ((IMInfraISSerivceWatcher)this).SignalRequestAlive();
                    return;
                }
                if (isActive.Value == true)
                {
                    Debugout("TimerElapsed >>IsScanActive: alive so do noting");
                    return;
                }
                Debugout("TimerElapsed >>IsScanActive: " + isActive.ToString());
            }
            catch (Exception ex)
            {
                Debugout("TimerElapsed IsScanActive: ex: " + ex.ToString());
                this.RaiseServiceStateChanged();
            }
        }
        #endregion ServiceObservation

        #region Helper

        /// <summary>
        /// Calls compile in only where DEBUG_OUT is defined, which the #define at the top of this
        /// file does. Output is prefixed with the class name.
        /// </summary>
        [Conditional("DEBUG_OUT")]
        protected void Debugout(string str)
        {
            Welvetro.MSystemHlp.OutputHelper.WriteLine("ModelMain: " + str);
        }
        #endregion helper

    }
}
