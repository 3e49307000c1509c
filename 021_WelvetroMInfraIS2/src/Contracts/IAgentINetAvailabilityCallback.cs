using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the internet availability agent.
    /// </summary>
    public interface IAgentINetAvailabilityCallback : IAgentBaseCallback
    {
    }
}
