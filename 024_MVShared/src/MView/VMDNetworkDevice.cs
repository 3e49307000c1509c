using System;
using System.Collections.Generic;
using System.Net;
using MCommon.Helper;
using MVShared.View.Helper;
using MVShared.View.Interfaces;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;

namespace MVShared.MView
{
    /// <summary>
    /// View data of one device in the network overview (list and topology), built from the
    /// service's CMIOB objects: FillFromCMIOB_IPMac gives the device as seen on one adapter, and the
    /// adapter, TR-64 router, UPnP and online-storage data are merged onto it. The row and grouping
    /// flags (first/last in group, default gateway, highlighting) are set by the page.
    /// </summary>
    public class VMDNetworkDevice : IVMDEquals, IVMDFilterVisibility
    {
        private readonly List<CMIOB_UPnPDevice> _upnpDevices = new List<CMIOB_UPnPDevice>();

        public VMDNetworkDevice()
        {
            Type = MVNetworkDeviceType.Unknown;
            VisibilityState = MVNetworkDeviceVisibility.NotInit;
            ListViewGroupHelper = MVNetworkDeviceListViewGroupHelper.None;
        }

        #region identity and state
        public Guid BaseObID { get; set; }
        public CMIOBObjectType CMIOBObjectType { get; set; }
        /// <summary>ID of the adapter the device was seen on.</summary>
        public string DeviceID { get; set; }
        public MVNetworkDeviceType Type { get; set; }
        public MVNetworkDeviceVisibility VisibilityState { get; set; }
        public bool IsSignaled { get; set; }

        /// <summary>The user's description of the device.</summary>
        public string Description { get; set; }
        public int UserInfoIconIndex { get; set; }
        /// <summary>Shown name: the user's description, else NetBIOS name, DNS name or IP.</summary>
        public string Name { get; set; }
        public string ViewName { get { return Name; } }

        public string IP { get; set; }
        public string NBName { get; set; }
        public string DNSName { get; set; }
        public string MacAddress { get; set; }
        public MACAddress MacAddressContainer { get; set; }
        public string[] Shares { get; set; }
        public VMDNetworkDeviceHttpInfo HttpInfo { get; set; }
        public VMDNetworkDeviceHomePlugInfo HomePlugInfo { get; set; }
        /// <summary>Names the user gave to powerline adapters, by MAC address (homeplug rates show them).</summary>
        public Dictionary<string, string> MacToUserInfo { get; set; }
        public VMDMedienCenterDevice MedienCenterDevice { get; set; }
        #endregion

        #region kind of device
        public bool IsFritzBox { get; set; }
        public bool IsLGNAS { get; set; }
        public bool IsSpeedphone700 { get; set; }
        public bool IsSpeedportLTERouter { get; set; }
        public bool IsSpeedportLTE2_Router { get; set; }
        public bool IsSpeedportW100Repeater { get; set; }
        public bool IsSpeedportW102Basis { get; set; }
        public bool IsSpeedportW102Bridge { get; set; }
        public bool IsSpeedportW102WLANAdapter { get; set; }
        public bool IsFWUpdateable { get; set; }
        public bool IsMedienCenterDevice { get; set; }
        public bool IsMedienCenterAvailable { get; set; }

        public bool UPnPIsRouter { get; set; }
        public bool UPnPIsPrinter { get; set; }
        public bool UPnPIsFritzBox3170 { get; set; }
        public bool UPnPIsFritzBox3270 { get; set; }
        public bool UPnPIsFritzBox3370 { get; set; }
        public bool UPnPIsFritzBox7170 { get; set; }
        public bool UPnPIsFritzBox7270 { get; set; }
        public bool UPnPIsFritzBox7390 { get; set; }
        public bool UPnPContainsMediaDevice { get; set; }
        /// <summary>Presentation page of the device's UPnP description, null if none.</summary>
        public string UPnPFirstBestPrUrl { get; set; }

        public TR64RouterType TR64RouterType { get; set; }
        public string DefaultGWRouterModelName { get; set; }

