/*
 * Generic step handler that sets the context result to Failed when its step starts, logs a message
 * and then finishes the probe. Completion and response events do nothing here.
 */
using System.Net;
using MInfraIS2Agents.Http;

namespace AgentInternal
{
  internal sealed class FailureResultHandler<T0> : StepHandlerBase<ProbeBase<T0>, T0>
  {
    public FailureResultHandler ( ProbeBase<T0> state, T0 state2 )
      : base ( state, state2 )
    {
    }

    public override void OnStart ( IPAddress ipAddress )
    {
      Probe.LogMessage ( StringResources.Get ( 1955 ) );
      Context.SetResult ( Welvetro.MInfraIS2.Info.HttpReqResult.Failed );
      // Finish is passed OK even here; the Failed outcome is the value set on Context just before.
      Probe.Finish ( Welvetro.MInfraIS2.Info.HttpReqResult.OK );
    }

    public override void OnComplete ( Welvetro.MInfraIS2.Info.HttpReqResult newEvent )
    {
    }

    public override void OnResponse ( HttpWebResponse result )
    {
    }
  }
}
