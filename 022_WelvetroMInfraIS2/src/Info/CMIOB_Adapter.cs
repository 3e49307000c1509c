using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// A network adapter of this computer with its IP configuration and state, as the adapter agent
    /// reads it. One database entry per DeviceID.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class CMIOB_Adapter : CMIOB_VisibilityBaseOb, IDBHelper<CMIOB_Adapter>
    {
        public CMIOB_Adapter(string deviceID)
        {
            common_init();
            DeviceID = deviceID;
        }

        public CMIOB_Adapter()
        {
            common_init();
        }

        private void common_init()
        {
            ID = Guid.NewGuid();
            Typ = CMIOBObjectType.Adapter;
            Description = "Adapter";
            isSignaled = false;
        }

        [DataMember(Order = 1)]
        public string DeviceID { get; set; }

        [DataMember(Order = 2)]
        public Guid wmiGUID { get; set; }

        [DataMember(Order = 3)]
        public string Name { get; set; }

        [DataMember(Order = 4)]
        public string NetConnectionID { get; set; }

        [DataMember(Order = 5)]
        public string MACAddress { get; set; }

        [DataMember(Order = 6)]
        public AdapterTypeIdValues AdapterTypeID { get; set; }

        [DataMember(Order = 7)]
        public AdapterOptions AdapterOptions { get; set; }

        [DataMember(Order = 8)]
        public AdapterStateValues _AdapterState;

        [DataMember(Order = 9)]
        public AdapterStateValues _LastAdapterState;

        [DataMember(Order = 10)]
        public string[] IPAddressv4 { get; set; }

        [DataMember(Order = 11)]
        public string[] IPSubnetv4 { get; set; }

        [DataMember(Order = 12)]
        public string[] DefaultIPGatewayIPv4 { get; set; }

        [DataMember(Order = 13)]
        public string[] DNSServerIPv4 { get; set; }

        [DataMember(Order = 14)]
        public string[] IPAddressv6 { get; set; }

        [DataMember(Order = 15)]
        public string[] IPSubnetv6 { get; set; }

        [DataMember(Order = 16)]
        public string[] DefaultIPGatewayIPv6 { get; set; }

        [DataMember(Order = 17)]
        public string[] DNSServerIPv6 { get; set; }

        [DataMember(Order = 18)]
        public string DHCPServer { get; set; }

        [DataMember(Order = 19)]
        public bool DHCPEnabled { get; set; }

        [DataMember(Order = 20)]
        public long Speed { get; set; }

        /// <summary>
        /// Setting a different state keeps the old one in _LastAdapterState, so a reader of a
        /// change can see where the adapter came from.
        /// </summary>
        public AdapterStateValues AdapterState
        {
            get { return _AdapterState; }
            set
            {
                if (_AdapterState != value)
                {
                    _LastAdapterState = _AdapterState;
                    _AdapterState = value;
                }
            }
        }

        public bool IsWlan()
        {
            return (AdapterOptions & AdapterOptions.WLAN) == AdapterOptions.WLAN;
        }

        /// <summary>
        /// Collects the servers of the given kind that lie in the subnet of the adapter's own
        /// address ownIP (gateways, DNS servers and the DHCP server for mbntsvrtDynServer).
        /// Returns false when ownIP is not an address of this adapter or no server matches.
        /// </summary>
        public bool GetServerIPv4toAdapterOwnIPfromServerList(string ownIP, NetwAdapterServerTypeValues serverType, ref List<string> serverList)
        {
            serverList = new List<string>();
            int index = (IPAddressv4 == null) ? -1 : Array.IndexOf(IPAddressv4, ownIP);
            IPAddress own, mask;
            if (index < 0 || !IPAddress.TryParse(ownIP, out own))
                return false;
            if (IPSubnetv4 == null || IPSubnetv4.Length <= index || !IPAddress.TryParse(IPSubnetv4[index], out mask))
                return false;

            List<string> candidates = new List<string>();
            if (DefaultIPGatewayIPv4 != null) candidates.AddRange(DefaultIPGatewayIPv4);
            if (DNSServerIPv4 != null) candidates.AddRange(DNSServerIPv4);
            if (!string.IsNullOrEmpty(DHCPServer)) candidates.Add(DHCPServer);

            byte[] o = own.GetAddressBytes(), m = mask.GetAddressBytes();
            foreach (string candidate in candidates)
            {
                IPAddress server;
                if (!IPAddress.TryParse(candidate, out server) || serverList.Contains(candidate))
                    continue;
                byte[] s = server.GetAddressBytes();
                if (s.Length != o.Length || m.Length != o.Length)
                    continue;
                bool sameNet = true;
                for (int i = 0; i < o.Length; i++)
                {
                    if ((s[i] & m[i]) != (o[i] & m[i]))
                        sameNet = false;
                }
                if (sameNet)
                    serverList.Add(candidate);
            }
            return serverList.Count > 0;
        }

        public override string ToString()
        {
            return (DeviceID ?? "") + " " + (Name ?? "") + " " + _AdapterState.ToString();
        }

        public bool DBEqual(CMIOB_Adapter source)
        {
            return String.Equals(DeviceID, source.DeviceID);
        }

        public int Merge(CMIOB_Adapter source)
        {
            int ChangesBitMask = 0;

            wmiGUID = MergeValue(wmiGUID, source.wmiGUID, ref ChangesBitMask);
            Name = MergeValue(Name, source.Name, ref ChangesBitMask);
            NetConnectionID = MergeValue(NetConnectionID, source.NetConnectionID, ref ChangesBitMask);
            MACAddress = MergeValue(MACAddress, source.MACAddress, ref ChangesBitMask);
            AdapterTypeID = MergeValue(AdapterTypeID, source.AdapterTypeID, ref ChangesBitMask);
            AdapterOptions = MergeValue(AdapterOptions, source.AdapterOptions, ref ChangesBitMask);
            AdapterState = MergeValue(AdapterState, source.AdapterState, ref ChangesBitMask);
            IPAddressv4 = MergeValue(IPAddressv4, source.IPAddressv4, ref ChangesBitMask);
            IPSubnetv4 = MergeValue(IPSubnetv4, source.IPSubnetv4, ref ChangesBitMask);
            DefaultIPGatewayIPv4 = MergeValue(DefaultIPGatewayIPv4, source.DefaultIPGatewayIPv4, ref ChangesBitMask);
            DNSServerIPv4 = MergeValue(DNSServerIPv4, source.DNSServerIPv4, ref ChangesBitMask);
            IPAddressv6 = MergeValue(IPAddressv6, source.IPAddressv6, ref ChangesBitMask);
            IPSubnetv6 = MergeValue(IPSubnetv6, source.IPSubnetv6, ref ChangesBitMask);
            DefaultIPGatewayIPv6 = MergeValue(DefaultIPGatewayIPv6, source.DefaultIPGatewayIPv6, ref ChangesBitMask);
            DNSServerIPv6 = MergeValue(DNSServerIPv6, source.DNSServerIPv6, ref ChangesBitMask);
            DHCPServer = MergeValue(DHCPServer, source.DHCPServer, ref ChangesBitMask);
            DHCPEnabled = MergeValue(DHCPEnabled, source.DHCPEnabled, ref ChangesBitMask);
            Speed = MergeValue(Speed, source.Speed, ref ChangesBitMask);

            Merge(source, ref ChangesBitMask);

            return ChangesBitMask;
        }
    }
}
