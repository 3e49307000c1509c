using System;
using System.IO;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using MInfraIS2Mgmt.MIOBDatabase;

namespace MInfraIS2Mgmt.Runtime
{
    /// <summary>
    /// The CMIOB database: one store per kind below the root folder. Objects the agents hand in
    /// through Save are merged into the stores, and every new, changed or deleted object is
    /// signalled to the clients through Managers.MIOBSignals.
    /// </summary>
    internal sealed partial class PersistenceManager
    {
        internal string RootPath { get; private set; }

        internal void Init(string rootPath)
        {
            try
            {
                RootPath = rootPath;
                Directory.CreateDirectory(rootPath);
                AdapterDatabase = new BasePersistent<CMIOB_Adapter, string>(rootPath, "Adapter", o => o.DeviceID);
                TR64RouterDatabase = new BasePersistent<CMIOB_TR64Router, string>(rootPath, "TR64Router", o => o.Serialnumber);
                WLanBssidDatabase = new BasePersistent<CMIOB_WLanBssid, String>(rootPath, "WLanBssid", o => o.DevIDBssidMD5Hash_Key);
                IPMacDatabase = new BasePersistent<CMIOB_IPMac, String>(rootPath, "IPMac", o => o.MacHash);
                ComputerExtendedDatabase = new BasePersistent<CMIOB_ComputerExtended, Guid>(rootPath, "ComputerExtended", o => o.Guid);
                ConnectionDatabase = new BasePersistent<CMIOB_Connection, String>(rootPath, "Connection", o => o.eConnectionTypeSNrOrBSSIDOrMACOrRuidHash);
                RASEntryDatabase = new BasePersistent<CMIOB_RASEntry, Guid>(rootPath, "RasEntry", o => o.Guid);
                WLanProfileDatabase = new BasePersistent<CMIOB_WLanProfile, String>(rootPath, "WLanProfile", o => o.DevIDNameMD5Hash_Key);
                UPnPDeviceDatabase = new BasePersistent<CMIOB_UPnPDevice, String>(rootPath, "UPnPDevice", o => o.UDN);
                MedienCenterDatabase = new BasePersistent<CMIOB_MedienCenter, String>(rootPath, "MedienCenter", o => o.userName);
                AdapterDatabase.Load();
                TR64RouterDatabase.Load();
                WLanBssidDatabase.Load();
                IPMacDatabase.Load();
                ComputerExtendedDatabase.Load();
                ConnectionDatabase.Load();
                RASEntryDatabase.Load();
                WLanProfileDatabase.Load();
                UPnPDeviceDatabase.Load();
                MedienCenterDatabase.Load();
                State = ManagerState.Init;
            }
            catch (Exception ex)
            {
                State = ManagerState.Error;
                OutputHelper.WriteLine("CMIOB database at " + rootPath + " not opened: " + ex.ToString());
            }
        }

        private T GetOrCreate<T, TKey>(BasePersistent<T, TKey> database, TKey key, Func<T> create)
            where T : CMIOB_BaseOb, IDBHelper<T>, new()
        {
            bool created;
            T ob = database.GetOrCreate(key, create, out created);
            if (created)
                Signal(SignalTyp.NewData, ob);
            return ob;
        }

        private void Save<T, TKey>(BasePersistent<T, TKey> database, T ob)
            where T : CMIOB_BaseOb, IDBHelper<T>, new()
        {
            if (ob == null)
                return;
            T stored;
            SignalTyp? typ = database.Save(ob, out stored);
            if (typ.HasValue)
                Signal(typ.Value, stored);
        }

        private void Signal(SignalTyp typ, CMIOB_BaseOb ob)
        {
            if (_isdebug)
                OutputHelper.WriteLine("CMIOB " + typ.ToString() + ": " + ob.ToString());
            MIOBSignals.ManagMIOBSignalsImpl signals = Managers.MIOBSignals;
            if (signals != null)
                signals.Signal(typ, ob);
        }

