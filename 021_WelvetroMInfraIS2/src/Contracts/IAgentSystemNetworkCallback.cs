using System.ServiceModel;
using Welvetro.MSystemHlp.SystemNetwork;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Callback of the system-network agent: the adapters at a sync query, the end of the sync and
    /// single adapter changes.
    /// </summary>
    public interface IAgentSystemNetworkCallback : IAgentBaseCallback
    {
        [OperationContract(IsOneWay = true)]
        void SyncEvent(AdapterInfo pAdaInfo);

        [OperationContract(IsOneWay = true)]
        void AllSyncEventsFired();

        [OperationContract(IsOneWay = true)]
        void ChangeEvent(AdapterInfo pLastAdaInfo, AdapterInfo pActAdaInfo, AdapterInfoChanges pAdapterChanges);
    }
}
