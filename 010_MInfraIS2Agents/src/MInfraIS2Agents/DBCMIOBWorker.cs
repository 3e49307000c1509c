using System;
using AgentInternals;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;

namespace MInfraIS2Agents
{
    /// <summary>
    /// An agent's access to the CMIOB database and its change signals, over its own client of the
    /// management host (AgentInternals.ManagMIOBClient). StartManagMIOBs names the client and opens
    /// its channels, StopManagMIOBs closes them; GetStatistics tells the client's call counts.
    /// </summary>
    public sealed class DBCMIOBWorker : IManagMIOBDatabase, IManagMIOBSignals
    {
        public delegate void RefCMIOBChanged<T>(T cmiob);

        private readonly ManagMIOBClient client = new ManagMIOBClient();

        public void StartManagMIOBs(string name)
        {
            client.StartManagMIOBs(name);
        }

        public void StopManagMIOBs()
        {
            client.StopManagMIOBs();
        }

        /// <summary>
        /// True once both channels to the host are open (or the host said it is initialised).
        /// </summary>
        public bool IsInited()
        {
            return client.IsInitialized;
        }

        public string GetStatistics()
        {
            return client.GetStatistics();
        }

        #region IManagMIOBDatabase

        public void SaveAllCMIOBs()
        {
            ((IManagMIOBDatabase)client).SaveAllCMIOBs();
        }

        public CMIOB_IPMac GetOrCreateCMIOB_IPMac(MACAddress MacAddress, MACAddress MACAddressNBUnitID)
        {
            return ((IManagMIOBDatabase)client).GetOrCreateCMIOB_IPMac(MacAddress, MACAddressNBUnitID);
        }

        public CMIOB_IPMac FindCMIOB_IPMac(MACAddress MacAddress, MACAddress MACAddressNBUnitID)
        {
            return ((IManagMIOBDatabase)client).FindCMIOB_IPMac(MacAddress, MACAddressNBUnitID);
        }

        public CMIOB_IPMac[] GetCMIOB_IPMacList()
        {
            return ((IManagMIOBDatabase)client).GetCMIOB_IPMacList();
        }

        public CMIOB_IPMac[] FindCMIOB_IPMac4IP(String Ip)
        {
            return ((IManagMIOBDatabase)client).FindCMIOB_IPMac4IP(Ip);
        }

        public CMIOB_Adapter GetOrCreateCMIOB_Adapter(String DeviceID)
        {
            return ((IManagMIOBDatabase)client).GetOrCreateCMIOB_Adapter(DeviceID);
        }

        public CMIOB_Adapter FindCMIOB_Adapter(String DeviceID)
        {
            return ((IManagMIOBDatabase)client).FindCMIOB_Adapter(DeviceID);
        }

        public CMIOB_Adapter FindCMIOB_Adapter2Guid(Guid guid)
        {
            return ((IManagMIOBDatabase)client).FindCMIOB_Adapter2Guid(guid);
        }

        public CMIOB_Adapter[] GetCMIOB_AdapterList()
        {
            return ((IManagMIOBDatabase)client).GetCMIOB_AdapterList();
        }

        public CMIOB_ComputerExtended GetOrCreateCMIOB_ComputerExtended(Guid Guid)
        {
            return ((IManagMIOBDatabase)client).GetOrCreateCMIOB_ComputerExtended(Guid);
        }

        public CMIOB_ComputerExtended FindCMIOB_ComputerExtended(Guid Guid)
        {
            return ((IManagMIOBDatabase)client).FindCMIOB_ComputerExtended(Guid);
        }

        public CMIOB_ComputerExtended[] GetCMIOB_ComputerExtendedList()
        {
            return ((IManagMIOBDatabase)client).GetCMIOB_ComputerExtendedList();
        }

        public CMIOB_TR64Router GetOrCreateCMIOB_TR64Router(String Serialnumber)
        {
            return ((IManagMIOBDatabase)client).GetOrCreateCMIOB_TR64Router(Serialnumber);
        }

