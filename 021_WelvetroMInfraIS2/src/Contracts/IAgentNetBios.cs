using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The NetBIOS agent: reads names, server info and shares of a host.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentNetBiosCallback))]
    public interface IAgentNetBios : IAgentBase
    {
        /// <summary>
        /// Asks the host for its NetBIOS names; the answer comes with NameRequestFinished.
        /// </summary>
        [OperationContract]
        AgentReturn StartNameRequest(System.Net.IPAddress address);

        /// <summary>
        /// Asks the host for its shares (NetShareEnum); the answer comes with ShareEnumFinished.
        /// </summary>
        [OperationContract]
        AgentReturn StartShareEnum(System.Net.IPAddress address);
    }
}
