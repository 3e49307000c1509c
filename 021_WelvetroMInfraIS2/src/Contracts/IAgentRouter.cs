using System.ServiceModel;
using System;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The router agent: detects the TR-064 router of a network and reads its status, extended data and
    /// device info.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentRouterCallback))]
    public interface IAgentRouter : IAgentBase
    {
        [OperationContract]
        AgentReturn StartRouterScanning(AgentPrio prio, string rFootPrintFile, string wFootPrintFile, Guid guid);

        [OperationContract]
        AgentReturn StartGetStatus(AgentPrio prio, string deviceFootprintFile);

        [OperationContract]
        AgentReturn GetExtData();

        [OperationContract]
        AgentReturn GetDeviceInfoData();
    }
}
