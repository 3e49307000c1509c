using System.ServiceModel;
using Welvetro.MInfraIS2;

namespace MInfraIS2Agents
{
    /// <summary>
    /// WCF end of the I2 router agent that the adapter agent's AgentRouterClient opens: the checks
    /// and callbacks are the AgentBase's, the work is the RouterScanPool's.
    /// </summary>
    [ServiceBehavior(Namespace = "MInfraIS2AgentsBH", InstanceContextMode = InstanceContextMode.PerSession)]
    public sealed class AgentRouterI2IF : AgentBase<IAgentRouterI2, IAgentRouterI2Callback>, IAgentRouterI2
    {
        private RouterScan.RouterScanPool pool;

        public AgentRouterI2IF()
            : base(AgentType.RouterI2, false)
        {
            pool = new RouterScan.RouterScanPool(this);
        }

        protected override ICallbackHandler<IAgentRouterI2Callback> CreateCallbackInstance()
        {
            return new AgentRouterI2CallbackHandler(this);
        }

        protected override void OnDispose()
        {
            if (pool != null)
                pool.Dispose();
            pool = null;
        }

        public override StateChange GetAlive(bool WithCallback)
        {
            StateChange state = base.GetAlive(WithCallback);
            return pool != null ? pool.GetAlive(state) : state;
        }

        public AgentReturn Init()
        {
            AgentReturn ret = CheckInit();
            if (ret != AgentReturn.OK)
                return ret;
            AddCallback();
            return pool.Init();
        }

        public AgentReturn Cleanup()
        {
            AgentReturn ret = CheckCleanup();
            return ret != AgentReturn.OK ? ret : pool.Cleanup();
        }

        public AgentReturn Pause()
        {
            AgentReturn ret = CheckPause();
            return ret != AgentReturn.OK ? ret : pool.Pause();
        }

        public AgentReturn Resume()
        {
            AgentReturn ret = CheckResume();
            return ret != AgentReturn.OK ? ret : pool.Resume();
        }

        public AgentReturn Abort()
        {
            AgentReturn ret = CheckAbort();
            return ret != AgentReturn.OK ? ret : pool.Abort();
        }

        public void ChangePrio(AgentPrio prio)
        {
            AddCallback();
            pool.ChangePrio(prio);
        }

        public Footprint GetFootprintTable(int label)
        {
            return pool.GetFootprintTable(label);
        }

        public AgentReturn StartScan(AgentPrio prio, string agentName, string agentKey)
        {
            AgentReturn ret = CheckStartXXX();
            if (ret != AgentReturn.OK)
                return ret;
            AddCallback();
            return pool.StartScan(prio, agentName, agentKey);
        }
    }

    /// <summary>
    /// Sends the I2 router agent's state and priority changes to its clients.
    /// </summary>
    public sealed class AgentRouterI2CallbackHandler : AgentBaseCallbackHandler<IAgentRouterI2Callback>, IAgentRouterI2Callback
    {
        public AgentRouterI2CallbackHandler(IAgentBaseMainProtected<IAgentRouterI2Callback> callingAgent)
            : base(callingAgent)
        {
        }

        public override void SignalDebugOut(string str)
        {
            MTraceBase.Trace("[RouterI2] " + str);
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
