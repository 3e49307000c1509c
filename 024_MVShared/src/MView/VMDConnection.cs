/*
 * Holds one network connection entry for the view, filled from connection-info objects of four
 * kinds: RAS entries, adapters, WLAN BSSIDs and WLAN profiles. FillFromCMIOBObject picks the
 * matching Fill method by runtime type, and each Fill method compares incoming values with the
 * current ones before assigning them, setting ViewDirty when a shown value changes. BaseObID is
 * taken from the first object filled in and then kept, and the identity checks IsSameCMIOBObject
 * and VMDEquals rest on it. CanDelete, CanDial and CanEditEntry derive the permitted actions from
 * Type and ConnState.
 */
using System;
using System.Text;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using MCommon.Helper;
using Welvetro.MSystemHlp.WLAN;
using System.Windows;
using Welvetro.MSystemHlp.OS;
using MVShared.View.Helper;
using MVShared.View.ValueConverter;
using MVShared.View.Interfaces;
using MVShared.Resources;


namespace MVShared.MView
{
	public class VMDConnection : IVMDEquals
	{
		/// <summary>
		/// Raw WPS flag as last set; IsWPSAvailable masks it by OS and SsidUnknown.
		/// </summary>
		private bool _IsWPSAvailable;
        
        /// <summary>
        /// Set to true by the Fill methods whenever a shown value changes; nothing in this class
        /// clears it, so resetting is up to the caller.
        /// </summary>
        public bool ViewDirty { get; set; }
		public Guid? BaseObID { get; set; }
		public VMConnectionType Type { get; set; }
		public string Name { get; set; }
		public string DeviceID { get; set; }
        public string DeviceName { get; set; }
		public string WLanName { get; set; }
		public WlanHelper.WLanBssidFlatEncType Encrypt { get; set; }
		public VMConnectionState ConnState { get; set; }
		public VMCustomDialOptions CustomDial { get; set; }
		public Guid? RASGuid { get; set; }
		public Guid? WlanDevGuid { get; set; }
		public bool WLanProfileExists { get; set; }
		public VMWLanBssidType BssidType { get; set; }
		public bool Availability { get; set; }
		public int Rssi { get; set; }
        /// <summary>
        /// The getter converts Rssi through ConnectionHelper; the setter stores the value minus
        /// 120, so setting 70 gives Rssi -50.
        /// </summary>
        public UInt32 RssiPercent { get { return ConnectionHelper.WLANRssi2RssiPercent(Rssi); } 
                                  set { Rssi = ((int) value) - 120 ; } }
        /// <summary>
        /// Negated RssiPercent, e.g. 80 becomes -80, so an ascending sort on this property orders
        /// entries by falling RssiPercent.
        /// </summary>
        public int RssiPercentSortReversed { get { return ((int)RssiPercent) * (-1); } }
		public bool SsidUnknown { get; set; }
        public string WLANProfileName { get; set; }
        public string WLANSSID { get; set; }
        public VMConnectionCategory? ConnectionCategory { get; set; }
        public Guid? VistaNetworkGuid { get; set; }
        public MACAddress WLANBSSID { get; set; }
        public bool IsHotSpot { get; private set; }
        
        public WlanHotspotAuthentication HotspotAuth { get; set; }

        public bool WasEstablishedFromNM { get; set; }
        public DateTime EstablishedFromNMDate { get; set; }
        
        public bool IsWPSAvailable
        {
            get
            {
                // False on Windows XP or Vista, or when the SSID is unknown, whatever was stored
                // in _IsWPSAvailable.
                return (!OSInfo.IsOSWinXP() && 
                        !OSInfo.IsOSWinVista() && 
                        !SsidUnknown &&
                         _IsWPSAvailable);
            }
            set { _IsWPSAvailable = value; }
        }
                                  

        public string WLANChannels {get; set;}
        public int    WLANChannel0 {get; set;}
        public int    WLANChannel1 {get; set;}
        
        

        /// <summary>
        /// Clears what FillWLANChannels writes; needed because FillWLANChannels leaves WLANChannel0
        /// and WLANChannel1 untouched when the list is too short.
        /// </summary>
        public void RemoveWLANChannelData() 
        {
            WLANChannels = null;
            WLANChannel0  = 0;
            WLANChannel1  = 0;
         
        }

