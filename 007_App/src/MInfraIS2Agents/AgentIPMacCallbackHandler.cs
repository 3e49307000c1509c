/*
 * Forwards IP/MAC agent results to every callback registered with the base handler. It routes the
 * base agent callbacks (state, priority and liveness) to the base class implementations. Debug
 * output is prefixed with the calling agent's session ID, and because DEBUGOUT is defined at the
 * top of this file, the conditional calls are compiled in.
 */
#define DEBUGOUT
namespace MInfraIS2Agents
{
    using Welvetro.MInfraIS2;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// IPMacAgent
    /// </summary>
    public sealed class AgentIPMacCallbackHandler : AgentBaseCallbackHandler<IAgentIPMacCallback>, IAgentBaseCallback, IAgentIPMacCallback
    {
        // Fields
        private string debugMessage;

        public AgentIPMacCallbackHandler(IAgentBaseMainProtected<IAgentIPMacCallback> callingAgent): base(callingAgent)
        { 
            // The prefix is built once. For example, a session ID of 7 gives
            // "IPMAC:7:IPMacCallbackhandler:".
            this.debugMessage = string.Format("IPMAC:{0}:IPMacCallbackhandler:", callingAgent.GetSessionID());
        }

        public override void SignalDebugOut(string str) 
        {
            this.PrintDebugMessage(str);
        }

        public void IPMacResult(IPMacResult IPMacResult)
        {
            Action<IAgentIPMacCallback> action;
            List<IAgentIPMacCallback> myCallbacks = base.MyCallbacks;

            // The lambda captures the result, so each registered callback receives the same
            // object. List.ForEach stops at the first callback that throws, so the callbacks after
            // it receive nothing.
            action = obj => obj.IPMacResult(IPMacResult);
            myCallbacks.ForEach(action);
        }


        /// <summary>
        /// Diagnostic output
        /// </summary>
        [Conditional("DEBUGOUT")]
        private void PrintDebugMessage(string str)
        {
            MTraceBase.Trace(this.debugMessage + str);
        }

        /// <summary>
        /// These three explicit interface members only delegate to the base class.
        /// </summary>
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
