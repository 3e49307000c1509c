using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The mobile volume agent: reads the data volume of a mobile connection.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentalvoZoVolumeCallback))]
    public interface IAgentalvoZoVolume : IAgentBase
    {
    }
}
