using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using System.Threading;

namespace Welvetro.RtrAgent
{
    /// <summary>
    /// Router Agent -- main class
    /// </summary>
    [ComVisible(false)]
    internal partial class RtrManagment : ThreadingParams, IDisposable
    {
        #region Members
        /// <summary>
        /// Owner that receives every result event; the Signal handlers drop results silently while
        /// this is null.
        /// </summary>
        public TRtrAgent m_TRtrAgent;
        protected SSDPDiscover m_sSSDPDiscover;
        /// <summary>
        /// Holds one ProxyOperator per router MAC. Requests for the same MAC reuse that operator,
        /// so its job fields and thread handle are overwritten by the next request for that MAC.
        /// </summary>
        protected Dictionary<MacAddress, ProxyOperator> m_listProxyOperators;
        protected RTRAgentWebUi m_TRtAgentWebUi;
        protected bool _bOnlyTR064Detect;
        protected SynchronizationContext context;
        /// <summary>
        /// Shared cancel event. Every request resets it before starting, and each worker thread
        /// waits on it for 10 ms before doing any work.
        /// </summary>
        protected ManualResetEvent m_heventBreak;
        /// <summary>
        /// StartGetRtrState tries TR-064 only while this is true. A successful web-interface
        /// detection sets it to false.
        /// </summary>
        protected bool m_bLastActionWasTR064;
        #endregion

        #region Constructor
        /// <summary>
        /// Router Agent -- constructor
        /// <param name="pTRtrAgent"> Parameters</param>
        /// </summary>
        public RtrManagment(TRtrAgent pTRtrAgent)
            : base(new MacAddress(String.Empty))
        {
            // No discovery is running yet. ListSSDP and ListSSDPEx create a discoverer for the
            // duration of one search and drop it afterwards.
            m_sSSDPDiscover = null;
            m_listProxyOperators = new Dictionary<MacAddress, ProxyOperator>();
            // The web-interface fallback gets this instance so it can report through the same
            // Signal handlers.
            m_TRtAgentWebUi = new RTRAgentWebUi(this);
            // Set_BreakEvent passes the event to the web UI again, so it sees a cancel event that
            // is installed later.
            m_TRtAgentWebUi.Set_BreakEvent(m_heventBreak);

            m_TRtrAgent = pTRtrAgent;
            m_bLastActionWasTR064 = false;
            _bOnlyTR064Detect = false;
    
        } // RtrManagment() ctor

        /// <summary>
        /// Only drops references; the operators and their TR-064 agents are not broken or disposed
        /// here. The StopThread call and the running threads are unaffected.
        /// </summary>
        private void Clear()
        {
            _heventTerminateThread = null;

            // Detection runs on this instance itself, which serves as the ThreadingParams, so
            // Detect and DetectEx share these fields with each other.
            if (null != m_sSSDPDiscover)
            {
                m_sSSDPDiscover = null;
            }
            // After this the map is null; GetOrCreateProxyOperator recreates it on the next
            // request.
            if (null != m_listProxyOperators)
            {
                m_listProxyOperators.Clear();
                m_listProxyOperators = null;
            }
            m_TRtAgentWebUi = null;
        }// Clear()

        #endregion

        #region Public RtrAgent Methods
        /// <summary>
        /// Stops only the detection thread held by this instance, not threads held by
        /// ProxyOperators. It signals termination and does not wait for the thread to end.
        /// </summary>
        public void StopThread()
        {
            lStopThread(null);
        }

