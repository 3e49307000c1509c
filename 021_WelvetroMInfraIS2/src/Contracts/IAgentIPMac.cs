using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The IP/MAC agent: finds the devices on one adapter's network at an interval.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentIPMacCallback))]
    public interface IAgentIPMac : IAgentBase
    {
        [OperationContract]
        AgentReturn StartScan(string AdapterDeviceID, int TimerIntervall, string clientDataRootPath);
    }
}
