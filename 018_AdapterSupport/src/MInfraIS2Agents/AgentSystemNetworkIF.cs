using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp.SystemNetwork;

namespace MInfraIS2Agents
{
    /// <summary>
    /// The system-network agent: reports the computer's network adapters to its clients. After
    /// Init every adapter comes once through SyncEvent, then AllSyncEventsFired; afterwards each
    /// address or availability change of the system gives a ChangeEvent per adapter that was
    /// added, removed or changed.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, Namespace = "MInfraIS2AgentsBH")]
    public sealed class AgentSystemNetworkIF : AgentBase<IAgentSystemNetwork, IAgentSystemNetworkCallback>, IAgentSystemNetwork
    {
        private readonly object syncRoot = new object();
        private readonly Dictionary<string, AdapterInfo> adapters = new Dictionary<string, AdapterInfo>();
        private bool watching;

        public AgentSystemNetworkIF()
            : base(AgentType.SystemNetwork, false)
        {
        }

        protected override ICallbackHandler<IAgentSystemNetworkCallback> CreateCallbackInstance()
        {
            return new AgentSystemNetworkCallbackHandler(this);
        }

        protected override void OnDispose()
        {
            Watch(false);
        }

        public AgentReturn Init()
        {
            AgentReturn ret = CheckInit();
            if (ret != AgentReturn.OK)
                return ret;
            AddCallback();
            SetState(AgentState.Init);
            ThreadPool.QueueUserWorkItem(delegate { Sync(); });
            return AgentReturn.OK;
        }

        public AgentReturn Cleanup()
        {
            AgentReturn ret = CheckCleanup();
            if (ret != AgentReturn.OK)
                return ret;
            Watch(false);
            SetState(AgentState.NotInit);
            return AgentReturn.OK;
        }

        public AgentReturn Pause()
        {
            AgentReturn ret = CheckPause();
            if (ret == AgentReturn.OK)
                SetState(AgentState.Paused);
            return ret;
        }

        public AgentReturn Resume()
        {
            AgentReturn ret = CheckResume();
            if (ret == AgentReturn.OK)
                SetState(AgentState.Running);
            return ret;
        }

        public AgentReturn Abort()
        {
            AgentReturn ret = CheckAbort();
            if (ret != AgentReturn.OK)
                return ret;
            Watch(false);
            SetState(AgentState.Stopped);
            return AgentReturn.OK;
        }

        public void ChangePrio(AgentPrio prio)
        {
            AddCallback();
            SetPrioSuccess(prio);
        }

        public Footprint GetFootprintTable(int label)
        {
            return new Footprint(0, 0, 0, 0, 0);
        }

        private void Sync()
        {
            try
            {
                List<AdapterInfo> current = ReadAdapters();
                lock (syncRoot)
                {
                    adapters.Clear();
                    foreach (AdapterInfo info in current)
                        adapters[info.DeviceID] = info;
                }
                foreach (AdapterInfo info in current)
                    GetCallbackInstance().SyncEvent(info);
                GetCallbackInstance().AllSyncEventsFired();
                Watch(true);
                SetState(AgentState.Running);
            }
            catch (Exception ex)
            {
                SetLastError(-1);
                MTraceBase.Trace("SystemNetwork sync failed: " + ex.Message);
            }
        }

        private void Watch(bool on)
        {
            lock (syncRoot)
            {
                if (watching == on)
                    return;
                watching = on;
            }
            try
            {
                if (on)
                {
                    NetworkChange.NetworkAddressChanged += OnNetworkChanged;
                    NetworkChange.NetworkAvailabilityChanged += OnNetworkAvailabilityChanged;
                }
                else
                {
                    NetworkChange.NetworkAddressChanged -= OnNetworkChanged;
                    NetworkChange.NetworkAvailabilityChanged -= OnNetworkAvailabilityChanged;
                }
            }
            catch (Exception ex)
            {
                MTraceBase.Trace("SystemNetwork watch: " + ex.Message);
            }
        }

        private void OnNetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            OnNetworkChanged(sender, e);
        }

