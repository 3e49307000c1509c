using System.ServiceModel;
using System;
using Welvetro.MInfraIS2.Info;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The WLAN agent: scans the networks and profiles of one WLAN adapter.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentWLanCallback))]
    public interface IAgentWLan : IAgentBase
    {
        [OperationContract]
        AgentReturn StartWLanScan(AgentPrio prio, Guid interfaceGuid, bool bVista, string AdapterDeviceID, string AdapterDeviceName);

        [OperationContract]
        void ForceProfileRefresh(Guid interfaceGuid, string ProfileName);

        [OperationContract]
        void SignalAdapterState(AdapterStateValues adapterState);
    }
}
