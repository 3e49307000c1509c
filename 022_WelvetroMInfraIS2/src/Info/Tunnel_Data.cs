/*
 * Holds tunnel status, bonding mode, bandwidth and last error; a router counts as hybrid while it
 * holds one of these, and MergeTunnel_Data merges the four fields.
 */
using System;
using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    [DataContract]
    [Serializable]
    public sealed class Tunnel_Data
    {
        public Tunnel_Data()
        {

        }

        #region Properties

        [DataMember(Order = 1)]
        public String Status { get; set; }

        [DataMember(Order = 2)]
        public String BondingMode { get; set; }

        [DataMember(Order = 3)]
        public uint AvailableBW { get; set; }

        [DataMember(Order = 4)]
        public String LastErrorInfo { get; set; }

        #endregion

    }

}