        /// <summary>Routers, bridges, repeaters and powerline adapters: devices that extend the network.</summary>
        public bool IsNetworkInfrastructureDevice
        {
            get
            {
                return Type == MVNetworkDeviceType.Router || Type == MVNetworkDeviceType.TR064Router
                    || Type == MVNetworkDeviceType.WLanBridge || Type == MVNetworkDeviceType.HomePlug
                    || IsFritzBox || IsSpeedportW100Repeater || IsSpeedportLTERouter || IsSpeedportLTE2_Router || UPnPIsRouter;
            }
        }
        #endregion

        #region adapter and grouping
        public string AdapterIDName { get; set; }
        public bool AdapterIsWlan { get; set; }
        public string AdapterDefaultGW { get; set; }
        public bool IsInSameSubnetAsActiveAdapter { get; set; }
        public bool IsConnectedToHotSpot { get; set; }
        public bool IsLineToInetConnected { get; set; }

        /// <summary>Group of the device in the topology view: the connection it was seen on.</summary>
        public string TopoViewGroupHelper { get; set; }
        public string ConnectedTopoGroupName { get; set; }
        public MVNetworkDeviceListViewGroupHelper ListViewGroupHelper { get; set; }
        public VMDNetworkDeviceCategory Category { get; set; }

        /// <summary>The default gateway of the device's group (set by the page).</summary>
        public VMDNetworkDevice OnlyComputerExtDefaultGW { get; set; }
        public bool IsDefaultGW { get; set; }
        public bool IsFirstElementInGroup { get; set; }
        public bool IsLastElementInGroup { get; set; }
        public bool HasNetwInfrastructureDeviceSeperator { get; set; }
        public bool IsHighlighted { get; set; }
        public bool IsOpenableByUserClick { get; set; }
        #endregion

        #region fill from the service objects
        /// <summary>
        /// The device as seen on one adapter (adapterRef from ipmac.Adapter_RefList).
        /// </summary>
        public void FillFromCMIOB_IPMac(CMIOB_IPMac ipmac, Adapter_Ref adapterRef)
        {
            if (ipmac == null)
            {
                return;
            }
            BaseObID = ipmac.ID;
            CMIOBObjectType = ipmac.Typ;
            IP = ipmac.IPAddress;
            NBName = ipmac.NBName;
            DNSName = ipmac.DNSName;
            MacAddressContainer = ipmac.MacAddress;
            MacAddress = ipmac.MacAddress == null ? null : ipmac.MacAddress.ToString();
            Shares = ipmac.NBShareList == null ? null : ipmac.NBShareList.Shares;
            if (ipmac.UserInfo != null)
            {
                Description = ipmac.UserInfo.Description;
                UserInfoIconIndex = ipmac.UserInfo.IconIndex;
            }
            IsSignaled = ipmac.isSignaled;

            Visibility visibility = adapterRef != null ? adapterRef.IPMacVisibilityOnAdapter : ipmac.Visibility;
            VisibilityState = ConvertVisibility(visibility);
            ListViewGroupHelper = (VisibilityState == MVNetworkDeviceVisibility.Detected) ? MVNetworkDeviceListViewGroupHelper.Active
                : (VisibilityState == MVNetworkDeviceVisibility.NotDetected) ? MVNetworkDeviceListViewGroupHelper.Validated
                : MVNetworkDeviceListViewGroupHelper.NotValidated;
            if (adapterRef != null)
            {
                DeviceID = adapterRef.DeviceIDAdapterLastSeen_Ref;
                IsInSameSubnetAsActiveAdapter = IsInSubnet(IP, adapterRef.IPAdapterLastSeen_Ref, adapterRef.SubnetAdapterLastSeen_Ref);
            }

            if (ipmac.HttpInfo != null)
            {
                HttpInfo = new VMDNetworkDeviceHttpInfo();
                HttpInfo.HttpAvailable = ipmac.HttpInfo.ReqResult == HttpReqResult.OK;
                HttpInfo.SetHttpNetworkDeviceType(ipmac.HttpInfo.Device);
                HttpInfo.HttpStartPageTitle = ipmac.HttpInfo.StartPageTitle;
                HttpInfo.HttpStartPageContent = ipmac.HttpInfo.StartPageContent;
                HttpInfo.HttpStartPageContentType = ipmac.HttpInfo.StartPageContentType;
            }
            IsFritzBox = IPMacHelper.IsFritzBox(ipmac);
            IsSpeedportLTERouter = IPMacHelper.IsSpeedportLTERouter(ipmac);
            IsSpeedportLTE2_Router = IPMacHelper.IsSpeedportLTE2_Router(ipmac);
            HttpInfoSpecial special = ipmac.HttpInfoSpecial;
            IsSpeedportW100Repeater = special != null && special.SpecialType == HTTPSpecialDetectType.Speedport_W_100_Repeater;
            IsFWUpdateable = ipmac.UpdateInfo != null && ipmac.UpdateInfo.FWUpdateState == FWUpdateState.UpdateAvailable;

            if (ipmac.NodeTyp == IPMacType.HomePlug)
            {
                Type = MVNetworkDeviceType.HomePlug;
                FillHomePlugInfo(ipmac.HomePlugInfo);
            }
            else if (adapterRef != null && !string.IsNullOrEmpty(IP) && IP == adapterRef.IPAdapterLastSeen_Ref)
            {
                Type = MVNetworkDeviceType.ComputerExtended;
            }
            else if (ipmac.NodeTyp == IPMacType.GATEWAY)
            {
                Type = MVNetworkDeviceType.Router;
            }
            else
            {
                Type = string.IsNullOrEmpty(DNSName) ? MVNetworkDeviceType.DynIPv4Address : MVNetworkDeviceType.DNSName;
            }
            SetName();
        }

