/*
 * Wraps the event-based TRtrAgent in blocking calls for a router addressed by MAC and gateway IP.
 * Each request method resets its own AutoResetEvent, starts the request on the agent and waits a
 * fixed time. The matching On... handler, subscribed in the constructor, stores the result in a
 * field and sets the event. After the wait, the method returns whatever that field holds, so a
 * timed-out call yields null or the result of an earlier call. Each result lives in a single
 * field, so concurrent calls of the same kind share it; Dispose removes the handlers.
 */
using System.Diagnostics;
using System.Threading;
using Welvetro.MSystemHlp.Container;
using Welvetro.RtrAgent;

using FENLENOR;


namespace MCommon.Router
{
    public class TRtrProxy
    {
        /// <summary>
        /// Passed unchanged as the referer argument of every agent request.
        /// </summary>
        int _iReferer = (int)22;

        TWLANTransferConfigData m_TWLANTransferConfigData;
        /// <summary>
        /// Written by OnWLANSetData on whichever thread the agent raises it on and polled by
        /// SetWLANConfigData. Volatile makes each poll read the newest value. Set to null when the
        /// wait gives up.
        /// </summary>
        volatile TRtrAgentSetWLANConfigEventArgs m_SetWLANEventArgs;
        TWLANGetInfoResult m_TWLANGetInfoResult;
        TVoIPWANGetData m_TVoIPWANGetData;
        TGetExistingNumbers m_TGetExistingNumbers;

        TRtrAgentDoXXXEventArgs m_TRtrAgentCheckRouterPWDEventArgs;
        TRtrAgentDoXXXEventArgs m_TRtrAgentForceTerminationEventArgs;
        TRtrAgentDoXXXEventArgs m_TRtrAgentRequestConnectionEventArgs;
        /// <summary>
        /// Written by OnSetWLANChannelData and read by SetWLANChannelData after its wait; volatile
        /// for the same cross-thread read.
        /// </summary>
        volatile TRtrAgentDoXXXEventArgs m_SetWLANChannelEventArgs;
        TRtrAgentWLANGetChannelInfoEventArgs m_TWLANGetChannelInfoEventArgs;
        TRtrAgentWANCommonGetTotalBytesEventArgs m_TWLANWANCommonGetTotalBytesEventArgs;

        /// <summary>
        /// Creates the agent with false and subscribes one handler per request kind. Each handler
        /// only stores its arguments and sets its matching event.
        /// </summary>
        public TRtrProxy()
        {
            m_trtAgent = new TRtrAgent(false);
            m_trtAgent.m_TRtrAgentRtrAgentWLANGetInfoEventHandler += new TRtrAgent.TRtrAgentRtrAgentWLANGetInfoEventHandler(OnWLANGetInfo);
            m_trtAgent.m_TRtrAgenTVoIPWANGetDataEventHandler += new TRtrAgent.TRtrAgenTVoIPWANGetDataEventHandler(OnGetVoIPData);
            m_trtAgent.m_TRtrAgenTGetExistingTelefonNumbersEventHandler += new TRtrAgent.TRtrAgenTGetExistingTelefonNumbersEventHandler(OnGetExistingTelefonNumbers);
            m_trtAgent.m_TRtrAgentSetWLANConfigEventHandler += new TRtrAgent.TRtrAgentSetWLANConfigEventHandler(OnWLANSetData);
            m_trtAgent.m_TRtrAgentGetWLANConfigEventHandler += new TRtrAgent.TRtrAgentGetWLANConfigEventHandler(OnGetWLANData);
            m_trtAgent.m_TRtrAgentDoCheckRouterPWDEventHandler += new TRtrAgent.TRtrAgentDoCheckRouterPWDEventHandler(OnCheckRouterPwd);
            m_trtAgent.m_TRtrAgentDoRequestConnectionEventHandler += new TRtrAgent.TRtrAgentDoRequestConnectionEventHandler(OnRequestConnection);
            m_trtAgent.m_TRtrAgentDoForceTerminationEventHandler += new TRtrAgent.TRtrAgentDoForceTerminationEventHandler(OnForceTermination);
            m_trtAgent.m_TRtrAgentSetWLANChannelEventHandler += new TRtrAgent.TRtrAgentSetWLANChannelEventHandler(OnSetWLANChannelData);
            m_trtAgent.m_TRtrAgentWLANGetChannelInfoEventHandler += new TRtrAgent.TRtrAgentWLANGetChannelInfoEventHandler(OnWLANGetChannelInfo);
            m_trtAgent.m_TRtrAgentRtrAgentWANCommonGetTotalBytesEventHandler += new TRtrAgent.TRtrAgentRtrAgentWANCommonGetTotalBytesEventHandler(OnWANCommonGetTotalBytes);
        }