		public VMDConnection()
		{
			// Encrypt starts at the enum value -1 rather than the default of zero.
			Encrypt = (WlanHelper.WLanBssidFlatEncType)(-1);
			ConnState = VMConnectionState.Disconnected;
			WLanProfileExists = false;
            BssidType = VMWLanBssidType.undefined;
			Rssi = 0;
			Availability = true;
			SsidUnknown = false;
		}

		/// <summary>
		/// Takes the ID only while BaseObID is null, so the first object filled in fixes the
		/// identity and later fills from other objects keep it.
		/// </summary>
		public void FillFromBaseObject(CMIOB_BaseOb baseObj)
		{
			if (BaseObID == null)
            {
			    BaseObID = baseObj.ID;
            }
		}

		public void FillFromCMIOB_RASEntry(CMIOB_RASEntry conn)
		{
			// A null entry returns with nothing changed, ViewDirty included.
			if (null == conn)
			{
				return;
			}
			this.FillFromBaseObject(conn);
			// Each field is compared before it is overwritten; swapping compare and assign would
			// hide every change from ViewDirty.
			if (Type != VMConnectionType.RAS)
			{
				ViewDirty = true;
			}
			Type = VMConnectionType.RAS;
			if (!string.Equals(Name, conn.EntryName))
			{
				ViewDirty = true;
			}
			Name = conn.EntryName;
			if (!string.Equals(DeviceName, conn.szDeviceName))
			{
				ViewDirty = true;
			}
			DeviceName = conn.szDeviceName;
			if (!string.Equals(DeviceID, conn.szDeviceType))
			{
				ViewDirty = true;
			}
			DeviceID = conn.szDeviceType;
            if (RASGuid != conn.Guid)
			{
				ViewDirty = true;
			}
			RASGuid = conn.Guid;
			// CustomDial is copied by a cast and does not set ViewDirty when it changes.
			CustomDial = (VMCustomDialOptions)conn.CustomDial;

		}

		public void FillFromCMIOB_Adapter(CMIOB_Adapter conn)
		{
			if (null == conn)
			{
				return;
			}
			this.FillFromBaseObject(conn);
			if (Type != VMConnectionType.LAN)
			{
				ViewDirty = true;
			}
			Type = VMConnectionType.LAN;
			if (!string.Equals(Name, conn.NetConnectionID))
			{
				ViewDirty = true;
			}
			Name = conn.NetConnectionID;
			if (!string.Equals(DeviceName, conn.Name))
			{
				ViewDirty = true;
			}
			DeviceName = conn.Name;
			VMConnectionState oldConnState = ConnState;
			AdapterStateValues adapterState = conn.AdapterState;
			// Medium connected, disconnected and WLAN-down map to their own states; any other
			// adapter state becomes None.
			if (adapterState == AdapterStateValues.ADAPTER_MEDIUM_CONNECTED)
			{
				ConnState = VMConnectionState.Connected;
			}
			else if (adapterState == AdapterStateValues.ADAPTER_MEDIUM_DISCONNECTED)
			{
				ConnState = VMConnectionState.Disconnected;
			}
			else if (adapterState == AdapterStateValues.ADAPTER_WLAN_MEDIUM_DOWN)
			{
				ConnState = VMConnectionState.L2MediaWLanDown;
			}
			else
			{
				ConnState = VMConnectionState.None;
			}
			// Compared against the state saved before the mapping, because ConnState has already
			// been overwritten.
			if (oldConnState != ConnState)
			{
				ViewDirty = true;
			}
			if (!string.Equals(DeviceID, conn.DeviceID))
			{
				ViewDirty = true;
			}
			DeviceID = conn.DeviceID;
		}

