/*
 * Exposes the HTTP agent as a WCF service with one instance per client session. Each public call
 * is forwarded to an AgentHttpWorker created in the constructor, and the lifecycle and start calls
 * first run a check from the base class. The two start calls record the target address for debug
 * output, register the caller for callbacks and begin a main-page or special-page fetch. Results
 * are later read through the matching Get...Result methods. The companion callback handler relays
 * finished pages to each registered client callback and writes trace lines tagged with the short
 * session ID. DEBUGOUT is defined here so the Conditional debug helpers in both classes are
 * active.
 */
#define DEBUGOUT

using System;
using System.Net;
using System.ServiceModel;
using System.Diagnostics;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Http;
using MInfraIS2Agents.Http;

namespace MInfraIS2Agents
{
  /// <summary>
  /// PerSession gives each client session its own agent instance and therefore its own worker.
  /// IncludeExceptionDetailInFaults returns exception details to clients inside faults.
  /// </summary>
  [ServiceBehavior(Namespace = "HttpAgent", InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true )]
  public sealed class AgentHttpIF : AgentBase<IAgentHttp, IAgentHttpCallback>, IAgentHttp
  {
#region members

    private AgentInternal.AgentHttpWorker worker;
    private string currentAddress;

#endregion members

    public AgentHttpIF ()
      : base ( AgentType.HTTPAgent, false )
    {
      // The worker is created once per agent instance and is released in OnDispose.
      worker = new AgentInternal.AgentHttpWorker ( this );
      // Stays empty until a start call records an address, and DebugOut prints it on every line.
      currentAddress = String.Empty;
    }

    protected override ICallbackHandler<IAgentHttpCallback> CreateCallbackInstance ()
    {
      return new AgentHttpCallbackHandler ( this );
    }

    protected override void OnDispose ()
    {
      AgentState state = this.GetState ().actState;
      // Only a state other than None is written to the debug output.
      if ( state != AgentState.None )
        DebugOut ( "#" + state.ToString () );
      if ( worker != null )
        worker.Dispose ();
      // Both fields are cleared after disposal, so a later call that reaches the worker meets
      // null.
      currentAddress = null;
      worker = null;
    }

    public AgentReturn Init ()
    {
      AgentReturn chk = this.CheckInit ();

      // A failed check is returned as is, before any callback is registered or the worker is
      // initialized.
      if ( chk != AgentReturn.OK )
        return chk;

      // Registers the current caller for callbacks, as ChangePrio, GetFootprintTable and the start
      // calls also do.
      base.AddCallback ();
      worker.Init ();

      return AgentReturn.OK;
    }
    public AgentReturn Cleanup ()
    {
      AgentReturn chk = this.CheckCleanup ();

      return worker.Cleanup ();
    }
    public AgentReturn Pause ()
    {
      AgentReturn chk = this.CheckPause ();

      AgentReturn r = worker.Pause ();

      return AgentReturn.OK;
    }
    public AgentReturn Resume ()
    {
      AgentReturn chk = this.CheckResume ();

      return worker.Resume ();
    }
    public AgentReturn Abort ()
    {
      AgentReturn chk = this.CheckAbort ();

      AgentReturn r = worker.Abort ();

      return AgentReturn.OK;
    }
    public void ChangePrio ( AgentPrio prio )
    {
      base.AddCallback ();
      worker.ChangePrio ( prio );
    }
    public Footprint GetFootprintTable ( int label )
    {
      base.AddCallback ();
      return worker.GetFootprintTable ( label );
    }

    /// <summary>
    /// This is an explicit interface implementation, so it is reachable only through IAgentHttp. A
    /// null ipAddr throws on the next line before any check runs.
    /// </summary>
    AgentReturn IAgentHttp.StartGetMainPage ( IPAddress ipAddr )
    {
      // The address is stored before the check so that any debug output from this session already
      // shows it.
      this.currentAddress = ipAddr.ToString ();
      AgentReturn chk = this.CheckStartXXX ();

      base.AddCallback ();
      return this.worker.StartGetMainPage ( ipAddr );
    }
    /// <summary>
    /// Returns whatever result the worker holds, with no state check and no callback registration.
    /// </summary>
    public MainPageResult GetMainPageResult ()
    {
      return worker.GetMainPageResult ();
    }