        public TRtrAgent m_trtAgent;

        /// <summary>
        /// One event per request kind, each starting unsignalled, so a reply of one kind never
        /// wakes a call waiting on another.
        /// </summary>
        private AutoResetEvent resGetWLANData = new AutoResetEvent(false);
        private AutoResetEvent resSetWLAN = new AutoResetEvent(false);
        private AutoResetEvent resGetWLANInfo = new AutoResetEvent(false);
        private AutoResetEvent resGetVoIPData = new AutoResetEvent(false);
        private AutoResetEvent resGetGetExistingNumbers = new AutoResetEvent(false);
        private AutoResetEvent resCheckRouterPWD = new AutoResetEvent(false);
        private AutoResetEvent resForceTermination = new AutoResetEvent(false);
        private AutoResetEvent resRequestConnection = new AutoResetEvent(false);
        private AutoResetEvent resSetWLANChannel = new AutoResetEvent(false);
        private AutoResetEvent resEventGetChannelInfo = new AutoResetEvent(false);
        private AutoResetEvent resEventWANCommonGetTotalBytes = new AutoResetEvent(false);

        private void m_trtAgent_m_TRtrAgenTGetExistingTelefonNumbersEventHandler(object sender, TRtrAgenTExistingTelefonNumbersEventArgs e)
        {

        }

        /// <summary>
        /// SetWLANConfigData, GetWLANInfo, GetVoIPData and GetExistingTelefonNumbers also call
        /// Init(false) themselves; the other request methods do not.
        /// </summary>
        public bool Init()
        {
            return m_trtAgent.Init(false);
        }

        public void Break()
        {
            m_trtAgent.Break();
        }

        public TWLANTransferConfigData GetWLANConfigData(MACAddress MacAddress, string GatewayIP, string rtrPwd)
        {
            // Resetting before the request clears a signal left from an earlier call, so the wait
            // below does not end at once on it.
            resGetWLANData.Reset();
            Welvetro.RtrAgent.MacAddress mac = new Welvetro.RtrAgent.MacAddress(MacAddress.ToString());
            m_trtAgent.GetWLANConfigData(mac, GatewayIP, _iReferer, rtrPwd);
            // A successful WaitOne already resets an AutoResetEvent, so this Reset only drops a
            // second signal that arrived in between. The same step recurs in the other request
            // methods.
            if (resGetWLANData.WaitOne(15 * 1000, false))
            {
                resGetWLANData.Reset();
            }

            return m_TWLANTransferConfigData;
        }

        /// <summary>
        /// Storing the result before Set ensures the woken caller finds it in the field.
        /// </summary>
        public void OnGetWLANData(object sender, TRtrAgentGetWLANConfigEventArgs e)
        {
            m_TWLANTransferConfigData = e.m_retTGetWLANConfigDataResult;
            resGetWLANData.Set();
        }

