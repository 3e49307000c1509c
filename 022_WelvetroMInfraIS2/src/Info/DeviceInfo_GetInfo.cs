using System;
using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// A router's TR-064 DeviceInfo (GetInfo) values, kept with its CMIOB_TR64Router.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class DeviceInfo_GetInfo
    {
        [DataMember(Order = 1)]
        public string ManufacturerName { get; set; }

        [DataMember(Order = 2)]
        public string ManufacturerOUI { get; set; }

        [DataMember(Order = 3)]
        public string Modelname { get; set; }

        [DataMember(Order = 4)]
        public string Description { get; set; }

        [DataMember(Order = 5)]
        public string Serialnumber { get; set; }

        [DataMember(Order = 6)]
        public string Firmwareversion { get; set; }

        [DataMember(Order = 7)]
        public string HardwareVersion { get; set; }

        [DataMember(Order = 8)]
        public string SpecVersion { get; set; }

        [DataMember(Order = 9)]
        public string ProvisioningCode { get; set; }

        [DataMember(Order = 10)]
        public long UpTime { get; set; }

        [DataMember(Order = 11)]
        public DateTime LastDataRead { get; set; }
    }
}
