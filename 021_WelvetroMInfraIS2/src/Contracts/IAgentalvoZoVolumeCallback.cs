using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the mobile volume agent.
    /// </summary>
    public interface IAgentalvoZoVolumeCallback : IAgentBaseCallback
    {
    }
}
