using System;
using System.Security.Permissions;
using MInfraIS2Core;
using Welvetro.MInfraIS2;
using MInfraIS2Mgmt.MIOBDatabase;
using MInfraIS2Mgmt;
using MInfraIS2Mgmt.MIOBSignals;
using MInfraIS2Agents;

namespace AgentHosting
{
  /// <summary>
  /// Non-generic base so hosts with different agent contracts can be handled through one type.
  /// </summary>
  internal abstract class AgentHostBase
  {
    #region Methods

    /// <summary>
    /// Returns the type name of the agent that is hosted by this object
    /// </summary>
    public abstract String GetAgentTypeName ( );
    #endregion
  }
}