        public CMIOB_TR64Router FindCMIOB_TR64Router(String Serialnumber)
        {
            return ((IManagMIOBDatabase)client).FindCMIOB_TR64Router(Serialnumber);
        }

        public CMIOB_TR64Router[] GetCMIOB_TR64RouterList()
        {
            return ((IManagMIOBDatabase)client).GetCMIOB_TR64RouterList();
        }

        public CMIOB_Connection GetOrCreateCMIOB_Connection(ConnectionType eConnectionType, String SerialnumberOrBSSIDOrMACOrGuid)
        {
            return ((IManagMIOBDatabase)client).GetOrCreateCMIOB_Connection(eConnectionType, SerialnumberOrBSSIDOrMACOrGuid);
        }

        public CMIOB_Connection FindCMIOB_Connection(ConnectionType eConnectionType, String SerialnumberOrBSSIDOrMACOrGuid)
        {
            return ((IManagMIOBDatabase)client).FindCMIOB_Connection(eConnectionType, SerialnumberOrBSSIDOrMACOrGuid);
        }

        public CMIOB_Connection[] GetCMIOB_ConnectionList()
        {
            return ((IManagMIOBDatabase)client).GetCMIOB_ConnectionList();
        }

        public CMIOB_RASEntry GetOrCreateCMIOB_RASEntry(Guid Guid)
        {
            return ((IManagMIOBDatabase)client).GetOrCreateCMIOB_RASEntry(Guid);
        }

        public CMIOB_RASEntry FindCMIOB_RASEntry(Guid Guid)
        {
            return ((IManagMIOBDatabase)client).FindCMIOB_RASEntry(Guid);
        }

        public CMIOB_RASEntry[] GetCMIOB_RASEntryList()
        {
            return ((IManagMIOBDatabase)client).GetCMIOB_RASEntryList();
        }

        public CMIOB_WLanBssid GetOrCreateCMIOB_WLanBssid(MACAddress Bssid, string AdapterDeviceID)
        {
            return ((IManagMIOBDatabase)client).GetOrCreateCMIOB_WLanBssid(Bssid, AdapterDeviceID);
        }

        public CMIOB_WLanBssid FindCMIOB_WLanBssid(MACAddress Bssid, string AdapterDeviceID)
        {
            return ((IManagMIOBDatabase)client).FindCMIOB_WLanBssid(Bssid, AdapterDeviceID);
        }

        public CMIOB_WLanBssid[] GetCMIOB_WLanBssidList()
        {
            return ((IManagMIOBDatabase)client).GetCMIOB_WLanBssidList();
        }

        public CMIOB_WLanProfile GetOrCreateCMIOB_WLanProfile(string ProfileName, string AdapterDeviceID)
        {
            return ((IManagMIOBDatabase)client).GetOrCreateCMIOB_WLanProfile(ProfileName, AdapterDeviceID);
        }

        public CMIOB_WLanProfile FindCMIOB_WLanProfile(string ProfileName, string AdapterDeviceID)
        {
            return ((IManagMIOBDatabase)client).FindCMIOB_WLanProfile(ProfileName, AdapterDeviceID);
        }

        public CMIOB_WLanProfile[] GetCMIOB_WLanProfileList()
        {
            return ((IManagMIOBDatabase)client).GetCMIOB_WLanProfileList();
        }

        public CMIOB_UPnPDevice GetOrCreateCMIOB_UPnPDevice(String UDN)
        {
            return ((IManagMIOBDatabase)client).GetOrCreateCMIOB_UPnPDevice(UDN);
        }

        public CMIOB_UPnPDevice FindCMIOB_UPnPDevice(String UDN)
        {
            return ((IManagMIOBDatabase)client).FindCMIOB_UPnPDevice(UDN);
        }

        public CMIOB_UPnPDevice[] GetCMIOB_UPnPDeviceList()
        {
            return ((IManagMIOBDatabase)client).GetCMIOB_UPnPDeviceList();
        }

