using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The internet availability agent: checks whether the internet is reachable.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentINetAvailabilityCallback))]
    public interface IAgentINetAvailability : IAgentBase
    {
    }
}
