using System;
using System.ServiceModel;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;

namespace MInfraIS2Agents
{
    /// <summary>
    /// The Ras agent's callback instance: passes its calls on to every registered client.
    /// </summary>
    public sealed class AgentRasCallbackHandler : AgentBaseCallbackHandler<IAgentRasCallback>, IAgentRasCallback
    {
        public AgentRasCallbackHandler(IAgentBaseMainProtected<IAgentRasCallback> callingAgent)
            : base(callingAgent)
        {
        }

        public override void SignalDebugOut(string str)
        {
            MTraceBase.Trace("AgentRas " + str);
        }

        public void EntryListReceived(CMIOB_RASEntry[] e)
        {
            foreach (IAgentRasCallback callback in MyCallbacks)
                Safe(() => callback.EntryListReceived(e));
        }

        public void ConnectionStateReceived(CMIOB_Connection e)
        {
            foreach (IAgentRasCallback callback in MyCallbacks)
                Safe(() => callback.ConnectionStateReceived(e));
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
