using System;
using System.ServiceModel;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;

namespace AgentInternals
{
    /// <summary>
    /// The calls of the four interfaces: database and signal calls go to the host's channels (none
    /// while no proxy factory is registered: the call then answers null) and are counted by kind;
    /// a call the channel fails is counted as well and answers null, and the next call rebuilds the
    /// channel. The host's callbacks mark this client initialised.
    /// </summary>
    internal sealed partial class ManagMIOBClient
    {
        private enum CallKind { Ini, Get, Set, Cmd }

        private static int s_AgentCount;

        /// <summary>
        /// Names this client (e.g. "UPnPi-WrkDbs[ab12]") and opens both channels; a second start
        /// drops the channels of the first.
        /// </summary>
        internal void StartManagMIOBs(string name)
        {
            lock (connectLock)
            {
                if (myAgentIsHostDataChannel != null || myAgentIsHostSignalChannel != null)
                {
                    CloseChannels();
                    myFullchannelReinits++;
                }
                myAgentIsHostPropertyName = name;
                myAgentID = System.Threading.Interlocked.Increment(ref s_AgentCount);
                IManagMIOBDatabase data = DataChannel;
                IManagMIOBSignals signals = SignalChannel;
                myAgentIsHostInitialized = (data != null) && (signals != null);
            }
        }

        internal void StopManagMIOBs()
        {
            lock (connectLock)
            {
                CloseChannels();
                myAgentIsHostInitialized = false;
                myAgentCleanups++;
            }
        }

        internal bool IsInitialized
        {
            get { return myAgentIsHostInitialized; }
        }

        internal string GetStatistics()
        {
            return string.Format("{0} #{1} init={2} calls ini/get/set/cmd={3}/{4}/{5}/{6} exceptions={7} ({8}/{9}/{10}/{11}) reinits data/signal/full={12}/{13}/{14} cleanups={15}",
                myAgentIsHostPropertyName, myAgentID, myAgentIsHostInitialized,
                myAgentCallCounterIni, myAgentCallCounterGet, myAgentCallCounterSet, myAgentCallCounterCmd,
                myAgentExCounter, myAgentExCounterIni, myAgentExCounterGet, myAgentExCounterSet, myAgentExCounterCmd,
                myDatachannelReinits, mySignalchannelReinits, myFullchannelReinits, myAgentCleanups);
        }

        private void CloseChannels()
        {
            try
            {
                DataChannel = null;
            }
            catch (CommunicationException)
            {
                myAgentIsHostDataChannel = null;
            }
            catch (TimeoutException)
            {
                myAgentIsHostDataChannel = null;
            }
            try
            {
                SignalChannel = null;
            }
            catch (CommunicationException)
            {
                myAgentIsHostSignalChannel = null;
            }
            catch (TimeoutException)
            {
                myAgentIsHostSignalChannel = null;
            }
        }

        private T OnData<T>(CallKind kind, Func<IManagMIOBDatabase, T> call)
        {
            T result = default(T);
            OnData(kind, delegate(IManagMIOBDatabase c) { result = call(c); });
            return result;
        }

        private void OnData(CallKind kind, Action<IManagMIOBDatabase> call)
        {
            Count(kind);
            try
            {
                IManagMIOBDatabase channel = DataChannel;
                if (channel != null)
                    call(channel);
            }
            catch (CommunicationException)
            {
                CountException(kind);
            }
            catch (TimeoutException)
            {
                CountException(kind);
            }
            catch (ObjectDisposedException)
            {
                CountException(kind);
            }
        }

        private T OnSignal<T>(CallKind kind, Func<IManagMIOBSignals, T> call)
        {
            T result = default(T);
            OnSignal(kind, delegate(IManagMIOBSignals c) { result = call(c); });
            return result;
        }

        private void OnSignal(CallKind kind, Action<IManagMIOBSignals> call)
        {
            Count(kind);
            try
            {
                IManagMIOBSignals channel = SignalChannel;
                if (channel != null)
                    call(channel);
            }
            catch (CommunicationException)
            {
                CountException(kind);
            }
            catch (TimeoutException)
            {
                CountException(kind);
            }
            catch (ObjectDisposedException)
            {
                CountException(kind);
            }
        }

        private void Count(CallKind kind)
        {
            switch (kind)
            {
                case CallKind.Ini: System.Threading.Interlocked.Increment(ref myAgentCallCounterIni); break;
                case CallKind.Get: System.Threading.Interlocked.Increment(ref myAgentCallCounterGet); break;
                case CallKind.Set: System.Threading.Interlocked.Increment(ref myAgentCallCounterSet); break;
                default: System.Threading.Interlocked.Increment(ref myAgentCallCounterCmd); break;
            }
        }

