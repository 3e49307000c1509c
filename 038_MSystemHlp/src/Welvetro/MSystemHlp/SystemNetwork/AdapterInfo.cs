using System.Runtime.Serialization;

namespace Welvetro.MSystemHlp.SystemNetwork
{
    /// <summary>
    /// One network adapter as the system-network agent reports it to its callback.
    /// </summary>
    [DataContract]
    public sealed class AdapterInfo
    {
        [DataMember(Order = 1)]
        public string DeviceID { get; set; }

        [DataMember(Order = 2)]
        public string Name { get; set; }

        [DataMember(Order = 3)]
        public string Description { get; set; }

        [DataMember(Order = 4)]
        public string MACAddress { get; set; }

        [DataMember(Order = 5)]
        public bool IsUp { get; set; }

        [DataMember(Order = 6)]
        public bool IsWireless { get; set; }

        [DataMember(Order = 7)]
        public long Speed { get; set; }

        [DataMember(Order = 8)]
        public bool DHCPEnabled { get; set; }

        [DataMember(Order = 9)]
        public string[] IPAddressv4 { get; set; }

        [DataMember(Order = 10)]
        public string[] IPSubnetv4 { get; set; }

        [DataMember(Order = 11)]
        public string[] DefaultIPGatewayIPv4 { get; set; }

        [DataMember(Order = 12)]
        public string[] DNSServerIPv4 { get; set; }

        [DataMember(Order = 13)]
        public string[] IPAddressv6 { get; set; }
    }
}
