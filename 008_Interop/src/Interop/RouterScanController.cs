/*
 * Acts as the working part of a router agent: it is an IAgentHost and is built by a parent agent
 * base, which supplies the short session id and the callback instance. The constructor also sets
 * up a TRtrAgent device and tells the parent its capabilities and abort timeout. The device, scan
 * key, connection string and GUID string are read and written under one shared lock. Ping timer
 * and events, a database worker and a serial-number-to-MAC map are held as fields. Dispose stops
 * pinging, calls idsExit and then clears the references it holds.
 */
namespace Interop
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Timers;

    using Welvetro.MInfraIS2; 
    using Welvetro.MInfraIS2.Rtr;
    using Welvetro.MSystemHlp;
    using Welvetro.RtrAgent;

    using MInfraIS2Agents;
    using MInfraIS2Agents.Router.Scan;

    #endregion

    internal sealed partial class RouterScanController : IAgentHost, IDisposable
    {
        #region #Fields ( 12 )

        /// <summary>
        /// The parent agent; the constructor reads the session id and callback from it and sets
        /// capabilities and abort timeout on it. Dispose sets it to null.
        /// </summary>
        MInfraIS2Agents.IAgentBaseMainProtected<IAgentRouterCallback> _IAgentBase; // Parent
        TRtrAgent _Device;

        object _syncObject;
        /// <summary>
        /// Starts at priority 1; the Priority property reads and writes it without a lock, relying
        /// on volatile.
        /// </summary>
        volatile AgentPrio _Prio = new AgentPrio ( 1 );

        string _ScanKey;
        /// <summary>
        /// Guards _Device, _ScanKey, _DBConnectionString and _guiduuidstring through their
        /// properties. This is a different object from _syncObject.
        /// </summary>
        object _Property_SyncObj;

        string _DBConnectionString;

        IAgentRouterCallback _routerCallback;

        System.Timers.Timer _PingTimer;
        /// <summary>
        /// Exposed to callers through StopSignal, and the wake-up event below through WakeSignal.
        /// </summary>
        volatile ManualResetEvent _PingEvent;
        volatile AutoResetEvent _PingWakeUpEvent;

        Dictionary<string, RouterEntry> _CurrentRouterScannerDic;

        DetectionBackoffScheduler _WorkQueue;
        
        Guid _Guid;
        string _guiduuidstring;
        ScanPhase _ScanPhase;

        IManagMIOBDatabase _DatabaseManager;
        /// <summary>
        /// The constructor also stores this same worker in _DatabaseManager, so both fields refer
        /// to one object.
        /// </summary>
        readonly DBCMIOBWorker _idsManagerwork = new DBCMIOBWorker ();

        object _syncObjectuuidScanTime = new object ();

        int AlreadyOverwritten;
        object _syncObjectAgentAlreadyOverwritten = new object();
 
        volatile bool PingTimerDoStop;

        string _shortSessid;

        /// <summary>
        /// Static, so one token is shared by every controller in the process.
        /// </summary>
        private static volatile uint _PingProcToken;

        Dictionary<string, MacAddress> _detectedSerialNumberKeys2Mac;

        #endregion Fields 
        #region Constructors ( 2 )

        /// <summary>
        /// Lock objects and the empty scan key are set first, so the guarded properties work before
        /// anything else. Then the values that depend on the parent are taken, the device is
        /// created and initialised, and the parent is given no capabilities and an abort timeout of
        /// 500.
        /// </summary>
        internal RouterScanController ( IAgentBaseMainProtected<IAgentRouterCallback> WCFinst ) {
            _syncObject = new object ();
            _ScanKey = "";
            _Property_SyncObj = new object ();
            
            _IAgentBase = WCFinst;
            _shortSessid = _IAgentBase.GetShortSessionID ();

            _DatabaseManager = _idsManagerwork;
            _routerCallback = _IAgentBase.GetCallbackInstance ();

            _Device = new TRtrAgent ( false );
            bool ret = _Device.Init ( false );

            _IAgentBase.SetCapabilities ( CapabilitiesFlags.None );
            //limit stop
            _IAgentBase.SetAbortTimeout ( 500 );
            // Each controller starts with an empty serial-number-to-MAC map of its own.
            _DetectedSerialNumber_Keys2Mac = new Dictionary<string, MacAddress>(); 
        }

        #endregion Constructors 

        #region Properties ( 11 )

        #region #prop Priority

        internal AgentPrio Priority
        {
            get { return this._Prio; }
            set { this._Prio = value; }
        }

        #endregion

        #region #prop StopSignal

        internal ManualResetEvent StopSignal
        {
            get { return this._PingEvent; }
            set { this._PingEvent = value; }
        }

        #endregion
 
        #region #prop WakeSignal

        internal AutoResetEvent WakeSignal
        {
            get { return _PingWakeUpEvent; }
            set { _PingWakeUpEvent = value; }
        }

        #endregion

        /// <summary>
        /// Same pattern as ScanKey: the reference is copied under _Property_SyncObj and returned
        /// after the lock is released.
        /// </summary>
        internal TRtrAgent RtrAgent {
            get {
                TRtrAgent ret;
                lock ( _Property_SyncObj ) {
                    ret = _Device;
                }
                return ret;
            }
            set {
                lock ( _Property_SyncObj ) {
                    _Device = value;
                }
            }
        }

        /// <summary>
        /// Starts as an empty string from the constructor, so it is null only if null is assigned.
        /// </summary>
        internal string ScanKey {
            get {
                string ret;
                lock ( _Property_SyncObj ) {
                    ret = _ScanKey;
                }
                return ret;
            }
            set {
                lock ( _Property_SyncObj ) {
                    _ScanKey = value;
                }
            }
        }

        private string DBConnectionString {
            get {
                string ret;
                lock ( _Property_SyncObj ) {
                    ret = _DBConnectionString;
                }
                return ret;
            }
            set {
                lock ( _Property_SyncObj ) {
                    _DBConnectionString = value;
                }
            }
        }

        private string GuidUuidString {
            get {
                string ret;
                lock ( _Property_SyncObj ) {
                    ret = _guiduuidstring;
                }
                return ret;
            }
            set {
                lock ( _Property_SyncObj ) {
                    _guiduuidstring = value;
                }
            }
        }

        #region _DetectedSerialNumber_Keys2Mac

        /// <summary>
        /// Unlike the other properties here, it reads and writes its backing field without taking a
        /// lock.
        /// </summary>
        private Dictionary<string, MacAddress> _DetectedSerialNumber_Keys2Mac
        {
            get { return _detectedSerialNumberKeys2Mac; }
            set { _detectedSerialNumberKeys2Mac = value; }
        }

        #endregion
        #endregion Properties 

        #region #Methods ( 10 )

        #region #4 meth Dispose

        /// <summary>
        /// Pinging is stopped before the timer stop flag is raised and idsExit runs. After that the
        /// map, callback and parent are set to null, so later use of those fields finds null.
        /// </summary>
        public void Dispose () {
            PingStop ();
            PingTimerDoStop = true;
            idsExit ();
            _CurrentRouterScannerDic = null;

            _DetectedSerialNumber_Keys2Mac = null;
            _routerCallback = null;
            _IAgentBase = null;
        }

        #endregion

        #endregion Methods 

        /// <summary>
        /// Explicit values 0 to 2; Idle is the default value of the enum.
        /// </summary>
        internal enum ScanPhase
        {
            Idle = 0,
            Scanning = 1,
            Stopped = 2,
        }
    }
}