        /// <summary>The adapter the device was seen on (matched by DeviceID by the caller).</summary>
        public void FillFromCMIOB_Adapter(CMIOB_Adapter adapter)
        {
            if (adapter == null)
            {
                return;
            }
            AdapterIDName = string.IsNullOrEmpty(adapter.NetConnectionID) ? adapter.Name : adapter.NetConnectionID;
            AdapterIsWlan = adapter.IsWlan();
            AdapterDefaultGW = (adapter.DefaultIPGatewayIPv4 != null && adapter.DefaultIPGatewayIPv4.Length > 0) ? adapter.DefaultIPGatewayIPv4[0] : null;
            IsLineToInetConnected = AdapterDefaultGW != null;
            TopoViewGroupHelper = AdapterIDName;
            ConnectedTopoGroupName = AdapterIDName;
        }

        /// <summary>The device is a TR-64 router (matched by MAC address by the caller).</summary>
        public void FillFromCMIOB_TR64Router(CMIOB_TR64Router router)
        {
            if (router == null)
            {
                return;
            }
            Type = MVNetworkDeviceType.TR064Router;
            TR64RouterType = TR64RouterTypeHelper.GetTR64RouterType4RInfoRouterType(router.RouterType);
            DefaultGWRouterModelName = router.Modelname;
        }

