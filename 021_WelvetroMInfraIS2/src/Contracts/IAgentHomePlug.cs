using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The HomePlug agent: finds the powerline adapters of a network.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentHomePlugCallback))]
    public interface IAgentHomePlug : IAgentBase
    {
        /// <summary>
        /// Starts the search for powerline devices behind the bridge adapter.
        /// </summary>
        [OperationContract]
        AgentReturn StartHomePlugScan(AgentPrio prio, string bridgeAdapterDeviceID, string homePlugAdapterDeviceID, bool ignoreDisconnectStatus);
    }
}
