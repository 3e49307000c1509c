/*
 * Holds WLAN settings, the two entry lists and the read time for one router status; the router's
 * MergeRouterStatusExtData compares the lists as strings, element by element.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    [DataContract]
    [Serializable]
    public sealed class RouterStatusExtData
    {
        public RouterStatusExtData()
        {

        }

        #region Properties

        [DataMember(Order = 1)]
        public String WLANBeacon { get; set; }

        [DataMember(Order = 2)]
        public String WLANBSSID { get; set; }

        [DataMember(Order = 3)]
        public String WLANSSID { get; set; }

        [DataMember(Order = 4)]
        public System.Boolean WLANEnabled { get; set; }

        /// <summary>
        /// Untyped lists; the router's merge casts each element to String.
        /// </summary>
        [DataMember(Order = 5)]
        public ArrayList NotVoIPEntries { get; set; }

        [DataMember(Order = 6)]
        public ArrayList VoIPEntries { get; set; }

        [DataMember(Order = 7)]
        public DateTime LastDataRead { get; set; }

        #endregion

    }
}