		public void FillFromCMIOB_WLanBssid(CMIOB_WLanBssid conn)
		{
			if (conn == null)
			{
				return;
			}
			this.FillFromBaseObject(conn);
			// Hotspot flag and authentication are copied without affecting ViewDirty.
			this.IsHotSpot = conn.IsHotspot;
			this.HotspotAuth = conn.HotspotAuth;
            if (Type != VMConnectionType.WLANBssid)
            {
                ViewDirty = true;
            }
			Type = VMConnectionType.WLANBssid;
            string tempNameSave = WLANProfileName;

            // Empty and null profile names both become null, so a switch between them across
            // refreshes does not mark the view dirty.
            if (string.IsNullOrEmpty(conn.ProfileName))
                WLANProfileName = null;
            else
                WLANProfileName = conn.ProfileName;

            if (!string.Equals(tempNameSave, WLANProfileName))
            {
                ViewDirty = true;
            }

            tempNameSave = WLANSSID;

            if (string.IsNullOrEmpty(conn.Ssid))
                WLANSSID = null;
            else
                WLANSSID = conn.Ssid;

            if (!string.Equals(tempNameSave, WLANSSID))
            {
                ViewDirty = true;
            }

            if (!object.Equals(conn.Bssid, WLANBSSID))
			{
				ViewDirty = true;
			}
			WLANBSSID = conn.Bssid;
			string oldName = Name;
            
            // The display name prefers the profile name, then the SSID; e.g. no profile and SSID
            // "Cafe" gives Name "Cafe".
            if (!string.IsNullOrEmpty(conn.ProfileName))
                Name = conn.ProfileName;
            else
                Name = conn.Ssid;

			// An empty or null display name is replaced by the hidden-SSID text.
			if (string.IsNullOrEmpty(Name))
			{
				Name = WlanHelper.HiddenSsidSubst;
			}
            if (!string.Equals(oldName, Name))
			{
				ViewDirty = true;
			}
			if (SsidUnknown != conn.SsidUnknown)
			{
				ViewDirty = true;
			}
			SsidUnknown = conn.SsidUnknown;
			VMWLanBssidType oldBssidType = this.BssidType;
			// Hotspot BSSIDs get GalraTiaHS, all others UnknownHS.
			if (conn.IsHotspot)
			{
				BssidType = VMWLanBssidType.GalraTiaHS;
			}
			else
			{
				BssidType = VMWLanBssidType.UnknownHS;
			}
			if (oldBssidType != BssidType)
			{
				ViewDirty = true;
			}
			WlanHelper.WLanBssidFlatEncType oldEncrypt = Encrypt;
			Encrypt = ConverterWLanBssidEncType2Image.ConvertCMIOB_WLanBssidEncryptType2WLANBssidEncType(conn.EncryptType);
			if (oldEncrypt != Encrypt)
			{
				ViewDirty = true;
			}
            if (!string.Equals(DeviceName, conn.DeviceName))
            {
                ViewDirty = true;
            }
			DeviceName = conn.DeviceName;
			string oldWLanName = WLanName;
			
			// With a null Bssid, WLanName keeps its previous value rather than being cleared.
			if (conn.Bssid != null)
			{
				WLanName = conn.Bssid.ToString();
			}
			if (!string.Equals(oldWLanName, WLanName))
			{
				ViewDirty = true;
			}
			if (Rssi != conn.Rssi)
			{
				ViewDirty = true;
			}
			Rssi = conn.Rssi;
			if (DeviceID != conn.DeviceID)
			{
				ViewDirty = true;
			}
			DeviceID = conn.DeviceID;
            if (WlanDevGuid != conn.AdapterGuid)
			{
				ViewDirty = true;
			}
			WlanDevGuid = conn.AdapterGuid;
			// Profile existence is derived from the BSSID's profile name, and CanEditEntry uses it
			// to decide editability.
			bool oldProfileExists = WLanProfileExists;
			// Uses the same IsNullOrEmpty check as above.
			WLanProfileExists = !string.IsNullOrEmpty(conn.ProfileName);
			if (oldProfileExists != WLanProfileExists)
			{
				ViewDirty = true;
			}
		    IsWPSAvailable = conn.IsWPSAvailable;

            // Channel data is filled last and never marks the view dirty.
            FillWLANChannels(conn.ChannelList);

		}

        
        public void FillWLANChannels(int[] channelList)
        {
            // A null list returns and keeps the previous channel data.
            if (channelList == null || channelList.Length < 0)
                return;

            StringBuilder sb = new StringBuilder();
            // Only the first two channels go into the separate fields, while all are joined with
            // "+", e.g. [1, 6, 11] gives "1+6+11", WLANChannel0 1 and WLANChannel1 6; an empty
            // array yields an empty string and leaves both fields as they were.
            for (int i = 0; i < channelList.Length; i++)
            {
                if (i == 0)
                    WLANChannel0 = channelList[i];
                if (i == 1)
                    WLANChannel1 = channelList[i];

                if (sb.Length > 0)
                    sb.Append("+");
                
                sb.Append(channelList[i]);
            }

            WLANChannels = sb.ToString();
        }


        
		public void FillFromCMIOB_WLanProfile(CMIOB_WLanProfile conn)
		{
			if (null == conn)
			{
				return;
			}
			FillFromBaseObject(conn);
			IsHotSpot = conn.IsHotspot;
			HotspotAuth = conn.HotspotAuth;
			if (Type != VMConnectionType.WLANProfile)
			{
				ViewDirty = true;
			}
			Type = VMConnectionType.WLANProfile;
			// Unlike the BSSID fill, Name is taken as is, empty or null included, with no
			// hidden-SSID substitution.
			if (!string.Equals(Name, conn.Name))
			{
				ViewDirty = true;
			}
			Name = conn.Name;

            string tempNameSave = WLANProfileName;

            // As for BSSIDs, empty values are normalized to null before comparison.
            if (string.IsNullOrEmpty(conn.Name))
                WLANProfileName = null;
            else
                WLANProfileName = conn.Name;

            if (!string.Equals(tempNameSave, WLANProfileName))
            {
                ViewDirty = true;
            }

            tempNameSave = WLANSSID;

            if (string.IsNullOrEmpty(conn.SSID))
                WLANSSID = null;
            else
                WLANSSID = conn.SSID;

            if (!string.Equals(tempNameSave, WLANSSID))
            {
                ViewDirty = true;
            }

			if (!string.Equals(DeviceName, conn.DeviceName))
			{
				ViewDirty = true;
			}
			DeviceName = conn.DeviceName;
			if (!string.Equals(WLanName, conn.SSID))
			{
				ViewDirty = true;
			}
			WLanName = conn.SSID;
			VMWLanBssidType oldBssidType = BssidType;
			if (conn.IsHotspot)
			{
				BssidType = VMWLanBssidType.GalraTiaHS;
			}
			else
			{
				BssidType = VMWLanBssidType.UnknownHS;
			}
			if (oldBssidType != BssidType)
			{
				ViewDirty = true;
			}
			if (Rssi != conn.Rssi)
			{
				ViewDirty = true;
			}
			Rssi = conn.Rssi;
			if (Availability != conn.Availability)
			{
				ViewDirty = true;
			}
			Availability = conn.Availability;
			// Encrypt is converted from the profile's cipher algorithm and does not set ViewDirty.
			Encrypt = ConverterWLanBssidEncType2Image.ConvertDot11CipherAlgorithm2FlatEncType(conn.Encryption);
			if (!string.Equals(DeviceID, conn.DeviceID))
			{
				ViewDirty = true;
			}
			DeviceID = conn.DeviceID;
            if (WlanDevGuid != conn.DeviceGUID)
			{
				ViewDirty = true;
			}
			WlanDevGuid = conn.DeviceGUID;
			// A profile always exists here, so the flag is forced to true and only a false-to-true
			// change marks the view dirty.
			if (!WLanProfileExists)
			{
				ViewDirty = true;
			}
			WLanProfileExists = true;			
		}

