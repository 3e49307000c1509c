namespace Interop
{
    using System;
    using System.Collections.Generic;
    using System.Threading;

    using Welvetro.MInfraIS2;
    using Welvetro.MInfraIS2.Info;
    using Welvetro.MInfraIS2.Rtr;
    using Welvetro.MSystemHlp.Container;
    using Welvetro.RtrAgent;

    using MInfraIS2Agents;
    using MInfraIS2Agents.Router.Scan;

    /// <summary>
    /// The router agent's work over its TRtrAgent. StartRouterScanning detects the router behind
    /// the gateway of the adapter (found by its Guid in the CMIOB database) with the backoff
    /// scheduler; every router detected is written to the database as its CMIOB_TR64Router and its
    /// status is then read again on every ping (StartGetStatus starts only that). GetExtData and
    /// GetDeviceInfoData read the WLAN/telephone data and the device info of the detected routers
    /// into their records.
    /// </summary>
    internal sealed partial class RouterScanController
    {
        const int PingInterval = 60000;
        const int StopTimeout = 2000;

        readonly FootprintMethodes _footprints = new FootprintMethodes ();
        readonly Dictionary<string, InfoRouterExtData> _extData = new Dictionary<string, InfoRouterExtData> ();
        int _refer = 100;

        #region IAgentHost

        public string GetAgentName () {
            return "RouterAgent[" + _shortSessid + "]";
        }

        public int GetStatusCode () {
            return (int)_ScanPhase;
        }

        public TRtrAgent GetRouterAgent () {
            return RtrAgent;
        }

        public ScanPhase GetAgentInfo () {
            return _ScanPhase;
        }

        public ManualResetEvent GetStopEvent () {
            return StopSignal;
        }

        public AutoResetEvent GetWorkEvent () {
            return WakeSignal;
        }

        #endregion

        #region Agent commands

        internal AgentReturn AgentInit () {
            _idsManagerwork.StartManagMIOBs ( string.Format ( "Router-WrkDbs[{0}]", _shortSessid ) );
            _CurrentRouterScannerDic = new Dictionary<string, RouterEntry> ();
            StopSignal = new ManualResetEvent ( false );
            WakeSignal = new AutoResetEvent ( false );
            TRtrAgent device = RtrAgent;
            device.m_TRtrAgentCheckStateEventHandler += OnCheckState;
            device.m_TRtrAgentRtrAgentWLANGetInfoEventHandler += OnWlanInfo;
            device.m_TRtrAgenTGetExistingTelefonNumbersEventHandler += OnExistingNumbers;
            device.m_TRtrAgentRtrAgentDeviceInfoGetInfoEventHandler += OnDeviceInfo;
            _ScanPhase = ScanPhase.Idle;
            _IAgentBase.SetState ( AgentState.Init );
            return AgentReturn.OK;
        }

        internal AgentReturn AgentCleanup () {
            PingStop ();
            idsExit ();
            _ScanPhase = ScanPhase.Stopped;
            _IAgentBase.SetState ( AgentState.Stopped );
            return AgentReturn.OK;
        }

        internal AgentReturn AgentPause () {
            PingStop ();
            _IAgentBase.SetState ( AgentState.Paused );
            return AgentReturn.OK;
        }

        internal AgentReturn AgentResume () {
            StopSignal = new ManualResetEvent ( false );
            if ( RoutersDetected () || string.IsNullOrEmpty ( ScanKey ) )
                PingStart ();
            else
                DetectionStart ();
            _IAgentBase.SetState ( AgentState.Running );
            return AgentReturn.OK;
        }

        internal AgentReturn AgentAbort () {
            PingStop ();
            _ScanPhase = ScanPhase.Idle;
            _IAgentBase.SetState ( AgentState.Init );
            return AgentReturn.OK;
        }

        internal StateChange AgentGetAlive ( bool WithCallback ) {
            if ( WithCallback && _routerCallback != null )
                _routerCallback.IsAlive ();
            return _IAgentBase.GetState ();
        }

        internal void AgentSetPriority ( AgentPrio prio ) {
            Priority = prio;
            _IAgentBase.SetPrioSuccess ( prio );
        }

        internal Footprint GetFootprintTable ( int label ) {
            return _footprints.GetCompleteFootprint ( label );
        }

        internal AgentReturn AgentStartRouterScanning ( AgentPrio prio, string rFootPrintFile, string wFootPrintFile, Guid guid ) {
            CMIOB_Adapter adapter = _DatabaseManager.FindCMIOB_Adapter2Guid ( guid );
            if ( adapter == null || adapter.DefaultIPGatewayIPv4 == null || adapter.DefaultIPGatewayIPv4.Length == 0
                 || string.IsNullOrEmpty ( adapter.DefaultIPGatewayIPv4[0] ) )
                return AgentReturn.ErrorWrongInput;
            Priority = prio;
            _Guid = guid;
            GuidUuidString = adapter.DeviceID;
            ScanKey = adapter.DefaultIPGatewayIPv4[0];
            StopSignal = new ManualResetEvent ( false );
            DetectionStart ();
            _IAgentBase.SetState ( AgentState.Running );
            return AgentReturn.OK;
        }

        internal AgentReturn AgentStartGetStatus ( AgentPrio prio, string deviceFootprintFile ) {
            Priority = prio;
            StopSignal = new ManualResetEvent ( false );
            PingStart ();
            _IAgentBase.SetState ( AgentState.Running );
            return AgentReturn.OK;
        }

        internal AgentReturn AgentStartGetExtData () {
            foreach ( RouterEntry entry in Routers () ) {
                RtrAgent.GetWLANGetInfo ( entry.Mac, entry.Gateway, entry.Refer );
                RtrAgent.GetExistingTelefonNumbers ( entry.Mac, entry.Gateway, entry.Refer );
            }
            return AgentReturn.OK;
        }

        internal AgentReturn AgentStartDeviceInfoData () {
            foreach ( RouterEntry entry in Routers () )
                RtrAgent.GetDeviceInfoGetInfo ( entry.Mac, entry.Gateway, entry.Refer );
            return AgentReturn.OK;
        }

        #endregion

        #region detection and ping

        void DetectionStart () {
            lock ( _syncObject ) {
                if ( _WorkQueue != null )
                    _WorkQueue.Dispose ();
                _WorkQueue = new DetectionBackoffScheduler ( this );
                _WorkQueue.DetectionReceived += OnDetection;
                _ScanPhase = ScanPhase.Scanning;
                _WorkQueue.Start ( ScanKey );
            }
        }

        void PingStart () {
            lock ( _syncObject ) {
                PingTimerDoStop = false;
                if ( _PingTimer == null ) {
                    _PingTimer = new System.Timers.Timer ( PingInterval );
                    _PingTimer.Elapsed += OnPing;
                    _PingTimer.AutoReset = true;
                }
                _PingTimer.Enabled = true;
                _ScanPhase = ScanPhase.Scanning;
            }
            OnPing ( null, null );
        }

        void PingStop () {
            DetectionBackoffScheduler scheduler;
            lock ( _syncObject ) {
                PingTimerDoStop = true;
                if ( _PingTimer != null ) {
                    _PingTimer.Enabled = false;
                    _PingTimer.Elapsed -= OnPing;
                    _PingTimer.Dispose ();
                    _PingTimer = null;
                }
                if ( StopSignal != null )
                    StopSignal.Set ();
                scheduler = _WorkQueue;
                _WorkQueue = null;
            }
            if ( scheduler != null ) {
                scheduler.DetectionReceived -= OnDetection;
                scheduler.Stop ( StopTimeout );
            }
        }

        void idsExit () {
            _idsManagerwork.StopManagMIOBs ();
        }

        void OnPing ( object sender, System.Timers.ElapsedEventArgs e ) {
            if ( PingTimerDoStop )
                return;
            foreach ( RouterEntry entry in Routers () )
                RtrAgent.StartRtrState ( entry.Mac, entry.Refer );
        }

        bool RoutersDetected () {
            lock ( _syncObject ) {
                return _CurrentRouterScannerDic != null && _CurrentRouterScannerDic.Count > 0;
            }
        }

        List<RouterEntry> Routers () {
            lock ( _syncObject ) {
                return _CurrentRouterScannerDic == null ? new List<RouterEntry> () : new List<RouterEntry> ( _CurrentRouterScannerDic.Values );
            }
        }

        RouterEntry FindRouter ( MacAddress mac ) {
            foreach ( RouterEntry entry in Routers () )
                if ( mac != null && entry.Mac.ToString () == mac.ToString () )
                    return entry;
            return null;
        }

        #endregion

        #region results into the database

        void OnDetection ( TRtrAgentDetectionEventArgs e ) {
                        foreach ( TDetectResult r in e.m_TDetectResult ) {
                if ( r == null || !r.m_bLastDetectSuccessfull || string.IsNullOrEmpty ( r.m_strSerialNumber ) )
                    continue;
                MacAddress mac = new MacAddress ( r.m_strRouterMAcAddresse );
                RouterEntry entry = new RouterEntry ( r.m_strSerialNumber, mac,
                    string.IsNullOrEmpty ( r.m_strReceivedIPAddress ) ? ScanKey : r.m_strReceivedIPAddress,
                    Interlocked.Increment ( ref _refer ) );
                lock ( _syncObject ) {
                    if ( _CurrentRouterScannerDic == null )
                        return;
                    _CurrentRouterScannerDic[entry.SerialNumber] = entry;
                    _DetectedSerialNumber_Keys2Mac[entry.SerialNumber] = mac;
                }
                UpdateRouter ( entry.SerialNumber, delegate ( CMIOB_TR64Router record ) {
                    record.DeviceInfo = DeviceInfo ( r.m_strModelName, r.m_strSerialNumber, r.m_strFirmware, r.m_strProvisioningCode, r.m_UpTime );
                    record.LocalIPAddr = entry.Gateway;
                    record.MacAddressRtr = MACAddress.Parse ( r.m_strRouterMAcAddresse );
                    record.IsTR064 = r.m_bIsTR064;
                    record.LastDetectSuccessful = true;
                    record.WANUpTime = r.m_WANUpTime;
                    record.IsWANConnected = r.m_bIsWANConnected;
                    record.WANIpAddr = r.m_strWANIpAddr;
                    record.WanIPDetectable = r.m_bWanIPDetectable;
                    record.DownstreamBitRate = r.m_lDownstreamBitRate;
                    record.UpstreamBitRate = r.m_lUpstreamBitRate;
                    record.WANAccessMode = r.m_strWANAccessMode;
                    record.LastConnectionError = r.m_strLastConnectionError;
                    record.LastAuthErrorInfo = r.m_strLastAthErrorInfo;
                    record.TotalBytesReceived = r.m_uiNewTotalBytesReceived;
                    record.TotalBytesSent = r.m_uiNewTotalBytesSent;
                    record.Connection_Status = ConnectionStatus ( r.m_ConnectionStatus );
                } );
            }
            PingStart ();
        }

        void OnCheckState ( object sender, TRtrAgentCheckStateEventArgs e ) {
            RouterEntry entry = FindRouter ( e.Mac );
            TStatusResult s = e.m_TStatusResult;
            if ( entry == null || s == null )
                return;
            UpdateRouter ( entry.SerialNumber, delegate ( CMIOB_TR64Router record ) {
                record.LastStatusSuccessfull = s.m_bLastStatusSuccessfull;
                if ( !s.m_bLastStatusSuccessfull )
                    return;
                record.IsWANConnected = s.m_bIsWANConnected;
                record.WANIpAddr = s.m_strWANIpAddr;
                record.WANUpTime = s.m_WANUpTime;
                record.UpTime = s.m_UpTime;
                record.InetStatus = s.m_eInetStatus.ToString ();
                record.DownstreamBitRate = s.m_lDownstreamBitRate;
                record.UpstreamBitRate = s.m_lUpstreamBitRate;
                record.TotalBytesReceived = s.m_uiNewTotalBytesReceived;
                record.TotalBytesSent = s.m_uiNewTotalBytesSent;
                record.WANAccessMode = s.m_strWANAccessMode;
                record.PhysicalLinkStatus = s.m_strPhysicalLinkStatus;
                record.LastConnectionError = s.m_strLastConnectionError;
                record.Connection_Status = ConnectionStatus ( s.m_ConnectionStatus );
            } );
        }

        void OnWlanInfo ( object sender, TRtrAgentWLANGetInfoEventArgs e ) {
            TWLANGetInfoResult w = e.m_TWLANGetInfoResult;
            InfoRouterExtData ext = ExtDataOf ( e.Mac );
            if ( ext == null || w == null )
                return;
            ext.WLANBeacon = w.m_NewBeaconType;
            ext.WLANBSSID = w.m_NewBSSID;
            ext.WLANSSID = w.m_NewSSID;
            ext.WLANEnabled = w.m_NewEnable;
            ext.validWLANGetInfo = true;
            StoreExtData ( new RouterStatusScannerExtDataEventArgs ( ext, e.m_referer, e.Mac ) );
        }

        void OnExistingNumbers ( object sender, TRtrAgenTExistingTelefonNumbersEventArgs e ) {
            TGetExistingNumbers n = e.m_retTExistingTelefonNumbersResult;
            InfoRouterExtData ext = ExtDataOf ( e.Mac );
            if ( ext == null || n == null )
                return;
            ext.VoIPEntries = n.m_VoIPEntries;
            ext.NotVoIPEntries = n.m_NotVoIPEntries;
            ext.validGetExistingNumbers = true;
            StoreExtData ( new RouterStatusScannerExtDataEventArgs ( ext, e.m_referer, e.Mac ) );
        }

        void OnDeviceInfo ( object sender, TRtrAgentDeviceInfoGetInfoEventArgs e ) {
            RouterEntry entry = FindRouter ( e.Mac );
            TDeviceInfoGetInfoResult d = e.m_TDeviceInfoGetInfoResult;
            if ( entry == null || d == null || E_ACTIONRESULT.OK != d.m_eResult )
                return;
            InfoRouterDeviceInfoData info = new InfoRouterDeviceInfoData ();
            info.ModelName = d.m_ModelName;
            info.SerialNumber = d.m_SerialNumber;
            info.Firmwareversion = d.m_Firmware;
            info.ProvisioningCode = d.m_ProvisioningCode;
            info.UpTime = d.m_UpTime;
            info.LastDataRead = DateTime.Now;
            RouterStatusScannerDeviceInfoEventArgs args = new RouterStatusScannerDeviceInfoEventArgs ( info, e.m_referer, e.Mac );
            UpdateRouter ( entry.SerialNumber, delegate ( CMIOB_TR64Router record ) {
                InfoRouterDeviceInfoData data = args.m_InfoRouterDeviceInfoData;
                record.DeviceInfo = DeviceInfo ( data.ModelName, data.SerialNumber, data.Firmwareversion, data.ProvisioningCode, data.UpTime );
            } );
        }

        InfoRouterExtData ExtDataOf ( MacAddress mac ) {
            RouterEntry entry = FindRouter ( mac );
            if ( entry == null )
                return null;
            lock ( _extData ) {
                InfoRouterExtData ext;
                if ( !_extData.TryGetValue ( entry.SerialNumber, out ext ) )
                    _extData[entry.SerialNumber] = ext = new InfoRouterExtData ();
                return ext;
            }
        }

        void StoreExtData ( RouterStatusScannerExtDataEventArgs args ) {
            RouterEntry entry = FindRouter ( args.Mac );
            InfoRouterExtData ext = args.m_InfoRouterExtData;
            ext.LastDataRead = DateTime.Now;
            UpdateRouter ( entry.SerialNumber, delegate ( CMIOB_TR64Router record ) {
                if ( record.StatusExtData == null )
                    record.StatusExtData = new RouterStatusExtData ();
                record.StatusExtData.WLANBeacon = ext.WLANBeacon;
                record.StatusExtData.WLANBSSID = ext.WLANBSSID;
                record.StatusExtData.WLANSSID = ext.WLANSSID;
                record.StatusExtData.WLANEnabled = ext.WLANEnabled;
                record.StatusExtData.VoIPEntries = ext.VoIPEntries;
                record.StatusExtData.NotVoIPEntries = ext.NotVoIPEntries;
                record.StatusExtData.LastDataRead = ext.LastDataRead;
            } );
        }

        /// <summary>
        /// Changes the router's record under its record lock and signals it to the database; the
        /// record also notes the adapter it was seen on.
        /// </summary>
        void UpdateRouter ( string serialNumber, Action<CMIOB_TR64Router> change ) {
            CMIOB_TR64Router record;
            string adapterID;
            using ( DBCMIOBTransactions2<CMIOB_TR64Router>.LockTable ( serialNumber, GetAgentName () ) ) {
                record = _DatabaseManager.GetOrCreateCMIOB_TR64Router ( serialNumber );
                if ( record == null )
                    record = new CMIOB_TR64Router ( serialNumber );
                change ( record );
                adapterID = GuidUuidString;
                if ( !string.IsNullOrEmpty ( adapterID ) ) {
                    record.DeviceIDAdapterLastSeen_Ref = adapterID;
                    if ( record.Adapter_RefList == null )
                        record.Adapter_RefList = new Adapter_RefList ();
                    record.Adapter_RefList.Add ( adapterID, DateTime.Now, Visibility.Detected, ( record.MacAddressRtr ?? MACAddress.Null ).ToString (), true, null, null, null );
                }
                record.Visibility = Visibility.Detected;
                _idsManagerwork.InfoCMIOB_TR64RouterChange ( record );
            }
            // Outside the router's record lock: the connection is a record of its own.
            UpdateRouterConnection ( record, adapterID );
        }

        /// <summary>
        /// The router's connection object: the router seen on this adapter, with its WAN link.
        /// </summary>
        void UpdateRouterConnection ( CMIOB_TR64Router record, string adapterID ) {
            using ( DBCMIOBTransactions2<CMIOB_Connection>.LockTable ( CMIOB_Connection.ComputeMD5Hash ( ConnectionType.Router, record.Serialnumber ), GetAgentName () ) ) {
                CMIOB_Connection connection = _DatabaseManager.GetOrCreateCMIOB_Connection ( ConnectionType.Router, record.Serialnumber );
                if ( connection == null )
                    return;
                connection.RtrSerialnumber_Key = record.Serialnumber;
                connection.RtrVisibile = record.Visibility == Visibility.Detected;
                connection.RtrIsWANConnected = record.IsWANConnected;
                if ( !string.IsNullOrEmpty ( adapterID ) )
                    connection.WLANorRtrDeviceID = adapterID;
                _idsManagerwork.InfoCMIOB_ConnectionChange ( connection );
            }
        }

        /// <summary>
        /// The record takes model, firmware, provisioning code and uptime from its DeviceInfo.
        /// </summary>
        static DeviceInfo_GetInfo DeviceInfo ( string model, string serial, string firmware, string provisioningCode, long upTime ) {
            DeviceInfo_GetInfo info = new DeviceInfo_GetInfo ();
            info.Modelname = model;
            info.Serialnumber = serial;
            info.Firmwareversion = firmware;
            info.ProvisioningCode = provisioningCode;
            info.UpTime = upTime;
            info.LastDataRead = DateTime.Now;
            return info;
        }

        static RTR_CONNECTION_STATUS ConnectionStatus ( E_CONNECTION_STATUS status ) {
            RTR_CONNECTION_STATUS ret;
            return Enum.TryParse ( status.ToString (), true, out ret ) ? ret : RTR_CONNECTION_STATUS.UnknownState;
        }

        #endregion
    }
}
