/*
 * Exposes the extended computer agent as a WCF service and passes each operation on to an
 * AgentDatabaseBridge. Most operations follow the same order. A base Check method must return
 * ReturnAllClear, AddCallback registers the caller, and then the bridge does the work. Any
 * exception is traced and rethrown unchanged. Cleanup and Pause skip AddCallback, and the two
 * Force refresh calls skip the Check gate. OnDispose cleans up the bridge and clears the
 * reference.
 */
#define DEBUGOUT
using System;
using System.ServiceModel;
using System.Diagnostics;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using System.Resources;

using MInfraIS2Agents;
using Agents.Internal;

namespace MInfraIS2Agents {
  #region Service Interface CompExtended
  /// <summary>
  /// InstanceContextMode.Single makes one object, and so one bridge, serve every client session.
  /// </summary>
  [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
                   Namespace = "MInfraIS2AgentsBH")]
  public sealed class AgentCompExtendedIF :
         AgentBase<IAgentCompExtended, IAgentCompExtendedCallback>,
         IAgentBaseMainProtected<IAgentCompExtendedCallback>,
         IAgentBase, IAgentCompExtended,
         IAgentBaseMainProtected {

    AgentDatabaseBridge impl;
    /// <summary>
    /// The base constructor runs first, which lets the bridge call GetShortSessionID on this agent
    /// inside its own constructor.
    /// </summary>
    public AgentCompExtendedIF() : base(AgentType.AgentCompExtended, false) {
      impl = new AgentDatabaseBridge(this);
    }
    protected override ICallbackHandler<IAgentCompExtendedCallback> CreateCallbackInstance() {
      return new AgentCompExtendedCallbackHandler(this);
    }

    /// <summary>
    /// The state is traced only when it is known. The bridge's Cleanup result is ignored, and impl
    /// is then set to null.
    /// </summary>
    protected override void OnDispose() {
      AgentState actState = GetState().actState;
      if (actState != AgentState.AgentsStateUnknown) {
        StateChangedDebugOut("OnDisp : " + actState.ToString());
      }
      if (impl != null) {
        AgentReturn ret = impl.Cleanup();
      }
      impl = null;

    }
    #region public void ChangePrio(AgentPrio prio)
    public void ChangePrio(AgentPrio prio) {
      AddCallback();
      try {
        impl.ChangePrio(prio);
      } catch (Exception ex) {
        StateChangedDebugOut(ex, "ChangePrio(AgentPrio prio)");
        // A bare throw keeps the original stack trace for the WCF caller.
        throw;
      }
    }
    #endregion

    #region public Footprint GetFootprintTable()
    public Footprint GetFootprintTable(int label) {
      AddCallback();
      try {
        // The label is passed through unchanged.
        return impl.GetFootprintTable(label);
      } catch (Exception ex) {
        StateChangedDebugOut(ex, "GetFootprintTable()");
        throw;
      }
    }
    #endregion


    #region Init
    public AgentReturn Init() {
      // When the gate does not return ReturnAllClear, that result goes back as is: no callback is
      // registered and the bridge is not touched.
      AgentReturn ret = CheckInit();
      if (ret == AgentReturn.ReturnAllClear) {

        AddCallback();
        try {
          return impl.Init();
        } catch (Exception ex) {
          StateChangedDebugOut(ex, "Init()");
          throw;
        }
      }
      return ret;
    }
    #endregion

    #region Cleanup
    public AgentReturn Cleanup() {
      AgentReturn ret = CheckCleanup();
      if (ret == AgentReturn.ReturnAllClear) {
        // Unlike Init and Resume, no AddCallback happens here, so Cleanup does not register the
        // caller.
        try {
          return impl.Cleanup();
        } catch (Exception ex) {
          StateChangedDebugOut(ex, "Cleanup()");
          throw;
        }
      }
      return ret;
    }
    #endregion

    #region Pause
    public AgentReturn Pause() {
      AgentReturn ret = CheckPause();
      if (ret == AgentReturn.ReturnAllClear) {
        try {
          return impl.Pause();
        } catch (Exception ex) {
          StateChangedDebugOut(ex, "Pause()");
          throw;
        }
      }

      return ret;

    }
    #endregion

    #region Resume
    public AgentReturn Resume() {
      AgentReturn ret = CheckResume();
      if (ret == AgentReturn.ReturnAllClear) {
        AddCallback();
        try {
          return impl.Resume();
        } catch (Exception ex) {
          StateChangedDebugOut(ex, "Resume()");
          throw;
        }
      }
      return ret;
    }
    #endregion

    #region Abort
    public AgentReturn Abort() {
      AgentReturn ret = CheckAbort();
      AgentReturn res;
      if (ret == AgentReturn.ReturnAllClear) {
        AddCallback();
        try {
          res = impl.Abort();
        } catch (Exception ex) {
          StateChangedDebugOut(ex, "Abort()");
          throw;
        }
        // The bridge's result is kept in res and returned only after the call completes without an
        // exception.
        return res;
      } else {
        return ret;

      }
    }
    #endregion

    #region GetAlive
    /// <summary>
    /// This method never throws: any exception, including one from AddCallback, becomes a
    /// StateChange set to AgentsStateUnknown.
    /// </summary>
    public override StateChange GetAlive(bool WithCallback) {
      StateChange ret = null;
      StateChangedDebugOut("GetAlive --> " + WithCallback.ToString());

      try {
        AddCallback();
        // This is the only member that checks impl for null. After OnDispose it falls back to the
        // base implementation.
        if (impl != null) {
          ret = impl.GetAlive(WithCallback);
        } else {
          ret = base.GetAlive(WithCallback);
        }
      } catch (Exception ex) {
        StateChangedDebugOut(ex, "GetAlive()");
        ret = new StateChange();
        ret.actState = AgentState.AgentsStateUnknown;
      }
      StateChangedDebugOut("GetAlive<-- " + (ret == null ? "null" : ret.ToString()));
      return ret;

    }
    #endregion

    #region StartWatching
    public AgentReturn StartWatching(int TimerIntervall) {
      // CheckStartXXX gates the start, and TimerIntervall is passed to the bridge unchanged.
      AgentReturn ret = CheckStartXXX();
      if (ret == AgentReturn.ReturnAllClear) {
        try {
          AddCallback();
          return impl.StartWatching(TimerIntervall);
        } catch (Exception ex) {
          StateChangedDebugOut(ex, "StartWatching()");
          throw;
        }
      } else {
        return ret;

      }

    }
    #endregion

    #region ForceShareListRefresh
    public void ForceShareListRefresh() {
      try {
        // No Check gate applies here, so the refresh request reaches the bridge in any agent
        // state.
        AddCallback();
        impl.ForceShareListRefresh();
      } catch (Exception ex) {
        StateChangedDebugOut(ex, "ForceShareListRefresh()");
        throw;
      }
    }
    #endregion

    #region ForceDrivesListRefresh
    public void ForceDrivesListRefresh() {
      try {
        AddCallback();
        impl.ForceDrivesListRefresh();
      } catch (Exception ex) {
        StateChangedDebugOut(ex, "ForceDrivesListRefresh()");
        throw;
      }
    }
    #endregion

    #region Privates
    /// <summary>
    /// This overload has no Conditional attribute, but its only action is a call to the conditional
    /// overload, so it produces nothing without DEBUGOUT.
    /// </summary>
    private void StateChangedDebugOut(Exception ex, string func) {
      StateChangedDebugOut("Exception in " + func + ":" +
                           Environment.NewLine +
                           ex.ToString());
    }

    [Conditional("DEBUGOUT")]
    private void StateChangedDebugOut(string Message) {
      // The short session ID prefix tells apart trace lines from different sessions.
      MTraceBase.Trace(string.Format("{0} {1}",
        GetShortSessionID(), Message));
    }
    #endregion
    #region Main Interface Impl
    /// <summary>
    /// The explicit interface members forward to the base class implementations.
    /// </summary>
    void IAgentBase.EnableTracing() {
      base.EnableTracing();
    }
    CapabilitiesFlags IAgentBase.GetCapabilities() {
      return base.GetCapabilities();
    }
    #endregion

  }
  #endregion
}