        private void CountException(CallKind kind)
        {
            System.Threading.Interlocked.Increment(ref myAgentExCounter);
            switch (kind)
            {
                case CallKind.Ini: System.Threading.Interlocked.Increment(ref myAgentExCounterIni); break;
                case CallKind.Get: System.Threading.Interlocked.Increment(ref myAgentExCounterGet); break;
                case CallKind.Set: System.Threading.Interlocked.Increment(ref myAgentExCounterSet); break;
                default: System.Threading.Interlocked.Increment(ref myAgentExCounterCmd); break;
            }
        }

        #region IManagMIOBDatabaseCallback, IManagMIOBSignalsCallback

        public void IsInited(ManagerState State)
        {
            myAgentIsHostInitialized = (ManagerState.Init == State);
        }

        public void IsAlive()
        {
        }

        #endregion

        #region IManagMIOBDatabase

        public void SaveAllCMIOBs()
        {
            OnData(CallKind.Cmd, delegate(IManagMIOBDatabase c) { c.SaveAllCMIOBs(); });
        }

        public CMIOB_IPMac GetOrCreateCMIOB_IPMac(MACAddress MacAddress, MACAddress MACAddressNBUnitID)
        {
            return OnData<CMIOB_IPMac>(CallKind.Ini, delegate(IManagMIOBDatabase c) { return c.GetOrCreateCMIOB_IPMac(MacAddress, MACAddressNBUnitID); });
        }

