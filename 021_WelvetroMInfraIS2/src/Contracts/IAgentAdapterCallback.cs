using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the adapter agent: devices found, scan errors and adapters coming and going.
    /// </summary>
    public interface IAgentAdapterCallback : IAgentBaseCallback
    {
        [OperationContract(IsOneWay = true)]
        void IPMacResult(IPMacResult IPMacResult);

        [OperationContract(IsOneWay = true)]
        void ScanErrors(int error);

        [OperationContract(IsOneWay = true)]
        void AdapterCountChange(string AdapterDeviceID, bool add);
    }
}
