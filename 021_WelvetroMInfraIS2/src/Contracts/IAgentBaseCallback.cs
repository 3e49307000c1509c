using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// What every agent reports back to its client: state and priority changes and an alive answer.
    /// </summary>
    public interface IAgentBaseCallback
    {
        [OperationContract(IsOneWay = true)]
        void StateChanged(StateChange e);

        [OperationContract(IsOneWay = true)]
        void PrioChanged(PrioChange e);

        [OperationContract(IsOneWay = true)]
        void IsAlive();
    }
}
