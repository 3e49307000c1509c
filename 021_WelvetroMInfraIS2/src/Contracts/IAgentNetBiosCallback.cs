using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the NetBIOS agent.
    /// </summary>
    public interface IAgentNetBiosCallback : IAgentBaseCallback
    {
    }
}
