using System;
using System.ServiceModel;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using MgmtShared;

namespace MInfraIS2Mgmt.MIOBDatabase
{
    /// <summary>
    /// WCF end of IManagMIOBDatabase that the agents reach through ProxyFactory: every call goes
    /// to the service's CMIOB database (Managers.MioDatabase4Signal).
    /// </summary>
    [ServiceBehavior(Namespace = "MInfraIS2AgentsUH", InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public sealed class ManagMIOBDatabaseIF : MgmtBase<IManagMIOBDatabase, IManagMIOBDatabaseCallback>, IManagMIOBDatabase
    {
        private static IManagMIOBDatabase Database
        {
            get { return Managers.MioDatabase4Signal; }
        }

        public void SaveAllCMIOBs() { Database.SaveAllCMIOBs(); }
        public CMIOB_IPMac GetOrCreateCMIOB_IPMac(MACAddress MacAddress, MACAddress MACAddressNBUnitID) { return Database.GetOrCreateCMIOB_IPMac(MacAddress, MACAddressNBUnitID); }
        public CMIOB_IPMac FindCMIOB_IPMac(MACAddress MacAddress, MACAddress MACAddressNBUnitID) { return Database.FindCMIOB_IPMac(MacAddress, MACAddressNBUnitID); }
        public CMIOB_IPMac[] GetCMIOB_IPMacList() { return Database.GetCMIOB_IPMacList(); }
        public CMIOB_IPMac[] FindCMIOB_IPMac4IP(String Ip) { return Database.FindCMIOB_IPMac4IP(Ip); }
        public CMIOB_Adapter GetOrCreateCMIOB_Adapter(String DeviceID) { return Database.GetOrCreateCMIOB_Adapter(DeviceID); }
        public CMIOB_Adapter FindCMIOB_Adapter(String DeviceID) { return Database.FindCMIOB_Adapter(DeviceID); }
        public CMIOB_Adapter FindCMIOB_Adapter2Guid(Guid guid) { return Database.FindCMIOB_Adapter2Guid(guid); }
        public CMIOB_Adapter[] GetCMIOB_AdapterList() { return Database.GetCMIOB_AdapterList(); }
        public CMIOB_ComputerExtended GetOrCreateCMIOB_ComputerExtended(Guid Guid) { return Database.GetOrCreateCMIOB_ComputerExtended(Guid); }
        public CMIOB_ComputerExtended FindCMIOB_ComputerExtended(Guid Guid) { return Database.FindCMIOB_ComputerExtended(Guid); }
        public CMIOB_ComputerExtended[] GetCMIOB_ComputerExtendedList() { return Database.GetCMIOB_ComputerExtendedList(); }
        public CMIOB_TR64Router GetOrCreateCMIOB_TR64Router(String Serialnumber) { return Database.GetOrCreateCMIOB_TR64Router(Serialnumber); }
        public CMIOB_TR64Router FindCMIOB_TR64Router(String Serialnumber) { return Database.FindCMIOB_TR64Router(Serialnumber); }
        public CMIOB_TR64Router[] GetCMIOB_TR64RouterList() { return Database.GetCMIOB_TR64RouterList(); }
        public CMIOB_Connection GetOrCreateCMIOB_Connection(ConnectionType eConnectionType, String SerialnumberOrBSSIDOrMACOrGuid) { return Database.GetOrCreateCMIOB_Connection(eConnectionType, SerialnumberOrBSSIDOrMACOrGuid); }
        public CMIOB_Connection FindCMIOB_Connection(ConnectionType eConnectionType, String SerialnumberOrBSSIDOrMACOrGuid) { return Database.FindCMIOB_Connection(eConnectionType, SerialnumberOrBSSIDOrMACOrGuid); }
        public CMIOB_Connection[] GetCMIOB_ConnectionList() { return Database.GetCMIOB_ConnectionList(); }
        public CMIOB_RASEntry GetOrCreateCMIOB_RASEntry(Guid Guid) { return Database.GetOrCreateCMIOB_RASEntry(Guid); }
        public CMIOB_RASEntry FindCMIOB_RASEntry(Guid Guid) { return Database.FindCMIOB_RASEntry(Guid); }
        public CMIOB_RASEntry[] GetCMIOB_RASEntryList() { return Database.GetCMIOB_RASEntryList(); }
        public CMIOB_WLanBssid GetOrCreateCMIOB_WLanBssid(MACAddress Bssid, string AdapterDeviceID) { return Database.GetOrCreateCMIOB_WLanBssid(Bssid, AdapterDeviceID); }
        public CMIOB_WLanBssid FindCMIOB_WLanBssid(MACAddress Bssid, string AdapterDeviceID) { return Database.FindCMIOB_WLanBssid(Bssid, AdapterDeviceID); }
        public CMIOB_WLanBssid[] GetCMIOB_WLanBssidList() { return Database.GetCMIOB_WLanBssidList(); }
        public CMIOB_WLanProfile GetOrCreateCMIOB_WLanProfile(string ProfileName, string AdapterDeviceID) { return Database.GetOrCreateCMIOB_WLanProfile(ProfileName, AdapterDeviceID); }
        public CMIOB_WLanProfile FindCMIOB_WLanProfile(string ProfileName, string AdapterDeviceID) { return Database.FindCMIOB_WLanProfile(ProfileName, AdapterDeviceID); }
        public CMIOB_WLanProfile[] GetCMIOB_WLanProfileList() { return Database.GetCMIOB_WLanProfileList(); }
        public CMIOB_UPnPDevice GetOrCreateCMIOB_UPnPDevice(String UDN) { return Database.GetOrCreateCMIOB_UPnPDevice(UDN); }
        public CMIOB_UPnPDevice FindCMIOB_UPnPDevice(String UDN) { return Database.FindCMIOB_UPnPDevice(UDN); }
        public CMIOB_UPnPDevice[] GetCMIOB_UPnPDeviceList() { return Database.GetCMIOB_UPnPDeviceList(); }
        public CMIOB_MedienCenter GetOrCreateCMIOB_MedienCenter(string userName) { return Database.GetOrCreateCMIOB_MedienCenter(userName); }
        public CMIOB_MedienCenter FindCMIOB_MedienCenter(string userName) { return Database.FindCMIOB_MedienCenter(userName); }
        public CMIOB_MedienCenter[] GetCMIOB_MedienCenterList() { return Database.GetCMIOB_MedienCenterList(); }
        public ManagerState GetState() { return Database.GetState(); }

        /// <summary>
        /// The store belongs to the service, so an agent's CleanUp only saves it.
        /// </summary>
        public void CleanUp() { Database.SaveAllCMIOBs(); }

        public ManagerState GetAlive(bool WithCallback)
        {
            ManagerState state = Database.GetAlive(WithCallback);
            if (WithCallback && OperationContext.Current != null)
                OperationContext.Current.GetCallbackChannel<IManagMIOBDatabaseCallback>().IsAlive();
            return state;
        }
    }
}
