using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The computer agent: watches the local shares and mapped drives.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentCompExtendedCallback))]
    public interface IAgentCompExtended : IAgentBase
    {
        [OperationContract]
        AgentReturn StartWatching(int TimerIntervall);

        [OperationContract]
        void ForceShareListRefresh();

        [OperationContract]
        void ForceDrivesListRefresh();
    }
}
