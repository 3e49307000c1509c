using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The system-network agent: reports the adapters of this computer and their changes.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentSystemNetworkCallback))]
    public interface IAgentSystemNetwork : IAgentBase
    {
    }
}
