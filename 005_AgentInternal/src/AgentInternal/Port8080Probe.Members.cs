using System.Net;
using MInfraIS2Agents.Http;
using Welvetro.MInfraIS2.Info;

namespace AgentInternal
{
  internal sealed partial class Port8080Probe
  {
    public override void OnStart ( IPAddress ipAddress )
    {
      Probe.Send ( this, worker.PageUri ( ipAddress, 8080 ), "GET", null, true );
    }

    public override void OnResponse ( HttpWebResponse result )
    {
      worker.OnPage ( result );
    }

    public override void OnComplete ( HttpReqResult newEvent )
    {
      Probe.State = HttpState.EndScanning;
    }
  }
}