        /// <summary>
        /// Offered every UPnP device; only those at the device's IP address are taken, and the
        /// UPnP flags are worked out from all of them.
        /// </summary>
        public void FillFromCMIOB_UPnPDevice(CMIOB_UPnPDevice upnpDevice)
        {
            if (upnpDevice == null || string.IsNullOrEmpty(IP) || upnpDevice.IPAddress != IP)
            {
                return;
            }
            _upnpDevices.RemoveAll(d => d.UDN == upnpDevice.UDN);
            _upnpDevices.Add(upnpDevice);

            UPnPIsRouter = UPnPDeviceHelper.IsRouter(_upnpDevices);
            UPnPIsPrinter = UPnPDeviceHelper.IsPrinter(_upnpDevices);
            UPnPIsFritzBox3170 = UPnPDeviceHelper.IsFritzBox3170(_upnpDevices);
            UPnPIsFritzBox3270 = UPnPDeviceHelper.IsFritzBox3270(_upnpDevices);
            UPnPIsFritzBox3370 = UPnPDeviceHelper.IsFritzBox3370(_upnpDevices);
            UPnPIsFritzBox7170 = UPnPDeviceHelper.IsFritzBox7170(_upnpDevices);
            UPnPIsFritzBox7270 = UPnPDeviceHelper.IsFritzBox7270(_upnpDevices);
            UPnPIsFritzBox7390 = UPnPDeviceHelper.IsFritzBox7390(_upnpDevices);
            UPnPContainsMediaDevice = UPnPDeviceHelper.ContainsMediaDevice(_upnpDevices);
            IsSpeedportW102Bridge = UPnPDeviceHelper.ContainsSpeedportW102Bridge(_upnpDevices);
            if (IsSpeedportW102Bridge)
            {
                Type = MVNetworkDeviceType.WLanBridge;
            }

            UPnPFirstBestPrUrl = null;
            foreach (CMIOB_UPnPDevice device in _upnpDevices)
            {
                if (device.EmbeddedDevices == null || device.EmbeddedDevices.Devices == null)
                {
                    continue;
                }
                foreach (UPnPEmbeddedDevice embedded in device.EmbeddedDevices.Devices)
                {
                    if (UPnPFirstBestPrUrl == null && !string.IsNullOrEmpty(embedded.PresentationURL))
                    {
                        UPnPFirstBestPrUrl = embedded.PresentationURL;
                    }
                    string model = embedded.ModelName ?? "";
                    if (model.IndexOf("Speedphone 700", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        IsSpeedphone700 = true;
                    }
                    if ((embedded.ManufacturerName ?? "").StartsWith("LG", StringComparison.OrdinalIgnoreCase)
                        && model.IndexOf("NAS", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        IsLGNAS = true;
                    }
                }
            }
        }

        /// <summary>The entry of the online storage in the list view.</summary>
        public void InitializeInetDeviceMedienCenterForListView()
        {
            IsMedienCenterDevice = true;
            IsSignaled = true;
            VisibilityState = MVNetworkDeviceVisibility.Detected;
            ListViewGroupHelper = MVNetworkDeviceListViewGroupHelper.Active;
            Type = MVNetworkDeviceType.Unknown;
            BaseObID = Guid.Empty;
        }

        public void FillMedienCenterDeviceWithInformation(CMIOB_MedienCenter medienCenter)
        {
            if (medienCenter == null)
            {
                return;
            }
            if (MedienCenterDevice == null)
            {
                MedienCenterDevice = new VMDMedienCenterDevice(medienCenter);
            }
            else
            {
                MedienCenterDevice.setInfos(medienCenter);
            }
            if (IsMedienCenterDevice)
            {
                Name = medienCenter.displayName;
            }
        }
        #endregion

        #region helpers
        private void FillHomePlugInfo(HomePlugInfo info)
        {
            if (info == null)
            {
                return;
            }
            VMDNetworkDeviceHomePlugInfo homePlug = new VMDNetworkDeviceHomePlugInfo();
            homePlug.Description = info.description;
            homePlug.IsLEAPowerlineDevice = info.HomePlugModel == HomePlugModel.SpeedportPowerlan;
            if (info.PlcInfo != null)
            {
                homePlug.Manufacturer = info.PlcInfo.mfg;
                homePlug.Usr = info.PlcInfo.usr;
            }
            if (info.PlcVersion != null)
            {
                homePlug.Hardware = info.PlcVersion.hardware;
                homePlug.Firmware = info.PlcVersion.firmware;
                homePlug.SetNetworkDevicePlcStatus(info.PlcVersion.status);
            }
            homePlug.Rates = new List<VMDNetworkDeviceHomePlugInfo.VMDNetworkDeviceHomePlugRatesInfo>();
            if (info.PlcPhyRates != null && info.PlcPhyRates.PlcPhyRates != null)
            {
                foreach (PlcPhyRate rate in info.PlcPhyRates.PlcPhyRates)
                {
                    if (rate != null)
                    {
                        homePlug.Rates.Add(new VMDNetworkDeviceHomePlugInfo.VMDNetworkDeviceHomePlugRatesInfo(rate, this));
                    }
                }
            }
            HomePlugInfo = homePlug;
        }

        private void SetName()
        {
            if (!string.IsNullOrEmpty(Description))
            {
                Name = Description;
            }
            else if (!string.IsNullOrEmpty(NBName))
            {
                Name = NBName;
            }
            else if (!string.IsNullOrEmpty(DNSName))
            {
                Name = DNSName;
            }
            else
            {
                Name = IP;
            }
        }

        private static MVNetworkDeviceVisibility ConvertVisibility(Visibility visibility)
        {
            switch (visibility)
            {
                case Visibility.Detected:
                    return MVNetworkDeviceVisibility.Detected;
                case Visibility.NotDetected:
                case Visibility.Deleted:
                    return MVNetworkDeviceVisibility.NotDetected;
                case Visibility.Error:
                    return MVNetworkDeviceVisibility.Error;
                default:
                    return MVNetworkDeviceVisibility.NotInit;
            }
        }

        private static bool IsInSubnet(string ip, string adapterIP, string adapterSubnetMask)
        {
            IPAddress address, ownAddress, mask;
            if (!IPAddress.TryParse(ip ?? "", out address) || !IPAddress.TryParse(adapterIP ?? "", out ownAddress)
                || !IPAddress.TryParse(adapterSubnetMask ?? "", out mask))
            {
                return false;
            }
            byte[] a = address.GetAddressBytes();
            byte[] o = ownAddress.GetAddressBytes();
            byte[] m = mask.GetAddressBytes();
            if (a.Length != o.Length || a.Length != m.Length)
            {
                return false;
            }
            for (int i = 0; i < a.Length; i++)
            {
                if ((a[i] & m[i]) != (o[i] & m[i]))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region IVMDEquals, IVMDFilterVisibility
        /// <summary>The same device on the same adapter.</summary>
        public bool VMDEquals(IVMDEquals obj)
        {
            VMDNetworkDevice other = obj as VMDNetworkDevice;
            return other != null && BaseObID == other.BaseObID && string.Equals(DeviceID, other.DeviceID)
                && IsMedienCenterDevice == other.IsMedienCenterDevice;
        }

        /// <summary>The same device showing the same values.</summary>
        public bool VMDViewRelevantEquals(IVMDEquals obj)
        {
            VMDNetworkDevice other = obj as VMDNetworkDevice;
            return other != null && VMDEquals(other)
                && Type == other.Type && VisibilityState == other.VisibilityState && IsSignaled == other.IsSignaled
                && string.Equals(Name, other.Name) && string.Equals(IP, other.IP) && string.Equals(AdapterIDName, other.AdapterIDName)
                && UserInfoIconIndex == other.UserInfoIconIndex && IsHighlighted == other.IsHighlighted
                && IsFWUpdateable == other.IsFWUpdateable && IsOpenableByUserClick == other.IsOpenableByUserClick
                && TR64RouterType == other.TR64RouterType && string.Equals(UPnPFirstBestPrUrl, other.UPnPFirstBestPrUrl)
                && VMDNetworkDeviceHttpInfo.Equals(HttpInfo, other.HttpInfo)
                && VMDNetworkDeviceHomePlugInfo.Equals(HomePlugInfo, other.HomePlugInfo)
                && VMDMedienCenterDevice.Equals(MedienCenterDevice, other.MedienCenterDevice);
        }

        /// <summary>Shown unless the filter hides devices that are not detected.</summary>
        public bool GetFilterVisibility()
        {
            return VisibilityState == MVNetworkDeviceVisibility.Detected || IsMedienCenterDevice;
        }
        #endregion
    }
}