    AgentReturn IAgentHttp.StartGetSpecialPage ( IPAddress ipAddr, Welvetro.MInfraIS2.Info.HTTPSpecialDetectType detectionType )
    {
      this.currentAddress = ipAddr.ToString ();
      AgentReturn chk = this.CheckStartXXX ();

      base.AddCallback ();
      return this.worker.StartGetSpecialPage ( ipAddr, detectionType );
    }
    public HTTPSpecialDevice GetSpecialDevicePageResult ()
    {
      return worker.GetSpecialDevicePageResult ();
    }

    /// <summary>
    /// Calls to this method exist only while DEBUGOUT is defined, as it is at the top of this file.
    /// </summary>
    [Conditional ( "DEBUGOUT" )]
    private void DebugOut ( string str )
    {
      // The line has the form "<short session ID> <current address> <message>"; the address part
      // is empty before the first start call.
      Welvetro.MSystemHlp.OutputHelper.WriteLine ( String.Format ( "{0} {1} {2}", this.GetShortSessionID (), this.currentAddress, str ) );
    }

    /// <summary>
    /// These explicit IAgentBase members forward to the base-class implementations so the interface
    /// exposes them.
    /// </summary>
    void IAgentBase.EnableTracing ()
    {
      base.EnableTracing ();
    }
    CapabilitiesFlags IAgentBase.GetCapabilities ()
    {
      return base.GetCapabilities ();
    }
  }

  public sealed class AgentHttpCallbackHandler : AgentBaseCallbackHandler<IAgentHttpCallback>, IAgentHttpCallback, IAgentBaseCallback
  {
#region members

    private string shortSessionId;

#endregion members

    public AgentHttpCallbackHandler ( IAgentBaseMainProtected<IAgentHttpCallback> callingAgent )
      : base ( callingAgent )
    {
      // The ID is read once and cached for every trace line. The cast requires the agent to also
      // implement the non-generic IAgentBaseMainProtected, otherwise it throws
      // InvalidCastException.
      this.shortSessionId = ((IAgentBaseMainProtected)callingAgent).GetShortSessionID();
    }

    /// <summary>
    /// Debug signals from the base handler are routed into the trace writer below.
    /// </summary>
    public override void SignalDebugOut ( string str )
    {
      this.DebugOut ( str );
    }

    public void MainPageFinished ( MainPageResult res )
    {
      // Every registered client callback receives the same result object.
      this.MyCallbacks.ForEach ( delegate ( IAgentHttpCallback cl )
      {
        cl.MainPageFinished ( res );
      } );
    }

	public void SpecialPageFinished(Welvetro.MInfraIS2.Http.HTTPSpecialDevice res, Welvetro.MInfraIS2.Info.HTTPSpecialDetectType detectionType)
    {
      this.MyCallbacks.ForEach ( delegate ( IAgentHttpCallback cl )
      {
        cl.SpecialPageFinished ( res, detectionType );
      } );
    }

    [Conditional ( "DEBUGOUT" )]
    private void DebugOut ( string str )
    {
      // The trace line has the form "<short session ID> <message>".
      MTraceBase.Trace ( String.Format ( "{0} {1}", this.shortSessionId, str ) );
    }

    /// <summary>
    /// These explicit interface members forward state, priority and liveness notifications to the
    /// base handler.
    /// </summary>
    void IAgentBaseCallback.StateChanged ( StateChange sc )
    {
      base.StateChanged ( sc );
    }
    void IAgentBaseCallback.PrioChanged ( PrioChange pc )
    {
      base.PrioChanged ( pc );
    }
    void IAgentBaseCallback.IsAlive ()
    {
      base.IsAlive ();
    }
  }
}
