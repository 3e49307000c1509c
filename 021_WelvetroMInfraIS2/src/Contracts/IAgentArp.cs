using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using Welvetro.MInfraIS2.Arp;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The ARP agent: finds the devices of a subnet by ARP requests and reads the ARP table.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentArpCallback))]
    public interface IAgentArp : IAgentBase
    {
        [OperationContract]
        AgentReturn ScanIPList(AgentPrio prio, SingleAdapterIPOptionsIPList options);

        [OperationContract]
        AgentReturn ScanIPRange(AgentPrio prio, SingleAdapterIPOptionsRange options, bool prefereArpTableEntries);

        [OperationContract]
        AgentReturn ScanIPRange4List(AgentPrio prio, SingleAdapterIPOptionsRange options, List<IPAddress> preferredAddresses, bool PreferArpTableEntries);

        [OperationContract]
        ArpScanResult GetResult();

        [OperationContract]
        void SetEnableCallback(CallbackFlag flag);

        [OperationContract]
        ArpTableRow[] GetArpTableList();
    }
}
