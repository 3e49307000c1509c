using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the HomePlug agent.
    /// </summary>
    public interface IAgentHomePlugCallback : IAgentBaseCallback
    {
        [OperationContract(IsOneWay = true)]
        void HomePlugDeviceFound(HomePlug.HomePlugDevice device);

        [OperationContract(IsOneWay = true)]
        void HomePlugResultReceived(HomePlug.HomePlugResult result);
    }
}
