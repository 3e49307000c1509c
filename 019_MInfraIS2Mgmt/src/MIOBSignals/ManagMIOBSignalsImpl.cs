using System;
using System.Collections.Generic;
using System.Linq;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;

namespace MInfraIS2Mgmt.MIOBSignals
{
    /// <summary>
    /// The service's signal hub: changed objects sent by the agents are saved into the CMIOB
    /// database, and what the database reports as new, changed or deleted goes to every registered
    /// client whose mask selects that kind. Service state changes go to all clients.
    /// </summary>
    public sealed class ManagMIOBSignalsImpl : IManagMIOBSignals
    {
        private sealed class Client
        {
            public IClientInfoCallback Callback;
            public CMIOBObjectMask Mask = CMIOBObjectMask.All;
        }

        private readonly Dictionary<Guid, Client> clients = new Dictionary<Guid, Client>();

        public int ClientCount
        {
            get { lock (clients) return clients.Count; }
        }

        public void AddClient(Guid id, IClientInfoCallback callback)
        {
            lock (clients)
            {
                clients[id] = new Client { Callback = callback };
            }
        }

        public bool RemoveClient(Guid id)
        {
            lock (clients)
            {
                return clients.Remove(id);
            }
        }

        public CommonReturn SelectMask(Guid id, CMIOBObjectMask mask)
        {
            lock (clients)
            {
                Client client;
                if (!clients.TryGetValue(id, out client))
                    return CommonReturn.Unexpected;
                client.Mask = mask;
                return CommonReturn.CommonReturn_OK;
            }
        }

        private IClientInfoCallback[] Select(CMIOBObjectMask kind)
        {
            lock (clients)
            {
                return clients.Values.Where(c => (c.Mask & kind) != 0).Select(c => c.Callback).ToArray();
            }
        }

        /// <summary>
        /// Sends the object to the clients that selected its kind (mask bit 1 &lt;&lt; Typ).
        /// </summary>
        public void Signal(SignalTyp typ, CMIOB_BaseOb ob)
        {
            foreach (IClientInfoCallback callback in Select((CMIOBObjectMask)(1 << (int)ob.Typ)))
            {
                try
                {
                    switch (ob)
                    {
                        case CMIOB_Adapter o: callback.InfoCMIOB_Adapter(typ, o); break;
                        case CMIOB_IPMac o: callback.InfoCMIOB_IPMac(typ, o); break;
                        case CMIOB_ComputerExtended o: callback.InfoCMIOB_ComputerExtended(typ, o); break;
                        case CMIOB_Connection o: callback.InfoCMIOB_Connection(typ, o); break;
                        case CMIOB_TR64Router o: callback.InfoCMIOB_TR64Router(typ, o); break;
                        case CMIOB_RASEntry o: callback.InfoCMIOB_RASEntry(typ, o); break;
                        case CMIOB_WLanBssid o: callback.InfoCMIOB_WLanBssid(typ, o); break;
                        case CMIOB_WLanProfile o: callback.InfoCMIOB_WLanProfile(typ, o); break;
                        case CMIOB_UPnPDevice o: callback.InfoCMIOB_UPnPDevice(typ, o); break;
                        case CMIOB_MedienCenter o: callback.InfoCMIOB_MedienCenter(typ, o); break;
                    }
                }
                catch (Exception ex)
                {
                    OutputHelper.WriteLine("MIOBSignals: " + typ.ToString() + " " + ob.ToString() + " not sent: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Sends the service state to every client, or asks them to report alive.
        /// </summary>
        public void SignalServiceState(ServiceState state, bool requestAlive)
        {
            if (requestAlive)
                SignalAll(callback => callback.RequestAlive(state));
            else
                SignalAll(callback => callback.InfoServiceState(SignalTyp.Changed, state));
        }

        /// <summary>
        /// Hands a callback call (state, command, upgrade progress) to every client.
        /// </summary>
        public void SignalAll(Action<IClientInfoCallback> send)
        {
            IClientInfoCallback[] callbacks;
            lock (clients)
            {
                callbacks = clients.Values.Select(c => c.Callback).ToArray();
            }
            foreach (IClientInfoCallback callback in callbacks)
            {
                try
                {
                    send(callback);
                }
                catch (Exception ex)
                {
                    OutputHelper.WriteLine("MIOBSignals: client signal not sent: " + ex.Message);
                }
            }
        }

        #region IManagMIOBSignals
        public void InfoCMIOB_AdapterChange(CMIOB_Adapter CMIOB_Adapter) { Managers.MioDatabase4Signal.Save(CMIOB_Adapter); }
        public void InfoCMIOB_IPMacChange(CMIOB_IPMac CMIOB_IPMac) { Managers.MioDatabase4Signal.Save(CMIOB_IPMac); }
        public void InfoCMIOB_ComputerExtendedChange(CMIOB_ComputerExtended CMIOB_ComputerExtended) { Managers.MioDatabase4Signal.Save(CMIOB_ComputerExtended); }
        public void InfoCMIOB_ConnectionChange(CMIOB_Connection CMIOB_Connection) { Managers.MioDatabase4Signal.Save(CMIOB_Connection); }
        public void InfoCMIOB_TR64RouterChange(CMIOB_TR64Router CMIOB_TR64Router) { Managers.MioDatabase4Signal.Save(CMIOB_TR64Router); }
        public void InfoCMIOB_RASEntryChange(CMIOB_RASEntry CMIOB_RASEntry) { Managers.MioDatabase4Signal.Save(CMIOB_RASEntry); }
        public void InfoCMIOB_WLanBssidChange(CMIOB_WLanBssid CMIOB_WLanBssid) { Managers.MioDatabase4Signal.Save(CMIOB_WLanBssid); }
        public void InfoCMIOB_WLanProfileChange(CMIOB_WLanProfile CMIOB_WLanProfile) { Managers.MioDatabase4Signal.Save(CMIOB_WLanProfile); }
        public void InfoCMIOB_UPnPDeviceChange(CMIOB_UPnPDevice CMIOB_UPnPDevice) { Managers.MioDatabase4Signal.Save(CMIOB_UPnPDevice); }
        public void InfoCMIOB_MedienCenterChange(CMIOB_MedienCenter CMIOB_MedienCenter) { Managers.MioDatabase4Signal.Save(CMIOB_MedienCenter); }

        public ManagerState GetState()
        {
            return Managers.MioDatabase4Signal != null ? ManagerState.Init : ManagerState.NotInit;
        }

        public ManagerState GetAlive(bool WithCallback, ServiceState ServiceState)
        {
            return GetState();
        }
        #endregion
    }
}