        ///<summary>
        /// First try TR064; if Itx fail check for Web(http) detection
        /// Discover router info:SSDO detection for all MAC addresses
        /// the MAC-Address is returned Async as an event: DetectonEvent
        /// <param name="Refer"> For internal identification</param>
        ///<returns>
        /// Async!: TRtAgent implements the new Connectionstate from RTR-Agent 
        /// and send the result as event
        /// </returns>
        ///</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool DetectEx(String strGatewayIP, String strAdapterIP, 
            [MarshalAs(UnmanagedType.U1)]bool bOnlyTR064Detect, int Refer, int duration)
        {
            // Clears a previous Break so the new job is not cancelled during its initial 10 ms
            // wait.
            m_heventBreak.Reset();
            // These fields are read by the worker thread when it runs. A second detection started
            // before then overwrites them, and lCreateThread signals the earlier thread to
            // terminate.
            _strGatewayIP = strGatewayIP;
            _strAdapterIP = strAdapterIP;
            _bOnlyTR064Detect = bOnlyTR064Detect;
            _refer = Refer;
            strName = "DetectionEx";
            // Detection does not target a known router, so the thread name and cancel events carry
            // an empty MAC.
            _RouterMac = new MacAddress(String.Empty);
            _Duration = duration;
            // Returns before any network work. The real outcome, including "no router" or a
            // cancel, always arrives as a detection event carrying Refer.
            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_DetectEx), (ThreadingParams)this);

            //send the result as event
            return true;
        } // DetectEx()

        /// <summary>
        /// Discover router info
        /// the MAC-Address is returned Async as an event: DetectonEvent
        /// <param name="Refer"> For internal identification</param>
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool Detect(String strGatewayIP, 
            [MarshalAs(UnmanagedType.U1)]bool bOnlyTR064Detect, int Refer, int duration)
        {
            // Same flow as DetectEx, but discovery is not bound to a specific adapter address.
            m_heventBreak.Reset();
            _strGatewayIP = strGatewayIP;
            _bOnlyTR064Detect = bOnlyTR064Detect;
            _refer = Refer;
            strName = "Detection";
            _RouterMac = new MacAddress(String.Empty);
            _Duration = duration;
            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_Detect), (ThreadingParams)this);
          
            return true;
        } // Detect()

        /// <summary>
        /// Check Status: 
        /// Ask TR064 first: if TR064 available set TR: m_bLastActionWasTR064 = true
        /// if not set m_bLastActionWasTR064 = false 
        /// then try http:
        /// if m_bLastActionWasTR064 then:
        ///     if TR064 Fail then http
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetRtrState(MacAddress mac, int Refer )
        {
            // Resets the shared break event; this also un-cancels other jobs that are still in
            // their initial wait.
            m_heventBreak.Reset();
            // Creates an operator for an unknown MAC, or replaces one that StartGetRtrState marked
            // unusable.
            ProxyOperator Ops = GetOrCreateProxyOperator(mac);
            Ops._refer = Refer;
            // No gateway IP is set here. The web fallback in StartGetRtrState uses whatever
            // _strGatewayIP this operator already holds.
            Ops.strName = "CheckState";

            // A request for a MAC whose previous job is still queued terminates that job first,
            // because both run on the same operator.
            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_GetRtrState), Ops);

            return true;
        } // GetRtrState()

        /// <summary>
        /// WLAN Get Info:   onlz available if TR064 active
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetWLANGetInfo(MacAddress mac, String strGatewayIP, int Refer )
        {
            m_heventBreak.Reset();
            // Reusing the operator means Refer and the payload fields of an unfinished earlier
            // request for this MAC are replaced.
            ProxyOperator Ops = GetOrCreateProxyOperator(mac);
            Ops._refer = Refer;
            Ops.strName = "WLANGetInfo";
            Ops._strGatewayIP = strGatewayIP;
 
            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_WLANGetInfo), Ops);
            
            return true;
        } // GetWLANGetInfo()

        /// <summary>
        /// WLAN Set Config
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool DoWLANSetConfig(MacAddress mac, String strGatewayIP, int Refer, TWLANTransferConfigData pWLANConfigSet)
        {
            m_heventBreak.Reset();
            ProxyOperator Ops = GetOrCreateProxyOperator(mac);
            Ops._refer = Refer;
            Ops.strName = "SetWLANConfig";
            Ops._strGatewayIP = strGatewayIP;
            // The worker casts this field back to TWLANTransferConfigData; it must be set before
            // lCreateThread.
            Ops._pWLANConfigSet = pWLANConfigSet;

            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_WLANSetConfig), Ops);

            return true;
        } // DoWLANSetConfig()
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetWLANConfigData(MacAddress mac, String strGatewayIP, int Refer, String routerpwd)
        {
            m_heventBreak.Reset();
            ProxyOperator Ops = GetOrCreateProxyOperator(mac);
            Ops._refer = Refer;
            Ops.strName = "GetWLANConfigData";
            Ops._strGatewayIP = strGatewayIP;
            // The password is stored on the shared operator and stays there after the job
            // finishes.
            Ops._routerpwd = routerpwd;

            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_GetWLANConfigData), Ops);

            return true;
        } // GetWLANConfigData()
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetVoIPData(MacAddress mac, String strGatewayIP, int Refer, String routerpwd)
        {
            m_heventBreak.Reset();
            ProxyOperator Ops = GetOrCreateProxyOperator(mac);
            Ops._refer = Refer;
            Ops.strName = "GetVoIPData";
            Ops._strGatewayIP = strGatewayIP;
            Ops._routerpwd = routerpwd;

            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_GetVoIPWANGetData), Ops);

            return true;
        } // GetVoIPData()
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetExistingTelefonNumbers(MacAddress mac, String strGatewayIP, int Refer)
        {
            m_heventBreak.Reset();
            ProxyOperator Ops = GetOrCreateProxyOperator(mac);
            Ops._refer = Refer;
            Ops.strName = "GetExistingTelefonNumbers";
            Ops._strGatewayIP = strGatewayIP;

            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_GetExistingTelefonNumbers), Ops);

            return true;
        } // GetExistingTelefonNumbers()
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetDeviceInfoGetInfo(MacAddress mac, String strGatewayIP, int Refer)
        {
            m_heventBreak.Reset();
            ProxyOperator Ops = GetOrCreateProxyOperator(mac);
            Ops._refer = Refer;
            Ops.strName = "GetDeviceInfGetInfo";
            Ops._strGatewayIP = strGatewayIP;

            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_GetDeviceInfoGetInfo), Ops);

            return true;
        } // GetDeviceInfoGetInfo()
        [return: MarshalAs(UnmanagedType.U1)]
        public bool DoSetWLANChannel(MacAddress mac, String strGatewayIP, int Refer, TSetWLANChannelData pWLANSetWLANChannel)
        {
            m_heventBreak.Reset();
            ProxyOperator Ops = GetOrCreateProxyOperator(mac);
            Ops._refer = Refer;
            Ops.strName = "SetWLANChannel";
            Ops._strGatewayIP = strGatewayIP;
            // The worker casts this field back to TSetWLANChannelData.
            Ops._pSetWLANChannel = pWLANSetWLANChannel;

            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_SetWLANChannel), Ops);

            return true;
        } // DoSetWLANChannel()

        [return: MarshalAs(UnmanagedType.U1)]
        public bool DoCheckRouterPWD(MacAddress mac, String strGatewayIP, int Refer, String routerpwd)
        {
            m_heventBreak.Reset();
            ProxyOperator Ops = GetOrCreateProxyOperator(mac);
            Ops._refer = Refer;
            Ops.strName = "DoCheckRouterPWD";
            Ops._strGatewayIP = strGatewayIP;
            Ops._routerpwd = routerpwd;

            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_DoCheckRouterPWD), Ops);

            return true;
        } // DoCheckRouterPWD()
        [return: MarshalAs(UnmanagedType.U1)]
        public bool DoForceTermiation(MacAddress mac, String strGatewayIP, int Refer, String routerpwd)
        {
            m_heventBreak.Reset();
            ProxyOperator Ops = GetOrCreateProxyOperator(mac);
            Ops._refer = Refer;
            Ops.strName = "DoForceTermiation";
            Ops._strGatewayIP = strGatewayIP;
            Ops._routerpwd = routerpwd;

            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_DoForceTermiation), Ops);

            return true;
        } // DoForceTermiation()
        [return: MarshalAs(UnmanagedType.U1)]
        public bool DoRequestConnection(MacAddress mac, String strGatewayIP, int Refer, String routerpwd)
        {
            m_heventBreak.Reset();
            ProxyOperator Ops = GetOrCreateProxyOperator(mac);
            Ops._refer = Refer;
            Ops.strName = "DoRequestConnection";
            Ops._strGatewayIP = strGatewayIP;
            Ops._routerpwd = routerpwd;

            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_DoRequestConnection), Ops);

            return true;
        } // DoRequestConnection
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetWLANChannelInfo(MacAddress mac, String strGatewayIP, int Refer)
        {
            m_heventBreak.Reset();
            ProxyOperator Ops = GetOrCreateProxyOperator(mac);
            Ops._refer = Refer;
            Ops.strName = "GetWLANChannelInfo";
            Ops._strGatewayIP = strGatewayIP;

            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_WLANGetChannelInfo), Ops);
            return true;
        } // GetWLANChannelInfo()
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetWANCommonGetTotalBytes(MacAddress mac, String strGatewayIP, int Refer)
        {
            m_heventBreak.Reset();
            ProxyOperator Ops = GetOrCreateProxyOperator(mac);
            Ops._refer = Refer;
            Ops.strName = "GetWANCommonGetTotalBytes";
            Ops._strGatewayIP = strGatewayIP;

            lCreateThread((int)(eCMDFunction.EN_TRtrAgent_WANCommonGetTotalBytes), Ops);
            return true;
        } // GetWANCommonGetTotalBytes()

        /// <summary>
        /// set the Breakevent to break the while Wait loops in the Buried Threads
        /// </summary>
        public void Set_BreakEvent(ManualResetEvent breakEvent)
        {
            // Store the event first; TR-064 agents created later by discovery take it from this
            // field.
            m_heventBreak = breakEvent;
            if (null != m_TRtAgentWebUi)
            {
                // Forward the event to the web UI because it waits on it independently.
                m_TRtAgentWebUi.Set_BreakEvent(breakEvent);
            }
            // Only agents that already exist receive the event here. New ones get it when
            // discovery creates them. Worker threads add and remove operators, so the map is
            // walked under its lock.
            lock (m_listProxyOperators)
            {
                IEnumerator<ProxyOperator> iEnumToLEDCntLstP = m_listProxyOperators.Values.GetEnumerator();
                iEnumToLEDCntLstP.Reset();
                while (iEnumToLEDCntLstP.MoveNext())
                {
                    ProxyOperator Ops = iEnumToLEDCntLstP.Current;
                    RtRAgentTR64 agTR64 = Ops._TRtAgentTr64; 
                    if (null != agTR64)
                    {
                        agTR64.Set_BreakEvent(breakEvent);
                    }
                }
            }
        } // Set_BreakEvent

        [return: MarshalAs(UnmanagedType.U1)]
        public bool Break()
        {
            // Cancels in-flight TR-064 and web calls. It does not set m_heventBreak, so jobs still
            // in their 10 ms start wait are not stopped by this.
            if (null != m_listProxyOperators && m_listProxyOperators.Count > 0)
            {
                // Walked under the map's lock, as worker threads add and remove operators.
                lock (m_listProxyOperators)
                {
                    IEnumerator<ProxyOperator> iEnumToLEDCntLstP = m_listProxyOperators.Values.GetEnumerator();
                    iEnumToLEDCntLstP.Reset();
                    while (iEnumToLEDCntLstP.MoveNext())
                    {
                        ProxyOperator Ops = iEnumToLEDCntLstP.Current;
                        RtRAgentTR64 agTR64 = Ops._TRtAgentTr64;
                        if (null != agTR64)
                        {
                            agTR64.Break();
                        }
                    }
                }
            }
            // The web fallback is broken last, after every TR-064 agent.
            if (null != m_TRtAgentWebUi)
            {
                m_TRtAgentWebUi.Break();
            }
            return true;
        } // Break()

        #endregion

        #region signal Event
        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgentDetectionEventHandler(Object sender, TRtrAgentDetectionEventArgs e)
        {
            // Results arrive on worker threads; this forwards them on the same thread.
            if (null != m_TRtrAgent)
            {
                m_TRtrAgent.SignalTRtrAgentDetectionEventHandler(sender, e);
            }
        }// SignalTRtrAgentDetectionEventHandler

        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgentCheckStateEventHandler(Object sender, TRtrAgentCheckStateEventArgs e)
        {
            if (null != m_TRtrAgent)
            {
                m_TRtrAgent.SignalTRtrAgentCheckStateEventHandler(sender, e);
            }
        }// SignalTRtrAgentCheckStateEventHandler

        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgentWLANGetInfoEventHandler(Object sender, TRtrAgentWLANGetInfoEventArgs e)
        {
            if (null != m_TRtrAgent)
            {
                m_TRtrAgent.SignalTRtrAgentWLANGetInfoEventHandler(sender, e);
            }
        }


        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgentSetWLANConfigEventHandler(Object sender, TRtrAgentSetWLANConfigEventArgs e)
        {
            if (null != m_TRtrAgent)
            {
                 m_TRtrAgent.SignalTRtrAgentSetWLANConfigEventHandler(sender, e);
            }
        }// SignalTRtrAgentSetWLANConfigEventHandler
        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgentGetWLANConfigEventHandler(Object sender, TRtrAgentGetWLANConfigEventArgs e)
        {
            if (null != m_TRtrAgent)
            {
                m_TRtrAgent.SignalTRtrAgentGetWLANConfigEventHandler(sender, e);
            }
        }// SignalTRtrAgentGetWLANConfigEventHandler

        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgenTVoIPWANGetDataEventHandler(Object sender, TRtrAgenTVoIPWANGetDataEventArgs e)
        {
            if (null != m_TRtrAgent)
            {
                m_TRtrAgent.SignalTRtrAgenTVoIPWANGetDataEventHandler(sender, e);
            }
        }// SignalTRtrAgenTVoIPWANGetDataEventHandler
        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgenTGetExistingTelefonNumbersEventHandler(Object sender, TRtrAgenTExistingTelefonNumbersEventArgs e)
        {
            if (null != m_TRtrAgent)
            {
                m_TRtrAgent.SignalTRtrAgenTGetExistingTelefonNumbersEventHandler(sender, e);
            }
        }// SignalTRtrAgenTGetExistingTelefonNumbersEventHandler

        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgentDeviceInfoGetInfoEventHandler(Object sender, TRtrAgentDeviceInfoGetInfoEventArgs e)
        {
            if (null != m_TRtrAgent)
            {
               m_TRtrAgent.SignalTRtrAgentDeviceInfoGetInfoEventHandler(sender, e);
            }
        }// SignalTRtrAgentDeviceInfoGetInfoEventHandler

        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgentDoCheckRouterPWDEventHandler(Object sender, TRtrAgentDoXXXEventArgs e)
        {
            if (null != m_TRtrAgent)
            {
                m_TRtrAgent.SignalTRtrAgentDoCheckRouterPWDEventHandler(sender, e);
            }
        }// SignalTRtrAgentDoCheckRouterPWDEventHandler

        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgentDoForceTerminationEventHandler(Object sender, TRtrAgentDoXXXEventArgs e)
        {
            if (null != m_TRtrAgent)
            {
                m_TRtrAgent.SignalTRtrAgentDoForceTerminationEventHandler(sender, e);
            }
        }// SignalTRtrAgentDoForceTerminationEventHandler

        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgentDoRequestConnectionEventHandler(Object sender, TRtrAgentDoXXXEventArgs e)
        {
            if (null != m_TRtrAgent)
            {
                m_TRtrAgent.SignalTRtrAgentDoRequestConnectionEventHandler(sender, e);
            }
        }// SignalTRtrAgentDoRequestConnectionEventHandler

        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgentSetWLANChannelEventHandler(Object sender, TRtrAgentDoXXXEventArgs e)
        {
            if (null != m_TRtrAgent)
            {
                m_TRtrAgent.SignalTRtrAgentSetWLANChannelEventHandler(sender, e);
            }
        }// SignalTRtrAgentSetWLANChannelEventHandler

        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgentWLANGetChannelInfoEventHandler(Object sender, TRtrAgentWLANGetChannelInfoEventArgs e)
        {
            if (null != m_TRtrAgent)
            {
                m_TRtrAgent.SignalTRtrAgentWLANGetChannelInfoEventHandler(sender, e);
            }
        }// SignalTRtrAgentWLANGetChannelInfoEventHandler

        /// <summary>
        /// pass signal Event to TRtrAgent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> EventArgs: Result of Call with Refer</param>
        public void SignalTRtrAgentWANCommonGetTotalBytesEventHandler(Object sender, TRtrAgentWANCommonGetTotalBytesEventArgs e)
        {
            if (null != m_TRtrAgent)
            {
                m_TRtrAgent.SignalTRtrAgentWANCommonGetTotalBytesEventHandler(sender, e);
            }
        }// SignalTRtrAgentWANCommonGetTotalBytesEventHandler


        #endregion

        #region Test Progress
        /// <summary>
        /// check if an operation is blocked for mac (which was done within a specific time)
        /// </summary>
        /// <param name="mac"></param>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool isBlocked(MacAddress mac)
        {
            // A MAC counts as blocked if either the global flag or its own flag is set. Querying
            // an unknown MAC adds an operator entry for it.
            return (_blocked  || GetOrCreateProxyOperator(mac)._blocked) ? true : false;
        } // isBlocked()

        /// <summary>
        /// check if an operation is blocked (which was done within a specific time)
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool isBlocked()
        {
            return _blocked;
        } // isBlocked()

        /// <summary>
        /// block an operation for a specif mac
        /// </summary>
        /// <param name="mac"></param>
        public void doBlock(MacAddress mac)
        {
            // Sets the flag on the operator instance. If that operator is later replaced as
            // unusable, the new one starts unblocked.
            GetOrCreateProxyOperator( mac)._blocked = true;
        } // doBlock()


        public void doBlock()
        {
            // The global block applies to every MAC through isBlocked(mac).
            _blocked = true;
        } // doBlock()

        /// <summary>
        /// unblock an operation for a specif mac
        /// </summary>
        /// <param name="mac"></param>
        public void unBlock(MacAddress mac)
        {
            // Clears only the per-MAC flag; a global block still makes isBlocked(mac) true.
            GetOrCreateProxyOperator(mac)._blocked = false;
        } // unBlock()

        public void unBlock()
        {
            _blocked = false;
        } // unBlock()

        #endregion 

    } // class RtrManagment
} // namespace