        /// <summary>
        /// Applies a WLAN configuration and waits for the agent to report it ready. The first event
        /// must arrive within 30 seconds; if it reports m_configready false, further events are
        /// awaited in a bounded loop. Returns true only when the stored event at the end carries a
        /// result with ackSuccess. retLastActionResult receives that result, or stays null if none
        /// arrived.
        /// </summary>
        public bool SetWLANConfigData(MACAddress MacAddress, string GatewayIP, TWLANTransferConfigData setWLANData, out FENLENOR.CTOTR64ActionResult retLastActionResult)
        {
            bool bRet = false;
            retLastActionResult = null;
            if (m_trtAgent.Init(false))
            {
                Welvetro.RtrAgent.MacAddress mac = new Welvetro.RtrAgent.MacAddress(MacAddress.ToString());
                resSetWLAN.Reset();
                m_trtAgent.DoWLANConfigSet(mac, GatewayIP, _iReferer, setWLANData);
                if (resSetWLAN.WaitOne(30 * 1000, false))
                {
                    if (!this.m_SetWLANEventArgs.m_configready)
                    {
                        // Starting at 20, i drops by one after each wait, whether an event came or
                        // the wait timed out. That allows 20 readiness checks; the 21st wait
                        // drives i to -1 and ends the loop as aborted. The loop can therefore
                        // block up to 21 × 30 = 630 seconds after the first event.
                        int i = 20;
                        resSetWLAN.Reset();

                        while (true)
                        {
                            resSetWLAN.WaitOne(30 * 1000, false);
                            i = i - 1;
                            if (i >= 0)
                            {
                                if (this.m_SetWLANEventArgs != null)
                                {
                                    if (m_SetWLANEventArgs.m_configready)
                                    {
                                        break;
                                    }
                                }
                            }

                            // On giving up, the last reported result, if any, is handed back with
                            // eResult changed to actionAbort. The stored args are then cleared, so
                            // the final check below keeps the return value false.
                            if (i < 0)
                            {
                                System.Diagnostics.Trace.WriteLine("TRT Ergebnis: " + "Warten Abgebrochen" + "");
                                if (m_SetWLANEventArgs != null)
                                {
                                    if (m_SetWLANEventArgs.m_retTActionResultSetWLANConfigResult != null)
                                    {
                                        System.Diagnostics.Trace.WriteLine("TRT last Message " + m_SetWLANEventArgs.m_retTActionResultSetWLANConfigResult.eResult.ToString());
                                        retLastActionResult = m_SetWLANEventArgs.m_retTActionResultSetWLANConfigResult;
                                        retLastActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.actionAbort;
                                    }
                                }
                                m_SetWLANEventArgs = null;
                                break;
                            }
                        }
                    }
                }
            }

            // Reached after success, after a timed-out first wait and after a failed Init; the
            // return value depends only on what m_SetWLANEventArgs holds at this point.
            if (this.m_SetWLANEventArgs != null)
            {
                if (this.m_SetWLANEventArgs.m_retTActionResultSetWLANConfigResult != null)
                {
                    retLastActionResult = m_SetWLANEventArgs.m_retTActionResultSetWLANConfigResult;
                    System.Diagnostics.Trace.WriteLine("TRT Ergebnis: Ende last Message " + m_SetWLANEventArgs.m_retTActionResultSetWLANConfigResult.eResult.ToString());
                }

                if (retLastActionResult != null)
                {
                    if (retLastActionResult.eResult == CTOTR64ActionResult.E_ACTIONRESULT.ackSuccess)
                    {
                        bRet = true;
                    }
                }
            }
            return bRet;

        }

        /// <summary>
        /// May be raised several times per request. Each call stores the newest args and wakes
        /// SetWLANConfigData to re-check m_configready.
        /// </summary>
        public void OnWLANSetData(object sender, TRtrAgentSetWLANConfigEventArgs e)
        {
            m_SetWLANEventArgs = e;
            if (e.m_retTActionResultSetWLANConfigResult != null)
            {
                CTOTR64ActionResult.E_ACTIONRESULT rezWLAN = e.m_retTActionResultSetWLANConfigResult.eResult;
            }
            resSetWLAN.Set();
        }

