using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The UPnP agent: scans the network for UPnP devices.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentUPnPCallback))]
    public interface IAgentUPnP : IAgentBase
    {
        [OperationContract]
        AgentReturn StartUPnPScan(AgentPrio prio);

        [OperationContract]
        void ForceRefresh();
    }
}
