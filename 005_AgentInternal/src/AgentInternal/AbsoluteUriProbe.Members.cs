using System;
using System.Net;
using MInfraIS2Agents.Http;
using Welvetro.MInfraIS2.Info;

namespace AgentInternal
{
  internal sealed partial class AbsoluteUriProbe
  {
    public override void OnStart ( IPAddress ipAddress )
    {
      Probe.Send ( this, new Uri ( Probe.RequestPath ), "GET", null, true );
    }

    public override void OnResponse ( HttpWebResponse result )
    {
      worker.OnPage ( result );
    }

    /// <summary>
    /// The page that pointed here stays the result.
    /// </summary>
    public override void OnComplete ( HttpReqResult newEvent )
    {
      Probe.State = HttpState.EndScanning;
    }
  }
}
