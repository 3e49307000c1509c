using System.ServiceModel;
using Welvetro.MSystemHlp.Web;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The internet availability agent: checks whether the internet is reachable.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentINetAvailabilityCallback))]
    public interface IAgentINetAvailability : IAgentBase
    {
        [OperationContract]
        AgentReturn StartINetAvailability(AgentPrio prio);

        /// <summary>
        /// The address the online check requests and the seconds between two checks.
        /// </summary>
        [OperationContract]
        void SetOnlineCheckParams(string OnlineCheckURI, int OnlineCheckInterval);

        [OperationContract]
        void SetUserProxy(InternetProxySettings UserProxySettings);
    }
}
