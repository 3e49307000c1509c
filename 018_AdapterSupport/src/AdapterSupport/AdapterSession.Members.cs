using System;
using System.ServiceModel;
using System.Threading;
using MInfraIS2Agents;
using MInfraIS2Core;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.SystemNetwork;

namespace AdapterSupport
{
    /// <summary>
    /// The engine of the adapter manager: Init opens its database access and parts, Start runs
    /// the system-network agent, whose adapter reports go to the AdapterMonitor; while started,
    /// every adapter gets its adapter agent. The manager's client hears of state, priority and
    /// firmware upgrades through managerCallback.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    internal sealed partial class AdapterSession
    {
        private volatile bool disposed;
        private readonly object syncRoot = new object();
        private IManagAdapterCallback managerCallback;
        private DBCMIOBWorker databaseWorker;
        private AdapterMonitor adapterMonitor;
        private ScanController scanController;
        private InfoCache infoCache;
        private PollingWorker pollingWorker;
        private ManualResetEvent stopEvent = new ManualResetEvent(false);
        private ManualResetEvent exitedEvent = new ManualResetEvent(true);
        private IAgentSystemNetwork systemNetwork;
        private ManagerState state = ManagerState.NotInit;
        private string clientDataRootPath;
        private int priority = 1;
        private volatile bool started;

        internal AdapterSession(IManagAdapterCallback callback)
        {
            this.managerCallback = callback;
        }

        internal bool Init(string workingDir, ServiceScanModeParams scanModeParams)
        {
            lock (this.syncRoot)
            {
                this.clientDataRootPath = workingDir;
                if (this.state != ManagerState.Init)
                {
                    this.databaseWorker = new DBCMIOBWorker();
                    this.databaseWorker.StartManagMIOBs("AdapterSupport");
                    this.adapterMonitor = new AdapterMonitor(this, this.databaseWorker);
                    this.scanController = new ScanController(this.managerCallback, this.databaseWorker, this.adapterMonitor);
                    this.infoCache = new InfoCache(this.databaseWorker);
                    this.pollingWorker = new PollingWorker();
                    SetState(ManagerState.Init);
                }
                if (scanModeParams != null)
                    this.scanController.ScanModeParams = scanModeParams;
                return true;
            }
        }

        internal bool Resume()
        {
            this.Start();
            return this.started;
        }

        internal void Start()
        {
            if (this.state != ManagerState.Init || this.started)
                return;
            this.started = true;
            this.stopEvent.Reset();
            this.exitedEvent.Reset();
            if (!this.databaseWorker.IsInited())
                this.databaseWorker.StartManagMIOBs("AdapterSupport");
            try
            {
                IAgentSystemNetwork agent = this.SystemNetworkAgent;
                WriteTrace("System network agent: " + agent.GetState().actState.ToString());
            }
            catch (Exception ex)
            {
                WriteTrace("System network agent not started: " + ex.Message);
                this.systemNetwork = null;
            }
            this.RegisterAdapters();
        }

        internal void Stop()
        {
            if (!this.started)
                return;
            this.started = false;
            if (this.scanController != null)
                this.scanController.Cleanup();
            IAgentSystemNetwork agent = this.systemNetwork;
            this.systemNetwork = null;
            if (agent != null)
            {
                try
                {
                    agent.Abort();
                    agent.Cleanup();
                    InProcFactory.CloseProxy(agent);
                }
                catch (Exception ex)
                {
                    WriteTrace("System network agent not closed: " + ex.Message);
                }
            }
            // The database channels (a host each) are opened again by the next Start.
            this.databaseWorker.StopManagMIOBs();
            this.exitedEvent.Set();
        }

        internal void Abort()
        {
            if (this.stopEvent != null)
                this.stopEvent.Set();
            this.Stop();
        }

        internal void Cleanup()
        {
            this.Stop();
            lock (this.syncRoot)
            {
                if (this.databaseWorker != null)
                    this.databaseWorker.StopManagMIOBs();
                if (this.state == ManagerState.Init)
                    SetState(ManagerState.NotInit);
            }
        }

        internal void ChangePrio(int prio)
        {
            this.priority = prio;
            if (this.adapterMonitor != null)
                this.adapterMonitor.SetPriority(prio);
            if (this.managerCallback != null)
                this.managerCallback.PrioChanged();
        }

        internal ManagerState GetAlive(bool returnData)
        {
            if (returnData && this.managerCallback != null)
                this.managerCallback.IsAlive();
            return this.state;
        }

        internal void Command(ServiceCmd cmd, string param1, string param2)
        {
            if (this.scanController == null)
                return;
            try
            {
                this.scanController.Command(cmd, param1, param2, this.infoCache);
            }
            catch (Exception ex)
            {
                WriteTrace("Command " + cmd.ToString() + ": " + ex.Message);
            }
        }

        /// <summary>
        /// The upgrade runs on the polling worker; its progress goes to the manager's client.
        /// </summary>
        internal void StartLEASpeedportFWUpgrade(MACAddress speedportDeviceNameMac, MACAddress leaMac, string speedportFWImageFN)
        {
            if (this.pollingWorker == null)
                throw new InvalidOperationException("AdapterSession is not initialised");
            this.pollingWorker.StartUpgrade(speedportDeviceNameMac, leaMac, speedportFWImageFN,
                delegate(Welvetro.MSystemHlp.SELROLIA.Firmware.HomeplugUpgradeProgress progress, Welvetro.MSystemHlp.OS.SystemErrorCodes ec,
                         Welvetro.MSystemHlp.SELROLIA.Firmware.LEAUpgradeResult res, MACAddress mac)
                {
                    if (this.managerCallback != null)
                        this.managerCallback.LEASpeedportFWUpgrade(progress, ec, res, mac);
                });
        }

        private IAgentSystemNetwork CreateSystemNetwork()
        {
            IAgentSystemNetwork agent = InProcFactory.GenerateHostWithProxy<AgentSystemNetworkIF, IAgentSystemNetwork>(this);
            agent.Init();
            return agent;
        }

        private void SetState(ManagerState newState)
        {
            ManagerState oldState = this.state;
            this.state = newState;
            if (this.managerCallback != null && oldState != newState)
                this.managerCallback.StateChanged(newState, oldState);
        }

        private void WriteTrace(string text)
        {
            OutputHelper.WriteLine("AdapterSession: " + text);
        }

        #region IAdapterHost
        /// <summary>
        /// New adapters got known: while started they get their agents.
        /// </summary>
        public void RegisterAdapters()
        {
            if (this.started && !this.disposed && this.adapterMonitor != null)
                this.adapterMonitor.StartAgents(this.clientDataRootPath, this.priority);
        }

        public void NotifyInitialized()
        {
            WriteTrace("All adapters reported");
            this.RegisterAdapters();
        }

        public void NotifyAdaptersChanged()
        {
            if (this.databaseWorker != null)
                this.databaseWorker.SaveAllCMIOBs();
        }
        #endregion

        #region IAgentSystemNetworkCallback
        public void SyncEvent(AdapterInfo pAdaInfo)
        {
            if (this.adapterMonitor != null)
                this.adapterMonitor.Update(null, pAdaInfo, AdapterInfoChanges.None);
        }

        public void AllSyncEventsFired()
        {
            this.NotifyInitialized();
        }

        public void ChangeEvent(AdapterInfo pLastAdaInfo, AdapterInfo pActAdaInfo, AdapterInfoChanges pAdapterChanges)
        {
            if (this.adapterMonitor != null)
                this.adapterMonitor.Update(pLastAdaInfo, pActAdaInfo, pAdapterChanges);
        }

        public void StateChanged(StateChange e)
        {
            WriteTrace("System network agent " + e.actState.ToString());
        }

        public void PrioChanged(PrioChange e)
        {
        }

        public void IsAlive()
        {
        }
        #endregion
    }
}
