using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The router agent for TR-064 (I2) routers.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentRouterI2Callback))]
    public interface IAgentRouterI2 : IAgentBase
    {
    }
}
