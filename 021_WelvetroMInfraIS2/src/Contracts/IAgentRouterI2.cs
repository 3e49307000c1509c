using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The router agent for TR-064 (I2) routers.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentRouterI2Callback))]
    public interface IAgentRouterI2 : IAgentBase
    {
        /// <summary>
        /// Starts the search for I2 routers behind the gateway agentName for the adapter agentKey.
        /// </summary>
        [OperationContract]
        AgentReturn StartScan(AgentPrio prio, string agentName, string agentKey);
    }
}