		public void FillFromCMIOBObject(CMIOB_BaseOb baseob)
		{
			// Type checks run in this order and the first match returns; a null or unmatched
			// object leaves the entry unchanged.
			if (baseob != null)
			{
				if (baseob is CMIOB_WLanProfile)
				{
					this.FillFromCMIOB_WLanProfile((CMIOB_WLanProfile)baseob);
					return;
				}
				if (baseob is CMIOB_RASEntry)
				{
					this.FillFromCMIOB_RASEntry((CMIOB_RASEntry)baseob);
					return;
				}
				if (baseob is CMIOB_WLanBssid)
				{
					this.FillFromCMIOB_WLanBssid((CMIOB_WLanBssid)baseob);
					return;
				}
				if (baseob is CMIOB_Adapter)
				{
					this.FillFromCMIOB_Adapter((CMIOB_Adapter)baseob);
				}
			}
		}

        public bool IsSameCMIOBObject(CMIOB_BaseOb obj)
        {
            bool ret = false;

            
            // Expects obj non-null; returns false while this entry has no BaseObID.
            if (this.BaseObID != null && obj.ID == BaseObID)
            {
                ret = true;
            }
            

            return ret;
        }
        
        public void SetSignalStrength(int? strength)
        {
            // A missing strength resets Rssi to 0, the same value the constructor uses.
            if (strength == null)
            {
                this.Rssi = 0;
                return;
            }

            this.Rssi = (int)strength;
        }