        #region IMioDatabase4Signal
        public void Save(CMIOB_Adapter cMIOB_Adapter) { Save(AdapterDatabase, cMIOB_Adapter); }
        public void Save(CMIOB_IPMac cMIOB_IPMac) { Save(IPMacDatabase, cMIOB_IPMac); }
        public void Save(CMIOB_ComputerExtended cMIOB_ComputerExtended) { Save(ComputerExtendedDatabase, cMIOB_ComputerExtended); }
        public void Save(CMIOB_Connection CMIOB_Connection) { Save(ConnectionDatabase, CMIOB_Connection); }
        public void Save(CMIOB_TR64Router CMIOB_TR64Router) { Save(TR64RouterDatabase, CMIOB_TR64Router); }
        public void Save(CMIOB_RASEntry CMIOB_RASEntry) { Save(RASEntryDatabase, CMIOB_RASEntry); }
        public void Save(CMIOB_WLanBssid CMIOB_WLanBssid) { Save(WLanBssidDatabase, CMIOB_WLanBssid); }
        public void Save(CMIOB_WLanProfile CMIOB_WLanProfile) { Save(WLanProfileDatabase, CMIOB_WLanProfile); }
        public void Save(CMIOB_UPnPDevice CMIOB_UPnPDevice) { Save(UPnPDeviceDatabase, CMIOB_UPnPDevice); }
        public void Save(CMIOB_MedienCenter CMIOB_MedienCenter) { Save(MedienCenterDatabase, CMIOB_MedienCenter); }
        #endregion

        #region IManagMIOBDatabase
        public void SaveAllCMIOBs()
        {
            AdapterDatabase.SaveAll();
            TR64RouterDatabase.SaveAll();
            WLanBssidDatabase.SaveAll();
            IPMacDatabase.SaveAll();
            ComputerExtendedDatabase.SaveAll();
            ConnectionDatabase.SaveAll();
            RASEntryDatabase.SaveAll();
            WLanProfileDatabase.SaveAll();
            UPnPDeviceDatabase.SaveAll();
            MedienCenterDatabase.SaveAll();
        }

        public CMIOB_IPMac GetOrCreateCMIOB_IPMac(MACAddress MacAddress, MACAddress MACAddressNBUnitID)
        {
            return GetOrCreate(IPMacDatabase, CMIOB_IPMac.ComputeMD5Hash(MacAddress, MACAddressNBUnitID), () => new CMIOB_IPMac(MacAddress, MACAddressNBUnitID));
        }

        public CMIOB_IPMac FindCMIOB_IPMac(MACAddress MacAddress, MACAddress MACAddressNBUnitID)
        {
            return IPMacDatabase.Find(CMIOB_IPMac.ComputeMD5Hash(MacAddress, MACAddressNBUnitID));
        }

        public CMIOB_IPMac[] GetCMIOB_IPMacList() { return IPMacDatabase.List(); }

        public CMIOB_IPMac[] FindCMIOB_IPMac4IP(String Ip)
        {
            return IPMacDatabase.FindAll(o => o.IPAddress == Ip);
        }

        public CMIOB_Adapter GetOrCreateCMIOB_Adapter(String DeviceID)
        {
            return GetOrCreate(AdapterDatabase, DeviceID, () => new CMIOB_Adapter(DeviceID));
        }

        public CMIOB_Adapter FindCMIOB_Adapter(String DeviceID) { return AdapterDatabase.Find(DeviceID); }

        public CMIOB_Adapter FindCMIOB_Adapter2Guid(Guid guid)
        {
            CMIOB_Adapter[] found = AdapterDatabase.FindAll(o => o.ID == guid);
            return found.Length > 0 ? found[0] : null;
        }

        public CMIOB_Adapter[] GetCMIOB_AdapterList() { return AdapterDatabase.List(); }

        public CMIOB_ComputerExtended GetOrCreateCMIOB_ComputerExtended(Guid Guid)
        {
            return GetOrCreate(ComputerExtendedDatabase, Guid, () => new CMIOB_ComputerExtended(Guid));
        }

        public CMIOB_ComputerExtended FindCMIOB_ComputerExtended(Guid Guid) { return ComputerExtendedDatabase.Find(Guid); }

        public CMIOB_ComputerExtended[] GetCMIOB_ComputerExtendedList() { return ComputerExtendedDatabase.List(); }

        public CMIOB_TR64Router GetOrCreateCMIOB_TR64Router(String Serialnumber)
        {
            return GetOrCreate(TR64RouterDatabase, Serialnumber, () => new CMIOB_TR64Router(Serialnumber));
        }

        public CMIOB_TR64Router FindCMIOB_TR64Router(String Serialnumber) { return TR64RouterDatabase.Find(Serialnumber); }

        public CMIOB_TR64Router[] GetCMIOB_TR64RouterList() { return TR64RouterDatabase.List(); }

