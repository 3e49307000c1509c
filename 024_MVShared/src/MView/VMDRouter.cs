/*
 * Flattens a CMIOB_TR64Router, plus an optional adapter and IP/MAC record, into one view object of
 * display-ready strings and flags. FillFromCMIOB_TR64Router is the main entry. It records the base
 * ID once and copies hardware, WAN and WLAN data. It formats rates with a kBit/s suffix and calls
 * the converter classes for uptime, beacon and connection text. It branches into
 * FillFromCMIOB_HybridRouter for FRT_BICORERouter types and maps the visibility state.
 * FillFromCMIOB_Adapter and FillFromCMIOB_TR64Router both write HintInActiveRouter from
 * AdapterName and IsDetected, so either call order gives a detected router its "über <adapter>"
 * hint.
 */
using System;
using System.Linq;
using System.Text;
using Welvetro.MInfraIS2.Info;
using MVShared.View.ValueConverter;
using System.Globalization;
using Welvetro.MInfraIS2;


namespace MVShared.MView
{
    public class VMDRouter
    {
        /// <summary>
        /// Set only by the first FillFromBaseObject call; later fills keep the first ID and object
        /// type.
        /// </summary>
        public Guid?        BaseObID { get; set; }
        public CMIOBObjectType CMIOBObjectType { get; set; }
        public bool         IsSignaled { get; set; }
        public DateTime     LastModifiedDateTime { get; set; }
        /// <summary>
        /// Built from LastModifiedDateTime with the German culture's default date and time format,
        /// whatever the machine's culture is.
        /// </summary>
        public string       LastModifiedDateTimeStr { get; set; }

