using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the WLAN agent.
    /// </summary>
    public interface IAgentWLanCallback : IAgentBaseCallback
    {
    }
}
