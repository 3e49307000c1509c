/*
 * Computes IPv4 subnet facts from an address and a mask, and steps through host addresses in
 * round-robin order. The constructor derives the network, prefix, broadcast and first and last
 * host. It does this with 32-bit integers that hold the first octet in the high bits, so adding or
 * subtracting one steps through addresses. GetNextIP and GetPreviousIP skip addresses ending in 0
 * and the broadcast address. The Iterate members share a current address and an inclusive
 * lowest/highest window. The window starts as HostMin..HostMax and can be moved by the setters.
 */
using System;
using System.Net;

namespace MVShared.MView
{
    public class HelperIPSubnet
    {
        /// <summary>
        /// Iteration state is the current address plus an inclusive window; stepping past the
        /// window wraps back to the lowest address.
        /// </summary>
        protected IPAddress m_IterateCurrentIP;
        protected IPAddress m_IterateHighestIP;
        protected IPAddress m_IterateLowestIP;

        protected IPAddress m_SubnetMask;
        protected IPAddress m_IP;
        protected IPAddress m_Broadcast;
        protected IPAddress m_Network;
        protected int m_Prefix;

        protected IPAddress m_HostMin;
        protected IPAddress m_HostMax;

        #region " Properties "
        internal IPAddress SubnetMask { get { return m_SubnetMask; } }
        internal IPAddress IP { get { return m_IP; } }
        internal IPAddress Broadcast { get { return m_Broadcast; } }
        internal IPAddress Network { get { return m_Network; } }
        internal int Prefix { get { return m_Prefix; } }
        public IPAddress HostMin { get { return m_HostMin; } }
        public IPAddress HostMax { get { return m_HostMax; } }
        #endregion

        #region " Constructor "
        public HelperIPSubnet(IPAddress ip, IPAddress subnetmask)
        {
            m_SubnetMask = subnetmask;
            m_IP = ip;

            UInt32 uintnetwork = GetNetworkNetworkOrder(ip, subnetmask);
            int prefix = GetPrefix(subnetmask);
            UInt32 wildcard = GetWildcard(prefix);
            UInt32 broadcast = GetBroadcast(uintnetwork, wildcard);

            m_Network = UIntNetworkOrder2IP(uintnetwork);
            m_Prefix = prefix;
            m_Broadcast = UIntNetworkOrder2IP(broadcast);

            // The broadcast field must already be set here, because GetNextIP and GetPreviousIP
            // both skip that address.
            m_HostMin = GetNextIP(this.Network);
            m_HostMax = GetPreviousIP(this.Broadcast);

            m_IterateHighestIP = m_HostMax;
            m_IterateCurrentIP = m_HostMin;
            m_IterateLowestIP = m_HostMin;
        }
        #endregion

        #region " Methods "
        protected UInt32 GetBroadcast(UInt32 networkNetworkOrder, UInt32 wildcardNetworkOrder)
        {
            UInt32 ret = networkNetworkOrder | wildcardNetworkOrder;
            return ret;
        }

        /// <summary>
        /// 2^(32-prefix)-1 sets all host bits: prefix 24 gives 255, prefix 0 gives 4294967295 and
        /// prefix 32 gives 0.
        /// </summary>
        protected UInt32 GetWildcard(int prefix)
        {
            int rest = (32 - prefix);
            UInt32 wildcard = (UInt32)(Math.Pow(2.0, (double)rest) - 1);
            return wildcard;
        }

        protected UInt32 GetNetworkNetworkOrder(IPAddress ip, IPAddress sub)
        {
            UInt32 u_IP = IP2UIntNetworkOrder(ip);
            UInt32 u_Sub = IP2UIntNetworkOrder(sub);
            UInt32 network = u_IP & u_Sub;
            return network;
        }

        protected int GetPrefix(IPAddress sub)
        {
            UInt32 u = IP2UIntNetworkOrder(sub);
            if (u == (UInt32)0)
            {
                return 0;
            }

            int rest = 0;
            while ((u & 1) != (UInt32)1)
            {
                rest++;
                u = u >> 1;
            }

            int prefix = 32 - rest;
            return prefix;
        }

        protected bool IterateStillInRange(IPAddress ip)
        {
            UInt32 curr = IP2UIntNetworkOrder(ip);
            UInt32 high = IP2UIntNetworkOrder(m_IterateHighestIP);
            UInt32 low = IP2UIntNetworkOrder(m_IterateLowestIP);

            if ((curr <= high) && (curr >= low))
            {
                return true;
            }

            return false;
        }

        internal IPAddress IterateGetNextIP()
        {
            IPAddress newip = GetNextIP(m_IterateCurrentIP);

            if (!IterateStillInRange(newip))
            {
                newip = m_IterateLowestIP;
            }

            m_IterateCurrentIP = newip;

            return newip;
        }

