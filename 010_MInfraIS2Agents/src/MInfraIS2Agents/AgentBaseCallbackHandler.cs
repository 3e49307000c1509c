using System;
using System.Collections.Generic;
using System.ServiceModel;
using Welvetro.MInfraIS2;

namespace MInfraIS2Agents
{
    /// <summary>
    /// Base of every agent's callback handler: keeps the callbacks of the agent's clients and sends
    /// the IAgentBaseCallback calls to each of them. The derived handler implements C and is the
    /// agent's callback instance.
    /// </summary>
    public abstract class AgentBaseCallbackHandler<C> : ICallbackHandler<C>, ICallbackMgmt<C>
        where C : IAgentBaseCallback
    {
        private readonly List<C> callbacks = new List<C>();

        protected AgentBaseCallbackHandler()
        {
        }

        protected AgentBaseCallbackHandler(IAgentBaseMainProtected<C> callingAgent)
        {
        }

        public abstract void SignalDebugOut(string str);

        /// <summary>
        /// A copy of the registered callbacks, so a caller may send while others are added.
        /// </summary>
        protected List<C> MyCallbacks
        {
            get
            {
                lock (callbacks)
                {
                    return new List<C>(callbacks);
                }
            }
        }

        public C GetCallbackInstance()
        {
            return (C)(object)this;
        }

        /// <summary>
        /// A callback is kept once per session (Mono hands out a new callback proxy on every call of
        /// a session: the newest is kept); it is dropped when its channel closes or faults.
        /// </summary>
        public void AddCallback(C callback)
        {
            if (callback == null)
                return;
            lock (callbacks)
            {
                if (callbacks.Contains(callback))
                    return;
                IContextChannel session = callback as IContextChannel;
                if (session != null && session.SessionId != null)
                    callbacks.RemoveAll(c => c is IContextChannel && ((IContextChannel)c).SessionId == session.SessionId);
                callbacks.Add(callback);
            }
            ICommunicationObject channel = callback as ICommunicationObject;
            if (channel != null)
            {
                channel.Closed += delegate { RemoveCallback(callback); };
                channel.Faulted += delegate { RemoveCallback(callback); };
            }
        }

        public void RemoveCallback(C callback)
        {
            lock (callbacks)
            {
                callbacks.Remove(callback);
            }
        }

        public void StateChanged(StateChange e)
        {
            Send(delegate(C cb) { cb.StateChanged(e); }, "StateChanged");
        }

        public void PrioChanged(PrioChange e)
        {
            Send(delegate(C cb) { cb.PrioChanged(e); }, "PrioChanged");
        }

        public void IsAlive()
        {
            Send(delegate(C cb) { cb.IsAlive(); }, "IsAlive");
        }

        protected void DebugOut(string str)
        {
            MTraceBase.Trace(str);
        }

        protected void DbgOut(string str)
        {
            MTraceBase.Trace(str);
        }

        private void Send(Action<C> call, string name)
        {
            foreach (C cb in MyCallbacks)
            {
                try
                {
                    call(cb);
                }
                catch (CommunicationException e)
                {
                    SignalDebugOut(name + " : " + e.Message);
                }
                catch (ObjectDisposedException e)
                {
                    SignalDebugOut(name + " : " + e.Message);
                }
                catch (TimeoutException e)
                {
                    SignalDebugOut(name + " : " + e.Message);
                }
            }
        }
    }
}