        /// <summary>
        /// If Init fails, no request is sent and the previously stored info, or null, is returned;
        /// otherwise waits up to 10 seconds.
        /// </summary>
        public TWLANGetInfoResult GetWLANInfo(MACAddress MacAddress, string GatewayIP)
        {
            if (m_trtAgent.Init(false))
            {
                Welvetro.RtrAgent.MacAddress mac = new Welvetro.RtrAgent.MacAddress(MacAddress.ToString());
                resGetWLANInfo.Reset();
                m_trtAgent.GetWLANGetInfo(mac, GatewayIP, _iReferer);
                if (resGetWLANInfo.WaitOne(10 * 1000, false))
                {
                    resGetWLANInfo.Reset();
                }
            }

            return m_TWLANGetInfoResult;
        }

        private void OnWLANGetInfo(object sender, TRtrAgentWLANGetInfoEventArgs e)
        {
            m_TWLANGetInfoResult = e.m_TWLANGetInfoResult;
            resGetWLANInfo.Set();
        }

        /// <summary>
        /// Same pattern with a 20 second wait, sending the router password with the request.
        /// </summary>
        public TVoIPWANGetData GetVoIPData(MACAddress MacAddress, string GatewayIP, string Routerpwd)
        {
            if (m_trtAgent.Init(false))
            {
                Welvetro.RtrAgent.MacAddress mac = new Welvetro.RtrAgent.MacAddress(MacAddress.ToString());
                resGetVoIPData.Reset();
                m_trtAgent.GetVoIPData(mac, GatewayIP, _iReferer, Routerpwd);
                if (resGetVoIPData.WaitOne(20 * 1000, false))
                {
                    resGetVoIPData.Reset();
                }
            }

            return m_TVoIPWANGetData;
        }

        public void OnGetVoIPData(object sender, TRtrAgenTVoIPWANGetDataEventArgs e)
        {
            m_TVoIPWANGetData = e.m_retTVoIPWANGetDataResult;
            resGetVoIPData.Set();
        }

        /// <summary>
        /// Same pattern with the longest wait, 120 seconds.
        /// </summary>
        public TGetExistingNumbers GetExistingTelefonNumbers(MACAddress MacAddress, string GatewayIP)
        {
            if (m_trtAgent.Init(false))
            {
                Welvetro.RtrAgent.MacAddress mac = new Welvetro.RtrAgent.MacAddress(MacAddress.ToString());
                resGetGetExistingNumbers.Reset();
                m_trtAgent.GetExistingTelefonNumbers(mac, GatewayIP, _iReferer);
                if (resGetGetExistingNumbers.WaitOne(120 * 1000, false))
                {
                    resGetGetExistingNumbers.Reset();
                }
            }

            return m_TGetExistingNumbers;
        }

        public void OnGetExistingTelefonNumbers(object sender, TRtrAgenTExistingTelefonNumbersEventArgs e)
        {
            m_TGetExistingNumbers = e.m_retTExistingTelefonNumbersResult;
            resGetGetExistingNumbers.Set();
        }

        /// <summary>
        /// Waits up to 40 seconds and returns the stored args of the latest password-check reply.
        /// ret stays null only when no reply has ever been stored.
        /// </summary>
        public TRtrAgentDoXXXEventArgs CheckRouterPWD(Welvetro.MSystemHlp.Container.MACAddress MacAddress,
            string GatewayIP, string rtrPwd)
        {
            TRtrAgentDoXXXEventArgs ret = null;
            resCheckRouterPWD.Reset();
            Welvetro.RtrAgent.MacAddress mac = new Welvetro.RtrAgent.MacAddress(MacAddress.ToString());
            m_trtAgent.CheckRouterPWD(mac, GatewayIP, _iReferer, rtrPwd);
            if (resCheckRouterPWD.WaitOne(40 * 1000, false))
            {
                resCheckRouterPWD.Reset();
            }
            if (m_TRtrAgentCheckRouterPWDEventArgs != null)
            {
                ret = m_TRtrAgentCheckRouterPWDEventArgs;
            }
            return ret;
        }

        public void OnCheckRouterPwd(object sender, TRtrAgentDoXXXEventArgs e)
        {
            m_TRtrAgentCheckRouterPWDEventArgs = e;
            resCheckRouterPWD.Set();
        }

