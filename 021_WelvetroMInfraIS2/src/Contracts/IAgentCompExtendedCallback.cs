using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the computer agent (local shares and drives): a refresh has finished.
    /// </summary>
    public interface IAgentCompExtendedCallback : IAgentBaseCallback
    {
        [OperationContract(IsOneWay = true)]
        void Finished();
    }
}
