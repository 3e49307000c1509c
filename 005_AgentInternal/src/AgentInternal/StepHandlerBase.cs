using System.Net;
using Welvetro.MInfraIS2.Info;

namespace AgentInternal
{
  /// <summary>
  /// One step of a probe, bound to the probe state it handles: OnStart runs when the probe enters
  /// the state, OnResponse and OnComplete receive the answer or the failure of the request the
  /// step sent. Context is the probe whose result the step sets.
  /// </summary>
  internal abstract class StepHandlerBase<TProbe, TState> : IHttpResponseCallback
    where TProbe : ProbeBase<TState>
  {
    private readonly TProbe probe;

    protected StepHandlerBase ( TProbe probe, TState state )
    {
      this.probe = probe;
      probe.AddStep ( state, this );
    }

    protected TProbe Probe
    {
      get { return probe; }
    }

    protected ProbeBase<TState> Context
    {
      get { return probe; }
    }

    public virtual void OnStart ( IPAddress ipAddress )
    {
    }

    public virtual void OnComplete ( HttpReqResult newEvent )
    {
    }

    public virtual void OnResponse ( HttpWebResponse result )
    {
    }
  }
}
