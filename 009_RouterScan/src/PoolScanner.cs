/*
 * Holds the start parameters and StartScan logic for two pool scanners, plus the pool that tracks
 * its workers. Each StartScan receives the base PoolScannerStartParams, casts it to its own
 * parameter class, and returns an int: AgentNameScanner returns the cast result of DoScanNBD,
 * while SsdpScanner returns a ScanOutcome. SsdpScanner checks its parameters, copies them into
 * fields, and sets up a data provider before RunScan. RouterScanPool logs when each worker starts
 * and finishes, and it unregisters a finished master worker when the main agent's state is agroup.
 */
using MInfraIS2Agents;
using MInfraIS2Agents.Scan;
using TRtrAgentI2;
using Welvetro.MInfraIS2;

namespace RouterScan
{
    /// <summary>
    /// RouterScanPool implements this together with IScanResultSignals, so one pool object takes
    /// both probe requests and scan results.
    /// </summary>
    internal interface IScanRequestSignals : IPoolScannerSignals
    {
        void NotifyProbeRequested(AgentNameScanner.ProbeRequestArgs args);
    }

    internal interface IScanResultSignals : IPoolScannerSignals
    {
        void NotifyDeviceFound(SsdpScanner.DeviceFoundArgs args);
        void NotifyDeviceLost(SsdpScanner.DeviceLostArgs args);
        void NotifyScanFailed(SsdpScanner.ScanFailedArgs args);
    }

    //-----------------------------------------------------------------------------
    internal sealed class AgentNameScanParams : PoolScannerStartParams
    {
        internal readonly string AgentName;
        internal readonly TRtrAgentI2.TRtrAgentI2 Agent;

        /// <summary>
        /// Values are stored as given, with no null checks here; SsdpScanner checks its own fields
        /// when a scan starts.
        /// </summary>
        internal AgentNameScanParams(IPoolScannerSignals iPoolScannerSignals
            , string agentName, TRtrAgentI2.TRtrAgentI2 agent)
            : base(iPoolScannerSignals)
        {
            AgentName = agentName;
            Agent = agent;
        }
    }
    //-----------------------------------------------------------------------------
    internal sealed class SsdpScanParams : PoolScannerStartParams
    {
        internal readonly SSDP_Data SsdpData;
        internal readonly TRtrAgentI2.TRtrAgentI2 Agent;

        internal SsdpScanParams(IPoolScannerSignals iPoolScannerSignals
            , SSDP_Data ssdp, TRtrAgentI2.TRtrAgentI2 agent)
            : base(iPoolScannerSignals)
        {
            SsdpData = ssdp;
            Agent = agent;
        }
    }

    //-----------------------------------------------------------------------------
    internal sealed partial class AgentNameScanner : PoolScannerBase
    {
        #region Overrides

        protected override int StartScan(PoolScannerStartParams startParams)
        {
            // The "as" cast gives null for any other parameter type, and the next line
            // dereferences it, so callers must pass AgentNameScanParams.
            var ppsStartParams = startParams as AgentNameScanParams;

            ScrapDump(string.Format("On {0} starts scanning", ppsStartParams.AgentName));

            return (int) DoScanNBD(ppsStartParams);
        }
        #endregion
    }
    //-----------------------------------------------------------------------------
    internal enum ScanOutcome
    {
        Ok = 0,
        MissingParameters,
        Failed,
        Aborted,
    }
    internal sealed partial class SsdpScanner : PoolScannerBase
    {
        #region Overrides

        protected override int StartScan(PoolScannerStartParams startParams)
        {
            ScanOutcome startScan = ScanOutcome.Ok;

            var totrStartParams = startParams as SsdpScanParams;
            // A wrong parameter type, a null Agent or null SsdpData all lead to the same outcome,
            // MissingParameters.
            if (totrStartParams == null || 
                totrStartParams.Agent == null || totrStartParams.SsdpData == null)
            {
                ScrapDump("Wrong PoolScannerStartParams. No FENLENOR data gotten");
                startScan = ScanOutcome.MissingParameters;
            }
            else
            {

                ScrapDump2(string.Format("Starting PoolScanner Pool for {0} on {1}"
                    , totrStartParams.SsdpData.mac, totrStartParams.SsdpData.m_SSDP_Location));

                // The container, agent and SSDP data are stored in fields before the provider is
                // set up and the scan runs.
                _ssdpContainer = new TOTR64I2DataContainer(totrStartParams.SsdpData);

                _agent           = totrStartParams.Agent;
                
                _ssdpData = totrStartParams.SsdpData;

                // If the provider can't be set up, RunScan is skipped and Failed is returned,
                // which is 2 as an int.
                if (!InitTOTR64RemoteDataProvider_I2(out _dataProvider))
                {
                    ScrapDump("Error. Can not start reading from FENLENOR Device");
                    startScan = ScanOutcome.Failed;
                }
                else
                {
                    startScan = RunScan();
                }
            }

            // For example, passing AgentNameScanParams here returns 1 (MissingParameters).
            return (int) startScan;
        }
        #endregion
    }


    internal sealed partial class RouterScanPool : ScanPoolBase<IAgentRouterI2Callback>
        , IScanRequestSignals
        , IScanResultSignals
        , IPoolScannerSignals
    {
        protected override void OnWorkerStart(IScanPoolWorker worker)
        {
            ScrapDump(string.Format("Worker WorkerId={0} started", worker.WorkerId));
        }

        /// <summary>
        /// Only a master worker can be unregistered here, and only while the agent state is agroup;
        /// any other finished worker is only logged.
        /// </summary>
        protected override void OnWorkerFinished(IScanPoolWorker worker, int error)
        {
            ScrapDump(string.Format("Worker WorkerId={0} FINISHED with error={1}", worker.WorkerId,error));

            if (worker.IsMasterWorker
                && AgentState.agroup == ((IAgentBaseMainProtected)MainAgent).GetState().actState)
                //Если агент управляемый и закончился мастер воркер, снимаем его с регистрации
            {
                UnregisterWorker(worker.WorkerId);
            }
        }
    }
    //-----------------------------------------------------------------------------
}