        /// <summary>
        /// Same pattern as CheckRouterPWD with a 30 second wait, its own event and its own field.
        /// </summary>
        public TRtrAgentDoXXXEventArgs ForceTermination(Welvetro.MSystemHlp.Container.MACAddress MacAddress,
            string GatewayIP, string rtrPwd)
        {
            TRtrAgentDoXXXEventArgs ret = null;
            resForceTermination.Reset();
            Welvetro.RtrAgent.MacAddress mac = new Welvetro.RtrAgent.MacAddress(MacAddress.ToString());
            m_trtAgent.ForceTermiation(mac, GatewayIP, _iReferer, rtrPwd);
            if (resForceTermination.WaitOne(30 * 1000, false))
            {
                resForceTermination.Reset();
            }
            if (m_TRtrAgentForceTerminationEventArgs != null)
            {
                ret = m_TRtrAgentForceTerminationEventArgs;
            }
            return ret;
        }

        public void OnForceTermination(object sender, TRtrAgentDoXXXEventArgs e)
        {
            m_TRtrAgentForceTerminationEventArgs = e;
            resForceTermination.Set();
        }

        /// <summary>
        /// Same pattern with a 15 second wait.
        /// </summary>
        public TRtrAgentDoXXXEventArgs RequestConnection(Welvetro.MSystemHlp.Container.MACAddress MacAddress,
            string GatewayIP, string rtrPwd)
        {
            TRtrAgentDoXXXEventArgs ret = null;
            resRequestConnection.Reset();
            Welvetro.RtrAgent.MacAddress mac = new Welvetro.RtrAgent.MacAddress(MacAddress.ToString());
            m_trtAgent.RequestConnection(mac, GatewayIP, _iReferer, rtrPwd);
            if (resRequestConnection.WaitOne(15 * 1000, false))
            {
                resRequestConnection.Reset();
            }
            if (m_TRtrAgentRequestConnectionEventArgs != null)
            {
                ret = m_TRtrAgentRequestConnectionEventArgs;
            }

            return ret;
        }

        public void OnRequestConnection(object sender, TRtrAgentDoXXXEventArgs e)
        {
            m_TRtrAgentRequestConnectionEventArgs = e;
            resRequestConnection.Set();
        }

        /// <summary>
        /// Sends the channel data and waits up to 40 seconds for OnSetWLANChannelData; no Init call
        /// precedes the request.
        /// </summary>
        public TRtrAgentDoXXXEventArgs SetWLANChannelData(MACAddress MacAddress, string GatewayIP, TSetWLANChannelData setWLANDataChannelData)
        {
            TRtrAgentDoXXXEventArgs ret = null;
            resSetWLANChannel.Reset();
            Welvetro.RtrAgent.MacAddress mac = new Welvetro.RtrAgent.MacAddress(MacAddress.ToString());
            m_trtAgent.DoSetWLANChannel(mac, GatewayIP, _iReferer, setWLANDataChannelData);
            if (resSetWLANChannel.WaitOne(40 * 1000, false))
            {
                resSetWLANChannel.Reset();
            }
            if (m_SetWLANChannelEventArgs != null)
            {
                ret = m_SetWLANChannelEventArgs;
            }
            return ret;
        }

        public void OnSetWLANChannelData(object sender, TRtrAgentDoXXXEventArgs e)
        {
            m_SetWLANChannelEventArgs = e;
            resSetWLANChannel.Set();
        }

        /// <summary>
        /// Waits up to 15 seconds and returns the handler's whole event args rather than a result
        /// taken from them.
        /// </summary>
        public TRtrAgentWLANGetChannelInfoEventArgs GetWLANChannelInfo(MACAddress MacAddress, string GatewayIP)
        {
            resEventGetChannelInfo.Reset();
            Welvetro.RtrAgent.MacAddress mac = new Welvetro.RtrAgent.MacAddress(MacAddress.ToString());
            m_trtAgent.GetWLANChannelInfo(mac, GatewayIP, _iReferer);
            if (resEventGetChannelInfo.WaitOne(15 * 1000, false))
            {
                resEventGetChannelInfo.Reset();
            }
            return m_TWLANGetChannelInfoEventArgs;
        }