        public CMIOB_Connection GetOrCreateCMIOB_Connection(ConnectionType eConnectionType, String SerialnumberOrBSSIDOrMACOrGuid)
        {
            return GetOrCreate(ConnectionDatabase, CMIOB_Connection.ComputeMD5Hash(eConnectionType, SerialnumberOrBSSIDOrMACOrGuid),
                () => new CMIOB_Connection(eConnectionType, SerialnumberOrBSSIDOrMACOrGuid));
        }

        public CMIOB_Connection FindCMIOB_Connection(ConnectionType eConnectionType, String SerialnumberOrBSSIDOrMACOrGuid)
        {
            return ConnectionDatabase.Find(CMIOB_Connection.ComputeMD5Hash(eConnectionType, SerialnumberOrBSSIDOrMACOrGuid));
        }

        public CMIOB_Connection[] GetCMIOB_ConnectionList() { return ConnectionDatabase.List(); }

        public CMIOB_RASEntry GetOrCreateCMIOB_RASEntry(Guid Guid)
        {
            return GetOrCreate(RASEntryDatabase, Guid, () => new CMIOB_RASEntry(Guid));
        }

        public CMIOB_RASEntry FindCMIOB_RASEntry(Guid Guid) { return RASEntryDatabase.Find(Guid); }

        public CMIOB_RASEntry[] GetCMIOB_RASEntryList() { return RASEntryDatabase.List(); }

        public CMIOB_WLanBssid GetOrCreateCMIOB_WLanBssid(MACAddress Bssid, string AdapterDeviceID)
        {
            return GetOrCreate(WLanBssidDatabase, CMIOB_WLanBssid.ComputeMD5Hash(Bssid, AdapterDeviceID), () => new CMIOB_WLanBssid(Bssid, AdapterDeviceID));
        }

        public CMIOB_WLanBssid FindCMIOB_WLanBssid(MACAddress Bssid, string AdapterDeviceID)
        {
            return WLanBssidDatabase.Find(CMIOB_WLanBssid.ComputeMD5Hash(Bssid, AdapterDeviceID));
        }

        public CMIOB_WLanBssid[] GetCMIOB_WLanBssidList() { return WLanBssidDatabase.List(); }

        public CMIOB_WLanProfile GetOrCreateCMIOB_WLanProfile(string ProfileName, string AdapterDeviceID)
        {
            return GetOrCreate(WLanProfileDatabase, CMIOB_WLanProfile.ComputeMD5Hash(ProfileName, AdapterDeviceID), () => new CMIOB_WLanProfile(ProfileName, AdapterDeviceID));
        }

        public CMIOB_WLanProfile FindCMIOB_WLanProfile(string ProfileName, string AdapterDeviceID)
        {
            return WLanProfileDatabase.Find(CMIOB_WLanProfile.ComputeMD5Hash(ProfileName, AdapterDeviceID));
        }

        public CMIOB_WLanProfile[] GetCMIOB_WLanProfileList() { return WLanProfileDatabase.List(); }

        public CMIOB_UPnPDevice GetOrCreateCMIOB_UPnPDevice(String UDN)
        {
            return GetOrCreate(UPnPDeviceDatabase, UDN, () => new CMIOB_UPnPDevice(UDN));
        }

        public CMIOB_UPnPDevice FindCMIOB_UPnPDevice(String UDN) { return UPnPDeviceDatabase.Find(UDN); }

        public CMIOB_UPnPDevice[] GetCMIOB_UPnPDeviceList() { return UPnPDeviceDatabase.List(); }

        public CMIOB_MedienCenter GetOrCreateCMIOB_MedienCenter(string userName)
        {
            return GetOrCreate(MedienCenterDatabase, userName, () => new CMIOB_MedienCenter(userName));
        }

        public CMIOB_MedienCenter FindCMIOB_MedienCenter(string userName) { return MedienCenterDatabase.Find(userName); }

        public CMIOB_MedienCenter[] GetCMIOB_MedienCenterList() { return MedienCenterDatabase.List(); }

        public void CleanUp()
        {
            if (State != ManagerState.Init)
                return;
            AdapterDatabase.CleanUp();
            TR64RouterDatabase.CleanUp();
            WLanBssidDatabase.CleanUp();
            IPMacDatabase.CleanUp();
            ComputerExtendedDatabase.CleanUp();
            ConnectionDatabase.CleanUp();
            RASEntryDatabase.CleanUp();
            WLanProfileDatabase.CleanUp();
            UPnPDeviceDatabase.CleanUp();
            MedienCenterDatabase.CleanUp();
            State = ManagerState.NotInitialized;
        }

        public ManagerState GetAlive(bool WithCallback) { return State; }

        public ManagerState GetState() { return State; }
        #endregion
    }
}
