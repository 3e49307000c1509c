using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.WLAN;

namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// A WLAN access point (BSSID) one adapter of this computer sees. One database entry per BSSID
    /// and adapter; the key is the MD5 hash of both.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class CMIOB_WLanBssid : CMIOB_VisibilityBaseOb, IDBHelper<CMIOB_WLanBssid>
    {
        public CMIOB_WLanBssid(MACAddress bssid, string deviceID)
        {
            common_init();
            Bssid = bssid;
            DeviceID = deviceID;
            DevIDBssidMD5Hash_Key = ComputeMD5Hash(bssid, deviceID);
        }

        public CMIOB_WLanBssid()
        {
            common_init();
        }

        private void common_init()
        {
            ID = Guid.NewGuid();
            Typ = CMIOBObjectType.WLanBssid;
            Description = "WLanBssid";
            isSignaled = false;
        }

        [DataMember(Order = 1)]
        public string DevIDBssidMD5Hash_Key { get; set; }

        [DataMember(Order = 2)]
        public MACAddress Bssid { get; set; }

        [DataMember(Order = 3)]
        public string Ssid { get; set; }

        [DataMember(Order = 4)]
        public bool SsidUnknown { get; set; }

        [DataMember(Order = 5)]
        public string DeviceID { get; set; }

        [DataMember(Order = 6)]
        public string DeviceName { get; set; }

        [DataMember(Order = 7)]
        public Guid AdapterGuid { get; set; }

        [DataMember(Order = 8)]
        public string ProfileName { get; set; }

        [DataMember(Order = 9)]
        public int Rssi { get; set; }

        [DataMember(Order = 10)]
        public WL802Dot11EcryptType EncryptType { get; set; }

        [DataMember(Order = 11)]
        public int[] ChannelList { get; set; }

        [DataMember(Order = 12)]
        public bool IsWPSAvailable { get; set; }

        [DataMember(Order = 13)]
        public bool IsHotspot { get; set; }

        [DataMember(Order = 14)]
        public WlanHotspotAuthentication HotspotAuth { get; set; }

        /// <summary>
        /// The key of a BSSID seen by an adapter: MD5 over "bssid_deviceID" as 32 lower-case hex digits.
        /// </summary>
        public static string ComputeMD5Hash(MACAddress bssid, string deviceID)
        {
            StringBuilder rv = new StringBuilder();
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(bssid + "_" + deviceID));
                for (int i = 0; i < hash.Length; i++)
                    rv.Append(hash[i].ToString("x2"));
            }
            return rv.ToString();
        }

        public override string ToString()
        {
            return (Ssid ?? "") + " (" + (Bssid == null ? "" : Bssid.ToString()) + ")";
        }

        public bool DBEqual(CMIOB_WLanBssid source)
        {
            return String.Equals(DevIDBssidMD5Hash_Key, source.DevIDBssidMD5Hash_Key, StringComparison.OrdinalIgnoreCase);
        }

        public int Merge(CMIOB_WLanBssid source)
        {
            int ChangesBitMask = 0;

            Bssid = MergeOtherObject(Bssid, source.Bssid, ref ChangesBitMask);
            Ssid = MergeValue(Ssid, source.Ssid, ref ChangesBitMask);
            SsidUnknown = MergeValue(SsidUnknown, source.SsidUnknown, ref ChangesBitMask);
            DeviceID = MergeValue(DeviceID, source.DeviceID, ref ChangesBitMask);
            DeviceName = MergeValue(DeviceName, source.DeviceName, ref ChangesBitMask);
            AdapterGuid = MergeValue(AdapterGuid, source.AdapterGuid, ref ChangesBitMask);
            ProfileName = MergeValue(ProfileName, source.ProfileName, ref ChangesBitMask);
            Rssi = MergeValue(Rssi, source.Rssi, ref ChangesBitMask);
            EncryptType = MergeValue(EncryptType, source.EncryptType, ref ChangesBitMask);
            ChannelList = MergeValue(ChannelList, source.ChannelList, ref ChangesBitMask);
            IsWPSAvailable = MergeValue(IsWPSAvailable, source.IsWPSAvailable, ref ChangesBitMask);
            IsHotspot = MergeValue(IsHotspot, source.IsHotspot, ref ChangesBitMask);
            HotspotAuth = MergeValue(HotspotAuth, source.HotspotAuth, ref ChangesBitMask);

            Merge(source, ref ChangesBitMask);

            return ChangesBitMask;
        }
    }
}
