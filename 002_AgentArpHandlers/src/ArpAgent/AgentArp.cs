/*
 * Supporting types for an ARP scanning agent: an IPv4 subnet calculator with a wrapping address
 * iterator, event-argument and settings holders, and the fields and constructor of the scan
 * worker. HelperIPSubnet turns addresses into unsigned integers with the first octet most
 * significant. From an address and mask it derives the network, broadcast and usable host bounds,
 * then walks addresses between a lowest and highest bound that can be changed, wrapping back to
 * the lowest. ScanEvents declares scan and worker-status events, and WorkerEventArgs carries a
 * worker status, an error status and an optional result array. ArpWorker's constructor starts in
 * the Idle state and, when given an agent host, registers start, stop and abort capabilities and
 * an abort timeout with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using MInfraIS2Agents.ARPLib;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Arp;
using MInfraIS2Agents;

namespace ArpAgent
{
    internal sealed partial class ScanEvents
    {
        private System.Collections.Generic.List<Welvetro.MInfraIS2.Arp.IPMACEntry> listScan;
        internal ScanEvents()
        {
            CreateScanList();
        }
        /// <summary>
        /// Subscribers can observe scan start, scan end and worker status changes; like any C#
        /// event these are null until something subscribes.
        /// </summary>
        internal event System.EventHandler<ScanEventArgs> ScanStarted;
        internal event System.EventHandler<ScanEventArgs> ScanFinished;
        internal event System.EventHandler<WorkerEventArgs> WorkerStatusChanged;
        private System.Collections.Generic.List<Welvetro.MInfraIS2.Arp.IPMACEntry> ListScan
        {
            get
            {
                return listScan;
            }
            set
            {
                listScan = value;
            }
        }
    }
}
namespace MInfraIS2Agents.ARPLib {
    public sealed class HelperIPSubnet
    {
        /// <summary>
        /// Iterator state: the current address and the inclusive lowest and highest bounds. The
        /// constructor sets them to HostMin..HostMax, and the IterateSet methods can replace them
        /// without any check against the subnet.
        /// </summary>
        protected System.Net.IPAddress m_IterateCurrentIP;
        protected System.Net.IPAddress m_IterateHighestIP;
        protected System.Net.IPAddress m_IterateLowestIP;
        protected System.Net.IPAddress m_SubnetMask;
        protected System.Net.IPAddress m_IP;
        protected System.Net.IPAddress m_Broadcast;
        protected System.Net.IPAddress m_Network;
        protected int m_Prefix;
        protected System.Net.IPAddress m_HostMin;
        protected System.Net.IPAddress m_HostMax;
        public HelperIPSubnet(System.Net.IPAddress ip, System.Net.IPAddress subnetmask)
        {
            m_SubnetMask = subnetmask;
            m_IP = ip;
            uint network = GetNetworkNetworkOrder(ip, subnetmask);
            int prefix = GetPrefix(subnetmask);
            uint wildcard = GetWildcard(prefix);
            uint broadcast = GetBroadcast(network, wildcard);
            m_Network = UIntNetworkOrder2IP(network);
            m_Prefix = prefix;
            m_Broadcast = UIntNetworkOrder2IP(broadcast);
            m_HostMin = NextAddress(Network);
            m_HostMax = PreviousAddress(Broadcast);
            m_IterateHighestIP = m_HostMax;
            m_IterateCurrentIP = m_HostMin;
            m_IterateLowestIP = m_HostMin;
        }
        internal System.Net.IPAddress SubnetMask
        {
            get
            {
                return m_SubnetMask;
            }
        }
        internal System.Net.IPAddress IP
        {
            get
            {
                return m_IP;
            }
        }
        internal System.Net.IPAddress Broadcast
        {
            get
            {
                return m_Broadcast;
            }
        }
        internal System.Net.IPAddress Network
        {
            get
            {
                return m_Network;
            }
        }
        internal int Prefix
        {
            get
            {
                return m_Prefix;
            }
        }
        public System.Net.IPAddress HostMin
        {
            get
            {
                return m_HostMin;
            }
        }
        public System.Net.IPAddress HostMax
        {
            get
            {
                return m_HostMax;
            }
        }
        /// <summary>
        /// OR-ing the wildcard sets every host bit of the network, which gives the broadcast, e.g.
        /// 0xC0A80100 | 0xFF = 0xC0A801FF.
        /// </summary>
        protected uint GetBroadcast(uint networkNetworkOrder, uint wildcardNetworkOrder)
        {
            uint broadcast = networkNetworkOrder | wildcardNetworkOrder;
            return broadcast;
        }
        protected uint GetWildcard(int prefix)
        {
            int hostBits = 32 - prefix;
            // The host-bit count becomes an all-ones mask, e.g. prefix 24 gives 8 host bits and
            // 2^8 - 1 = 255.
            uint wildcard = (uint)System.Math.Pow(2d, (double)hostBits) - 1u;
            return wildcard;
        }
        protected uint GetNetworkNetworkOrder(System.Net.IPAddress ip, System.Net.IPAddress sub)
        {
            uint address = ToNetworkUInt(ip);
            uint mask = ToNetworkUInt(sub);
            uint network = address & mask;
            return network;
        }
        protected int GetPrefix(System.Net.IPAddress sub)
        {
            uint mask = ToNetworkUInt(sub);
            if (mask == 0u)
            {
                return 0;
            }
            int zeroBits = 0;
            while ((mask & 1u) != 1u)
            {
                zeroBits++;
                mask >>= 1;
            }
            int prefix = 32 - zeroBits;
            return prefix;
        }
        protected bool IterateStillInRange(System.Net.IPAddress ip)
        {
            uint address = ToNetworkUInt(ip);
            uint highest = ToNetworkUInt(m_IterateHighestIP);
            uint lowest = ToNetworkUInt(m_IterateLowestIP);
            // Both bounds are inclusive and compared as numbers in address order.
            if (address <= highest & address >= lowest)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Steps one usable address forward from the current one. Once that passes the range, it
        /// wraps to the lowest bound, so repeated calls cycle through the range without end.
        /// </summary>
        internal System.Net.IPAddress IterateNext()
        {
            System.Net.IPAddress next = NextAddress(m_IterateCurrentIP);
            if (!IterateStillInRange(next))
            {
                next = m_IterateLowestIP;
            }
            m_IterateCurrentIP = next;
            return next;
        }
        internal System.Net.IPAddress IterateCurrent()
        {
            return m_IterateCurrentIP;
        }
        internal void ResetIterator()
        {
            m_IterateCurrentIP = m_IterateLowestIP;
        }
        /// <summary>
        /// The next IterateNext call steps forward from this address, whether or not it lies inside
        /// the bounds.
        /// </summary>
        public void IterateSetStartIP(System.Net.IPAddress ip)
        {
            m_IterateCurrentIP = ip;
        }
        public void IterateSetLowestIP(System.Net.IPAddress ip)
        {
            m_IterateLowestIP = ip;
        }
        public void IterateSetHighestIP(System.Net.IPAddress ip)
        {
            m_IterateHighestIP = ip;
        }
        /// <summary>
        /// Counts the addresses in the current bounds by cycling once from the lowest bound until
        /// the walk wraps back to it, then restores the current position. Example: for
        /// 192.168.1.1..254 the count starts at 1, adds 253 for .2 through .254, then the step past
        /// .254 wraps to .1 and stops, giving 254.
        /// </summary>
        public int IterateGetIpCount()
        {
            int count = 1;
            // Keeps a separate IPAddress built from the current address's text, so the position
            // can be put back after ResetIterator and the walk move it.
            System.Net.IPAddress savedCurrent = System.Net.IPAddress.Parse(m_IterateCurrentIP.ToString());
            ResetIterator();
            while (true)
            {
                System.Net.IPAddress next = IterateNext();
                if (next.Equals(m_IterateLowestIP))
                {
                    break;
                }
                count++;
            }
            m_IterateCurrentIP = savedCurrent;
            return count;
        }
        internal System.Net.IPAddress NextAddress(System.Net.IPAddress ip)
        {
            uint value = ToNetworkUInt(ip);
            value++;
            System.Net.IPAddress next = UIntNetworkOrder2IP(value);
            if (next.GetAddressBytes()[3] == 0 || next.Equals(m_Broadcast))
            {
                next = NextAddress(next);
            }
            return next;
        }
        internal System.Net.IPAddress PreviousAddress(System.Net.IPAddress ip)
        {
            uint value = ToNetworkUInt(ip);
            value--;
            System.Net.IPAddress previous = UIntNetworkOrder2IP(value);
            if (previous.GetAddressBytes()[3] == 0 || previous.Equals(m_Broadcast))
            {
                previous = PreviousAddress(previous);
            }
            return previous;
        }
        internal bool IsInRange(System.Net.IPAddress ip)
        {
            return IterateStillInRange(ip);
        }
        internal static uint ToNetworkUInt(System.Net.IPAddress ip)
        {
            uint value = (uint)System.Net.IPAddress.HostToNetworkOrder(ToLittleEndianInt(ip));
            return value;
        }
        /// <summary>
        /// Packs the first four address bytes in reverse order, so the first octet lands in the
        /// lowest byte. Only four bytes are read, so the helpers are meant for IPv4.
        /// </summary>
        internal static int ToLittleEndianInt(System.Net.IPAddress ip)
        {
            byte[] bytes = ip.GetAddressBytes();
            uint value = (uint)bytes[3] << 24;
            value += (uint)bytes[2] << 16;
            value += (uint)bytes[1] << 8;
            value += bytes[0];
            return (int)value;
        }
        /// <summary>
        /// Reverses ToNetworkUInt: back to host order, then through the IPAddress long constructor,
        /// so a value from ToNetworkUInt round-trips to the same address.
        /// </summary>
        protected static System.Net.IPAddress UIntNetworkOrder2IP(uint ip)
        {
            uint hostOrder = (uint)System.Net.IPAddress.NetworkToHostOrder((int)ip);
            return new System.Net.IPAddress((long)hostOrder);
        }
        /// <summary>
        /// Returns -1, 0 or 1 from the numeric values, with the same ordering as
        /// IterateStillInRange.
        /// </summary>
        internal static int CompareAddresses(System.Net.IPAddress first, System.Net.IPAddress second)
        {
            uint firstValue = ToNetworkUInt(first);
            uint secondValue = ToNetworkUInt(second);
            int result = 0;
            if (firstValue < secondValue)
            {
                result = -1;
            }
            if (firstValue > secondValue)
            {
                result = 1;
            }
            if (firstValue == secondValue)
            {
                result = 0;
            }
            return result;
        }
    }
}
namespace ArpAgent
{
    /// <summary>
    /// Results is not set by the constructor and stays null until assigned.
    /// </summary>
    internal sealed class WorkerEventArgs : System.EventArgs
    {
        private MInfraIS2Agents.ARPLib.WorkerStatus workerStatus;
        private ArpTableMode workerErrorStatus;
        private Welvetro.MInfraIS2.Arp.IPMACEntry[] results;
        internal WorkerEventArgs(MInfraIS2Agents.ARPLib.WorkerStatus status, ArpTableMode errorStatus)
        {
            WorkerErrorStatus = errorStatus;
            WorkerStatus = status;
        }
        internal MInfraIS2Agents.ARPLib.WorkerStatus WorkerStatus
        {
            get
            {
                return workerStatus;
            }
            set
            {
                workerStatus = value;
            }
        }
        internal ArpTableMode WorkerErrorStatus
        {
            get
            {
                return workerErrorStatus;
            }
            set
            {
                workerErrorStatus = value;
            }
        }
        internal Welvetro.MInfraIS2.Arp.IPMACEntry[] Results
        {
            get
            {
                return results;
            }
            set
            {
                results = value;
            }
        }
        /// <summary>
        /// Joins two looked-up label strings, each followed by the matching status value.
        /// </summary>
        public override string ToString()
        {
            object[] parts = new object[4];
            parts[0] = StringLookup.bh(1295);
            parts[1] = WorkerStatus.ToString();
            parts[2] = StringLookup.bh(1322);
            parts[3] = WorkerErrorStatus;
            return string.Concat(parts);
        }
    }
    internal sealed class ScanSettings
    {
        private int sleepAfterHit;
        private int sleepAfterMiss;
        private int threadCount;
        internal ScanSettings(int sleepAfterHit, int sleepAfterMiss, int threadCount)
        {
            SleepAfterHit = sleepAfterHit;
            SleepAfterMiss = sleepAfterMiss;
            ThreadCount = threadCount;
        }
        /// <summary>
        /// Leaves both sleeps and the thread count at zero until the properties are set.
        /// </summary>
        internal ScanSettings() { }
        internal int SleepAfterHit
        {
            get
            {
                return sleepAfterHit;
            }
            set
            {
                sleepAfterHit = value;
            }
        }
        internal int SleepAfterMiss
        {
            get
            {
                return sleepAfterMiss;
            }
            set
            {
                sleepAfterMiss = value;
            }
        }
        internal int ThreadCount
        {
            get
            {
                return threadCount;
            }
            set
            {
                threadCount = value;
            }
        }
    }
    internal sealed class DefaultOptions
    {
        public DefaultOptions() {}
    }
    internal sealed partial class ArpWorker
    {
        /// <summary>
        /// Two lists of ScanTask items, one for tasks waiting to run and one for tasks in progress.
        /// </summary>
        private System.Collections.Generic.List<ScanTask> taskQueue;
        private System.Collections.Generic.List<ScanTask> activeTasks;
        private readonly MInfraIS2Agents.IAgentBaseMainProtected<Welvetro.MInfraIS2.IAgentArpCallback> agentMain;
        private Welvetro.MInfraIS2.Arp.IPMACEntry[] results;
        private bool scanRunning;
        private bool firstRun;
        private bool allowAbort;
        private System.Timers.Timer timer;
        /// <summary>
        /// Passed to the agent host as its abort timeout in the constructor; the unit is whatever
        /// SetAbortTimeout expects.
        /// </summary>
        private int abortTimeout = 30000;
        private string agentId;
        private string lastMessage;
        private Welvetro.MInfraIS2.AgentState workerState;
        private object lockObject = new object();
        /// <summary>
        /// Starts unsignaled; as an AutoResetEvent, each Set releases one waiter and then resets
        /// itself.
        /// </summary>
        private volatile System.Threading.AutoResetEvent waitEvent = new System.Threading.AutoResetEvent(false);
        /// <summary>
        /// SetWorkerState runs before the host is contacted. Capabilities and the abort timeout are
        /// only sent when agentMain is not null, so a worker built without a host skips both.
        /// </summary>
        internal ArpWorker(MInfraIS2Agents.IAgentBaseMainProtected<Welvetro.MInfraIS2.IAgentArpCallback> agentMain, string agentId)
        {
            this.agentId = agentId;
            lastMessage = string.Empty;
            this.agentMain = agentMain;
            firstRun = true;
            allowAbort = true;
            SetWorkerState(Welvetro.MInfraIS2.AgentState.Idle, true);
            if (this.agentMain != null)
            {
                this.agentMain.SetCapabilities(Welvetro.MInfraIS2.CapabilitiesFlags.Start | Welvetro.MInfraIS2.CapabilitiesFlags.Stop | Welvetro.MInfraIS2.CapabilitiesFlags.Abort);
            }
            if (this.agentMain != null)
            {
                this.agentMain.SetAbortTimeout(abortTimeout);
            }
            results = null;
            scanRunning = false;
        }
        /// <summary>
        /// Creates a fresh unsignaled event if the field has been cleared, so callers never get
        /// null.
        /// </summary>
        private System.Threading.AutoResetEvent WaitEvent
        {
            get
            {
                if (waitEvent == null)
                {
                    waitEvent = new System.Threading.AutoResetEvent(false);
                }
                return waitEvent;
            }
        }
        internal Welvetro.MInfraIS2.AgentState WorkerStatusProp
        {
            get
            {
                return workerState;
            }
            set
            {
                workerState = value;
            }
        }
        /// <summary>
        /// Delegate shapes used within the worker: one receives a single IP/MAC entry, the other
        /// tests an agent state.
        /// </summary>
        private delegate void ResultCallback(Welvetro.MInfraIS2.Arp.IPMACEntry args);
        private delegate bool StateFilter(Welvetro.MInfraIS2.AgentState state);
    }
}
