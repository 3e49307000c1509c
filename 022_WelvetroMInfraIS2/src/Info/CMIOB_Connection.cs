using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.WLAN;

namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// A connection of this computer: LAN, WLAN, RAS dial-up, a router's WAN link, the internet
    /// reachability check or a mobile router's URL connection. One database entry per type and
    /// identifier (router serial number, BSSID, MAC or RAS entry GUID); the key is the MD5 hash of
    /// both. Only the fields of its type are filled.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class CMIOB_Connection : CMIOB_VisibilityBaseOb, IDBHelper<CMIOB_Connection>
    {
        public CMIOB_Connection(ConnectionType eConnectionType, string serialnumberOrBSSIDOrMACOrGuid)
        {
            common_init();
            this.eConnectionType = eConnectionType;
            eConnectionTypeSNrOrBSSIDOrMACOrRuidHash = ComputeMD5Hash(eConnectionType, serialnumberOrBSSIDOrMACOrGuid);
        }

        public CMIOB_Connection()
        {
            common_init();
        }

        private void common_init()
        {
            ID = Guid.NewGuid();
            Typ = CMIOBObjectType.Connection;
            Description = "Connection";
            isSignaled = false;
        }

        [DataMember(Order = 1)]
        public ConnectionType eConnectionType { get; set; }

        [DataMember(Order = 2)]
        public string eConnectionTypeSNrOrBSSIDOrMACOrRuidHash { get; set; }

        [DataMember(Order = 3)]
        public Guid AdapterGUID { get; set; }

        [DataMember(Order = 4)]
        public AdapterStateValues LanAdapterState { get; set; }

        [DataMember(Order = 5)]
        public WlanConnectionState WLANConnectedState { get; set; }

        [DataMember(Order = 6)]
        public string WLANorRtrDeviceID { get; set; }

        [DataMember(Order = 7)]
        public string WLANSSID { get; set; }

        [DataMember(Order = 8)]
        public string LastWLANSSID { get; set; }

        [DataMember(Order = 9)]
        public string WLANProfile { get; set; }

        [DataMember(Order = 10)]
        public MACAddress WLANBSSID_Key { get; set; }

        [DataMember(Order = 11)]
        public int WLANRssi { get; set; }

        [DataMember(Order = 12)]
        public Dot11CipherAlgorithm WLANEncryption { get; set; }

        [DataMember(Order = 13)]
        public bool RASConnected { get; set; }

        [DataMember(Order = 14)]
        public string RASEntryName { get; set; }

        [DataMember(Order = 15)]
        public Guid RASGuidEntry_Key { get; set; }

        [DataMember(Order = 16)]
        public string RtrSerialnumber_Key { get; set; }

        [DataMember(Order = 17)]
        public bool RtrVisibile { get; set; }

        [DataMember(Order = 18)]
        public bool RtrIsWANConnected { get; set; }

        [DataMember(Order = 19)]
        public string SimpleRtrLocalIp { get; set; }

        [DataMember(Order = 20)]
        public bool IsApollo { get; set; }

        [DataMember(Order = 21)]
        public bool bHttpINetAvailable { get; set; }

        [DataMember(Order = 22)]
        public bool ReliableINetAvailable { get; set; }

        [DataMember(Order = 23)]
        public string ExternalIPAddress { get; set; }

        [DataMember(Order = 24)]
        public WANConnectionData WANConnData { get; set; }

        [DataMember(Order = 25)]
        public bool IsBestRoute { get; set; }

        [DataMember(Order = 26)]
        public bool IsBestProxyRoute { get; set; }

        [DataMember(Order = 27)]
        public NetworkCategory Category { get; set; }

        [DataMember(Order = 28)]
        public Guid VistaNetworkGuid { get; set; }

        [DataMember(Order = 29)]
        public MobileVolumeData MobileVolData { get; set; }

        /// <summary>
        /// The key of a connection: MD5 over "type_identifier" as 32 lower-case hex digits.
        /// </summary>
        public static string ComputeMD5Hash(ConnectionType eConnectionType, string serialnumberOrBSSIDOrMACOrGuid)
        {
            StringBuilder rv = new StringBuilder();
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(((int)eConnectionType).ToString() + "_" + serialnumberOrBSSIDOrMACOrGuid));
                for (int i = 0; i < hash.Length; i++)
                    rv.Append(hash[i].ToString("x2"));
            }
            return rv.ToString();
        }

        /// <summary>
        /// The identifier that tells connections of this type apart: the BSSID of a WLAN, the
        /// entry GUID of a RAS connection, the adapter of a LAN and the serial number (key) of
        /// the others.
        /// </summary>
        public string GetIdentifier4eConnectionType()
        {
            switch (eConnectionType)
            {
                case ConnectionType.WLAN:
                case ConnectionType.WLANHOTSPOT:
                    return (WLANBSSID_Key == null) ? null : WLANBSSID_Key.ToString();
                case ConnectionType.RAS:
                    return RASGuidEntry_Key.ToString();
                case ConnectionType.Local:
                    return WLANorRtrDeviceID;
                default:
                    return RtrSerialnumber_Key;
            }
        }

        public override string ToString()
        {
            return eConnectionType.ToString() + " " + GetIdentifier4eConnectionType();
        }

        public bool DBEqual(CMIOB_Connection source)
        {
            return String.Equals(eConnectionTypeSNrOrBSSIDOrMACOrRuidHash, source.eConnectionTypeSNrOrBSSIDOrMACOrRuidHash, StringComparison.OrdinalIgnoreCase);
        }

        public int Merge(CMIOB_Connection source)
        {
            int ChangesBitMask = 0;

            eConnectionType = MergeValue(eConnectionType, source.eConnectionType, ref ChangesBitMask);
            AdapterGUID = MergeValue(AdapterGUID, source.AdapterGUID, ref ChangesBitMask);
            LanAdapterState = MergeValue(LanAdapterState, source.LanAdapterState, ref ChangesBitMask);
            WLANConnectedState = MergeValue(WLANConnectedState, source.WLANConnectedState, ref ChangesBitMask);
            WLANorRtrDeviceID = MergeValue(WLANorRtrDeviceID, source.WLANorRtrDeviceID, ref ChangesBitMask);
            WLANSSID = MergeValue(WLANSSID, source.WLANSSID, ref ChangesBitMask);
            LastWLANSSID = MergeValue(LastWLANSSID, source.LastWLANSSID, ref ChangesBitMask);
            WLANProfile = MergeValue(WLANProfile, source.WLANProfile, ref ChangesBitMask);
            WLANBSSID_Key = MergeOtherObject(WLANBSSID_Key, source.WLANBSSID_Key, ref ChangesBitMask);
            WLANRssi = MergeValue(WLANRssi, source.WLANRssi, ref ChangesBitMask);
            WLANEncryption = MergeValue(WLANEncryption, source.WLANEncryption, ref ChangesBitMask);
            RASConnected = MergeValue(RASConnected, source.RASConnected, ref ChangesBitMask);
            RASEntryName = MergeValue(RASEntryName, source.RASEntryName, ref ChangesBitMask);
            RASGuidEntry_Key = MergeValue(RASGuidEntry_Key, source.RASGuidEntry_Key, ref ChangesBitMask);
            RtrSerialnumber_Key = MergeValue(RtrSerialnumber_Key, source.RtrSerialnumber_Key, ref ChangesBitMask);
            RtrVisibile = MergeValue(RtrVisibile, source.RtrVisibile, ref ChangesBitMask);
            RtrIsWANConnected = MergeValue(RtrIsWANConnected, source.RtrIsWANConnected, ref ChangesBitMask);
            SimpleRtrLocalIp = MergeValue(SimpleRtrLocalIp, source.SimpleRtrLocalIp, ref ChangesBitMask);
            IsApollo = MergeValue(IsApollo, source.IsApollo, ref ChangesBitMask);
            bHttpINetAvailable = MergeValue(bHttpINetAvailable, source.bHttpINetAvailable, ref ChangesBitMask);
            ReliableINetAvailable = MergeValue(ReliableINetAvailable, source.ReliableINetAvailable, ref ChangesBitMask);
            ExternalIPAddress = MergeValue(ExternalIPAddress, source.ExternalIPAddress, ref ChangesBitMask);
            if (!Object.Equals(WANConnData == null ? null : WANConnData.HttpConnectionRef, source.WANConnData == null ? null : source.WANConnData.HttpConnectionRef))
            {
                WANConnData = source.WANConnData;
                ChangesBitMask++;
            }
            IsBestRoute = MergeValue(IsBestRoute, source.IsBestRoute, ref ChangesBitMask);
            IsBestProxyRoute = MergeValue(IsBestProxyRoute, source.IsBestProxyRoute, ref ChangesBitMask);
            Category = MergeValue(Category, source.Category, ref ChangesBitMask);
            VistaNetworkGuid = MergeValue(VistaNetworkGuid, source.VistaNetworkGuid, ref ChangesBitMask);
            if (MobileVolData == null || source.MobileVolData == null)
                MobileVolData = MergeReference(MobileVolData, source.MobileVolData, ref ChangesBitMask);
            else
                ChangesBitMask += MobileVolData.Merge(source.MobileVolData);

            Merge(source, ref ChangesBitMask);

            return ChangesBitMask;
        }
    }
}
