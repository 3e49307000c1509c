using System.Timers;
using MInfraIS2Core;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp;
using MInfraIS2Mgmt.MIOBDatabase;
using MInfraIS2Agents;
using Welvetro.MInfraIS2.Web;
using MInfraIS2Mgmt.MIOBData;
using MInfraIS2Mgmt.ManagAdapter;
using MInfraIS2Mgmt.MIOBSignals;
using Welvetro.MSystemHlp.Traces;
using Welvetro.MSystemHlp.Web;
using Welvetro.MInfraIS2.TraceProtocol;
using SrvManager.Config;
using MInfraIS2Mgmt;

namespace AgentHosting
{
  /// <summary>
  /// Carries no data or behaviour; only its type is available to code that uses it.
  /// </summary>
  internal sealed class HostToken
  {
    public HostToken ( )
    {
    }
  }
}
