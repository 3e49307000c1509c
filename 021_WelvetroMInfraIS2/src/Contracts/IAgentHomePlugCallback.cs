using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the HomePlug agent.
    /// </summary>
    public interface IAgentHomePlugCallback : IAgentBaseCallback
    {
    }
}
