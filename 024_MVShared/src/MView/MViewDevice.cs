/*
 * View-model data classes for network devices. A category is filled from a device through
 * SetValuesFromVMDNetworkDevice and identified by CategoryName alone, so categories group devices
 * by name. The list variant picks that name from the list state, the infrastructure flag and the
 * media-center flag. The media-center, HTTP and powerline classes hold copied device details and
 * map library enums to view enums. Their static Equals methods treat two nulls as equal and
 * compare field by field. Powerline rates render as text, using the owning device's MAC-to-name
 * table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welvetro.MInfraIS2.Info;
using MCommon.Helper;
using System.Windows;
using Welvetro.CommonUtils;

namespace MVShared.MView
{
    public class VMDNetworkDeviceCategory
    {
        public string CategoryName { get; set; }
        public string ConnectionName { get; set; }
        public bool IsWLAN { get; set; }
        public string CategoryToolTip { get; set; }
        public bool IsInfrastructure { get; set; }
        public VMDNetworkDeviceCategory()
        {
        }

        /// <summary>
        /// Copies the device's group name into CategoryName and the tooltip; an infrastructure
        /// device gets the fixed infrastructure tooltip instead. IsInfrastructure is only ever set
        /// here, never cleared, so reusing an instance for a non-infrastructure device keeps an
        /// earlier true.
        /// </summary>
        public virtual void SetValuesFromVMDNetworkDevice(VMDNetworkDevice vMDNetworkDevice) 
        {
            this.CategoryName = vMDNetworkDevice.TopoViewGroupHelper;
            this.CategoryToolTip = this.CategoryName;

            if (vMDNetworkDevice.IsNetworkInfrastructureDevice)
            {
                IsInfrastructure = true;
                CategoryToolTip = "Diese Geräte erweitern Ihr Netzwerk";
            }

            ConnectionName = vMDNetworkDevice.AdapterIDName;
            IsWLAN = vMDNetworkDevice.AdapterIsWlan;
        }

        /// <summary>
        /// Equality uses CategoryName only, through the case-sensitive, culture-aware
        /// string.Compare. Categories that differ only in connection, WLAN flag or tooltip are
        /// therefore equal, and two null names are equal too.
        /// </summary>
        public override bool Equals(object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // If parameter cannot be cast to VMDNetworkDeviceCategory return false.
            VMDNetworkDeviceCategory p = obj as VMDNetworkDeviceCategory;
            if ((object)p == null)
            {
                return false;
            }

            // Return true if the fields match:
            return (string.Compare(CategoryName, p.CategoryName) == 0);
        }
        
        /// <summary>
        /// Null and empty names both hash to 0, which is consistent with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            if (!string.IsNullOrEmpty(CategoryName))
            {
                return CategoryName.GetHashCode();
            }
            return 0;
        }
    }

    /// <summary>
    /// Adds the list-view state and an internet-device flag to the category.
    /// </summary>
    public class VMDNetworkDeviceListCategory : VMDNetworkDeviceCategory
    {
        public MVNetworkDeviceListViewGroupHelper ListViewGroupHelper { get; set; }
        public bool IsInetDevice { get; set; }

        public override void SetValuesFromVMDNetworkDevice(VMDNetworkDevice vMDNetworkDevice)
        {
            // Reset first, because the code below only ever sets this flag to true.
            this.IsInfrastructure = false;

            ListViewGroupHelper = vMDNetworkDevice.ListViewGroupHelper;
            // Non-Active states are grouped under the enum value's name. NotValidated and
            // Validated get their own tooltips; any other state keeps whatever tooltip the
            // instance already had.
            if (ListViewGroupHelper != MVNetworkDeviceListViewGroupHelper.Active)
            {
                CategoryName = ListViewGroupHelper.ToString();
                if (this.ListViewGroupHelper == MVNetworkDeviceListViewGroupHelper.NotValidated)
                {
                    CategoryToolTip = "Es wird im Moment geprüft, ob sich diese Geräte im Netzwerk befinden";
                }
                else if (ListViewGroupHelper == MVNetworkDeviceListViewGroupHelper.Validated)
                {
                    CategoryToolTip = "Diese Geräte wurden früher im Netzwerk erkannt, sind im Moment aber nicht verfügbar";
                }
            }
            else
            {
                CategoryName = vMDNetworkDevice.TopoViewGroupHelper;
                CategoryToolTip = CategoryName;
            }

            // Appending "inf" keeps infrastructure devices in a separate group from ordinary
            // devices with the same name, since equality looks only at CategoryName; an Active
            // device in topology group "G" becomes "Ginf".
            if (vMDNetworkDevice.IsNetworkInfrastructureDevice)
            {
                CategoryName = CategoryName + "inf";
                IsInfrastructure = true;
                CategoryToolTip = "Diese Geräte erweitern Ihr Netzwerk";
            }

            // Checked last so it overrides the earlier name choices, putting every media-center
            // device in the single category named " ". IsInetDevice is never set back to false.
            if (vMDNetworkDevice.IsMedienCenterDevice)
            {
                CategoryName = " ";
                IsInetDevice = true;
                CategoryToolTip = "Auf diese Geräte haben Sie Zugriff über das Internet";
            }

            ConnectionName = vMDNetworkDevice.AdapterIDName;
            IsWLAN = vMDNetworkDevice.AdapterIsWlan;
        }

   }

    /// <summary>
    /// Holds a snapshot of a media center's quotas and user name; the private setters leave
    /// setInfos as the only way to refresh it.
    /// </summary>
    public class VMDMedienCenterDevice
    {
        public UInt64 quotaAvailable { get; private set; }

        public UInt64 quotaUsed { get; private set; }

        public string userName { get; private set; }

        public VMDMedienCenterDevice(CMIOB_MedienCenter medienCenter)
        {
            this.setInfos(medienCenter);
        }

        /// <summary>
        /// Throws NullReferenceException when medienCenter is null, including when called from the
        /// constructor.
        /// </summary>
        public void setInfos(CMIOB_MedienCenter medienCenter)
        {
            this.quotaAvailable = medienCenter.quotaAvailable;
            this.quotaUsed = medienCenter.quotaUsed;
            this.userName = medienCenter.userName;
        }
        /// <summary>
        /// Null-aware value comparison: two nulls are equal and one null is not; otherwise both
        /// quotas and the user name must match. Because it is static with typed parameters, it is
        /// chosen over object.Equals when both arguments are typed as this class.
        /// </summary>
        public static bool Equals(VMDMedienCenterDevice one, VMDMedienCenterDevice two)
        {
            if (one == null && two != null)
            {
                return false;
            }
            if (one != null && two == null)
            {
                return false;
            }

            if (one == null && two == null)
            {
                return true;
            }

            if (one.quotaAvailable != two.quotaAvailable)
            {
                return false;
            }
            if (one.quotaUsed != two.quotaUsed)
            {
                return false;
            }
            if (!string.Equals(one.userName, two.userName))
            {
                return false;
            }

            return true;
        }

    }

    /// <summary>
    /// Holds a device's HTTP probe results; all five properties take part in Equals.
    /// </summary>
    [Serializable()]
    public class VMDNetworkDeviceHttpInfo
    {
        public bool HttpAvailable { get; set; }
        public MVNetworkDeviceHTTPDeviceType HttpNetworkDeviceType { get; set; }
        public string HttpStartPageTitle { get; set; }
        public string HttpStartPageContent { get; set; }
        public string HttpStartPageContentType { get; set; }

        /// <summary>
        /// Maps each listed library value to the view enum value of the same name; any other value
        /// leaves HttpNetworkDeviceType unchanged.
        /// </summary>
        public void SetHttpNetworkDeviceType(HTTPDeviceType hdt)
        {
            switch (hdt)
            {
                case HTTPDeviceType.none: HttpNetworkDeviceType = MVNetworkDeviceHTTPDeviceType.none; break;
                case HTTPDeviceType.Speedport_W_100_Bridge: HttpNetworkDeviceType = MVNetworkDeviceHTTPDeviceType.Speedport_W_100_Bridge; break;
                case HTTPDeviceType.Speedport_W_100_Bridge_RouterAdapter: HttpNetworkDeviceType = MVNetworkDeviceHTTPDeviceType.Speedport_W_100_Bridge_RouterAdapter; break;
                case HTTPDeviceType.Speedport_W_100_Bridge_MediaReceiverAdapter: HttpNetworkDeviceType = MVNetworkDeviceHTTPDeviceType.Speedport_W_100_Bridge_MediaReceiverAdapter; break;
                case HTTPDeviceType.Speedport_Router: HttpNetworkDeviceType = MVNetworkDeviceHTTPDeviceType.Speedport_Router; break;
                case HTTPDeviceType.FRITZ_Box: HttpNetworkDeviceType = MVNetworkDeviceHTTPDeviceType.FRITZ_Box; break;
            }
        }

        /// <summary>
        /// Returns the display name from IPMacHelper for a known device type and null for none.
        /// </summary>
        public string GetNetworkDeviceTypeString()
        {
            string typeString = null;
            switch (this.HttpNetworkDeviceType)
            {
                case MVNetworkDeviceHTTPDeviceType.none: typeString = null; break;
                case MVNetworkDeviceHTTPDeviceType.Speedport_W_100_Bridge: typeString = IPMacHelper.SpeedportW100BridgeName; break;
                case MVNetworkDeviceHTTPDeviceType.Speedport_W_100_Bridge_RouterAdapter: typeString = IPMacHelper.SpeedportW100BridgeRouterAdapter; break;
                case MVNetworkDeviceHTTPDeviceType.Speedport_W_100_Bridge_MediaReceiverAdapter: typeString = IPMacHelper.SpeedportW100BridgeMediaReceiverAdapterName; break;
                case MVNetworkDeviceHTTPDeviceType.Speedport_Router: typeString = IPMacHelper.SpeedportRouterName; break;
                case MVNetworkDeviceHTTPDeviceType.FRITZ_Box: typeString = IPMacHelper.FritzBoxName; break;
            }
            return typeString;
        }

        public static bool Equals(VMDNetworkDeviceHttpInfo one, VMDNetworkDeviceHttpInfo two)
        {
            if (one == null && two != null)
            {
                return false;
            }
            if (one != null && two == null)
            {
                return false;
            }

            if (one == null && two == null)
            {
                return true;
            }

            if (!object.Equals(one.HttpAvailable, two.HttpAvailable))
            {
                return false;
            }
            if (!string.Equals(one.HttpStartPageTitle, two.HttpStartPageTitle))
            {
                return false;
            }
            if (!string.Equals(one.HttpStartPageContent, two.HttpStartPageContent))
            {
                return false;
            }
            if (!string.Equals(one.HttpStartPageContentType, two.HttpStartPageContentType))
            {
                return false;
            }
            if (one.HttpNetworkDeviceType != two.HttpNetworkDeviceType)
            {
                return false;
            }
           
            return true;
        }
    }

    /// <summary>
    /// Holds a device's powerline details, with its per-peer link rates in Rates.
    /// </summary>
    public class VMDNetworkDeviceHomePlugInfo
    {
        /// <summary>
        /// One link rate to a remote adapter, stored with the device it belongs to so ToString can
        /// resolve the remote MAC to a user-given name.
        /// </summary>
        public class VMDNetworkDeviceHomePlugRatesInfo
        {
            private VMDNetworkDevice _associatedDevice;

            public VMDNetworkDeviceHomePlugRatesInfo(PlcPhyRate rate, VMDNetworkDevice associatedDevice)
            {
                ParameterTester.TestObjectArgumentsOnNull(new object[] { rate, associatedDevice });
                TX = RateConverter(rate.tx);
                RX = RateConverter(rate.rx);
                RemoteAddress = rate.PlcMac;
                _associatedDevice = associatedDevice;
            }

            /// <summary>
            /// Returns its input unchanged, so TX and RX hold the raw values from PlcPhyRate.
            /// </summary>
            private int RateConverter(int r)
            {
                int newRate = r;
                return newRate;
            }

            public VMDNetworkDeviceHomePlugRatesInfo(int tx, int rx, string remoteAddress, VMDNetworkDevice associeatedDevice)
            {
                ParameterTester.TestObjectArgumentsOnNull(new object[] { remoteAddress, associeatedDevice });
                TX = tx;
                RX = rx;
                RemoteAddress = remoteAddress;
                _associatedDevice = associeatedDevice;
            }

            public int TX { get; set; }
            public int RX { get; set; }
            public string RemoteAddress { get; set; }

            /// <summary>
            /// A zero rate prints as not available. The remote adapter shows as its name from
            /// MacToUserInfo, or as the MAC in parentheses when the table is null or lacks that
            /// key. TX 100, RX 0 and an unknown MAC M give "mit Powerline-Adapter (M):", then
            /// "Upstream: 100 Mbit/s" and "Downstream: (nicht vorhanden)".
            /// </summary>
            public override string ToString()
            {
                string TX1 = TX == 0 ? "(nicht vorhanden)" : string.Format("{0} Mbit/s", TX);
                string RX1 = RX == 0 ? "(nicht vorhanden)" : string.Format("{0} Mbit/s", RX);

                string remoteInfo = _associatedDevice.MacToUserInfo == null ?
                                    "(" + RemoteAddress + ")" :
                                    (_associatedDevice.MacToUserInfo.ContainsKey(RemoteAddress) ? _associatedDevice.MacToUserInfo[RemoteAddress] : "(" + RemoteAddress + ")");
                return string.Format("mit Powerline-Adapter {0}:\n- Upstream: {1}\n- Downstream: {2}", remoteInfo, TX1, RX1);
            }

            /// <summary>
            /// Compares the remote MAC and both rates; the associated device is ignored.
            /// </summary>
            public static bool Equals(VMDNetworkDeviceHomePlugRatesInfo one, VMDNetworkDeviceHomePlugRatesInfo two)
            {
                if (one == null && two == null)
                {
                    return true;
                }

                if (one == null || two == null)
                {
                    return false;
                }

                if ((one.RemoteAddress != two.RemoteAddress) ||
                    (one.TX != two.TX) ||
                    (one.RX != two.RX))
                {
                    return false;
                }

                return true;
            }
        }
        /// <summary>
        /// Equals compares this list in order, so the same rates in a different order make two
        /// infos unequal.
        /// </summary>
        public List<VMDNetworkDeviceHomePlugRatesInfo> Rates { get; set; }
        public string Description { get; set; }
        public int EthernetId { get; set; }
        public string Manufacturer { get; set; }
        public string Usr { get; set; }
        public bool IsLEAPowerlineDevice { get; set; }
        /// <summary>
        /// Stays null until SetNetworkDevicePlcStatus is called with one of the three mapped
        /// values.
        /// </summary>
        public Nullable<VMDNetworkDevicePlcStatus> PlcStatus { get; set; }
        public string Hardware { get; set; }
        public string Firmware { get; set; }

        /// <summary>
        /// Any library value not listed leaves PlcStatus unchanged.
        /// </summary>
        public void SetNetworkDevicePlcStatus(Welvetro.MInfraIS2.Info.PlcStatus status)
        {
            switch(status)
            {
                case Welvetro.MInfraIS2.Info.PlcStatus.UnreachableDevice : PlcStatus = VMDNetworkDevicePlcStatus.UnreachableDevice;break;
                case Welvetro.MInfraIS2.Info.PlcStatus.LocalDevice : PlcStatus = VMDNetworkDevicePlcStatus.LocalDevice;break;
                case Welvetro.MInfraIS2.Info.PlcStatus.RemoteDevice : PlcStatus = VMDNetworkDevicePlcStatus.RemoteDevice;break;
            }
        }

        /// <summary>
        /// Compares every scalar field, including PlcStatus, where two nulls match.
        /// </summary>
        public static bool Equals(VMDNetworkDeviceHomePlugInfo one, VMDNetworkDeviceHomePlugInfo two)
        {
            if (one == null && two != null)
            {
                return false;
            }
            if (one != null && two == null)
            {
                return false;
            }

            if (one == null && two == null)
            {
                return true;
            }

            if (!string.Equals(one.Description, two.Description))
            {
                return false;
            }
            if (!string.Equals(one.Manufacturer, two.Manufacturer))
            {
                return false;
            }
            if (!string.Equals(one.Usr, two.Usr))
            {
                return false;
            }
            if (one.IsLEAPowerlineDevice != two.IsLEAPowerlineDevice)
            {
                return false;
            }
            if (!string.Equals(one.Hardware, two.Hardware))
            {
                return false;
            }
            if (!string.Equals(one.Firmware, two.Firmware))
            {
                return false;
            }
            if (one.EthernetId != two.EthernetId)
            {
                return false;
            }
            if (one.PlcStatus != two.PlcStatus)
            {
                return false;
            }

            // When both lists are present, they need the same count and pairwise equal rates.
            // Exactly one null list makes the infos unequal, even against an empty list; two null
            // lists count as equal.
            if (one.Rates != null && two.Rates != null)
            {
                if (one.Rates.Count != two.Rates.Count)
                {
                    return false;
                }
                for (int i = 0; i < one.Rates.Count; i++)
                {
                    if (!VMDNetworkDeviceHomePlugRatesInfo.Equals(one.Rates[i], two.Rates[i]))
                    {
                        return false;
                    }
                }
            }
            else if(one.Rates != null || two.Rates != null)
            {
                return false;
            }

            return true;
        }

    }
}
