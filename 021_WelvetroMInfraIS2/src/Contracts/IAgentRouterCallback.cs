using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the router agent.
    /// </summary>
    public interface IAgentRouterCallback : IAgentBaseCallback
    {
    }
}