        internal IPAddress IterateGetCurrentIP()
        {
            return m_IterateCurrentIP;
        }

        internal void IterateReset()
        {
            m_IterateCurrentIP = m_IterateLowestIP;
        }

        /// <summary>
        /// These setters do not check that the address lies in the subnet or that lowest is below
        /// highest; with lowest above highest, every step returns the lowest address.
        /// </summary>
        internal void IterateSetStartIP(IPAddress ip)
        {
            m_IterateCurrentIP = ip;
        }

        internal void IterateSetLowestIP(IPAddress ip)
        {
            m_IterateLowestIP = ip;
        }

        internal void IterateSetHighestIP(IPAddress ip)
        {
            m_IterateHighestIP = ip;
        }

        /// <summary>
        /// Walks the window from its lowest address until the wrap returns that address, starting
        /// the count at 1 for it; the default /24 window gives 254. The current address is saved as
        /// a parsed copy and restored, so counting does not move the iteration.
        /// </summary>
        internal int IterateGetIpCount()
        {
            int count = 1;

            IPAddress oldcurrentip = IPAddress.Parse(m_IterateCurrentIP.ToString());
            IterateReset();
            while (true)
            {
                IPAddress currip = IterateGetNextIP();

                if (currip.Equals(m_IterateLowestIP))
                {
                    break;
                }

                count++;
            }
            m_IterateCurrentIP = oldcurrentip;

            return count;
        }

        internal IPAddress GetNextIP(IPAddress ip)
        {
            UInt32 u = IP2UIntNetworkOrder(ip);
            u++;
            IPAddress curr = UIntNetworkOrder2IP(u);
            if ((curr.GetAddressBytes()[3] == 0) || (curr.Equals(m_Broadcast)))
            {
                // Muß aufs nächste IP geskippt werden, weil die jeweils zu überspringenden IPs entweder
                // in der letzten Stelle 0 enthalten*
                // oder
                // Broadcast entsprechen.
                curr = GetNextIP(curr);
            }

            return curr;
        }

        internal IPAddress GetPreviousIP(IPAddress ip)
        {
            UInt32 u = IP2UIntNetworkOrder(ip);
            u--;
            IPAddress curr = UIntNetworkOrder2IP(u);
            if ((curr.GetAddressBytes()[3] == 0) || (curr.Equals(m_Broadcast)))
            {
                // Muß aufs vorherige IP geskippt werden, weil die jeweils zu überspringenden IPs entweder
                // in der letzten Stelle 0 enthalten*
                // oder
                // Broadcast entsprechen.
                curr = GetPreviousIP(curr);
            }

            return curr;
        }

        /// <summary>
        /// The bounds are inclusive and come from the movable iteration window, not from the
        /// subnet's host range.
        /// </summary>
        internal bool IsIPInCurrentRange(IPAddress ip)
        {
            return IterateStillInRange(ip);
        }

        internal static UInt32 IP2UIntNetworkOrder(IPAddress ip)
        {
            UInt32 val = (UInt32)IPAddress.HostToNetworkOrder(GetIPAddress(ip));
            return val;
        }

        /// <summary>
        /// Reads only the first four address bytes and puts the first octet into the low byte.
        /// </summary>
        internal static int GetIPAddress(IPAddress IP)
        {
            byte[] data = IP.GetAddressBytes();
            UInt32 ip = (UInt32)data[3] << 24;
            ip += (UInt32)data[2] << 16;
            ip += (UInt32)data[1] << 8;
            ip += (UInt32)data[0];

            return (int) ip;
        }

        /// <summary>
        /// Reverses IP2UIntNetworkOrder: the byte swap puts the first octet back into the low byte,
        /// which is the layout the IPAddress(long) constructor reads.
        /// </summary>
        protected static IPAddress UIntNetworkOrder2IP(UInt32 ip)
        {
            uint val = (uint)IPAddress.NetworkToHostOrder((int)ip);
            IPAddress ip4 = new IPAddress(val);
            return ip4;
        }

        internal static int CompareIPs(IPAddress ip1, IPAddress ip2)
        {
            UInt32 ip1Dec = IP2UIntNetworkOrder(ip1);
            UInt32 ip2Dec = IP2UIntNetworkOrder(ip2);
            int ifReturnFails = 0;

            if (ip1Dec < ip2Dec)
                ifReturnFails = -1;
            if (ip1Dec > ip2Dec)
                ifReturnFails = +1;
            if (ip1Dec == ip2Dec)
                ifReturnFails = 0;

            return ifReturnFails;
        }
        #endregion
    }
}