        public string ModelName { get; set; }
        public string RealModelName { get; set; }
        /// <summary>
        /// Mirrors the source Visibility one to one; a source value outside the four mapped cases
        /// leaves the previous state in place.
        /// </summary>
        public MVRouterVisibility VisibilityState { get; set; }
        /// <summary>
        /// True only when the source reports Visibility.Detected and isSignaled at the same time.
        /// </summary>
        public bool IsDetected { get; set; }
        /// <summary>
        /// Holds one of three things: an empty string, "über " plus AdapterName for a detected
        /// router, or a fixed not-connected message.
        /// </summary>
        public string HintInActiveRouter { get; set; }
        public string MAC { get; set; }
        public string LocalIP { get; set; }
        public string WANIP { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareVersion { get; set; }
        public string DeviceID { get; set; }
        public string AdapterName { get; set; }
        /// <summary>
        /// Rates are stored as text with a " kBit/s" suffix. For hybrid routers in LTE or LTEDSL
        /// bonding mode they hold the router total minus the LTE rate.
        /// </summary>
        public string UpstreamBitRate { get; set; }
        public string DownstreamBitRate { get; set; }
        public bool IsWANConnected { get; set; }
        /// <summary>
        /// Uptime in seconds, since the uptime converter scales it by 10^7 ticks. It is forced to 0
        /// unless the connection status is Connected.
        /// </summary>
        public long WANUpTime { get; set; }
        public string WANUpTimeStr { get; set; }

        public string ProvisioningCode { get; set; }
        public string WANAccessMode { get; set; }

        // Hybrid Router specific
        public bool IsHybridTR64Router { get; set; }
        public string LTE_CurrentUpstreamRate { get; set; }
        public string LTE_CurrentDownstreamRate { get; set; }
        public string RegistedNetwork { get; set; }
        public string CellID { get; set; }
        public int SignalQuality { get; set; }
        public int SignalStrengthRaw { get; set; }
        public int SignalStrengthPercent { get; set; }
        public string SIMStatus { get; set; }
        public string LTEServiceStatus { get; set; }
        public string Status { get; set; }
        public string BondingMode { get; set; }
        public UInt32 AvailableBW { get; set; }

        public RTR_CONNECTION_STATUS ConnectionStatus { get; set; }
        public string ConnectionStatusString { get; set; }
        public bool AAK_MessageShown { get; set; }
        public DateTime AAKProvisioningHelperTimeStamp { get; set; }
        public bool IsTR64Router { get; set; }
        public bool IsFritzbox { get; set; }
        public bool IsLTERouter { get; set; }

        public string DNSName { get; set; }
        public string NetbiosName { get; set; }

        public string WLANSSID { get; set; }
        public string WLANBSSID { get; set; }
        public string WLANBeacon { get; set; }
        /// <summary>
        /// Holds the German text "Ja" or "Nein", not a boolean.
        /// </summary>
        public string WLANEnabled { get; set; }

        /// <summary>
        /// Becomes an empty array, not null, when the status extension exists but its list is null.
        /// It is left untouched when the extension itself is null.
        /// </summary>
        public string[] VoIpVoIpEntries { get; set; }
        public string[] VoIpNotVoIpEntries { get; set; }

        public InfoRouterType RouterType { get; set; }

        #region Functions

        /// <summary>
        /// Only the first call sets ID and type. Calling it again with another object does not
        /// overwrite them.
        /// </summary>
        public void FillFromBaseObject(CMIOB_BaseOb baseObj)
        {
            if (!this.BaseObID.HasValue)
            {
                this.BaseObID = baseObj.ID;
                this.CMIOBObjectType = baseObj.Typ;
            }
        }

        /// <summary>
        /// Null input leaves everything as is. If the router fill has already marked this router
        /// detected, the hint is rebuilt here so that it names the adapter.
        /// </summary>
        public void FillFromCMIOB_Adapter(CMIOB_Adapter adapter)
        {
            if (adapter == null)
                return;

            this.AdapterName = adapter.Name;

            if (this.IsDetected)
                this.HintInActiveRouter = "über " + this.AdapterName;
        }

        /// <summary>
        /// Copies the DNS and NetBIOS names; null input is ignored.
        /// </summary>
        public void FillFromCMIOB_IPMAC(CMIOB_IPMac ipmac)
        {
            if (ipmac == null)
                return;

            this.DNSName = ipmac.DNSName;
            this.NetbiosName = ipmac.NBName;
        }

        /// <summary>
        /// Copies LTE and tunnel data without null checks, so router, LTE_Data and Tunnel_Data must
        /// all be set. It is called from FillFromCMIOB_TR64Router after the generic rates are
        /// written, so the rate override below takes precedence.
        /// </summary>
        public void FillFromCMIOB_HybridRouter(CMIOB_TR64Router router)
        {
            this.IsHybridTR64Router = true;
            this.LTE_CurrentUpstreamRate = Convert.ToString(router.LTE_Data.CurrentUpstreamRate) + " kBit/s";
            this.LTE_CurrentDownstreamRate = Convert.ToString(router.LTE_Data.CurrentDownstreamRate) + " kBit/s";
            this.RegistedNetwork = router.LTE_Data.RegisteredNetwork;
            this.CellID = router.LTE_Data.CellID;
            this.SignalQuality = router.LTE_Data.SignalQuality;
            this.SignalStrengthRaw = router.LTE_Data.SignalStrengthRaw;
            this.SignalStrengthPercent = router.LTE_Data.SignalStrengthPercent;
            this.SIMStatus = router.LTE_Data.SIM_Status;
            this.LTEServiceStatus = router.LTE_Data.ServiceStatus;
            this.Status = router.Tunnel_Data.Status;
            // In LTE or LTEDSL mode the LTE rate is subtracted from the router's total. For
            // example, a total of 50000 and an LTE rate of 20000 give "30000 kBit/s". In other
            // modes the generic rates written earlier stay.
            if (router.Tunnel_Data.BondingMode == "LTE" || router.Tunnel_Data.BondingMode == "LTEDSL")
            {
                this.UpstreamBitRate = (router.UpstreamBitRate - Convert.ToUInt32(router.LTE_Data.CurrentUpstreamRate)).ToString() + " kBit/s";
                this.DownstreamBitRate = (router.DownstreamBitRate - Convert.ToUInt32(router.LTE_Data.CurrentDownstreamRate)).ToString() + " kBit/s";
            }
            this.BondingMode = router.Tunnel_Data.BondingMode;
            this.AvailableBW = router.Tunnel_Data.AvailableBW;
        }

        /// <summary>
        /// Main fill; null input is ignored. Step order matters: the generic rates are set before
        /// the hybrid branch, which may overwrite them. AdapterName must already be present here
        /// for the hint to name the adapter; otherwise FillFromCMIOB_Adapter adds it later.
        /// </summary>
        public void FillFromCMIOB_TR64Router(CMIOB_TR64Router router)
        {
            if (router == null)
                return;

            FillFromBaseObject(router);

            if (router.MacAddressRtr != null)
                this.MAC = router.MacAddressRtr.ToString();

            this.IsSignaled = router.isSignaled;
            this.RealModelName = router.Modelname;
            // The converter turns the router type into a display name. When it returns null, the
            // model name reported by the device is used instead.
            this.ModelName = MVShared.View.ValueConverter.ConverterNetworkDevice2RouterImageDescription.RouterModelType2Name(router.RouterType);
            
            if (this.ModelName == null)
                this.ModelName = this.RealModelName;

            this.LocalIP = router.LocalIPAddr;

            this.SerialNumber = router.Serialnumber;
            this.FirmwareVersion = router.Firmwareversion;

            this.DeviceID = router.DeviceIDAdapterLastSeen_Ref;

            this.WANIP = router.WANIpAddr;
            this.UpstreamBitRate = router.UpstreamBitRate.ToString() + " kBit/s";
            this.DownstreamBitRate = router.DownstreamBitRate.ToString() + " kBit/s";
            this.IsWANConnected = router.IsWANConnected;

            this.LastModifiedDateTime = router.LastModifiedDateTime;
            this.LastModifiedDateTimeStr = this.LastModifiedDateTime.ToString(new CultureInfo("de-DE"));

            this.RouterType = router.RouterType;

            this.WANAccessMode = router.WANAccessMode;
            bool isHybridRouter = false;
            // Only FRT_BICORERouter counts as hybrid; every other type clears IsHybridTR64Router,
            // which ConverterTR64WANAccessMode2Visibility checks before the access mode.
            if (this.RouterType == InfoRouterType.FRT_BICORERouter)
                isHybridRouter = true;
            if (isHybridRouter)
            {
                this.FillFromCMIOB_HybridRouter(router);
                this.IsHybridTR64Router = true;
            }
            else
            {
                this.IsHybridTR64Router = false;
            }
            // Without the status extension, the VoIP lists and WLAN fields keep whatever they held
            // before this call.
            if (router.StatusExtData != null)
            {
                if (router.StatusExtData.NotVoIPEntries == null)
                    this.VoIpNotVoIpEntries = new string[] { };
                else
                    this.VoIpNotVoIpEntries = router.StatusExtData.NotVoIPEntries.ToArray(typeof(string)) as string[];

                if (router.StatusExtData.VoIPEntries == null)
                    this.VoIpVoIpEntries = new string[] { };
                else
                    this.VoIpVoIpEntries = router.StatusExtData.VoIPEntries.ToArray(typeof(string)) as string[];

                this.WLANBeacon = ConverterTR64WLANBeacon2String.TR64WLANBeacon2String(router.StatusExtData.WLANBeacon);
                this.WLANBSSID = router.StatusExtData.WLANBSSID;

                if (router.StatusExtData.WLANEnabled)
                    this.WLANEnabled = "Ja";
                else
                    this.WLANEnabled = "Nein";

                this.WLANSSID = router.StatusExtData.WLANSSID;
            }

            // Only a Connected router keeps its uptime. Any other status stores 0, which the
            // converter renders as "00:00:00 hh:mm:ss".
            if (router.Connection_Status == RTR_CONNECTION_STATUS.Connected)
            {
                this.WANUpTime = router.WANUpTime;
                this.WANUpTimeStr = ConverterTR64RouterUptime2String.TR64RouterUptime2String(router.WANUpTime);
            }
            else
            {
                this.WANUpTime = 0;
                this.WANUpTimeStr = ConverterTR64RouterUptime2String.TR64RouterUptime2String(this.WANUpTime);
            }
            this.ProvisioningCode = router.ProvisioningCode;
            this.ConnectionStatus = router.Connection_Status;
            // For mobile WAN or external modem setups, the converter returns a WAN-type text in
            // place of the status text.
            this.ConnectionStatusString = ConverterTR64RouterConnectionStatus2String.TR64RouterConnectionStatus2String(router);

            // Zustände den Sichtbarkeiten zuordnen, um mit dem PresentationModel kompatibel zu sein
            if ((router.Visibility == Visibility.Detected) && router.isSignaled)
            {
                // A router that is detected and signaled counts as active. An empty or null
                // AdapterName gives an empty hint rather than a bare "über ".
                this.IsDetected = true;

                if ((this.AdapterName == null) || (this.AdapterName.Length == 0))
                    this.HintInActiveRouter = string.Empty;
                else
                    this.HintInActiveRouter = "über " + this.AdapterName;
            }
            else
            {
                this.IsDetected = false;
                this.HintInActiveRouter = "Der gewählte Router ist derzeit nicht mit Ihrem PC verbunden.";
            }
            // Maps same-named states one to one; any other source value leaves VisibilityState
            // unchanged.
            switch (router.Visibility)
            { 
                case Visibility.NotInit:
                    this.VisibilityState = MVRouterVisibility.NotInit;
                    break;
                case Visibility.Error:
                    this.VisibilityState = MVRouterVisibility.Error;
                    break;
                case Visibility.Detected:
                    this.VisibilityState = MVRouterVisibility.Detected;
                    break;
                case Visibility.NotDetected:
                    this.VisibilityState = MVRouterVisibility.NotDetected;
                    break;
            }

            // These three flags are set the same way on every TR-064 fill, whatever the model.
            this.IsTR64Router = true;
            this.IsFritzbox = false;

            this.IsLTERouter = false;
        }

        #endregion

        /// <summary>
        /// Returns ModelName, or an empty string when it is null, because appending a null string
        /// adds nothing.
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(this.ModelName);

            return sb.ToString();
        }
    }
}
