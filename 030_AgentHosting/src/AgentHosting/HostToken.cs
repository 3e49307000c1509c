/*
 * Declares an empty class whose only member is a parameterless constructor; it holds no state.
 */
using System.Timers;
using MInfraIS2Core;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp;
using MInfraIS2Mgmt.MIOBDatabase;
using MInfraIS2Agents;
using MInfraIS2Mgmt.MIOBSignals;
using Welvetro.MSystemHlp.Web;
using SrvManager.Config;
using MInfraIS2Mgmt;

namespace AgentHosting
{
  internal sealed class HostToken
  {
    public HostToken ( )
    {
    }
  }
}
