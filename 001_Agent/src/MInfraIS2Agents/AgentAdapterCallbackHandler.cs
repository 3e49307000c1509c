/*
 * Fans adapter-agent callbacks out to every registered client callback and writes debug traces
 * tagged with the calling agent's session. Each adapter callback method passes its arguments
 * unchanged to every entry in MyCallbacks through ForEach. The base-callback methods are forwarded
 * to the base class implementations. Because DEBUGOUT is defined at the top, calls to the
 * conditional TraceOut stay compiled in.
 */
#define DEBUGOUT
using System;
using System.Diagnostics;

using Welvetro.MInfraIS2;

namespace MInfraIS2Agents
{
    //-------------------------------------------
    public sealed class AgentAdapterCallbackHandler : AgentBaseCallbackHandler<Welvetro.MInfraIS2.IAgentAdapterCallback>, ICallbackHandler<Welvetro.MInfraIS2.IAgentAdapterCallback>, IAgentAdapterCallback
    {
        private string myCallbackPrefix;

        public AgentAdapterCallbackHandler(IAgentBaseMainProtected<IAgentAdapterCallback> callingAgent)
            :base(callingAgent)
        {
            // The prefix is built once from a formatted resource string and the session ID, and is
            // prepended to every trace.
            myCallbackPrefix = string.Format(SR.GetString(SR2.X1189_CLIENT_CALLBACK_CALL),callingAgent.GetSessionID());
        }

        public override void SignalDebugOut(string str)
        {
            TraceOut(str);
        }

        //---------------------------------------------------------

        public void IPMacResult(IPMacResult IPMacResult)
        {
            MyCallbacks.ForEach((Action<IAgentAdapterCallback>)
                                delegate(IAgentAdapterCallback pCallback) { pCallback.IPMacResult(IPMacResult); });
        }

        public void ScanErrors(int error)
        {
            MyCallbacks.ForEach((Action<IAgentAdapterCallback>)
                                delegate(IAgentAdapterCallback pCallback) { pCallback.ScanErrors(error); });
        }

        public void AdapterCountChange(string AdapterDeviceID, bool add)
        {
            MyCallbacks.ForEach((Action<IAgentAdapterCallback>)
                                delegate(IAgentAdapterCallback pCallback) { pCallback.AdapterCountChange(AdapterDeviceID, add); });
        }

        //---------------------------------------------------------
        [Conditional("DEBUGOUT")]
        private void TraceOut(string s)
        {
            MTraceBase.Trace(myCallbackPrefix + s);
        }

        /// <summary>
        /// These explicit interface members forward to the base class, so calls through
        /// IAgentBaseCallback reach the shared handling there.
        /// </summary>
        void IAgentBaseCallback.StateChanged(StateChange StateChg)
        {
            base.StateChanged(StateChg);
        }

        void IAgentBaseCallback.PrioChanged(PrioChange PrioChg)
        {
            base.PrioChanged(PrioChg);
        }

        void IAgentBaseCallback.IsAlive()
        {
            base.IsAlive();
        }
    }
}
