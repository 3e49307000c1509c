using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the TR-064 (I2) router agent.
    /// </summary>
    public interface IAgentRouterI2Callback : IAgentBaseCallback
    {
    }
}
