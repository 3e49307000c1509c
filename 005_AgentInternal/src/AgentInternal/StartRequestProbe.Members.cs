using System.Net;
using MInfraIS2Agents.Http;
using Welvetro.MInfraIS2.Info;

namespace AgentInternal
{
  internal sealed partial class StartRequestProbe
  {
    public override void OnStart ( IPAddress ipAddress )
    {
      Probe.Send ( this, worker.PageUri ( ipAddress, 80 ), "GET", null, true );
    }

    public override void OnResponse ( HttpWebResponse result )
    {
      worker.OnPage ( result );
    }

    public override void OnComplete ( HttpReqResult newEvent )
    {
      Probe.State = HttpState.Port8080;
    }
  }
}
