/*
 * Holds the LTE link values (rates, network, cell, signal, SIM and service status) that form one
 * optional part of a router record, merged field by field by the router's MergeLTE_Data. The SIM
 * check reads only SIMIMSI and SIM_GroupID.
 */
using System;
using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    [DataContract]
    [Serializable]
    public sealed class LTE_Data
    {
        public LTE_Data()
        {

        }

        #region Properties

        [DataMember(Order = 1)]
        public String CurrentUpstreamRate { get; set; }

        [DataMember(Order = 2)]
        public String CurrentDownstreamRate { get; set; }

        [DataMember(Order = 3)]
        public String RegisteredNetwork { get; set; }

        [DataMember(Order = 4)]
        public String CellID { get; set; }

        [DataMember(Order = 5)]
        public int SignalQuality { get; set; }

        [DataMember(Order = 6)]
        public int SignalStrengthRaw { get; set; }

        [DataMember(Order = 7)]
        public int SignalStrengthPercent { get; set; }

        [DataMember(Order = 8)]
        public String SIM_Status { get; set; }

        [DataMember(Order = 9)]
        public String LTE_Status { get; set; }

        [DataMember(Order = 10)]
        public Boolean LTE_Enable { get; set; }

        [DataMember(Order = 11)]
        public String SIMIMSI { get; set; }

        [DataMember(Order = 12)]
        public String SIM_GroupID { get; set; }

        [DataMember(Order = 13)]
        public String ServiceStatus { get; set; }

        /// <summary>
        /// Returns true only when SIMIMSI is longer than six characters, starts with "262", has
        /// "01" or "02" as its fourth and fifth characters, and SIM_GroupID is exactly "80E0" or
        /// "8048". For example, IMSI "262021234567" with group "8048" passes, while the same IMSI
        /// with group "80E1" or an empty group fails.
        /// </summary>
        public bool Is_LTE_SIMCARD_TELEKOM()
        {
            bool isOK = false;

            if (String.IsNullOrEmpty(SIMIMSI))
                return false;
            
            if (SIMIMSI.Length > 6 && "262" == SIMIMSI.Substring(0, 3))
            {
                string strnetworkcode = SIMIMSI.Substring(3, 2);
                if ("01" == strnetworkcode || "02" == strnetworkcode)
                {
                    if (String.IsNullOrEmpty(SIM_GroupID))
                        return false;

                    if ("80E0" == SIM_GroupID || "8048" == SIM_GroupID)
                    {
                        isOK = true;
                    }
                }
            }

            return isOK;
        }

        /// <summary>
        /// Gives the same result as the check above.
        /// </summary>
        public bool Is_LTE_SIMCARD_BRIRENIX() { return Is_LTE_SIMCARD_TELEKOM(); }
        #endregion

    }
}
