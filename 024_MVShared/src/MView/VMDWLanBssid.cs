/*
 * A view-model row for one WLAN BSSID. FillFromCMIOB_WLanBssid copies the row from a
 * CMIOB_WLanBssid, and InitializeAsHotSpotFake builds a placeholder hotspot entry instead. Sorting
 * and IEquatable both use DevIDBssidMD5Hash_Key. VMDEquals instead compares the private _baseObID,
 * which holds the source object's ID or, for a placeholder, a freshly generated Guid.
 */
using System;
using MVShared.View.Interfaces;
using Welvetro.MInfraIS2.Info;
using MCommon.Helper;
using MVShared.View.ValueConverter;
using Welvetro.MSystemHlp.Container;


namespace MVShared.MView
{
    public class VMDWLanBssid : IComparable<VMDWLanBssid>, IEquatable<VMDWLanBssid>, IVMDEquals
    {
        /// <summary>
        /// Stays Guid.Empty until one of the two init methods runs, so two rows that were never
        /// filled count as equal in VMDEquals.
        /// </summary>
        private Guid _baseObID = Guid.Empty;

        public String DevIDBssidMD5Hash_Key { get; set; }
        public String ProfileName { get; set; }
        public String Ssid { get; set; }
        public bool SsidUnknown { get; set; }
        public MACAddress Bssid { get; set; }
        public String DeviceID { get; set; }
        public String DeviceName { get; set; }
        public Guid AdapterGuid { get; set; }

        public VMWLanBssidType Type { get; set; }
        public WlanHelper.WLanBssidFlatEncType EncType { get; set; }

        /// <summary>
        /// Default signal value until FillFromCMIOB_WLanBssid copies the real reading.
        /// </summary>
        private int _rssi = -80;

        public int Rssi
        {
            get { return _rssi; }
            set { _rssi = value; }
        }

        public uint RssiPercent
        {
            get
            {
                return ConnectionHelper.WLANRssi2RssiPercent(Rssi);
            }
            // Stores the percent shifted down by 120, e.g. 70 becomes -50. The getter converts
            // through ConnectionHelper instead.
            set
            {
                Rssi = (int)value - 120;
            }
        }

        /// <summary>
        /// Negating the percent lets an ascending sort list the strongest signal first, e.g. 80
        /// becomes -80 and sorts before 30, which becomes -30.
        /// </summary>
        public int RssiPercentSortReversed
        {
            get
            {
                return ((int)RssiPercent) * -1;
            }
        }

        public bool ProfileExists { get; set; }

        public bool IsHotSpotFake { get; set; }

        private bool _IsWPSAvailable = false;

        public bool IsWPSAvailable
        {
            // True only when the OS is neither XP nor Vista, the SSID is known and the stored flag
            // is set. These checks run on every read, not when the flag is stored.
            get { return Welvetro.MSystemHlp.OS.OSInfo.IsOSWinXP() == false && Welvetro.MSystemHlp.OS.OSInfo.IsOSWinVista() == false && !SsidUnknown && _IsWPSAvailable; }
            set { _IsWPSAvailable = value; }
        }

        public void FillFromCMIOB_WLanBssid(CMIOB_WLanBssid wlanbssid)
        {
            // A null source leaves every field unchanged, including _baseObID.
            if (wlanbssid == null)
                return;

            _baseObID = wlanbssid.ID;

            DevIDBssidMD5Hash_Key = wlanbssid.DevIDBssidMD5Hash_Key;

            this.SsidUnknown = wlanbssid.SsidUnknown;
            // Falls back to the raw SSID when the source has no profile name. ProfileExists below
            // still tests the source profile name, so it stays false in that case.
            this.ProfileName = !String.IsNullOrEmpty(wlanbssid.ProfileName) ? wlanbssid.ProfileName : wlanbssid.Ssid;

            this.Ssid = wlanbssid.Ssid;

            this.Bssid = wlanbssid.Bssid;

            this.DeviceID = wlanbssid.DeviceID;
            this.DeviceName = wlanbssid.DeviceName;
            this.AdapterGuid = wlanbssid.AdapterGuid;

            // A null or empty SSID is shown as the hidden-SSID substitute.
            if (String.IsNullOrEmpty(this.Ssid))
                this.Ssid = WlanHelper.HiddenSsidSubst;

            // Any source without the hotspot flag is classed as Private.
            this.Type = wlanbssid.IsHotspot ? VMWLanBssidType.TMobHS : VMWLanBssidType.Private;
            this.EncType = ConverterWLanBssidEncType2Image.ConvertCMIOB_WLanBssidEncryptType2WLANBssidEncType(wlanbssid.EncryptType);

            this.Rssi = wlanbssid.Rssi;

            this.ProfileExists = !String.IsNullOrEmpty(wlanbssid.ProfileName);

            // Only the raw flag is stored here; the getter applies the OS and SsidUnknown checks.
            this.IsWPSAvailable = wlanbssid.IsWPSAvailable;
        }

        /// <summary>
        /// Sets only encryption, SSID, type and the fake flag. The key stays null, so placeholders
        /// compare equal to each other in IEquatable, while each one gets its own Guid for
        /// VMDEquals.
        /// </summary>
        public void InitializeAsHotSpotFake(String name)
        {
            EncType = WlanHelper.WLanBssidFlatEncType.open;
            Ssid = name;
            Type = VMWLanBssidType.TMobHS;
            IsHotSpotFake = true;

            _baseObID = Guid.NewGuid();
        }

        #region IComparable Member

        int IComparable<VMDWLanBssid>.CompareTo(VMDWLanBssid other)
        {
            // Null sorts after every row. A null key sorts before any non-null key.
            if (other == null)
                return -1;

            // String.Compare with no options is culture-sensitive, so the order can vary with the
            // current culture.
            return String.Compare(this.DevIDBssidMD5Hash_Key, other.DevIDBssidMD5Hash_Key);
        }

        #endregion

        #region IEquatable Member

        /// <summary>
        /// Implemented explicitly, so it is reached only through IEquatable. Two rows with null
        /// keys count as equal.
        /// </summary>
        bool IEquatable<VMDWLanBssid>.Equals(VMDWLanBssid other)
        {
            if (other == null)
                return false;

            return String.Equals(this.DevIDBssidMD5Hash_Key, other.DevIDBssidMD5Hash_Key);
        }

        #endregion

        #region IVMDEquals Member

        /// <summary>
        /// Returns false for null and for any IVMDEquals that is not a VMDWLanBssid.
        /// </summary>
        public bool VMDEquals(IVMDEquals obj)
        {
            if (obj == null)
                return false;

            VMDWLanBssid other = obj as VMDWLanBssid;
            if (other == null)
                return false;

            Guid otherID = other._baseObID;
            return otherID.Equals(this._baseObID);
        }

        /// <summary>
        /// Always throws, so callers must not use this for BSSID rows.
        /// </summary>
        public bool VMDViewRelevantEquals(IVMDEquals obj)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