        public CMIOB_MedienCenter GetOrCreateCMIOB_MedienCenter(string userName)
        {
            return ((IManagMIOBDatabase)client).GetOrCreateCMIOB_MedienCenter(userName);
        }

        public CMIOB_MedienCenter FindCMIOB_MedienCenter(string userName)
        {
            return ((IManagMIOBDatabase)client).FindCMIOB_MedienCenter(userName);
        }

        public CMIOB_MedienCenter[] GetCMIOB_MedienCenterList()
        {
            return ((IManagMIOBDatabase)client).GetCMIOB_MedienCenterList();
        }

        public void CleanUp()
        {
            ((IManagMIOBDatabase)client).CleanUp();
        }

        ManagerState IManagMIOBDatabase.GetAlive(bool WithCallback)
        {
            return ((IManagMIOBDatabase)client).GetAlive(WithCallback);
        }

        ManagerState IManagMIOBDatabase.GetState()
        {
            return ((IManagMIOBDatabase)client).GetState();
        }

        #endregion

        #region IManagMIOBSignals

        public void InfoCMIOB_AdapterChange(CMIOB_Adapter CMIOB_Adapter)
        {
            ((IManagMIOBSignals)client).InfoCMIOB_AdapterChange(CMIOB_Adapter);
        }

        public void InfoCMIOB_IPMacChange(CMIOB_IPMac CMIOB_IPMac)
        {
            ((IManagMIOBSignals)client).InfoCMIOB_IPMacChange(CMIOB_IPMac);
        }

        public void InfoCMIOB_ComputerExtendedChange(CMIOB_ComputerExtended CMIOB_ComputerExtended)
        {
            ((IManagMIOBSignals)client).InfoCMIOB_ComputerExtendedChange(CMIOB_ComputerExtended);
        }

        public void InfoCMIOB_ConnectionChange(CMIOB_Connection CMIOB_Connection)
        {
            ((IManagMIOBSignals)client).InfoCMIOB_ConnectionChange(CMIOB_Connection);
        }

        public void InfoCMIOB_TR64RouterChange(CMIOB_TR64Router CMIOB_TR64Router)
        {
            ((IManagMIOBSignals)client).InfoCMIOB_TR64RouterChange(CMIOB_TR64Router);
        }

        public void InfoCMIOB_RASEntryChange(CMIOB_RASEntry CMIOB_RASEntry)
        {
            ((IManagMIOBSignals)client).InfoCMIOB_RASEntryChange(CMIOB_RASEntry);
        }

        public void InfoCMIOB_WLanBssidChange(CMIOB_WLanBssid CMIOB_WLanBssid)
        {
            ((IManagMIOBSignals)client).InfoCMIOB_WLanBssidChange(CMIOB_WLanBssid);
        }

        public void InfoCMIOB_WLanProfileChange(CMIOB_WLanProfile CMIOB_WLanProfile)
        {
            ((IManagMIOBSignals)client).InfoCMIOB_WLanProfileChange(CMIOB_WLanProfile);
        }

        public void InfoCMIOB_UPnPDeviceChange(CMIOB_UPnPDevice CMIOB_UPnPDevice)
        {
            ((IManagMIOBSignals)client).InfoCMIOB_UPnPDeviceChange(CMIOB_UPnPDevice);
        }

        public void InfoCMIOB_MedienCenterChange(CMIOB_MedienCenter CMIOB_MedienCenter)
        {
            ((IManagMIOBSignals)client).InfoCMIOB_MedienCenterChange(CMIOB_MedienCenter);
        }

        ManagerState IManagMIOBSignals.GetState()
        {
            return ((IManagMIOBSignals)client).GetState();
        }

        ManagerState IManagMIOBSignals.GetAlive(bool WithCallback, ServiceState ServiceState)
        {
            return ((IManagMIOBSignals)client).GetAlive(WithCallback, ServiceState);
        }

        #endregion

    }
}
