/*
 * Runs each router command on its own background worker thread and reports the outcome as an
 * event, including when the command fails or is stopped. A public request fills in a
 * ThreadingParams or a per-router ProxyOperator and calls lCreateThread, whose thread enters
 * lThreadFunc. After a 10 ms check of the terminate and break events, lThreadFunc dispatches on
 * iFunc to a Start method, or signals an empty result if one of the events was set. Most Start
 * methods reach the router through GetAgent4Mac, which reuses the RtRAgentTR64 cached in
 * m_listProxyOperators or runs an SSDP search to create it. Detection and state queries fall back
 * to the web UI agent when TR-064 yields nothing. The MAC-keyed operator map is shared by callers
 * and workers and locked on access, and SSDP searches are serialised through one static
 * AutoResetEvent.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.InteropServices;
using System.Net;
using System.Threading;

namespace Welvetro.RtrAgent
{
    /// <summary>
    /// Router Agent -- main class
    /// </summary>
    internal partial class RtrManagment : ThreadingParams, IDisposable
    {
        #region Protected Methods

        /// <summary>
        /// get the proxy operator for a mac; a new one replaces a missing or not usable one
        /// </summary>
        /// <param name="mac"></param>
        protected ProxyOperator GetOrCreateProxyOperator(MacAddress mac)
        {
            ProxyOperator Ops = null;
            // The constructor normally builds the map. This recreates it when it is null, as it is
            // after Clear has run on dispose. The creation itself happens before the lock is
            // taken.
            if (null == m_listProxyOperators)
            {
                m_listProxyOperators = new Dictionary<MacAddress, ProxyOperator>();
            }
            // The map is shared by the caller's thread and every worker thread, so lookups, adds
            // and removes take its lock.
            lock (m_listProxyOperators)
            {
                // A MAC seen for the first time gets a fresh operator with no TR-064 agent.
                // FindSSDP, FindSSDPEx or FindSSDP4Mac attaches the agent later.
                if (!m_listProxyOperators.TryGetValue(mac, out Ops))
                {
                    Ops = new ProxyOperator(mac);
                    m_listProxyOperators.Add(mac, Ops);
                }
                else if (Ops.notusable)
                {
                    // An operator flagged notusable is replaced under the same key. Its agent is
                    // told to break off any running wait, and the old operator is disposed if it
                    // implements IDisposable. The new operator has no agent, so the next command
                    // for this MAC leads GetAgent4Mac into a fresh discovery.
                    RtRAgentTR64 agTR64 = Ops._TRtAgentTr64;
                    agTR64.Break();
                    IDisposable obj = Ops as IDisposable;
                    if (obj != null)
                    {
                        obj.Dispose();
                    }
                    Ops = new ProxyOperator(mac);
                    m_listProxyOperators[mac] = Ops;
                }
            }
            // The returned operator is shared, so every later caller for the same MAC gets this
            // same object. Fields written on it (refer, name, gateway, password, payload) are
            // overwritten by the next request for that router.
            return Ops;
        } // GetOrCreateProxyOperator()

        #region TR064 HttP Search
        /// <summary>
        /// Search for Router Providing Access to Router via TR-064
        /// </summary>
        /// <returns> Router list</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool FindSSDP(String strGatewayIP, int Refer, int duration, [MarshalAs(UnmanagedType.U1)]bool traceOn)
        {
            String strIP = null;
            bool result = false;
            // ListSSDP returns null when the search slot could not be taken within 10 seconds or
            // the search reported failure. In that case this method returns false without touching
            // the map.
            ArrayList listSSDP = ListSSDP(strGatewayIP, Refer, duration, traceOn);
            if (null != listSSDP)
            {
                // Each SSDP answer is keyed by the MAC it came from. Two answers from one router
                // reuse one operator.
                for (int iii = 0; iii < listSSDP.Count; ++iii)
                {
                    SSDPDataCnt sSSDPDataCnt = (SSDPDataCnt)(listSSDP[iii]);
                    MacAddress mac = new MacAddress(sSSDPDataCnt.m_strReceivedMACAddress);
                    ProxyOperator Ops = GetOrCreateProxyOperator(mac);
                    // An agent is created only for an operator that has none, so an operator that
                    // already has a connection keeps its agent across repeated detections.
                    if (null == Ops._TRtAgentTr64)
                    {
                    
                        // The new agent gets a back reference to this manager and the shared break
                        // event before Init runs.
                        Ops._TRtAgentTr64 = new RtRAgentTR64(this);
                        Ops._TRtAgentTr64.Set_BreakEvent(m_heventBreak);

                        // m_pchIPwPort holds host and port joined by a colon, and the host part is
                        // passed to Init on its own. For example "gw:49000" gives index 2 and
                        // strIP "gw".
                        int index = sSSDPDataCnt.m_pchIPwPort.IndexOf(":");
					    if (index != -1)
					    {
						    strIP = sSSDPDataCnt.m_pchIPwPort.Substring(0, index);
					    }
					    // Init receives the full host:port, the services text from the SSDP
					    // answer, the MAC and the bare host.
					    Ops._TRtAgentTr64.Init(sSSDPDataCnt.m_pchIPwPort, sSSDPDataCnt.m_pchServices, mac, strIP);
                    }
                    // The result becomes true once the list holds at least one entry, whether or
                    // not a new agent was created.
                    result = true;
                }
            }
            return result;
        } // FindSSDP()
        /// <summary>
        /// Search for Router Providing Access to Router via TR-064 with AdapterIP
        /// </summary>
        /// <returns> Router list</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool FindSSDPEx(String strGatewayIP, String strAdapterIP, int Refer, int duration, [MarshalAs(UnmanagedType.U1)]bool traceOn)
        {
            String strIP = null;
            bool result = false;
            // Same flow as FindSSDP, except that the search runs through ListSSDPEx, which hands
            // the adapter IP to the discoverer.
            ArrayList listSSDP = ListSSDPEx(strGatewayIP, strAdapterIP, Refer, duration, traceOn);
            if (null != listSSDP)
            {
                for (int iii = 0; iii < listSSDP.Count; ++iii)
                {
                    SSDPDataCnt sSSDPDataCnt = (SSDPDataCnt)(listSSDP[iii]);
                    MacAddress mac = new MacAddress(sSSDPDataCnt.m_strReceivedMACAddress);
                    ProxyOperator Ops = GetOrCreateProxyOperator(mac);
                    // As in FindSSDP, an existing agent is kept and only an agentless operator
                    // gets a new one.
                    if (null == Ops._TRtAgentTr64)
                    {

                        Ops._TRtAgentTr64 = new RtRAgentTR64(this);
                        Ops._TRtAgentTr64.Set_BreakEvent(m_heventBreak);

                        // The host is cut off at the first colon, in the same way as in FindSSDP.
                        int index = sSSDPDataCnt.m_pchIPwPort.IndexOf(":");
                        if (index != -1)
                        {
                            strIP = sSSDPDataCnt.m_pchIPwPort.Substring(0, index);
                        }
                        Ops._TRtAgentTr64.Init(sSSDPDataCnt.m_pchIPwPort, sSSDPDataCnt.m_pchServices, mac, strIP);
                    }
                    result = true;
                }
            }
            return result;
        } // FindSSDPEx()

        #endregion 
        /// <summary>
        /// execute a Router Detection order
        /// </summary>
        /// <param name="threadingParams"> Parameters</param>
        /// <returns>
        /// Async!: TRtAgent implements the new Connectionstate from RTR-Agent 
        /// and send the result as event
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StartDetectionEx(ThreadingParams threadingParams)
        {
            String strGatewayIP = threadingParams._strGatewayIP;
            bool bRet = false;
            TDetectResult detectResult = null;
            int iRefer = threadingParams._refer;
            // DetectEx stored this flag on the same object before starting the thread. When it is
            // true, the web UI fallback is skipped.
            bool bOnlyTR064Detect = _bOnlyTR064Detect; 
            bRet = false;
            detectResult = null;
            // The adapter-bound search registers an operator and agent for every router that
            // answers.
            bRet = FindSSDPEx(strGatewayIP, threadingParams._strAdapterIP, iRefer, threadingParams._Duration, Ouput.TraceOn);
            if (bRet)
            {
                // When at least one SSDP answer arrived, StartDetectionSub takes over and its
                // return value becomes the result. No event is raised in this method on that path.
                bRet = StartDetectionSub(threadingParams, iRefer);
            }
            else
            {
                // detectResult is still null at this point, so whether the fallback runs depends
                // on the TR-064-only flag and on the web UI agent being present.
                if (!bOnlyTR064Detect && null != this.m_TRtAgentWebUi && null == detectResult)
                {
                    // A non-null web result counts as success and clears m_bLastActionWasTR064. As
                    // a result, a later StartGetRtrState skips the TR-064 agent and asks the web
                    // UI for the status.
                    detectResult = this.m_TRtAgentWebUi.DoWebDetect(strGatewayIP, "", iRefer);
                    if (null != detectResult)
                    {
                        bRet = true;
                        m_bLastActionWasTR064 = false;
                    }
                }

                if (null == detectResult)
                {
                    // When neither path found a router, an event with a default TDetectResult is
                    // still raised for this Refer, so the caller waiting on it gets an answer.
                    Ouput.WriteLine("TRtrM: RtrManagment::StartDetection Finished: No Router Detected");
                    SignalTRtrAgentDetectionEventHandler(this, new TRtrAgentDetectionEventArgs(new TDetectResult(), iRefer));
                    bRet = false;
                }
            }
            return bRet;
        } // StartDetectionEx()
        /// <summary>
        /// execute Router Detection  order
        /// </summary>
        /// <param name="threadingParams"> Parameters</param>
        /// <returns>
        /// Async!: TRtAgent implements the new Connectionstate from RTR-Agent 
        /// and send the result as event
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StartDetection(ThreadingParams threadingParams)
        {
            String strGatewayIP = threadingParams._strGatewayIP;
            bool bRet = false;
            TDetectResult detectResult = null;
            int iRefer = threadingParams._refer;
            bool bOnlyTR064Detect = _bOnlyTR064Detect;
            // Same flow as StartDetectionEx, but the SSDP search is not bound to an adapter IP.
            bRet = FindSSDP(strGatewayIP, iRefer, threadingParams._Duration, Ouput.TraceOn);
            if (bRet)
            {
                bRet = StartDetectionSub(threadingParams, iRefer);
            }
            else
            {
                if (!bOnlyTR064Detect && null != this.m_TRtAgentWebUi && null == detectResult)
                {
                    detectResult = this.m_TRtAgentWebUi.DoWebDetect(strGatewayIP, "", iRefer);
                    if (null != detectResult)
                    {
                        bRet = true;
                        m_bLastActionWasTR064 = false;
                    }
                }

                if (null == detectResult)
                {
                    Ouput.WriteLine("TRtrM: RtrManagment::StartDetection Finished: No Router Detected");
                    SignalTRtrAgentDetectionEventHandler(this, new TRtrAgentDetectionEventArgs(new TDetectResult(), iRefer));
                    bRet = false;
                }
            }
            return bRet;
        } // StartDetection()

        /// <summary>
        /// execute Get Router State
        /// </summary>
        /// <param name="threadingParams"> Parameters</param>
        /// <returns>
        /// Async!: TRtAgent implements the new Connectionstate from RTR-Agent 
        /// and send the result as event
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StartGetRtrState(ThreadingParams threadingParams)
        {
            // These values come from the operator that GetRtrState passed in. GetRtrState does not
            // set _strGatewayIP, so the web fallback uses the gateway IP last stored on this
            // operator by another request.
            MacAddress routerMac = threadingParams._RouterMac;
            bool bRet = false;
            int iRefer = threadingParams._refer;
            ProxyOperator proxyOperator;
            TStatusResult statusResult = null;
            bRet = false;
            statusResult = null;

            // Only the lookup is locked; the operator found is used after the lock is released.
            // TryGetValue leaves proxyOperator null for a MAC that is not in the map.
            lock (m_listProxyOperators)
                m_listProxyOperators.TryGetValue(routerMac, out proxyOperator);
            // TR-064 is tried only when the last detection did not fall back to the web UI and an
            // operator exists for this MAC. This branch assumes that operator carries an agent.
            if (m_bLastActionWasTR064 && null != proxyOperator)
            {
                RtRAgentTR64 RtrAgentTR64 = proxyOperator._TRtAgentTr64; 
                // The router type and WAN access mode stored on the operator are passed with the
                // request.
                statusResult = RtrAgentTR64.GetState(routerMac, iRefer,
                        proxyOperator.m_eRouterType, proxyOperator.m_strWANAccessMode);
                if (null != statusResult)
                {

                    // Any result other than SUCCESS retires the operator: it is flagged notusable,
                    // removed from the map, its agent is broken off and it is disposed. The next
                    // command for this MAC therefore starts with a fresh operator and a new
                    // discovery.
                    if (statusResult.m_eResult != E_ACTIONRESULT.SUCCESS)
                    {

                        Ouput.WriteLine(String.Format("TRtrM: >> RtrManagment::StartGetRtrState Select 2 Remove ops 4 MAC {0}", routerMac.ToString()));

                        proxyOperator.notusable = true;
                        lock (m_listProxyOperators)
                            m_listProxyOperators.Remove(routerMac);
                        // The agent is broken off after the operator has left the map, so new
                        // requests can no longer find it while it shuts down.
                        RtrAgentTR64.Break();
                        IDisposable obj = proxyOperator as IDisposable;
                        if (obj != null)
                        {
                            obj.Dispose();
                        }

                        Ouput.WriteLine("TRtrM: << RtrManagment::StartGetRtrState Select 2 Remove ops");
                    }
                    // bRet is true whenever the agent returned a result, even a failed one.
                    // Because statusResult is then non-null, the web fallback below is skipped.
                    bRet = true;
                }
            }
            if (null != this.m_TRtAgentWebUi && null == statusResult)
            {
                // The web UI status query runs when TR-064 was not tried or returned null.
                statusResult = this.m_TRtAgentWebUi.GetWebStatus(threadingParams._strGatewayIP, iRefer);
                if (null != statusResult)
                {
                    bRet = true;
                }
            }

            // empty return pack must also be sent to react on exception
            if (null == statusResult)
            {
                Ouput.WriteLine("TRtrM: RtrManagment::StartGetRtrState Finished: No State available!");
                SignalTRtrAgentCheckStateEventHandler(this, new TRtrAgentCheckStateEventArgs(new TStatusResult(),
                    iRefer, routerMac));
                bRet = false;
            }
            return bRet;
        } // StartGetRtrState()

        /// <summary>
        /// execute WLAN Get Info request
        /// </summary>
        /// <param name="Ops"> Parameters</param>
        /// <returns>
        /// Async!: TRtAgent implements the new Connectionstate from RTR-Agent 
        /// and send the result as event
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StartWLANGetInfo(ProxyOperator Ops)
        {
            // Inputs come from the operator that GetWLANGetInfo filled in, which is the same
            // object lCreateThread started the thread with.
            MacAddress routerMac = Ops._RouterMac;
            bool bRet = false;
            int iRefer = Ops._refer;
            TWLANGetInfoResult wlanGetInfo = null;
            String strGatewayIP = Ops._strGatewayIP;

            bRet = false;
            wlanGetInfo = null;
            // GetAgent4Mac returns the cached agent, or runs an SSDP search for this MAC when none
            // is cached. Null means the router did not answer that search or the search slot
            // stayed busy.
            RtRAgentTR64 RtrAgentTR64 = GetAgent4Mac(routerMac, strGatewayIP, iRefer);

            if (null != RtrAgentTR64)
            {
                // A non-null result counts as success, and no event is raised for it in this
                // method.
                wlanGetInfo = RtrAgentTR64.StartWLANGetInfo(routerMac, iRefer);
                if (null != wlanGetInfo)
                {
                    bRet = true;
                }
            }

            // empty return pack must also be sent to react on exception
            if (null == wlanGetInfo)
            {
                Ouput.WriteLine("TRtrM: RtrManagment::StartWLANGetInfo Finished: No Data available!");
                // The payload is null, so only Refer and MAC identify this reply to the receiver.
                SignalTRtrAgentWLANGetInfoEventHandler(this, new TRtrAgentWLANGetInfoEventArgs(null, iRefer, routerMac));
                bRet = false;
            }
            return bRet;
        } // StartWLANGetInfo

        /// <summary>
        /// execute Set WLAN Config command
        /// </summary>
        /// <param name="Ops"> Parameters</param>
        /// <returns>
        /// Async!: TRtAgent implements the new Connectionstate from RTR-Agent 
        /// and send the result as event
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StartSetWLANConfig(ProxyOperator Ops)
        {
            MacAddress routerMac = Ops._RouterMac;
            bool bRet = false;
            int iRefer = Ops._refer;
            String strGatewayIP = Ops._strGatewayIP;
            // The config stored by DoWLANSetConfig is cast back to TWLANTransferConfigData. A null
            // value stays null. A value of another type throws, and lThreadFunc's catch turns that
            // into a failure event.
            TWLANTransferConfigData pWLANTransferConfigData = (TWLANTransferConfigData)Ops._pWLANConfigSet;
            bRet = false;
            FENLENOR.CTOTR64ActionResult actionresult = null;
            // The agent lookup may run an SSDP search of its own and take several seconds before
            // the command is sent.
            RtRAgentTR64 RtrAgentTR64 = GetAgent4Mac(routerMac, strGatewayIP, iRefer);

            if (null != RtrAgentTR64)
            {
                // A null action result means no reply. Any non-null result is treated as handled
                // here, whatever its contents.
                actionresult = RtrAgentTR64.DoWLANConfig(routerMac, iRefer, pWLANTransferConfigData);
                if (null != actionresult)
                {
                    bRet = true;
                }
            }

            // empty return pack must also be sent to react on exception
            if (null == actionresult)
            {
                Ouput.WriteLine("TRtrM: RtrManagment::StartSetWLANConfig Finished: No ActionResult available!");
                // Unlike the plain read commands, this failure event carries a message text and a
                // true flag alongside the null payload.
                SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(null, iRefer, routerMac, "no Result", true));
                bRet = false;
            }
            return bRet;
        } // StartSetWLANConfig

        /// <summary>
        /// execute Get WLAN Config Data command
        /// </summary>
        /// <param name="Ops"> Parameters</param>
        /// <returns>
        /// Async!: TRtAgent implements the new Connectionstate from RTR-Agent 
        /// and send the result as event
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StartGetWLANConfigData(ProxyOperator Ops)
        {
            MacAddress routerMac = Ops._RouterMac;
            bool bRet = false;
            int iRefer = Ops._refer;
            String strGatewayIP = Ops._strGatewayIP;
            // The router password comes from the operator, where GetWLANConfigData stored it, and
            // is handed to the agent with the request.
            String routerpwd = Ops._routerpwd;
            TWLANTransferConfigData pWLANTransferConfigData = null;
            bRet = false;
            // Same lookup as the other TR-064 commands, with a cached agent or a discovery for
            // this MAC.
            RtRAgentTR64 RtrAgentTR64 = GetAgent4Mac(routerMac, strGatewayIP, iRefer);

            if (null != RtrAgentTR64)
            {
                pWLANTransferConfigData = RtrAgentTR64.GetWLANConfigData(routerMac, iRefer, routerpwd);
                if (null != pWLANTransferConfigData)
                {
                    bRet = true;
                }
            }

            // empty return pack must also be sent to react on exception
            if (null == pWLANTransferConfigData)
            {
                // The failure event carries the message "Actionresult == null" so the receiver can
                // tell it apart from the stop and exception cases, which send an empty text.
                Ouput.WriteLine("TRtrM: RtrManagment::StartGetWLANConfig Finished: No ActionResult available!");
                SignalTRtrAgentGetWLANConfigEventHandler(this, new TRtrAgentGetWLANConfigEventArgs(null, iRefer, routerMac, "Actionresult == null", true));
                bRet = false;
            }
            return bRet;
        } // StartGetWLANConfigData

        /// <summary>
        /// Gets the data that is relevant for a VoIP test
        /// </summary>
        /// <param name="Ops"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StarTVoIPWANGetData(ProxyOperator Ops)
        {
            MacAddress routerMac = Ops._RouterMac;
            bool bRet = false;
            int iRefer = Ops._refer;
            String strGatewayIP = Ops._strGatewayIP;
            String routerpwd = Ops._routerpwd;
            TVoIPWANGetData pTVoIPWANGetData = null;
            bRet = false;
            // Same pattern as StartGetWLANConfigData: agent lookup, one call with the stored
            // password, and a failure event with a null payload when either step gives null.
            RtRAgentTR64 RtrAgentTR64 = GetAgent4Mac(routerMac, strGatewayIP, iRefer);

            if (null != RtrAgentTR64)
            {
                pTVoIPWANGetData = RtrAgentTR64.GeTVoIPWANGetData(routerMac, iRefer, routerpwd);
                if (null != pTVoIPWANGetData)
                {
                    bRet = true;
                }
            }

            // empty return pack must also be sent to react on exception
            if (null == pTVoIPWANGetData)
            {
                Ouput.WriteLine("TRtrM: RtrManagment::StarTVoIPWANGetData Finished: No ActionResult available!");
                SignalTRtrAgenTVoIPWANGetDataEventHandler(this, new TRtrAgenTVoIPWANGetDataEventArgs(null, iRefer, routerMac, "Actionresult == null", true));
                bRet = false;
            }
            return bRet;
        } // StarTVoIPWANGetData

        /// <summary>
        /// Gets the telephone numbers already configured in the router
        /// </summary>
        /// <param name="Ops"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StarTGetExistingTelefonNumbers(ProxyOperator Ops)
        {
            MacAddress routerMac = Ops._RouterMac;
            bool bRet = false;
            int iRefer = Ops._refer;
            String strGatewayIP = Ops._strGatewayIP;
            TGetExistingNumbers pGetExistingNumbers = null;
            bRet = false;
            // This query needs no password; only MAC and Refer go to the agent.
            RtRAgentTR64 RtrAgentTR64 = GetAgent4Mac(routerMac, strGatewayIP, iRefer);

            if (null != RtrAgentTR64)
            {
                pGetExistingNumbers = RtrAgentTR64.GetExistingTelefonNumbers(routerMac, iRefer);
                if (null != pGetExistingNumbers)
                {
                    bRet = true;
                }
            }

            // empty return pack must also be sent to react on exception
            if (null == pGetExistingNumbers)
            {
                Ouput.WriteLine("TRtrM: RtrManagment::StarTGetExistingTelefonNumbers: Finished: No ActionResult available!");
                SignalTRtrAgenTGetExistingTelefonNumbersEventHandler(this, new TRtrAgenTExistingTelefonNumbersEventArgs(null, iRefer, routerMac, "Actionresult == null", true));
                bRet = false;
            }
            return bRet;
        } // StarTGetExistingTelefonNumbers
        /// <summary>
        /// Gets the device info of the router
        /// </summary>
        /// <param name="Ops"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StartTDeviceInfoGetInfo(ProxyOperator Ops)
        {
            MacAddress routerMac = Ops._RouterMac;
            bool bRet = false;
            int iRefer = Ops._refer;
            String strGatewayIP = Ops._strGatewayIP;
            TDeviceInfoGetInfoResult deviceInfoGetInfoResult = null;
            bRet = false;
            // The agent lookup may trigger discovery, as in the other commands.
            RtRAgentTR64 RtrAgentTR64 = GetAgent4Mac(routerMac, strGatewayIP, iRefer);

            if (null != RtrAgentTR64)
            {
                deviceInfoGetInfoResult = RtrAgentTR64.GetDeviceInfoGetInfo(routerMac, iRefer);
                if (null != deviceInfoGetInfoResult)
                {
                    // Only a SUCCESS result updates the provisioning code and firmware cached on
                    // the operator. The log line shows the gateway, the old provisioning code and
                    // the new one before the overwrite.
                    if (deviceInfoGetInfoResult.m_eResult == E_ACTIONRESULT.SUCCESS)
                    {
                        Ouput.WriteLine(String.Format("TRtrM: RtrManagment::StartTDeviceInfoGetInfo {0}// : Ops->m_strProvisioningCode{1} // result->m_ProvisioningCode{2}", strGatewayIP, Ops.m_strProvisioningCode, deviceInfoGetInfoResult.m_ProvisioningCode));
                        Ops.m_strProvisioningCode = deviceInfoGetInfoResult.m_ProvisioningCode;
				        Ops.m_strFirmware = deviceInfoGetInfoResult.m_Firmware;
                    }
                    // Any non-null result, successful or not, counts as handled and returns true
                    // without an event here.
                    bRet = true;
                }
            }

            if (null == deviceInfoGetInfoResult)
            {
                Ouput.WriteLine("TRtrM: RtrManagment::StartDeviceInfoGetInfo Finished: No Data available!");
                SignalTRtrAgentDeviceInfoGetInfoEventHandler(this, new TRtrAgentDeviceInfoGetInfoEventArgs(null, iRefer, routerMac));
                bRet = false;
            }
            return bRet;
        } // StartTDeviceInfoGetInfo

        /// <summary>
        /// connect to router with TR-064
        /// </summary>
        /// <param name="Ops"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StartDoRequestConnection(ProxyOperator Ops)
        {
            MacAddress routerMac = Ops._RouterMac;
            bool bRet = false;
            int iRefer = Ops._refer;
            String strGatewayIP = Ops._strGatewayIP;
            String routerpwd = Ops._routerpwd;
            FENLENOR.CTOTR64ActionResult actionresult = null;
            bRet = false;
            // The stored router password goes with the connection request.
            RtRAgentTR64 RtrAgentTR64 = GetAgent4Mac(routerMac, strGatewayIP, iRefer);

            if (null != RtrAgentTR64)
            {
                // Any non-null action result is taken as handled, and only a missing result
                // produces the failure event.
                actionresult = RtrAgentTR64.RequestConnection(routerMac, iRefer, routerpwd);
                if (null != actionresult)
                {
                    bRet = true;
                }
            }

            if (null == actionresult)
            {
                Ouput.WriteLine("TRtrM: RtrManagment::StartRequestConnection Finished: No Data available!");
                SignalTRtrAgentDoRequestConnectionEventHandler(this, new TRtrAgentDoXXXEventArgs(null, iRefer, routerMac, "Actionresult == null", true));
                bRet = false;
            }
            return bRet;
        } // StartDoRequestConnection()


        /// <summary>
        /// Check Router Password
        /// </summary>
        /// <param name="Ops"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StartDoCheckRouterPWD(ProxyOperator Ops)
        {
            MacAddress routerMac = Ops._RouterMac;
            bool bRet = false;
            int iRefer = Ops._refer;
            String strGatewayIP = Ops._strGatewayIP;
            String routerpwd = Ops._routerpwd;
            FENLENOR.CTOTR64ActionResult actionresult = null;
            bRet = false;
            RtRAgentTR64 RtrAgentTR64 = GetAgent4Mac(routerMac, strGatewayIP, iRefer);

            if (null != RtrAgentTR64)
            {
                // Whether the password was accepted is carried inside the returned action result.
                // This method only distinguishes a reply from no reply.
                actionresult = RtrAgentTR64.CheckRouterPWD(routerMac, iRefer, routerpwd);
                if (null != actionresult)
                {
                    bRet = true;
                }
            }

            if (null == actionresult)
            {
                Ouput.WriteLine("TRtrM: RtrManagment::StartCheckRouterPWD Finished: No Data available!");
                SignalTRtrAgentDoCheckRouterPWDEventHandler(this, new TRtrAgentDoXXXEventArgs(null, iRefer, routerMac, "Actionresult == null", true));
                bRet = false;
            }
            return bRet;
        } // StartDoCheckRouterPWD()

        /// <summary>
        /// Force Termination Router
        /// </summary>
        /// <param name="Ops"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StartDoForceTermination(ProxyOperator Ops)
        {
            MacAddress routerMac = Ops._RouterMac;
            bool bRet = false;
            int iRefer = Ops._refer;
            String strGatewayIP = Ops._strGatewayIP;
            String routerpwd = Ops._routerpwd;
            FENLENOR.CTOTR64ActionResult actionresult = null;
            bRet = false;
            RtRAgentTR64 RtrAgentTR64 = GetAgent4Mac(routerMac, strGatewayIP, iRefer);

            if (null != RtrAgentTR64)
            {
                // The stored password is sent with the termination request. A null result, or a
                // missing agent, produces the failure event below.
                actionresult = RtrAgentTR64.ForceTermination(routerMac, iRefer, routerpwd);
                if (null != actionresult)
                {
                    bRet = true;
                }
            }

            if (null == actionresult)
            {
                Ouput.WriteLine("TRtrM: RtrManagment::StartForceTermination Finished: No Data available!");
                SignalTRtrAgentDoForceTerminationEventHandler(this, new TRtrAgentDoXXXEventArgs(null, iRefer, routerMac, "Actionresult == null", true));
                bRet = false;
            }
            return bRet;
        } // StartDoForceTermination()


        /// <summary>
        /// execute Set WLAN Channel command
        /// </summary>
        /// <param name="Ops"> Parameters</param>
        /// <returns>
        /// Async!: TRtAgent implements the new Connectionstate from RTR-Agent 
        /// and send the result as event
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StartSetWLANChannel(ProxyOperator Ops)
        {
            MacAddress routerMac = Ops._RouterMac;
            bool bRet = false;
            int iRefer = Ops._refer;
            String strGatewayIP = Ops._strGatewayIP;
            // The channel data stored by DoSetWLANChannel is cast back. A null value stays null
            // and is passed on to the agent as is.
            TSetWLANChannelData pSetWLANChannel = (TSetWLANChannelData)Ops._pSetWLANChannel;
            bRet = false;
            FENLENOR.CTOTR64ActionResult actionresult = null;
            RtRAgentTR64 RtrAgentTR64 = GetAgent4Mac(routerMac, strGatewayIP, iRefer);

            if (null != RtrAgentTR64)
            {
                // A non-null action result returns true. The failure event below uses the generic
                // TRtrAgentDoXXXEventArgs type.
                actionresult = RtrAgentTR64.DoSetWLANChannel(routerMac, iRefer, pSetWLANChannel);
                if (null != actionresult)
                {
                    bRet = true;
                }
            }

            // empty return pack must also be sent to react on exception
            if (null == actionresult)
            {
                Ouput.WriteLine("TRtrM: RtrManagment::StartStartSetWLANChannel Finished: No ActionResult available!");
                SignalTRtrAgentSetWLANChannelEventHandler(this, new TRtrAgentDoXXXEventArgs(null, iRefer, routerMac, "Actionresult == null", true));
                bRet = false;
            }
            return bRet;
        } // StartSetWLANChannel

        /// <summary>
        /// execute WLAN Get Channel Info request
        /// </summary>
        /// <param name="Ops"> Parameters</param>
        /// <returns>
        /// Async!: TRtAgent implements the new Connectionstate from RTR-Agent 
        /// and send the result as event
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StartWLANGetChannelInfo(ProxyOperator Ops)
        {
            MacAddress routerMac = Ops._RouterMac;
            bool bRet = false;
            int iRefer = Ops._refer;
            TWLANGetChannelInfoResult wlanGetInfo = null;
            String strGatewayIP = Ops._strGatewayIP;

            bRet = false;
            wlanGetInfo = null;
            RtRAgentTR64 RtrAgentTR64 = GetAgent4Mac(routerMac, strGatewayIP, iRefer);

            if (null != RtrAgentTR64)
            {
                // A non-null channel info result is success, with no event raised here.
                wlanGetInfo = RtrAgentTR64.StartWLANGetChannelInfo(routerMac, iRefer);
                if (null != wlanGetInfo)
                {
                    bRet = true;
                }
            }

            // empty return pack must also be sent to react on exception
            if (null == wlanGetInfo)
            {
                Ouput.WriteLine("TRtrM: RtrManagment::StartWLANGetChannelInfo Finished: No Data available!");
                SignalTRtrAgentWLANGetChannelInfoEventHandler(this, new TRtrAgentWLANGetChannelInfoEventArgs(null, iRefer, routerMac));
                bRet = false;
            }
            return bRet;
        } // StartWLANGetChannelInfo

        /// <summary>
        /// execute WAN Common Get Total Bytes request
        /// </summary>
        /// <param name="Ops"> Parameters</param>
        /// <returns>
        /// Async!: TRtAgent implements the new Connectionstate from RTR-Agent 
        /// and send the result as event
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        protected bool StartWANCommonGetTotalBytes(ProxyOperator Ops)
        {
            MacAddress routerMac = Ops._RouterMac;
            bool bRet = false;
            int iRefer = Ops._refer;
            TWANCommonGetTotalBytes wanCommonGetTotalBytes = null;
            String strGatewayIP = Ops._strGatewayIP;

            bRet = false;
            wanCommonGetTotalBytes = null;
            RtRAgentTR64 RtrAgentTR64 = GetAgent4Mac(routerMac, strGatewayIP, iRefer);

            if (null != RtrAgentTR64)
            {
                // A non-null byte-count result is success, with no event raised here.
                wanCommonGetTotalBytes = RtrAgentTR64.StartWANCommonGetTotalBytes(routerMac, iRefer);
                if (null != wanCommonGetTotalBytes)
                {
                    bRet = true;
                }
            }

            // empty return pack must also be sent to react on exception
            if (null == wanCommonGetTotalBytes)
            {
                Ouput.WriteLine("TRtrM: RtrManagment::StartWANCommonGetTotalBytes Finished: No Data available!");
                SignalTRtrAgentWANCommonGetTotalBytesEventHandler(this, new TRtrAgentWANCommonGetTotalBytesEventArgs(null, iRefer, routerMac));
                bRet = false;
            }
            return bRet;
        } // StartWANCommonGetTotalBytes

        /// <summary>
        /// Thread body for every command. Its argument is the ThreadingParams handed to
        /// lCreateThread, which for most commands is the router's ProxyOperator. It waits briefly
        /// on the stop events, then either runs the command chosen by iFunc or signals a USERBREAK
        /// or INVALIDOPERATIONEXEPTION result. An exception in any step is logged and also turned
        /// into a failure event for the command.
        /// </summary>
        protected void lThreadFunc(Object threadingParams)
        {
            ThreadingParams tsp = (ThreadingParams)threadingParams;
            E_ACTIONRESULT result = default(E_ACTIONRESULT);
            try
            {
                // The terminate event is reset before the wait. A Set from lStopThread that
                // arrives before this point is cleared, and only a Set during the following 10 ms
                // wait stops this thread.
                tsp._heventTerminateThread.Reset();
                WaitHandle[] waitHandles = new WaitHandle[]
                {
                    tsp._heventTerminateThread,
					m_heventBreak
                };
                // WaitAny returns 0 for terminate, 1 for break, or WaitTimeout after 10 ms, and
                // only the timeout lets the command run. The break event is the one given to
                // Set_BreakEvent; the public request methods reset it before they start the
                // thread.
                int index = WaitHandle.WaitAny(waitHandles, 10, false);
                if (WaitHandle.WaitTimeout == index)
                {
                    // lCreateThread stored iFunc, which selects the Start method. Detect, DetectEx
                    // and GetRtrState use the argument as a plain ThreadingParams. All other
                    // commands cast it to ProxyOperator.
                    int eFunc = tsp.iFunc;
                    switch (eFunc)
                    {
                        case ((int)(eCMDFunction.EN_TRtrAgent_Detect)):
                            StartDetection(tsp);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_GetRtrState)):
                            StartGetRtrState(tsp);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_WLANGetInfo)):
                            // These commands read per-router fields such as the password or a
                            // payload, so the argument must be the router's operator. A plain
                            // ThreadingParams would throw InvalidCastException, which the catch
                            // below turns into a failure event.
                            ProxyOperator Ops_getinfo = (ProxyOperator)threadingParams;
                            StartWLANGetInfo(Ops_getinfo);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_WLANSetConfig)):
                            ProxyOperator Ops_setconfig = (ProxyOperator)threadingParams;
                            StartSetWLANConfig(Ops_setconfig);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_GetWLANConfigData)):
                            ProxyOperator Ops_getwlanconfigdata = (ProxyOperator)threadingParams;
                            StartGetWLANConfigData(Ops_getwlanconfigdata);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_GetVoIPWANGetData)):
                            ProxyOperator Ops_VoIPWANGetData = (ProxyOperator)threadingParams;
                            StarTVoIPWANGetData(Ops_VoIPWANGetData);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_GetExistingTelefonNumbers)):
                            ProxyOperator Ops_GetExistingTelefonNumbers = (ProxyOperator)threadingParams;
                            StarTGetExistingTelefonNumbers(Ops_GetExistingTelefonNumbers);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_GetDeviceInfoGetInfo)):
                            ProxyOperator Ops_GetDeviceInfoGetInfo = (ProxyOperator)threadingParams;
                            StartTDeviceInfoGetInfo(Ops_GetDeviceInfoGetInfo);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_DoCheckRouterPWD)):
                            ProxyOperator Ops_DoCheckRouterPWD = (ProxyOperator)threadingParams;
                            StartDoCheckRouterPWD(Ops_DoCheckRouterPWD);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_DoForceTermiation)):
                            ProxyOperator Ops_DoForceTermination = (ProxyOperator)threadingParams;
                            StartDoForceTermination(Ops_DoForceTermination);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_DoRequestConnection)):
                            ProxyOperator Ops_DoRequestConnection = (ProxyOperator)threadingParams;
                            StartDoRequestConnection(Ops_DoRequestConnection);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_SetWLANChannel)):
                            ProxyOperator Ops_setWLANChannel = (ProxyOperator)threadingParams;
                            StartSetWLANChannel(Ops_setWLANChannel);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_WLANGetChannelInfo)):
                            ProxyOperator Ops_WLANGetChannelInfo = (ProxyOperator)threadingParams;
                            StartWLANGetChannelInfo(Ops_WLANGetChannelInfo);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_WANCommonGetTotalBytes)):
                            ProxyOperator Ops_WANCommonGetTotalBytes = (ProxyOperator)threadingParams;
                            StartWANCommonGetTotalBytes(Ops_WANCommonGetTotalBytes);
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_DetectEx)):
                            StartDetectionEx(tsp);
                        	break;
                    }
                }
                else
                {
                    // Index 0 means the terminate event was set during the wait, and index 1 means
                    // the shared break event is set. Either way, the command's event is raised
                    // below with the chosen result code.
                    if (0 == index)
                    {
                        Ouput.WriteLine(String.Format("TRtrM: lThreadFunc{0}: terminate thread without cleaning up, thread breaked #{1}", tsp.strName, tsp._refer));
                        result = E_ACTIONRESULT.INVALIDOPERATIONEXEPTION;
                    }
                    else if (1 == index)
                    {
                        Ouput.WriteLine(String.Format("TRtrM: lThreadFunc{0}: break event detected, thread breaked #{1}", tsp.strName, tsp._refer));
                        result = E_ACTIONRESULT.USERBREAK;
                    }
                    // Each command answers a stop with its own event type. Detection and state put
                    // the result code into a new result object; the others send a null payload
                    // with Refer and MAC.
                    int eFunc = tsp.iFunc;
                    switch (eFunc)
                    {
                        case ((int)(eCMDFunction.EN_TRtrAgent_Detect)):
                            SignalTRtrAgentDetectionEventHandler(this, new TRtrAgentDetectionEventArgs(new TDetectResult(result), tsp._refer));
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_GetRtrState)):
                            SignalTRtrAgentCheckStateEventHandler(this, new TRtrAgentCheckStateEventArgs(new TStatusResult(result), tsp._refer, tsp._RouterMac));
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_WLANGetInfo)):
                            SignalTRtrAgentWLANGetInfoEventHandler(this, new TRtrAgentWLANGetInfoEventArgs(null, tsp._refer, tsp._RouterMac));
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_WLANSetConfig)):
                            SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(null, tsp._refer, tsp._RouterMac, String.Empty, true));
			                break;			 				
                        case ((int)(eCMDFunction.EN_TRtrAgent_GetWLANConfigData)):
                            SignalTRtrAgentGetWLANConfigEventHandler(this, new TRtrAgentGetWLANConfigEventArgs(null, tsp._refer, tsp._RouterMac, String.Empty, true));
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_GetVoIPWANGetData)):
                            SignalTRtrAgenTVoIPWANGetDataEventHandler(this, new TRtrAgenTVoIPWANGetDataEventArgs(null, tsp._refer, tsp._RouterMac, String.Empty, true));
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_GetExistingTelefonNumbers)):
                            SignalTRtrAgenTGetExistingTelefonNumbersEventHandler(this, new TRtrAgenTExistingTelefonNumbersEventArgs(null, tsp._refer, tsp._RouterMac, String.Empty, true));
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_GetDeviceInfoGetInfo)):
                            SignalTRtrAgentDeviceInfoGetInfoEventHandler(this, new TRtrAgentDeviceInfoGetInfoEventArgs(null, tsp._refer, tsp._RouterMac));
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_DoCheckRouterPWD)):
                            SignalTRtrAgentDoCheckRouterPWDEventHandler(this, new TRtrAgentDoXXXEventArgs(null, tsp._refer, tsp._RouterMac, "", true));
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_DoForceTermiation)):
                            SignalTRtrAgentDoForceTerminationEventHandler(this, new TRtrAgentDoXXXEventArgs(null, tsp._refer, tsp._RouterMac, "", true));
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_DoRequestConnection)):
                            SignalTRtrAgentDoRequestConnectionEventHandler(this, new TRtrAgentDoXXXEventArgs(null, tsp._refer, tsp._RouterMac, "", true));
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_SetWLANChannel)):
                            SignalTRtrAgentSetWLANChannelEventHandler(this, new TRtrAgentDoXXXEventArgs(null, tsp._refer, tsp._RouterMac, "", true));
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_WLANGetChannelInfo)):
                            SignalTRtrAgentWLANGetChannelInfoEventHandler(this, new TRtrAgentWLANGetChannelInfoEventArgs(null, tsp._refer, tsp._RouterMac));
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_WANCommonGetTotalBytes)):
                            SignalTRtrAgentWANCommonGetTotalBytesEventHandler(this, new TRtrAgentWANCommonGetTotalBytesEventArgs(null, tsp._refer, tsp._RouterMac));
                            break;
                        case ((int)(eCMDFunction.EN_TRtrAgent_DetectEx)):
                            SignalTRtrAgentDetectionEventHandler(this, new TRtrAgentDetectionEventArgs(new TDetectResult(result), tsp._refer));
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // An exception from a Start method, a cast or the wait lands here. It is logged
                // with the thread name and Refer, then classified and logged again by
                // errorHandler.
                Ouput.WriteLine(String.Format("TRtrM: end lThreadFunc{0} c #{1}", tsp.strName, tsp._refer));
                errorHandler(e);
				// signal to connect als false
                result = E_ACTIONRESULT.INVALIDOPERATIONEXEPTION;
                int eFunc = tsp.iFunc;
                // The same per-command event as in the stop branch is raised with
                // INVALIDOPERATIONEXEPTION, so a caller waiting on this Refer still gets an
                // answer.
                switch (eFunc)
                {
                    case ((int)(eCMDFunction.EN_TRtrAgent_Detect)):
                        SignalTRtrAgentDetectionEventHandler(this, new TRtrAgentDetectionEventArgs(new TDetectResult(result), tsp._refer));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_GetRtrState)):
                        SignalTRtrAgentCheckStateEventHandler(this, new TRtrAgentCheckStateEventArgs(new TStatusResult(result), tsp._refer, tsp._RouterMac));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_WLANGetInfo)):
                        SignalTRtrAgentWLANGetInfoEventHandler(this, new TRtrAgentWLANGetInfoEventArgs(null, tsp._refer, tsp._RouterMac));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_WLANSetConfig)):
                        SignalTRtrAgentSetWLANConfigEventHandler(this, new TRtrAgentSetWLANConfigEventArgs(null, tsp._refer, tsp._RouterMac, String.Empty, true));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_GetWLANConfigData)):
                        SignalTRtrAgentGetWLANConfigEventHandler(this, new TRtrAgentGetWLANConfigEventArgs(null, tsp._refer, tsp._RouterMac, String.Empty, true));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_GetVoIPWANGetData)):
                        SignalTRtrAgenTVoIPWANGetDataEventHandler(this, new TRtrAgenTVoIPWANGetDataEventArgs(null, tsp._refer, tsp._RouterMac, String.Empty, true));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_GetExistingTelefonNumbers)):
                        SignalTRtrAgenTGetExistingTelefonNumbersEventHandler(this, new TRtrAgenTExistingTelefonNumbersEventArgs(null, tsp._refer, tsp._RouterMac, String.Empty, true));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_GetDeviceInfoGetInfo)):
                        SignalTRtrAgentDeviceInfoGetInfoEventHandler(this, new TRtrAgentDeviceInfoGetInfoEventArgs(null, tsp._refer, tsp._RouterMac));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_DoCheckRouterPWD)):
                        SignalTRtrAgentDoCheckRouterPWDEventHandler(this, new TRtrAgentDoXXXEventArgs(null, tsp._refer, tsp._RouterMac, "", true));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_DoForceTermiation)):
                        SignalTRtrAgentDoForceTerminationEventHandler(this, new TRtrAgentDoXXXEventArgs(null, tsp._refer, tsp._RouterMac, "", true));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_DoRequestConnection)):
                        SignalTRtrAgentDoRequestConnectionEventHandler(this, new TRtrAgentDoXXXEventArgs(null, tsp._refer, tsp._RouterMac, "", true));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_SetWLANChannel)):
                        SignalTRtrAgentSetWLANChannelEventHandler(this, new TRtrAgentDoXXXEventArgs(null, tsp._refer, tsp._RouterMac, "", true));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_WLANGetChannelInfo)):
                        SignalTRtrAgentWLANGetChannelInfoEventHandler(this, new TRtrAgentWLANGetChannelInfoEventArgs(null, tsp._refer, tsp._RouterMac));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_WANCommonGetTotalBytes)):
                        SignalTRtrAgentWANCommonGetTotalBytesEventHandler(this, new TRtrAgentWANCommonGetTotalBytesEventArgs(null, tsp._refer, tsp._RouterMac));
                        break;
                    case ((int)(eCMDFunction.EN_TRtrAgent_DetectEx)):
                        SignalTRtrAgentDetectionEventHandler(this, new TRtrAgentDetectionEventArgs(new TDetectResult(result), tsp._refer));
                        break;
                }
            }
        } // function lThreadFunc()

        /// <summary>
        /// Asks the command thread tracked by the given parameters to stop. When null is passed, as
        /// by StopThread, it uses this object's own fields, which is where Detect and DetectEx keep
        /// their thread. It sets the terminate event for a live thread and then forgets the Thread
        /// reference; it does not wait for the thread or abort it.
        /// </summary>
        protected void lStopThread(ThreadingParams threadingParams)
        {
            if (null != threadingParams)
            {
                if (null != threadingParams._hSendThread)
                {
                    if (threadingParams._hSendThread.IsAlive)
                    {
                        threadingParams._heventTerminateThread.Set();
                    }
                    // The reference is cleared even for a live thread, so a later call cannot
                    // signal that thread again.
                    threadingParams._hSendThread = null;
                }
            }
            else
            {
                if (null != _hSendThread)
                {
                    if (_hSendThread.IsAlive)
                    {
                        _heventTerminateThread.Set();
                    }
                    _hSendThread = null;
                }
            }
        } // lStopThread()

        /// <summary>
        /// Starts one background thread per request, running lThreadFunc with the given parameters.
        /// A thread already tracked by the same object is first asked to stop. Because one operator
        /// serves every request for its MAC, a second request for that router takes over the first
        /// one's thread slot and fields.
        /// </summary>
        protected void lCreateThread(int iFunc, ThreadingParams threadingParams)
        {
            // Stores the calling thread's synchronization context in the shared field. The value
            // is null when the caller has none, for example on a plain thread.
            context = System.Threading.SynchronizationContext.Current;
            lStopThread(threadingParams);
            System.Threading.ParameterizedThreadStart parameterized_thread_start = null;
            // iFunc is written before the thread starts, so lThreadFunc reads the command chosen
            // here.
            threadingParams.iFunc = iFunc;
            parameterized_thread_start = new System.Threading.ParameterizedThreadStart(lThreadFunc);
            threadingParams._hSendThread = new System.Threading.Thread(parameterized_thread_start);
            // Background threads do not keep the process alive when it exits.
            threadingParams._hSendThread.IsBackground = true;
            // The name combines command name, Refer and MAC, for example "TRtr WLANGetInfo #5 "
            // followed by the MAC text.
            threadingParams._hSendThread.Name = String.Format("TRtr {0} #{1} {2}", threadingParams.strName, threadingParams._refer, threadingParams._RouterMac.ToString());
            // The parameters object itself is the thread argument, so lThreadFunc works on the
            // same instance the caller filled in.
            threadingParams._hSendThread.Start(threadingParams);
        } // lCreateThread()

        /// <summary>
        /// Rethrows the exception inside a try so that the catch clauses sort it by type:
        /// NullReferenceException yields 0x6D, WebException yields 110, and any other exception
        /// yields 0xcd. Each is written to Ouput with its full text.
        /// </summary>
        protected int errorHandler(Exception e)
        {
            int returnValue;
            try
            {
                throw e;
            }
            catch (NullReferenceException nullRef)
            {
                Ouput.WriteLine(String.Format("TRtrM: NullReferenceException: {0}", nullRef.ToString()));
                returnValue = 0x6D;
            }
            catch (WebException webEx)
            {
                Ouput.WriteLine(String.Format("TRtrM: WebException: {0}", webEx.ToString()));
                returnValue = 110;
            }
            catch (Exception ex)
            {
                Ouput.WriteLine(String.Format("TRtrM: Exception: {0}", ex.ToString()));
                returnValue = 0xcd;
            }
            return returnValue;
        } // errorHandler()

        #endregion

        #region private methods

        /// <summary>
        /// Runs one SSDP search toward the gateway and returns the answers as an ArrayList of
        /// SSDPDataCnt, or null on timeout or failure. The static m_AutoResetEvFindSSDP lets only
        /// one search run at a time across all instances. A caller waits up to 10 seconds for the
        /// slot and gets null if it stays taken.
        /// </summary>
        private ArrayList ListSSDP(String strGatewayIP, int Refer, int duration, [MarshalAs(UnmanagedType.U1)]bool traceOn)
        {
            ArrayList RetList = null;
            {
                // A successful WaitOne on an AutoResetEvent clears the event, so this thread holds
                // the search slot until the finally block sets it again.
                if (m_AutoResetEvFindSSDP.WaitOne(10000, false))
                {
                    try
                    {
                        m_AutoResetEvFindSSDP.Reset();
                        // The discoverer exists only for this search: the field is set and cleared
                        // while the lock is held, so another worker thread never sees it.
                        m_sSSDPDiscover = new SSDPDiscover();
                        // The list is read only when the search reports success; otherwise RetList
                        // stays null.
                        if (m_sSSDPDiscover.FindSSDP(strGatewayIP, duration, traceOn))
                        {
                            RetList = m_sSSDPDiscover.GetSSDPDataCntList();
                        }
                    }
                    finally
                    {
                        // The finally block frees the slot even when the search throws, so a
                        // failed search does not hold up later callers.
                        m_sSSDPDiscover = null;
                        m_AutoResetEvFindSSDP.Set();
                    }
                }
            }
            return RetList;
        }

        /// <summary>
        /// Runs a full SSDP search and looks for the answer from one MAC. It returns true when that
        /// MAC answered, after making sure its operator is in the map with a TR-064 agent. Answers
        /// from other routers are ignored, unlike FindSSDP, which registers all of them.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool FindSSDP4Mac(String strGatewayIP, int Refer, MacAddress mac, int duration, [MarshalAs(UnmanagedType.U1)]bool traceOn)
        {
            var returnValue = false;
            var listSSDP = ListSSDP(strGatewayIP, Refer, duration, traceOn);
            if (null != listSSDP)
            {
                for (var iii = 0; iii < listSSDP.Count; ++iii)
                {
                    var sSSDPDataCnt = (SSDPDataCnt)(listSSDP[iii]);
                    var mac2 = new MacAddress(sSSDPDataCnt.m_strReceivedMACAddress);
                    // The first answer whose MAC equals the requested one wins, and the loop stops
                    // after it.
                    if (mac2 == mac)
                    {
                        ProxyOperator ops;
                        lock (m_listProxyOperators)
                        {
                            // The check and the insertion happen under one lock, so two threads
                            // searching for the same MAC cannot both add an operator. An operator
                            // that already has an agent is left alone, and one without an agent
                            // gets a new agent in place.
                            if (!m_listProxyOperators.TryGetValue(mac, out ops) || ops._TRtAgentTr64 == null)
                            {
                                var addOp = false;
                                if (ops == null)
                                {
                                    ops = new ProxyOperator(mac);
                                    addOp = true;
                                }
                                ops._TRtAgentTr64 = new RtRAgentTR64(this);
                                ops._TRtAgentTr64.Set_BreakEvent(m_heventBreak);
                                // The host is cut at the first colon, in the same way as in
                                // FindSSDP. Without a colon, agentIP stays null.
                                var num = sSSDPDataCnt.m_pchIPwPort.IndexOf(":");
                                String agentIP = null;
                                if (num != -1)
                                {
                                    agentIP = sSSDPDataCnt.m_pchIPwPort.Substring(0, num);
                                }
                                ops._TRtAgentTr64.Init(sSSDPDataCnt.m_pchIPwPort, sSSDPDataCnt.m_pchServices, mac, agentIP);
                                // A new operator is added only after its agent is initialised, so
                                // another thread never finds it in the map without an agent.
                                if (addOp)
                                {
                                    m_listProxyOperators.Add(mac, ops);
                                }
                            }
                        }
                        // This is also true when the operator already had an agent and nothing was
                        // created.
                        returnValue = true;
                        break;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the TR-064 agent for a MAC. It uses the cached agent when one exists and
        /// otherwise runs FindSSDP4Mac with a duration of 10 to create it. Null means the router
        /// did not answer or the search slot stayed busy.
        /// </summary>
        private RtRAgentTR64 GetAgent4Mac(MacAddress mac, String strGatewayIP, int Refer)
        {
            RtRAgentTR64 Rtragenttr = null;
            ProxyOperator ops;
            lock (m_listProxyOperators)
                m_listProxyOperators.TryGetValue(mac, out ops);
            // Both a missing operator and an operator without an agent, such as a fresh one from
            // GetOrCreateProxyOperator, trigger the search.
            if (null == ops || ops._TRtAgentTr64 == null)
            {
                if (FindSSDP4Mac(strGatewayIP, Refer, mac, 10, Ouput.TraceOn))
                {
                    // The map is read again after the search, because FindSSDP4Mac may have added
                    // the operator in the meantime.
                    lock (m_listProxyOperators)
                        m_listProxyOperators.TryGetValue(mac, out ops);
                    if (null == ops)
                    {
                        Rtragenttr = null;
                    }
                    else
                    {
                        Rtragenttr = ops._TRtAgentTr64;
                    }
                }
            }
            else
            {
                Rtragenttr = ops._TRtAgentTr64;
            }
            
            return Rtragenttr;
        }

        /// <summary>
        /// Same as ListSSDP, sharing its static event and 10-second wait, but passes the adapter IP
        /// to SSDPDiscover.FindSSDPEx.
        /// </summary>
        private ArrayList ListSSDPEx(String strGatewayIP, String adapterIP, int Refer, int duration, [MarshalAs(UnmanagedType.U1)]bool traceOn)
        {
            ArrayList RetList = null;
            {
                if (m_AutoResetEvFindSSDP.WaitOne(10000, false))
                {
                    try
                    {
                        m_AutoResetEvFindSSDP.Reset();
                        m_sSSDPDiscover = new SSDPDiscover();
                        if (m_sSSDPDiscover.FindSSDPEx(strGatewayIP, adapterIP, duration, traceOn))
                        {
                            RetList = m_sSSDPDiscover.GetSSDPDataCntList();
                        }
                    }
                    finally
                    {
                        m_sSSDPDiscover = null;
                        m_AutoResetEvFindSSDP.Set();
                    }
                }
            }
            return RetList;
        }
        #endregion

        #region Dispose
        /// <summary>
        /// With disposing true, Clear drops the discoverer, empties and nulls the operator map and
        /// drops the web UI agent; the operators themselves are not disposed one by one.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                Clear();
        } // Dispose()

        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already cleared the state, so the finalizer call is suppressed.
            GC.SuppressFinalize(this);
        } // Dispose()

        /// <summary>
        /// The event is static and starts signalled, so the first search proceeds at once and later
        /// ones wait. It is shared by every RtrManagment in the process.
        /// </summary>
        protected static AutoResetEvent m_AutoResetEvFindSSDP = new AutoResetEvent(true);
        #endregion
    } // class RtrManagment
} // namespace
