/*
 * Describes one network connection the client tracks: either a WLAN link, identified by adapter
 * and access point, or a RAS dial-up entry, identified by its entry name. Each constructor fixes
 * Type and stamps Established with the creation time. CompareToCMIOB_Connection matches an
 * instance against a service-side connection record. Equals compares adapter GUID, BSSID and RAS
 * entry name, which lets callers skip duplicates when building lists.
 */
using System;

namespace MCommon.Container
{
    public class MConnection
    {
        #region Public Properties

        public MConnectionType Type { get; set; }
        /// <summary>
        /// Set only by the constructors, to DateTime.Now at creation, so it holds local time, not
        /// UTC.
        /// </summary>
        public DateTime Established { get; private set; }

        public string RASEntryName { get; set; }

        public Guid AdapterGUID { get; set; }
        public String WLANSSID { get; set; }
        public Welvetro.MSystemHlp.Container.MACAddress WLANBSSID { get; set; }

        #endregion Public Properties

        #region Construction

        public MConnection(Guid adapterGUID, String wlanssid, Welvetro.MSystemHlp.Container.MACAddress wlanbssid)
        {
            this.AdapterGUID = adapterGUID;
            this.WLANSSID = wlanssid;
            this.Type = MConnectionType.WLAN;
            WLANBSSID = wlanbssid;
            this.Established = System.DateTime.Now;
        }

        public MConnection(string rasEntryName)
        {
            this.RASEntryName = rasEntryName;
            this.Type = MConnectionType.RAS;

            this.Established = System.DateTime.Now;
        }

        #endregion Construction

        #region Public Methods

        /// <summary>
        /// Matches only when both sides have the same kind. RAS records match by ordinal-equal
        /// entry name, and WLAN records by adapter GUID and BSSID; the SSID is not compared. Any
        /// other pairing of types, or a null record, yields false.
        /// </summary>
        public bool CompareToCMIOB_Connection(Welvetro.MInfraIS2.Info.CMIOB_Connection conn)
        {
            bool ret = false;
            if (conn == null)
                return ret;
            if (conn.eConnectionType == Welvetro.MInfraIS2.Info.ConnectionType.RAS && this.Type == MConnectionType.RAS)
            {
                if (string.Equals(this.RASEntryName, conn.RASEntryName))
                    ret = true;
            }
            else if (conn.eConnectionType == Welvetro.MInfraIS2.Info.ConnectionType.WLan && this.Type == MConnectionType.WLAN)
            {
                if (object.Equals(this.AdapterGUID, conn.AdapterGUID) && object.Equals(this.WLANBSSID, conn.WLANBSSID_Key)) 
                    ret = true;
            }
            return ret;
        }

        public override int GetHashCode()
        {
            return (int)this.Type;
        }

        /// <summary>
        /// Type and WLANSSID take no part here. Two instances are equal when adapter GUID, BSSID
        /// and RAS entry name all match, with null equal to null.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            MConnection cmp = obj as MConnection;
            if (cmp == null)
                return false;

            if (!object.Equals(this.AdapterGUID, cmp.AdapterGUID))
                return false;
            if (!object.Equals(this.WLANBSSID, cmp.WLANBSSID))
                return false;
            if (!string.Equals(this.RASEntryName, cmp.RASEntryName))
                return false;

            return true;
        }

        /// <summary>
        /// Returns the SSID for WLAN and the entry name for RAS, each exactly as given to the
        /// constructor or set later.
        /// </summary>
        public override string ToString()
        {
            switch (this.Type)
            {
                case MConnectionType.WLAN:
                    return this.WLANSSID;
                case MConnectionType.RAS:
                    return this.RASEntryName;
                default:
                    return base.ToString();
            }
        }

        #endregion Public Methods

    }
}
