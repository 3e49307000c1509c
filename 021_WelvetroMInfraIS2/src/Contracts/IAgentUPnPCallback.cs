using System.ServiceModel;
using Welvetro.MInfraIS2.Info;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the UPnP agent: the devices found.
    /// </summary>
    public interface IAgentUPnPCallback : IAgentBaseCallback
    {
        [OperationContract(IsOneWay = true)]
        void DeviceListReceived(CMIOB_UPnPDevice[] deviceList);
    }
}
