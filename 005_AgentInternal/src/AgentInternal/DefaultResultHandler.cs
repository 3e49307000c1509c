/*
 * Generic step handler that finishes its probe with OK as soon as the step starts. Completion and
 * response events do nothing here.
 */
using System.Net;
using MInfraIS2Agents.Http;

namespace AgentInternal
{
  internal sealed class DefaultResultHandler<T0> : StepHandlerBase<ProbeBase<T0>, T0>
  {
    public DefaultResultHandler ( ProbeBase<T0> state, T0 state2 )
      : base ( state, state2 )
    {
    }

    public override void OnStart ( IPAddress ipAddress )
    {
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
