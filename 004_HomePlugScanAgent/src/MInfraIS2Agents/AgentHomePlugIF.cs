using System.ServiceModel;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.HomePlug;

namespace MInfraIS2Agents
{
    /// <summary>
    /// WCF end of the HomePlug agent that the adapter agent's HomePlugAgentHandler opens: the checks
    /// and callbacks are the AgentBase's, the scan is the HomePlugScanContext's.
    /// </summary>
    [ServiceBehavior(Namespace = "MInfraIS2AgentsBH", InstanceContextMode = InstanceContextMode.PerSession)]
    public sealed class AgentHomePlugIF : AgentBase<IAgentHomePlug, IAgentHomePlugCallback>, IAgentHomePlug
    {
        private HomePlugScanAgent.HomePlugScanContext ctrl;

        public AgentHomePlugIF()
            : base(AgentType.HomePlug, false)
        {
            ctrl = new HomePlugScanAgent.HomePlugScanContext(this);
        }

        protected override ICallbackHandler<IAgentHomePlugCallback> CreateCallbackInstance()
        {
            return new AgentHomePlugCallbackHandler(this);
        }

        protected override void OnDispose()
        {
            if (ctrl != null)
                ctrl.Dispose();
            ctrl = null;
        }

        public override StateChange GetAlive(bool WithCallback)
        {
            StateChange state = base.GetAlive(WithCallback);
            return ctrl != null ? ctrl.GetAlive(state) : state;
        }

        public AgentReturn Init()
        {
            AgentReturn ret = CheckInit();
            if (ret != AgentReturn.OK)
                return ret;
            AddCallback();
            return ctrl.Init();
        }

        public AgentReturn Cleanup()
        {
            AgentReturn ret = CheckCleanup();
            return ret != AgentReturn.OK ? ret : ctrl.Cleanup();
        }

        public AgentReturn Pause()
        {
            AgentReturn ret = CheckPause();
            return ret != AgentReturn.OK ? ret : ctrl.Pause();
        }

        public AgentReturn Resume()
        {
            AgentReturn ret = CheckResume();
            return ret != AgentReturn.OK ? ret : ctrl.Resume();
        }

        public AgentReturn Abort()
        {
            AgentReturn ret = CheckAbort();
            return ret != AgentReturn.OK ? ret : ctrl.Abort();
        }

        public void ChangePrio(AgentPrio prio)
        {
            AddCallback();
            ctrl.ChangePrio(prio);
        }

        public Footprint GetFootprintTable(int label)
        {
            return ctrl.GetFootprintTable(label);
        }

        public AgentReturn StartHomePlugScan(AgentPrio prio, string bridgeAdapterDeviceID, string homePlugAdapterDeviceID, bool ignoreDisconnectStatus)
        {
            AgentReturn ret = CheckStartXXX();
            if (ret != AgentReturn.OK)
                return ret;
            AddCallback();
            return ctrl.StartHomePlugScan(prio, bridgeAdapterDeviceID, homePlugAdapterDeviceID, ignoreDisconnectStatus);
        }
    }

    /// <summary>
    /// Sends the HomePlug agent's findings and state changes to its clients.
    /// </summary>
    public sealed class AgentHomePlugCallbackHandler : AgentBaseCallbackHandler<IAgentHomePlugCallback>, IAgentHomePlugCallback
    {
        public AgentHomePlugCallbackHandler(IAgentBaseMainProtected<IAgentHomePlugCallback> callingAgent)
            : base(callingAgent)
        {
        }

        public override void SignalDebugOut(string str)
        {
            MTraceBase.Trace("[HomePlug] " + str);
        }

        public void HomePlugDeviceFound(HomePlugDevice device)
        {
            foreach (IAgentHomePlugCallback cb in MyCallbacks)
                cb.HomePlugDeviceFound(device);
        }

        public void HomePlugResultReceived(HomePlugResult result)
        {
            foreach (IAgentHomePlugCallback cb in MyCallbacks)
                cb.HomePlugResultReceived(result);
        }

        void IAgentBaseCallback.StateChanged(StateChange stateChange)
        {
            base.StateChanged(stateChange);
        }

        void IAgentBaseCallback.PrioChanged(PrioChange prioChange)
        {
            base.PrioChanged(prioChange);
        }

        void IAgentBaseCallback.IsAlive()
        {
            base.IsAlive();
        }
    }
}