        public bool CanDelete
		{
			get
			{
				// Connected or waiting-for-IP entries cannot be deleted; otherwise LAN, None and
				// WLANBssid types are refused, so e.g. a disconnected RAS entry returns true.
				if (this.ConnState == VMConnectionState.Connected ||
                    this.ConnState == VMConnectionState.WaitingForIP)
				{
					return false;
				}

				if (Type == VMConnectionType.LAN ||
					Type == VMConnectionType.None ||
					Type == VMConnectionType.WLANBssid)
				{
					return false;
				}

				return true;
			}
		}

        public bool CanDial
        {
            get
            {
                // Only RAS entries, WLAN profiles and the fake hotspot entry can be dialed.
                if (Type == VMConnectionType.RAS ||
                    Type == VMConnectionType.WLANProfile ||
                    Type == VMConnectionType.HotSpotFake)
                {
                    return true;
                }
                return false;
            }
        }

		public bool CanEditEntry
		{
			get
			{
				// && binds tighter than ||: false for a BSSID without profile, for type None, or
				// for any connected entry except LAN, so a connected LAN adapter stays editable.
				if (Type == VMConnectionType.WLANBssid &&
					WLanProfileExists == false ||
					Type == VMConnectionType.None ||
					ConnState == VMConnectionState.Connected &&
					Type != VMConnectionType.LAN)
				{
					return false;
				}
				return true;
			}
		}

        public void SetConnectionCategory(NetworkCategory networkCategory, Guid vistaNetworkGuid)
        {
            this.ConnectionCategory = ConnectionCategoryHelper.ConvertNetworkCategory2VMConnectionCategory(networkCategory);
            // An empty Guid keeps the previously stored VistaNetworkGuid.
            if (Guid.Empty != vistaNetworkGuid)
            {
                this.VistaNetworkGuid = vistaNetworkGuid;
            }
        }


        public bool CompareToWlanCMIOBConnection(CMIOB_Connection conn)
        {
            bool ret = false;
            
            // Only non-null WLAN connections can match.
            if (conn == null || conn.eConnectionType != ConnectionType.Wlan)
                return ret;

            // BSSID entries match on BSSID and device ID and need WLANBSSID non-null since Equals
            // is called on it; profile entries match on SSID, profile name and device ID; other
            // types never match.
            if (Type == VMConnectionType.WLANBssid)
            {
                if (WLANBSSID.Equals(conn.WLANBSSID_Key) && DeviceID == conn.WLANorRtrDeviceID)
                {
                    ret = true;
                }
            }
            else if (Type == VMConnectionType.WLANProfile)
            {
                if (string.Equals(conn.WLANSSID, WLANSSID) && string.Equals(conn.WLANProfile, WLANProfileName) && string.Equals(DeviceID, conn.WLANorRtrDeviceID))
                {
                    ret = true;
                }
            }
            else
            {
                return ret;
            }

            return ret;
        }

        /// <summary>
        /// Builds an entry with no source object; the fresh random BaseObID keeps
        /// FillFromBaseObject from replacing it and makes VMDEquals match only entries carrying
        /// that same Guid.
        /// </summary>
        public void InitializeAsHotSpotFake(string name)
        {
            this.Encrypt = WlanHelper.WLanBssidFlatEncType.NotAvailable;
            this.Name = name;
            this.Type = VMConnectionType.HotSpotFake;
            this.ConnState = VMConnectionState.Disconnected;
            this.BaseObID = Guid.NewGuid();  // fake 
            this.BssidType = VMWLanBssidType.GalraTiaHS;
        }

        public bool VMDEquals(IVMDEquals obj)
        {
            // Equality rests on BaseObID alone; if either side lacks one the result is false, so
            // two unfilled entries are never equal.
            if (obj == null)
                return false;
            VMDConnection vmdConn = obj as VMDConnection;
            if (vmdConn == null)
                return false;
            if (vmdConn.BaseObID == null ||
                BaseObID == null)
                return false;
            
            return vmdConn.BaseObID.Equals(BaseObID);
        }


        public bool VMDViewRelevantEquals(IVMDEquals obj)
        {
            // Always throws NotSupportedException, so callers must not rely on it.
            throw new NotSupportedException();
        }
    }
}
