/*
 * Turns one raw ARP table row into typed properties for serialization and display. The row arrives
 * as an index, MAC bytes, a packed IPv4 value, an entry type code and an address length.
 */
namespace Welvetro.MInfraIS2.Arp
{
    using Welvetro.MSystemHlp.Container;
    using System;
    using System.Net;
    using System.Runtime.Serialization;

    [DataContract]
    public sealed class ArpTableRow
    {
        private MACAddress _pA;
        private IPAddress _ip;
        private ArpEntryType _type;
        private int _physicalAddressLength;
        /// <summary>
        /// dwIndexArpTable has no DataMember attribute, so it is not part of the serialized
        /// contract.
        /// </summary>
        public int dwIndexArpTable;

        public ArpTableRow(int dwIndex, byte[] mac, int ip, int type, int physAddrLen)
        {
            this.dwIndexArpTable = dwIndex;
            // A six-byte address delivered in an eight-byte buffer is trimmed to its first six
            // bytes. Any other combination passes the buffer to MACAddress unchanged.
            if ((physAddrLen == 6) && (mac.Length == 8))
            {
                byte[] buffer = new byte[physAddrLen];
                for (int i = 0; i < physAddrLen; i++)
                {
                    buffer[i] = mac[i];
                }
                this.physicalAddress = new MACAddress(buffer);
            }
            else
            {
                this.physicalAddress = new MACAddress(mac);
            }
            // Casting through uint keeps addresses whose top bit is set positive. For example, -1
            // becomes 4294967295 instead of a negative long, which IPAddress(long) rejects.
            this.ipAddress = new IPAddress((long) ((uint) ip));
            this.arpEntryType = (ArpEntryType) type;
            this.physicalAddressLength = physAddrLen;
        }

        [DataMember(Order=1)]
        public MACAddress physicalAddress { get { return this._pA; } set { this._pA = value; } }
        [DataMember(Order=2)]
        public IPAddress ipAddress { get { return this._ip; } set { this._ip = value; } }
        [DataMember(Order=3)]
        public ArpEntryType arpEntryType { get { return this._type; } set { this._type = value; } }
        [DataMember(Order=4)]
        public int physicalAddressLength { get { return this._physicalAddressLength; } set { this._physicalAddressLength = value; } }

        public override string ToString()
        {
            return ("IPAddress: " + this.ipAddress.ToString() + " MACAddress: " + this.physicalAddress.ToString() + " Type: " + this.arpEntryType.ToString() + " PhyAddrLen: " + this.physicalAddressLength.ToString());
        }
    }
}
