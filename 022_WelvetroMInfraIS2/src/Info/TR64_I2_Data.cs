/*
 * Carries the WAN IP and DSL PPP connection status for a router record, merged value by value by
 * the router's MergeTR64_I2_Data.
 */
using System;
using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    [DataContract]
    [Serializable]
    public sealed class TR64_I2_Data
    {
        public TR64_I2_Data()
        {

        }

        #region Properties

        [DataMember(Order = 1)]
        public TR64_I2_IP_CONNECTION_STATUS Status_WAN_IP { get; set; }

        [DataMember(Order = 1)]
        public RTR_CONNECTION_STATUS Status_DSL_PPP { get; set; }

        #endregion

    }
}
