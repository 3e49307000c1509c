using System;
using System.ServiceModel;
using Welvetro.MInfraIS2;

namespace MInfraIS2Agents
{
    /// <summary>
    /// Base of every agent's WCF facade (TIf its contract, TCb the callback contract). It keeps the
    /// agent's session id, state, priority, capabilities and abort timeout, answers the IAgentBase
    /// queries, registers each caller's callback channel, and says which command the current state
    /// allows: Init from NotInit or Stopped, Cleanup from any initialised state, a start from Init,
    /// Pause from Running, Resume from Paused, Abort from Running or Paused.
    /// </summary>
    public abstract class AgentBase<TIf, TCb> : IAgentBaseMainProtected<TCb>, IDisposable
        where TIf : IAgentBase
        where TCb : IAgentBaseCallback
    {
        private const int DefaultAbortTimeout = 5000;

        private readonly object stateLock = new object();
        private readonly AgentType agentType;
        private readonly string sessionID;
        private readonly string shortSessionID;
        private readonly StateChange state;
        private readonly PrioChange prio;
        private CapabilitiesFlags capabilities = CapabilitiesFlags.Start | CapabilitiesFlags.Stop | CapabilitiesFlags.Abort;
        private int abortTimeout = DefaultAbortTimeout;
        private bool tracing;
        private ICallbackHandler<TCb> callbackHandler;
        private bool disposed;

        protected AgentBase(AgentType type, bool enableTracing)
        {
            agentType = type;
            tracing = enableTracing;
            sessionID = Guid.NewGuid().ToString();
            shortSessionID = sessionID.Substring(0, 8);
            DateTime now = DateTime.Now;
            state = new StateChange();
            state.actState = AgentState.NotInit;
            state.lastState = AgentState.NotInit;
            state.actStateDateTimeOfChange = now;
            state.lastStateDateTimeOfChange = now;
            state.agentType = type;
            prio = new PrioChange();
            prio.actPrio = new AgentPrio(1);
            prio.lastPrio = new AgentPrio(1);
            prio.actPrioDateTimeOfChange = now;
            prio.lastPrioDateTimeOfChange = now;
        }

        protected abstract ICallbackHandler<TCb> CreateCallbackInstance();

        protected virtual void OnDispose()
        {
        }

        public void Dispose()
        {
            if (disposed)
                return;
            OnDispose();
            disposed = true;
            Trace("disposed");
        }

        #region IAgentBase queries

        public StateChange GetState()
        {
            lock (stateLock)
            {
                StateChange copy = new StateChange();
                copy.actState = state.actState;
                copy.actStateDateTimeOfChange = state.actStateDateTimeOfChange;
                copy.lastState = state.lastState;
                copy.lastStateDateTimeOfChange = state.lastStateDateTimeOfChange;
                copy.lastError = state.lastError;
                copy.agentType = state.agentType;
                copy.AgentID = state.AgentID;
                return copy;
            }
        }

        public PrioChange GetPrio()
        {
            lock (stateLock)
            {
                PrioChange copy = new PrioChange();
                copy.actPrio = prio.actPrio;
                copy.actPrioDateTimeOfChange = prio.actPrioDateTimeOfChange;
                copy.lastPrio = prio.lastPrio;
                copy.lastPrioDateTimeOfChange = prio.lastPrioDateTimeOfChange;
                return copy;
            }
        }

        /// <summary>
        /// The current state; with WithCallback the clients also get an IsAlive call.
        /// </summary>
        public virtual StateChange GetAlive(bool WithCallback)
        {
            if (WithCallback && !disposed)
                GetCallbackInstance().IsAlive();
            return GetState();
        }

        public AgentType GetAgentType()
        {
            return agentType;
        }

        public void EnableTracing()
        {
            tracing = true;
        }

        public CapabilitiesFlags GetCapabilities()
        {
            return capabilities;
        }

        #endregion

        #region IAgentBaseMain

        public int GetAbortTimeout()
        {
            return abortTimeout;
        }

        public string GetSessionID()
        {
            return sessionID;
        }

        public string GetShortSessionID()
        {
            return shortSessionID;
        }

        public TCb GetCallbackInstance()
        {
            return CallbackHandler.GetCallbackInstance();
        }

        /// <summary>
        /// Records the new state and sends it to the clients.
        /// </summary>
        public bool SetState(AgentState newState)
        {
            StateChange change;
            lock (stateLock)
            {
                state.lastState = state.actState;
                state.lastStateDateTimeOfChange = state.actStateDateTimeOfChange;
                state.actState = newState;
                state.actStateDateTimeOfChange = DateTime.Now;
                change = GetState();
            }
            Trace("state " + change.lastState + " -> " + change.actState);
            if (!disposed)
                GetCallbackInstance().StateChanged(change);
            return true;
        }

        public void SetLastError(int Error)
        {
            lock (stateLock)
            {
                state.lastError = Error;
            }
        }

        public void SetCapabilities(CapabilitiesFlags i)
        {
            capabilities = i;
        }

        public void SetAbortTimeout(int iMillisec)
        {
            abortTimeout = iMillisec;
        }

        public void SetPrioSuccess(AgentPrio newPrio)
        {
            PrioChange change;
            lock (stateLock)
            {
                prio.lastPrio = prio.actPrio;
                prio.lastPrioDateTimeOfChange = prio.actPrioDateTimeOfChange;
                prio.actPrio = newPrio;
                prio.actPrioDateTimeOfChange = DateTime.Now;
                change = GetPrio();
            }
            if (!disposed)
                GetCallbackInstance().PrioChanged(change);
        }

        /// <summary>
        /// The priority stays; the clients get it again as the answer to their request.
        /// </summary>
        public void SetPrioFailed()
        {
            Trace("priority change failed");
            if (!disposed)
                GetCallbackInstance().PrioChanged(GetPrio());
        }

        public AgentReturn CheckInit()
        {
            return Allowed("Init", AgentState.NotInit, AgentState.Stopped);
        }

        public AgentReturn CheckCleanup()
        {
            return Allowed("Cleanup", AgentState.Init, AgentState.Running, AgentState.Paused, AgentState.Aborting, AgentState.Stopped);
        }

        public AgentReturn CheckPause()
        {
            return Allowed("Pause", AgentState.Running);
        }

        public AgentReturn CheckResume()
        {
            return Allowed("Resume", AgentState.Paused);
        }

        public AgentReturn CheckAbort()
        {
            return Allowed("Abort", AgentState.Running, AgentState.Paused);
        }

        public AgentReturn CheckStartXXX()
        {
            return Allowed("Start", AgentState.Init);
        }

        #endregion

        #region for the facades

        /// <summary>
        /// Registers the callback channel of the client whose call is running (none outside WCF).
        /// </summary>
        protected void AddCallback()
        {
            OperationContext context = OperationContext.Current;
            if (context == null)
                return;
            TCb callback = context.GetCallbackChannel<TCb>();
            if (callback != null)
                CallbackHandler.AddCallback(callback);
        }

        protected void SetAgentID(string id)
        {
            lock (stateLock)
            {
                state.AgentID = id;
            }
        }

        #endregion

        private ICallbackHandler<TCb> CallbackHandler
        {
            get
            {
                lock (stateLock)
                {
                    if (callbackHandler == null)
                        callbackHandler = CreateCallbackInstance();
                    return callbackHandler;
                }
            }
        }

        private AgentReturn Allowed(string command, params AgentState[] states)
        {
            AgentState actState = GetState().actState;
            if (Array.IndexOf(states, actState) >= 0)
                return AgentReturn.OK;
            Trace(command + " refused in state " + actState);
            return AgentReturn.Error;
        }

        private void Trace(string message)
        {
            if (tracing)
                MTraceBase.Trace(agentType + " " + shortSessionID + ": " + message);
        }
    }
}
