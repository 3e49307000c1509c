using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// What every agent offers its client: the life cycle (Init, Pause, Resume, Abort, Cleanup), its
    /// priority, state and footprint, and what it can do. Results and state changes come back through
    /// IAgentBaseCallback.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentBaseCallback))]
    public interface IAgentBase
    {
        [OperationContract]
        AgentReturn Init();

        [OperationContract]
        AgentReturn Cleanup();

        [OperationContract]
        AgentReturn Pause();

        [OperationContract]
        AgentReturn Resume();

        [OperationContract]
        AgentReturn Abort();

        [OperationContract]
        void ChangePrio(AgentPrio prio);

        [OperationContract]
        Footprint GetFootprintTable(int label);

        [OperationContract]
        StateChange GetState();

        [OperationContract]
        PrioChange GetPrio();

        [OperationContract]
        StateChange GetAlive(bool WithCallback);

        [OperationContract]
        void EnableTracing();

        [OperationContract]
        CapabilitiesFlags GetCapabilities();

        [OperationContract]
        AgentType GetAgentType();
    }
}
