using System.ServiceModel;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using MgmtShared;

namespace MInfraIS2Mgmt.MIOBSignals
{
    /// <summary>
    /// WCF end of IManagMIOBSignals that the agents reach through ProxyFactory: every call goes to
    /// the service's signal hub (Managers.MIOBSignals).
    /// </summary>
    [ServiceBehavior(Namespace = "MInfraIS2AgentsUH", InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class ManagMIOBSignalsIF : MgmtBase<IManagMIOBSignals, IManagMIOBSignalsCallback>, IManagMIOBSignals
    {
        private static IManagMIOBSignals Signals
        {
            get { return Managers.MIOBSignals; }
        }

        public void InfoCMIOB_AdapterChange(CMIOB_Adapter CMIOB_Adapter) { Signals.InfoCMIOB_AdapterChange(CMIOB_Adapter); }
        public void InfoCMIOB_IPMacChange(CMIOB_IPMac CMIOB_IPMac) { Signals.InfoCMIOB_IPMacChange(CMIOB_IPMac); }
        public void InfoCMIOB_ComputerExtendedChange(CMIOB_ComputerExtended CMIOB_ComputerExtended) { Signals.InfoCMIOB_ComputerExtendedChange(CMIOB_ComputerExtended); }
        public void InfoCMIOB_ConnectionChange(CMIOB_Connection CMIOB_Connection) { Signals.InfoCMIOB_ConnectionChange(CMIOB_Connection); }
        public void InfoCMIOB_TR64RouterChange(CMIOB_TR64Router CMIOB_TR64Router) { Signals.InfoCMIOB_TR64RouterChange(CMIOB_TR64Router); }
        public void InfoCMIOB_RASEntryChange(CMIOB_RASEntry CMIOB_RASEntry) { Signals.InfoCMIOB_RASEntryChange(CMIOB_RASEntry); }
        public void InfoCMIOB_WLanBssidChange(CMIOB_WLanBssid CMIOB_WLanBssid) { Signals.InfoCMIOB_WLanBssidChange(CMIOB_WLanBssid); }
        public void InfoCMIOB_WLanProfileChange(CMIOB_WLanProfile CMIOB_WLanProfile) { Signals.InfoCMIOB_WLanProfileChange(CMIOB_WLanProfile); }
        public void InfoCMIOB_UPnPDeviceChange(CMIOB_UPnPDevice CMIOB_UPnPDevice) { Signals.InfoCMIOB_UPnPDeviceChange(CMIOB_UPnPDevice); }
        public void InfoCMIOB_MedienCenterChange(CMIOB_MedienCenter CMIOB_MedienCenter) { Signals.InfoCMIOB_MedienCenterChange(CMIOB_MedienCenter); }
        public ManagerState GetState() { return Signals.GetState(); }

        public ManagerState GetAlive(bool WithCallback, ServiceState ServiceState)
        {
            ManagerState state = Signals.GetAlive(WithCallback, ServiceState);
            if (WithCallback && OperationContext.Current != null)
                OperationContext.Current.GetCallbackChannel<IManagMIOBSignalsCallback>().IsAlive();
            return state;
        }
    }
}
