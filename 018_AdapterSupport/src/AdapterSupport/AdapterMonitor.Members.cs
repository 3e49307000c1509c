using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using MInfraIS2Agents;
using MInfraIS2Core;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.SystemNetwork;

namespace AdapterSupport
{
    /// <summary>
    /// Keeps the adapters the system-network agent reports as CMIOB_Adapter objects and runs one
    /// adapter agent per adapter; it is the callback end of those agents.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    internal sealed partial class AdapterMonitor
    {
        /// <summary>
        /// Takes in a report of the system-network agent: the adapter object is updated in the
        /// database, a new adapter is announced to the host, a changed one goes to its agent.
        /// </summary>
        internal void Update(AdapterInfo last, AdapterInfo act, AdapterInfoChanges changes)
        {
            if (this.disposed || act == null)
                return;
            CMIOB_Adapter adapter = this.database.GetOrCreateCMIOB_Adapter(act.DeviceID);
            Fill(adapter, act, changes);
            this.dbWorker.InfoCMIOB_AdapterChange(adapter);
            UpdateLanConnection(adapter);

            bool removed = (changes & AdapterInfoChanges.Removed) != 0;
            bool added;
            AdapterSnapshot snapshot;
            lock (this.snapshotsLock)
            {
                added = !this.snapshots.TryGetValue(act.DeviceID, out snapshot);
                snapshot.previous = snapshot.adapter;
                snapshot.adapter = adapter;
                snapshot.changes = changes;
                if (removed)
                    this.snapshots.Remove(act.DeviceID);
                else
                    this.snapshots[act.DeviceID] = snapshot;
            }
            if (removed)
            {
                Close(snapshot.proxy);
                this.host.NotifyAdaptersChanged();
            }
            else if (added)
            {
                this.host.RegisterAdapters();
            }
            else
            {
                if (snapshot.proxy != null)
                {
                    try
                    {
                        snapshot.proxy.ChangeEvent(adapter, snapshot.previous, changes, IPAddressesChange.None);
                    }
                    catch (Exception ex)
                    {
                        Trace("ChangeEvent " + act.DeviceID + ": " + ex.Message);
                    }
                }
                this.host.NotifyAdaptersChanged();
            }
        }

        private static void Fill(CMIOB_Adapter adapter, AdapterInfo info, AdapterInfoChanges changes)
        {
            Guid guid;
            if (Guid.TryParse(info.DeviceID, out guid))
                adapter.wmiGUID = guid;
            adapter.Name = info.Description;
            adapter.NetConnectionID = info.Name;
            adapter.MACAddress = info.MACAddress;
            adapter.AdapterOptions = info.IsWireless ? AdapterOptions.WLAN : AdapterOptions.LAN;
            adapter.IPAddressv4 = info.IPAddressv4;
            adapter.IPSubnetv4 = info.IPSubnetv4;
            adapter.DefaultIPGatewayIPv4 = info.DefaultIPGatewayIPv4;
            adapter.DNSServerIPv4 = info.DNSServerIPv4;
            adapter.IPAddressv6 = info.IPAddressv6;
            adapter.DHCPEnabled = info.DHCPEnabled;
            adapter.Speed = info.Speed;
            if ((changes & AdapterInfoChanges.Removed) != 0)
                adapter.AdapterState = AdapterStateValues.Removed;
            else if (!info.IsUp)
                adapter.AdapterState = AdapterStateValues.Disconnected;
            else
                adapter.AdapterState = (info.IPAddressv4 != null && info.IPAddressv4.Any(a => !string.IsNullOrEmpty(a))) ? AdapterStateValues.Connected : AdapterStateValues.Up;
        }

        /// <summary>
        /// The LAN connection of a wired adapter, keyed by its DeviceID: it carries the adapter's
        /// state, so a removed or unplugged adapter's connection no longer reads as connected.
        /// </summary>
        private void UpdateLanConnection(CMIOB_Adapter adapter)
        {
            if (adapter.IsWlan())
                return;
            using (DBCMIOBTransactions2<CMIOB_Connection>.LockTable(CMIOB_Connection.ComputeMD5Hash(ConnectionType.Local, adapter.DeviceID), "AdapterMonitor"))
            {
                CMIOB_Connection connection = adapter.AdapterState == AdapterStateValues.Removed
                    ? this.database.FindCMIOB_Connection(ConnectionType.Local, adapter.DeviceID)
                    : this.database.GetOrCreateCMIOB_Connection(ConnectionType.Local, adapter.DeviceID);
                if (connection == null)
                    return;
                connection.WLANorRtrDeviceID = adapter.DeviceID;
                connection.AdapterGUID = adapter.wmiGUID;
                connection.LanAdapterState = adapter.AdapterState;
                this.dbWorker.InfoCMIOB_ConnectionChange(connection);
            }
        }

        /// <summary>
        /// Starts an adapter agent for every adapter that has none and hands it its adapter.
        /// </summary>
        internal void StartAgents(string clientDataRootPath, int prio)
        {
            List<string> waiting;
            lock (this.snapshotsLock)
            {
                if (this.snapshots == null)
                    return;
                waiting = this.snapshots.Where(s => s.Value.proxy == null).Select(s => s.Key).ToList();
            }
            foreach (string deviceID in waiting)
            {
                IAgentAdapter proxy = null;
                try
                {
                    proxy = InProcFactory.GenerateHostWithProxy<AgentAdapterIF, IAgentAdapter>(this);
                    proxy.Init();
                    proxy.ChangePrio(new AgentPrio(prio));
                    AdapterSnapshot snapshot;
                    lock (this.snapshotsLock)
                    {
                        if (!this.snapshots.TryGetValue(deviceID, out snapshot))
                        {
                            Close(proxy);
                            continue;
                        }
                        snapshot.proxy = proxy;
                        this.snapshots[deviceID] = snapshot;
                    }
                    proxy.StartScan(snapshot.adapter, snapshot.previous, snapshot.changes, clientDataRootPath);
                }
                catch (Exception ex)
                {
                    Trace("Adapter agent for " + deviceID + " not started: " + ex.Message);
                }
            }
        }

        internal string[] DeviceIDs
        {
            get
            {
                lock (this.snapshotsLock)
                {
                    return this.snapshots == null ? new string[0] : this.snapshots.Keys.ToArray();
                }
            }
        }

        internal IAgentAdapter GetAgent(string deviceID)
        {
            lock (this.snapshotsLock)
            {
                AdapterSnapshot snapshot;
                return (this.snapshots != null && deviceID != null && this.snapshots.TryGetValue(deviceID, out snapshot)) ? snapshot.proxy : null;
            }
        }

        internal void SetPriority(int prio)
        {
            foreach (string deviceID in DeviceIDs)
            {
                IAgentAdapter proxy = GetAgent(deviceID);
                try
                {
                    if (proxy != null)
                        proxy.ChangePrio(new AgentPrio(prio));
                }
                catch (Exception ex)
                {
                    Trace("ChangePrio " + deviceID + ": " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Aborts, cleans up and closes the agent of the adapter.
        /// </summary>
        internal void StopAgent(string deviceID)
        {
            IAgentAdapter proxy;
            lock (this.snapshotsLock)
            {
                AdapterSnapshot snapshot;
                if (this.snapshots == null || !this.snapshots.TryGetValue(deviceID, out snapshot) || snapshot.proxy == null)
                    return;
                proxy = snapshot.proxy;
                snapshot.proxy = null;
                this.snapshots[deviceID] = snapshot;
            }
            try
            {
                proxy.Abort();
                proxy.Cleanup();
            }
            catch (Exception ex)
            {
                Trace("Stop " + deviceID + ": " + ex.Message);
            }
            Close(proxy);
        }

        private void Close(IAgentAdapter proxy)
        {
            if (proxy == null)
                return;
            try
            {
                InProcFactory.CloseProxy(proxy);
            }
            catch (Exception ex)
            {
                Trace("Close: " + ex.Message);
            }
        }

        #region IAgentAdapterCallback
        /// <summary>
        /// A device an adapter agent found: it is kept in the database and the list of this monitor.
        /// </summary>
        public void IPMacResult(IPMacResult IPMacResult)
        {
            if (this.disposed || IPMacResult == null || IPMacResult.IPMac == null || IPMacResult.IPMac.Mac == null)
                return;
            CMIOB_IPMac ipMac = this.database.GetOrCreateCMIOB_IPMac(IPMacResult.IPMac.Mac, MACAddress.Null);
            if (IPMacResult.IPMac.Ip != null)
                ipMac.IPAddress = IPMacResult.IPMac.Ip.ToString();
            this.dbWorker.InfoCMIOB_IPMacChange(ipMac);
            lock (this.ipMacsLock)
            {
                if (this.ipMacs == null)
                    this.ipMacs = new List<CMIOB_IPMac>();
                this.ipMacs.RemoveAll(i => i.MacHash == ipMac.MacHash);
                this.ipMacs.Add(ipMac);
            }
        }

        public void ScanErrors(int error)
        {
            Trace("Scan error " + error.ToString());
        }

        public void AdapterCountChange(string AdapterDeviceID, bool add)
        {
            Trace("Adapter " + AdapterDeviceID + (add ? " added" : " removed"));
        }

        public void StateChanged(StateChange e)
        {
            Trace("Agent " + e.AgentID + " " + e.actState.ToString());
        }

        public void PrioChanged(PrioChange e)
        {
        }

        public void IsAlive()
        {
        }
        #endregion

        private static void Trace(string text)
        {
            OutputHelper.WriteLine("AdapterMonitor: " + text);
        }
    }
}
