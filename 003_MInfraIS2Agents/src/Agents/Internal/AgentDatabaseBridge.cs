/*
 * Links the owning agent to a DBCMIOBWorker. The constructor records the parent agent and its
 * short session ID, and exposes the worker through the IManagMIOBDatabase field.
 */
using System.ServiceModel;
using Welvetro.MSystemHlp;

using System.Management;

using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;

using MInfraIS2Agents;
using System.Resources;

#region Class AgentDatabaseBridge
namespace Agents.Internal {
  #region DBWatchers
  // Wird zur Kommunikation mit dem Worker-AsyncWatcher (für die ExtrDB) verwendet
  internal sealed partial class AgentDatabaseBridge {
    private string agentShortID;
    private IManagMIOBDatabase iManag;
    private int timerIntervall;
    private readonly IAgentBaseMainProtected<IAgentCompExtendedCallback> parentAgentRef;
    private static DBCMIOBWorker.RefCMIOBChanged<CMIOB_ComputerExtended> EventHandlerCMIOB;
    private readonly DBCMIOBWorker managImpl = new DBCMIOBWorker();
    internal AgentDatabaseBridge(IAgentBaseMainProtected<IAgentCompExtendedCallback> parentAgent) {
      parentAgentRef = parentAgent;
      agentShortID = parentAgentRef.GetShortSessionID();
      // Field initializers run before the constructor body, so managImpl already exists here. From
      // this point iManag and managImpl refer to the same worker object.
      iManag = managImpl;
    }
  }

  #endregion // DBWatchers

}
#endregion //Class AgentDatabaseBridge