        public CMIOB_IPMac FindCMIOB_IPMac(MACAddress MacAddress, MACAddress MACAddressNBUnitID)
        {
            return OnData<CMIOB_IPMac>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.FindCMIOB_IPMac(MacAddress, MACAddressNBUnitID); });
        }

        public CMIOB_IPMac[] GetCMIOB_IPMacList()
        {
            return OnData<CMIOB_IPMac[]>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.GetCMIOB_IPMacList(); });
        }

        public CMIOB_IPMac[] FindCMIOB_IPMac4IP(String Ip)
        {
            return OnData<CMIOB_IPMac[]>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.FindCMIOB_IPMac4IP(Ip); });
        }

        public CMIOB_Adapter GetOrCreateCMIOB_Adapter(String DeviceID)
        {
            return OnData<CMIOB_Adapter>(CallKind.Ini, delegate(IManagMIOBDatabase c) { return c.GetOrCreateCMIOB_Adapter(DeviceID); });
        }

        public CMIOB_Adapter FindCMIOB_Adapter(String DeviceID)
        {
            return OnData<CMIOB_Adapter>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.FindCMIOB_Adapter(DeviceID); });
        }

        public CMIOB_Adapter FindCMIOB_Adapter2Guid(Guid guid)
        {
            return OnData<CMIOB_Adapter>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.FindCMIOB_Adapter2Guid(guid); });
        }

        public CMIOB_Adapter[] GetCMIOB_AdapterList()
        {
            return OnData<CMIOB_Adapter[]>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.GetCMIOB_AdapterList(); });
        }

        public CMIOB_ComputerExtended GetOrCreateCMIOB_ComputerExtended(Guid Guid)
        {
            return OnData<CMIOB_ComputerExtended>(CallKind.Ini, delegate(IManagMIOBDatabase c) { return c.GetOrCreateCMIOB_ComputerExtended(Guid); });
        }

        public CMIOB_ComputerExtended FindCMIOB_ComputerExtended(Guid Guid)
        {
            return OnData<CMIOB_ComputerExtended>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.FindCMIOB_ComputerExtended(Guid); });
        }

        public CMIOB_ComputerExtended[] GetCMIOB_ComputerExtendedList()
        {
            return OnData<CMIOB_ComputerExtended[]>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.GetCMIOB_ComputerExtendedList(); });
        }

        public CMIOB_TR64Router GetOrCreateCMIOB_TR64Router(String Serialnumber)
        {
            return OnData<CMIOB_TR64Router>(CallKind.Ini, delegate(IManagMIOBDatabase c) { return c.GetOrCreateCMIOB_TR64Router(Serialnumber); });
        }

        public CMIOB_TR64Router FindCMIOB_TR64Router(String Serialnumber)
        {
            return OnData<CMIOB_TR64Router>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.FindCMIOB_TR64Router(Serialnumber); });
        }

        public CMIOB_TR64Router[] GetCMIOB_TR64RouterList()
        {
            return OnData<CMIOB_TR64Router[]>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.GetCMIOB_TR64RouterList(); });
        }

        public CMIOB_Connection GetOrCreateCMIOB_Connection(ConnectionType eConnectionType, String SerialnumberOrBSSIDOrMACOrGuid)
        {
            return OnData<CMIOB_Connection>(CallKind.Ini, delegate(IManagMIOBDatabase c) { return c.GetOrCreateCMIOB_Connection(eConnectionType, SerialnumberOrBSSIDOrMACOrGuid); });
        }

        public CMIOB_Connection FindCMIOB_Connection(ConnectionType eConnectionType, String SerialnumberOrBSSIDOrMACOrGuid)
        {
            return OnData<CMIOB_Connection>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.FindCMIOB_Connection(eConnectionType, SerialnumberOrBSSIDOrMACOrGuid); });
        }

        public CMIOB_Connection[] GetCMIOB_ConnectionList()
        {
            return OnData<CMIOB_Connection[]>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.GetCMIOB_ConnectionList(); });
        }

        public CMIOB_RASEntry GetOrCreateCMIOB_RASEntry(Guid Guid)
        {
            return OnData<CMIOB_RASEntry>(CallKind.Ini, delegate(IManagMIOBDatabase c) { return c.GetOrCreateCMIOB_RASEntry(Guid); });
        }

        public CMIOB_RASEntry FindCMIOB_RASEntry(Guid Guid)
        {
            return OnData<CMIOB_RASEntry>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.FindCMIOB_RASEntry(Guid); });
        }

        public CMIOB_RASEntry[] GetCMIOB_RASEntryList()
        {
            return OnData<CMIOB_RASEntry[]>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.GetCMIOB_RASEntryList(); });
        }

        public CMIOB_WLanBssid GetOrCreateCMIOB_WLanBssid(MACAddress Bssid, string AdapterDeviceID)
        {
            return OnData<CMIOB_WLanBssid>(CallKind.Ini, delegate(IManagMIOBDatabase c) { return c.GetOrCreateCMIOB_WLanBssid(Bssid, AdapterDeviceID); });
        }

        public CMIOB_WLanBssid FindCMIOB_WLanBssid(MACAddress Bssid, string AdapterDeviceID)
        {
            return OnData<CMIOB_WLanBssid>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.FindCMIOB_WLanBssid(Bssid, AdapterDeviceID); });
        }

        public CMIOB_WLanBssid[] GetCMIOB_WLanBssidList()
        {
            return OnData<CMIOB_WLanBssid[]>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.GetCMIOB_WLanBssidList(); });
        }

        public CMIOB_WLanProfile GetOrCreateCMIOB_WLanProfile(string ProfileName, string AdapterDeviceID)
        {
            return OnData<CMIOB_WLanProfile>(CallKind.Ini, delegate(IManagMIOBDatabase c) { return c.GetOrCreateCMIOB_WLanProfile(ProfileName, AdapterDeviceID); });
        }

        public CMIOB_WLanProfile FindCMIOB_WLanProfile(string ProfileName, string AdapterDeviceID)
        {
            return OnData<CMIOB_WLanProfile>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.FindCMIOB_WLanProfile(ProfileName, AdapterDeviceID); });
        }

        public CMIOB_WLanProfile[] GetCMIOB_WLanProfileList()
        {
            return OnData<CMIOB_WLanProfile[]>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.GetCMIOB_WLanProfileList(); });
        }

        public CMIOB_UPnPDevice GetOrCreateCMIOB_UPnPDevice(String UDN)
        {
            return OnData<CMIOB_UPnPDevice>(CallKind.Ini, delegate(IManagMIOBDatabase c) { return c.GetOrCreateCMIOB_UPnPDevice(UDN); });
        }

        public CMIOB_UPnPDevice FindCMIOB_UPnPDevice(String UDN)
        {
            return OnData<CMIOB_UPnPDevice>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.FindCMIOB_UPnPDevice(UDN); });
        }

        public CMIOB_UPnPDevice[] GetCMIOB_UPnPDeviceList()
        {
            return OnData<CMIOB_UPnPDevice[]>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.GetCMIOB_UPnPDeviceList(); });
        }

        public CMIOB_MedienCenter GetOrCreateCMIOB_MedienCenter(string userName)
        {
            return OnData<CMIOB_MedienCenter>(CallKind.Ini, delegate(IManagMIOBDatabase c) { return c.GetOrCreateCMIOB_MedienCenter(userName); });
        }

        public CMIOB_MedienCenter FindCMIOB_MedienCenter(string userName)
        {
            return OnData<CMIOB_MedienCenter>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.FindCMIOB_MedienCenter(userName); });
        }

        public CMIOB_MedienCenter[] GetCMIOB_MedienCenterList()
        {
            return OnData<CMIOB_MedienCenter[]>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.GetCMIOB_MedienCenterList(); });
        }

        public void CleanUp()
        {
            OnData(CallKind.Cmd, delegate(IManagMIOBDatabase c) { c.CleanUp(); });
        }

        ManagerState IManagMIOBDatabase.GetAlive(bool WithCallback)
        {
            return OnData<ManagerState>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.GetAlive(WithCallback); });
        }

        ManagerState IManagMIOBDatabase.GetState()
        {
            return OnData<ManagerState>(CallKind.Get, delegate(IManagMIOBDatabase c) { return c.GetState(); });
        }

        #endregion

        #region IManagMIOBSignals

        public void InfoCMIOB_AdapterChange(CMIOB_Adapter CMIOB_Adapter)
        {
            OnSignal(CallKind.Set, delegate(IManagMIOBSignals c) { c.InfoCMIOB_AdapterChange(CMIOB_Adapter); });
        }

        public void InfoCMIOB_IPMacChange(CMIOB_IPMac CMIOB_IPMac)
        {
            OnSignal(CallKind.Set, delegate(IManagMIOBSignals c) { c.InfoCMIOB_IPMacChange(CMIOB_IPMac); });
        }

        public void InfoCMIOB_ComputerExtendedChange(CMIOB_ComputerExtended CMIOB_ComputerExtended)
        {
            OnSignal(CallKind.Set, delegate(IManagMIOBSignals c) { c.InfoCMIOB_ComputerExtendedChange(CMIOB_ComputerExtended); });
        }

        public void InfoCMIOB_ConnectionChange(CMIOB_Connection CMIOB_Connection)
        {
            OnSignal(CallKind.Set, delegate(IManagMIOBSignals c) { c.InfoCMIOB_ConnectionChange(CMIOB_Connection); });
        }

        public void InfoCMIOB_TR64RouterChange(CMIOB_TR64Router CMIOB_TR64Router)
        {
            OnSignal(CallKind.Set, delegate(IManagMIOBSignals c) { c.InfoCMIOB_TR64RouterChange(CMIOB_TR64Router); });
        }

        public void InfoCMIOB_RASEntryChange(CMIOB_RASEntry CMIOB_RASEntry)
        {
            OnSignal(CallKind.Set, delegate(IManagMIOBSignals c) { c.InfoCMIOB_RASEntryChange(CMIOB_RASEntry); });
        }

        public void InfoCMIOB_WLanBssidChange(CMIOB_WLanBssid CMIOB_WLanBssid)
        {
            OnSignal(CallKind.Set, delegate(IManagMIOBSignals c) { c.InfoCMIOB_WLanBssidChange(CMIOB_WLanBssid); });
        }

        public void InfoCMIOB_WLanProfileChange(CMIOB_WLanProfile CMIOB_WLanProfile)
        {
            OnSignal(CallKind.Set, delegate(IManagMIOBSignals c) { c.InfoCMIOB_WLanProfileChange(CMIOB_WLanProfile); });
        }

        public void InfoCMIOB_UPnPDeviceChange(CMIOB_UPnPDevice CMIOB_UPnPDevice)
        {
            OnSignal(CallKind.Set, delegate(IManagMIOBSignals c) { c.InfoCMIOB_UPnPDeviceChange(CMIOB_UPnPDevice); });
        }

        public void InfoCMIOB_MedienCenterChange(CMIOB_MedienCenter CMIOB_MedienCenter)
        {
            OnSignal(CallKind.Set, delegate(IManagMIOBSignals c) { c.InfoCMIOB_MedienCenterChange(CMIOB_MedienCenter); });
        }

        ManagerState IManagMIOBSignals.GetState()
        {
            return OnSignal<ManagerState>(CallKind.Get, delegate(IManagMIOBSignals c) { return c.GetState(); });
        }

        ManagerState IManagMIOBSignals.GetAlive(bool WithCallback, ServiceState ServiceState)
        {
            return OnSignal<ManagerState>(CallKind.Get, delegate(IManagMIOBSignals c) { return c.GetAlive(WithCallback, ServiceState); });
        }

        #endregion

    }
}