        public void OnWLANGetChannelInfo(object sender, TRtrAgentWLANGetChannelInfoEventArgs e)
        {
            m_TWLANGetChannelInfoEventArgs = e;
            resEventGetChannelInfo.Set();
        }

        /// <summary>
        /// Waits up to 45 seconds; like GetWLANChannelInfo, it returns the event args themselves.
        /// </summary>
        public TRtrAgentWANCommonGetTotalBytesEventArgs WANCommonGetTotalBytes(MACAddress MacAddress, string GatewayIP)
        {
            resEventWANCommonGetTotalBytes.Reset();
            Welvetro.RtrAgent.MacAddress mac = new Welvetro.RtrAgent.MacAddress(MacAddress.ToString());
            m_trtAgent.GetWANCommonTotalBytes(mac, GatewayIP, _iReferer);
            if (resEventWANCommonGetTotalBytes.WaitOne(45 * 1000, false))
            {
                resEventWANCommonGetTotalBytes.Reset();
            }
            return m_TWLANWANCommonGetTotalBytesEventArgs;
        }

        public void OnWANCommonGetTotalBytes(object sender, TRtrAgentWANCommonGetTotalBytesEventArgs e)
        {
            m_TWLANWANCommonGetTotalBytesEventArgs = e;
            resEventWANCommonGetTotalBytes.Set();
        }

        /// <summary>
        /// Removing a newly created delegate works because delegate removal matches on target
        /// object and method, so each line undoes the matching subscription in the constructor. The
        /// agent itself is not released here.
        /// </summary>
        public void Dispose()
        {
            m_trtAgent.m_TRtrAgentRtrAgentWLANGetInfoEventHandler -= new TRtrAgent.TRtrAgentRtrAgentWLANGetInfoEventHandler(OnWLANGetInfo);
            m_trtAgent.m_TRtrAgenTVoIPWANGetDataEventHandler -= new TRtrAgent.TRtrAgenTVoIPWANGetDataEventHandler(OnGetVoIPData);
            m_trtAgent.m_TRtrAgenTGetExistingTelefonNumbersEventHandler -= new TRtrAgent.TRtrAgenTGetExistingTelefonNumbersEventHandler(OnGetExistingTelefonNumbers);
            m_trtAgent.m_TRtrAgentSetWLANConfigEventHandler -= new TRtrAgent.TRtrAgentSetWLANConfigEventHandler(OnWLANSetData);
            m_trtAgent.m_TRtrAgentGetWLANConfigEventHandler -= new TRtrAgent.TRtrAgentGetWLANConfigEventHandler(OnGetWLANData);
            m_trtAgent.m_TRtrAgentDoCheckRouterPWDEventHandler -= new TRtrAgent.TRtrAgentDoCheckRouterPWDEventHandler(OnCheckRouterPwd);
            m_trtAgent.m_TRtrAgentDoForceTerminationEventHandler -= new TRtrAgent.TRtrAgentDoForceTerminationEventHandler(OnForceTermination);
            m_trtAgent.m_TRtrAgentDoRequestConnectionEventHandler -= new TRtrAgent.TRtrAgentDoRequestConnectionEventHandler(OnRequestConnection);
            m_trtAgent.m_TRtrAgentSetWLANChannelEventHandler -= new TRtrAgent.TRtrAgentSetWLANChannelEventHandler(OnSetWLANChannelData);
            m_trtAgent.m_TRtrAgentWLANGetChannelInfoEventHandler -= new TRtrAgent.TRtrAgentWLANGetChannelInfoEventHandler(OnWLANGetChannelInfo);
            m_trtAgent.m_TRtrAgentRtrAgentWANCommonGetTotalBytesEventHandler -= new TRtrAgent.TRtrAgentRtrAgentWANCommonGetTotalBytesEventHandler(OnWANCommonGetTotalBytes);
        }
    }
}
