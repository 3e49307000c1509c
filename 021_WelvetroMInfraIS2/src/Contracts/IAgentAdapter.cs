using System.ServiceModel;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.SystemNetwork;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The adapter agent: scans one network adapter (its devices, router, WLAN and HomePlug) and follows
    /// its changes.
    /// </summary>
    [ServiceContract(Namespace = "Welvetro.MInfraIS2", CallbackContract = typeof(IAgentAdapterCallback))]
    public interface IAgentAdapter : IAgentBase
    {
        [OperationContract]
        AgentReturn StartScan(CMIOB_Adapter CMIOB_Adapter, CMIOB_Adapter CMIOB_AdapterLast, AdapterInfoChanges AdaptInfoChanges, string ClientDataRootPath);

        [OperationContract]
        AgentReturn ChangeEvent(CMIOB_Adapter CMIOB_AdapterAct, CMIOB_Adapter CMIOB_AdapterLast, AdapterInfoChanges AdaptInfoChanges, IPAddressesChange iPAddressesChange);

        [OperationContract]
        void ForceWLanRefresh(string ProfileName);

        [OperationContract]
        void ForceAdapterActionMode(AdapterActionModeParamsEx ActionModeParamsEx);

        [OperationContract]
        void ForceRouterAcquireExtData();

        [OperationContract]
        void ForceRouterAcquireDeviceInfoData();

        [OperationContract]
        void SetClientDataRootPath(string ClientDataRootPath);

        [OperationContract]
        void VolatileOverrideActionMode(ActionMode add2volActionState, ActionMode remove4volActionState);
    }
}