        /// <summary>
        /// Compares the adapters now with the last report and sends what changed.
        /// </summary>
        private void OnNetworkChanged(object sender, EventArgs e)
        {
            List<KeyValuePair<AdapterInfo, AdapterInfo>> changed = new List<KeyValuePair<AdapterInfo, AdapterInfo>>();
            try
            {
                List<AdapterInfo> current = ReadAdapters();
                lock (syncRoot)
                {
                    foreach (AdapterInfo info in current)
                    {
                        AdapterInfo last;
                        adapters.TryGetValue(info.DeviceID, out last);
                        if (last == null || Compare(last, info) != AdapterInfoChanges.None)
                            changed.Add(new KeyValuePair<AdapterInfo, AdapterInfo>(last, info));
                        adapters[info.DeviceID] = info;
                    }
                    foreach (AdapterInfo gone in adapters.Values.Where(a => !current.Exists(c => c.DeviceID == a.DeviceID)).ToList())
                    {
                        changed.Add(new KeyValuePair<AdapterInfo, AdapterInfo>(gone, null));
                        adapters.Remove(gone.DeviceID);
                    }
                }
            }
            catch (Exception ex)
            {
                MTraceBase.Trace("SystemNetwork change: " + ex.Message);
            }
            foreach (KeyValuePair<AdapterInfo, AdapterInfo> change in changed)
            {
                if (change.Key == null)
                    GetCallbackInstance().ChangeEvent(change.Value, change.Value, AdapterInfoChanges.Added);
                else if (change.Value == null)
                    GetCallbackInstance().ChangeEvent(change.Key, change.Key, AdapterInfoChanges.Removed);
                else
                    GetCallbackInstance().ChangeEvent(change.Key, change.Value, Compare(change.Key, change.Value));
            }
        }

        private static AdapterInfoChanges Compare(AdapterInfo last, AdapterInfo act)
        {
            AdapterInfoChanges changes = AdapterInfoChanges.None;
            if (last.IsUp != act.IsUp)
                changes |= AdapterInfoChanges.State;
            if (!Same(last.IPAddressv4, act.IPAddressv4) || !Same(last.IPAddressv6, act.IPAddressv6))
                changes |= AdapterInfoChanges.IPAddress;
            if (!Same(last.DefaultIPGatewayIPv4, act.DefaultIPGatewayIPv4))
                changes |= AdapterInfoChanges.Gateway;
            if (!Same(last.DNSServerIPv4, act.DNSServerIPv4))
                changes |= AdapterInfoChanges.DNSServer;
            if (last.Name != act.Name)
                changes |= AdapterInfoChanges.Name;
            return changes;
        }

        private static bool Same(string[] a, string[] b)
        {
            return (a ?? new string[0]).SequenceEqual(b ?? new string[0]);
        }

        /// <summary>
        /// The adapters of the system without loopback and tunnels.
        /// </summary>
        private static List<AdapterInfo> ReadAdapters()
        {
            List<AdapterInfo> list = new List<AdapterInfo>();
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback || adapter.NetworkInterfaceType == NetworkInterfaceType.Tunnel)
                    continue;
                AdapterInfo info = new AdapterInfo();
                info.DeviceID = adapter.Id;
                info.Name = adapter.Name;
                info.Description = adapter.Description;
                info.MACAddress = string.Join(":", adapter.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
                info.IsUp = adapter.OperationalStatus == OperationalStatus.Up;
                info.IsWireless = adapter.NetworkInterfaceType == NetworkInterfaceType.Wireless80211;
                info.Speed = Try(() => adapter.Speed, 0L);
                IPInterfaceProperties properties = adapter.GetIPProperties();
                List<UnicastIPAddressInformation> unicast = properties.UnicastAddresses.ToList();
                info.IPAddressv4 = unicast.Where(u => u.Address.AddressFamily == AddressFamily.InterNetwork).Select(u => u.Address.ToString()).ToArray();
                info.IPSubnetv4 = unicast.Where(u => u.Address.AddressFamily == AddressFamily.InterNetwork).Select(u => Try(() => u.IPv4Mask.ToString(), string.Empty)).ToArray();
                info.IPAddressv6 = unicast.Where(u => u.Address.AddressFamily == AddressFamily.InterNetworkV6).Select(u => u.Address.ToString()).ToArray();
                info.DefaultIPGatewayIPv4 = Try(() => properties.GatewayAddresses.Where(g => g.Address.AddressFamily == AddressFamily.InterNetwork).Select(g => g.Address.ToString()).ToArray(), new string[0]);
                info.DNSServerIPv4 = Try(() => properties.DnsAddresses.Where(d => d.AddressFamily == AddressFamily.InterNetwork).Select(d => d.ToString()).ToArray(), new string[0]);
                info.DHCPEnabled = Try(() => properties.GetIPv4Properties() != null && properties.GetIPv4Properties().IsDhcpEnabled, false);
                list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// Not every platform gives every property; such a value stays at its default.
        /// </summary>
        private static T Try<T>(Func<T> read, T fallback)
        {
            try
            {
                return read();
            }
            catch (Exception)
            {
                return fallback;
            }
        }
    }
}
