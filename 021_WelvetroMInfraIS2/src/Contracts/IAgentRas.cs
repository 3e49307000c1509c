using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The RAS agent: reads the phonebook entries and the state of dial-up connections.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentRasCallback))]
    public interface IAgentRas : IAgentBase
    {
    }
}
