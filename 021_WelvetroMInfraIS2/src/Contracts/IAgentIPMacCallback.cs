using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the IP/MAC agent: a device found.
    /// </summary>
    public interface IAgentIPMacCallback : IAgentBaseCallback
    {
        [OperationContract(IsOneWay = true)]
        void IPMacResult(IPMacResult IPMacResult);
    }
}
