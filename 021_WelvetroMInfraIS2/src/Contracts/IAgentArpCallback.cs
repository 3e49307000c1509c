using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the ARP agent.
    /// </summary>
    public interface IAgentArpCallback : IAgentBaseCallback
    {
    }
}
