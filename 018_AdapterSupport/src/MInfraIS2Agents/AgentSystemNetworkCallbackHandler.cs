using System;
using System.ServiceModel;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp.SystemNetwork;

namespace MInfraIS2Agents
{
    /// <summary>
    /// The system-network agent's callback instance: passes its calls on to every registered client.
    /// </summary>
    public sealed class AgentSystemNetworkCallbackHandler : AgentBaseCallbackHandler<IAgentSystemNetworkCallback>, IAgentSystemNetworkCallback
    {
        public AgentSystemNetworkCallbackHandler(IAgentBaseMainProtected<IAgentSystemNetworkCallback> callingAgent)
            : base(callingAgent)
        {
        }

        public override void SignalDebugOut(string str)
        {
            MTraceBase.Trace("SystemNetwork " + str);
        }

        public void SyncEvent(AdapterInfo pAdaInfo)
        {
            foreach (IAgentSystemNetworkCallback callback in MyCallbacks)
                Safe(() => callback.SyncEvent(pAdaInfo));
        }

        public void AllSyncEventsFired()
        {
            foreach (IAgentSystemNetworkCallback callback in MyCallbacks)
                Safe(() => callback.AllSyncEventsFired());
        }

        public void ChangeEvent(AdapterInfo pLastAdaInfo, AdapterInfo pActAdaInfo, AdapterInfoChanges pAdapterChanges)
        {
            foreach (IAgentSystemNetworkCallback callback in MyCallbacks)
                Safe(() => callback.ChangeEvent(pLastAdaInfo, pActAdaInfo, pAdapterChanges));
        }

        private void Safe(Action call)
        {
            try
            {
                call();
            }
            catch (CommunicationException ex)
            {
                SignalDebugOut(ex.Message);
            }
            catch (ObjectDisposedException ex)
            {
                SignalDebugOut(ex.Message);
            }
            catch (TimeoutException ex)
            {
                SignalDebugOut(ex.Message);
            }
        }
    }
}
