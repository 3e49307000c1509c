using System.Collections;

namespace Welvetro.RtrAgent
{
    internal partial class RtrManagment
    {
        /// <summary>
        /// Second half of a detection, after discovery attached a TR-064 agent to each router found:
        /// runs the TR-064 detection of every such router, keeps on its operator what later requests
        /// read (router type, WAN access mode, model, serial number, firmware, provisioning code),
        /// switches status requests to TR-064 when a router was detected, and signals one detection
        /// event with all results.
        /// </summary>
        protected bool StartDetectionSub(ThreadingParams threadingParams, int Refer)
        {
            ArrayList results = new ArrayList();
            // Worker threads add and remove operators: the loop, which makes network calls, walks a
            // copy taken under the map's lock.
            ArrayList operators;
            lock (m_listProxyOperators)
                operators = new ArrayList(m_listProxyOperators.Values);
            foreach (ProxyOperator Ops in operators)
            {
                if (null == Ops._TRtAgentTr64)
                {
                    continue;
                }
                TDetectResult detectResult = Ops._TRtAgentTr64.DoTR64Detect(Ops._RouterMac, Refer);
                if (null == detectResult)
                {
                    continue;
                }
                if (detectResult.m_bLastDetectSuccessfull)
                {
                    Ops.m_eRouterType = detectResult.m_eRouterType;
                    Ops.m_strWANAccessMode = detectResult.m_strWANAccessMode;
                    Ops.m_strModelName = detectResult.m_strModelName;
                    Ops.m_strSerialNumber = detectResult.m_strSerialNumber;
                    Ops.m_strFirmware = detectResult.m_strFirmware;
                    Ops.m_strProvisioningCode = detectResult.m_strProvisioningCode;
                    Ops.hasDetectProcessed = true;
                    m_bLastActionWasTR064 = true;
                }
                results.Add(detectResult);
            }

            if (0 == results.Count)
            {
                Ouput.WriteLine("TRtrM: RtrManagment::StartDetectionSub Finished: No Router Detected");
                SignalTRtrAgentDetectionEventHandler(this, new TRtrAgentDetectionEventArgs(new TDetectResult(), Refer));
                return false;
            }
            TDetectResult[] detectResults = (TDetectResult[])results.ToArray(typeof(TDetectResult));
            SignalTRtrAgentDetectionEventHandler(this, new TRtrAgentDetectionEventArgs(detectResults, Refer, detectResults.Length));
            return true;
        }
    }
}
