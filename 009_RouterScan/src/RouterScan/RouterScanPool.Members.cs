using System;
using MInfraIS2Agents;
using MInfraIS2Agents.Scan;
using TRtrAgentI2;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;

namespace RouterScan
{
    /// <summary>
    /// The I2 router agent's pool: StartScan registers the master (AgentNameScanner) for the
    /// gateway and starts the pool; every device the master finds gets its own SsdpScanner worker,
    /// and what the workers read is written into the device's CMIOB_TR64Router.
    /// </summary>
    internal sealed partial class RouterScanPool
    {
        private const string Caller = "RouterI2";
        private readonly TRtrAgentI2.TRtrAgentI2 agent = new TRtrAgentI2.TRtrAgentI2();
        private readonly DBCMIOBWorker database = new DBCMIOBWorker();
        private readonly FootprintMethodes footprints = new FootprintMethodes();
        private string adapterID;

        internal RouterScanPool(IAgentBaseMainProtected<IAgentRouterI2Callback> mainAgent)
            : base(mainAgent, Caller)
        {
            mainAgent.SetCapabilities(CapabilitiesFlags.Start | CapabilitiesFlags.Stop | CapabilitiesFlags.Abort);
        }

        protected override AgentReturn OnInit()
        {
            database.StartManagMIOBs(string.Format("{0}-WrkDbs[{1}]", Caller, ShortUUID));
            return AgentReturn.OK;
        }

        protected override AgentReturn OnCleanup()
        {
            database.StopManagMIOBs();
            return AgentReturn.OK;
        }

        internal AgentReturn StartScan(AgentPrio prio, string agentName, string agentKey)
        {
            adapterID = agentKey;
            if (!RegisterWorker<AgentNameScanner, AgentNameScanParams>("NBD " + agentName, true, new AgentNameScanParams(this, agentName, agent)))
                return AgentReturn.Error;
            return Start(prio);
        }

        internal Footprint GetFootprintTable(int label)
        {
            return footprints.GetCompleteFootprint(label);
        }

        public void NotifyProbeRequested(AgentNameScanner.ProbeRequestArgs args)
        {
            RegisterWorker<SsdpScanner, SsdpScanParams>(args.Ssdp.m_SSDP_Location, false, new SsdpScanParams(this, args.Ssdp, agent));
        }

        public void NotifyDeviceFound(SsdpScanner.DeviceFoundArgs args)
        {
            TR64I2DetectResult d = args.Detect;
            TR64I2StatusResult s = args.Status;
            UpdateRouter(d, args.Ssdp, delegate(CMIOB_TR64Router record)
            {
                DeviceInfo_GetInfo info = new DeviceInfo_GetInfo();
                info.Modelname = d.m_ModelName;
                info.Serialnumber = d.m_SerialNumber;
                info.Firmwareversion = d.m_FirmwareVersion;
                info.ProvisioningCode = s.m_ProvisioningCode;
                info.UpTime = s.m_UpTime;
                info.LastDataRead = DateTime.Now;
                record.DeviceInfo = info;
                record.LastDetectSuccessful = true;
                record.LastStatusSuccessfull = true;
                record.IsWANConnected = s.m_bIsWANConnected;
                record.WanIPDetectable = s.m_bWanIPDetectable;
                record.WANIpAddr = s.m_IPAddress_IP_WAN;
                record.WANAccessMode = s.m_WAN_AccessType;
                record.DownstreamBitRate = s.m_DownstreamCurrRate_DSLChannel;
                record.UpstreamBitRate = s.m_UpstreamCurrRate_DSLChannel;
                record.TotalBytesReceived = s.m_BytesReceived_IP_WAN;
                record.TotalBytesSent = s.m_BytesSent_IP_WAN;
                record.LastConnectionError = s.m_LastConnectionErrorPPP;
                record.LastAuthErrorInfo = s.m_LastAuthErrorInfoPPP;
                record.PhysicalLinkStatus = s.m_LinkStatus_DSL_Line;
                Welvetro.MInfraIS2.Info.RTR_CONNECTION_STATUS ppp;
                TR64_I2_IP_CONNECTION_STATUS wanIP;
                TR64_I2_Data i2 = new TR64_I2_Data();
                i2.Status_DSL_PPP = Enum.TryParse(s.m_ConnectionStatusPPP, true, out ppp) ? ppp : Welvetro.MInfraIS2.Info.RTR_CONNECTION_STATUS.UnknownState;
                i2.Status_WAN_IP = Enum.TryParse(s.m_Status_IP_WAN, true, out wanIP) ? wanIP : TR64_I2_IP_CONNECTION_STATUS.UNKNOWN;
                record.TR64_I2_Data = i2;
                LTE_Data lte = null;
                if (s.m_LTE_Exists)
                {
                    lte = new LTE_Data();
                    lte.LTE_Enable = s.m_Enable_LTE;
                    lte.LTE_Status = s.m_Status_LTE;
                    lte.ServiceStatus = s.m_ServiceStatus_LTE;
                    lte.CurrentUpstreamRate = s.m_CurrentUpstreamRate_LTE;
                    lte.CurrentDownstreamRate = s.m_CurrentDownstreamRate_LTE;
                    lte.RegisteredNetwork = s.m_RegisteredNetwork_LTE;
                    lte.CellID = s.m_CellID_LTE;
                    lte.SignalQuality = s.m_SignalQuality_LTE;
                    lte.SignalStrengthRaw = s.m_SignalStrengthRaw_LTE;
                    lte.SignalStrengthPercent = s.m_SignalStrengthPercent_LTE;
                    lte.SIM_Status = s.m_SIMStatus_LTE;
                    lte.SIMIMSI = s.m_SIMIMSI_LTE;
                    lte.SIM_GroupID = s.m_SIM_GroupID_LTE;
                }
                record.LTE_Data = lte;
                Tunnel_Data tunnel = null;
                if (s.m_Bonding_Exists)
                {
                    tunnel = new Tunnel_Data();
                    tunnel.Status = s.m_Status_Bonding;
                    tunnel.BondingMode = s.m_BondingMode_Bonding;
                    tunnel.AvailableBW = s.m_AvailableBW_Bonding;
                    tunnel.LastErrorInfo = s.m_LastErrorInfo_Bonding;
                }
                record.Tunnel_Data = tunnel;
                record.Visibility = Visibility.Detected;
            });
        }

        public void NotifyDeviceLost(SsdpScanner.DeviceLostArgs args)
        {
            UpdateRouter(args.Detect, args.Ssdp, delegate(CMIOB_TR64Router record)
            {
                record.LastStatusSuccessfull = false;
                record.Visibility = Visibility.NotDetected;
            });
        }

        public void NotifyScanFailed(SsdpScanner.ScanFailedArgs args)
        {
            ScrapDump("no TR-064 I2 device at " + args.Ssdp.m_SSDP_Location);
        }

        private void UpdateRouter(TR64I2DetectResult detect, SSDP_Data ssdp, Action<CMIOB_TR64Router> change)
        {
            if (detect == null || string.IsNullOrEmpty(detect.m_SerialNumber))
                return;
            using (DBCMIOBTransactions2<CMIOB_TR64Router>.LockTable(detect.m_SerialNumber, Caller))
            {
                CMIOB_TR64Router record = database.GetOrCreateCMIOB_TR64Router(detect.m_SerialNumber);
                if (record == null)
                    record = new CMIOB_TR64Router(detect.m_SerialNumber);
                record.IsTR_064_I2 = true;
                record.LocalIPAddr = detect.m_LocalIP;
                if (!string.IsNullOrEmpty(ssdp.mac))
                    record.MacAddressRtr = MACAddress.Parse(ssdp.mac);
                if (!string.IsNullOrEmpty(adapterID))
                    record.DeviceIDAdapterLastSeen_Ref = adapterID;
                change(record);
                // The record notes the adapter it was seen on, as seen (or lost) there.
                if (!string.IsNullOrEmpty(adapterID))
                {
                    if (record.Adapter_RefList == null)
                        record.Adapter_RefList = new Adapter_RefList();
                    record.Adapter_RefList.Add(adapterID, DateTime.Now, record.Visibility, (record.MacAddressRtr ?? MACAddress.Null).ToString(), true, null, null, null);
                }
                database.InfoCMIOB_TR64RouterChange(record);
            }
        }

        private void ScrapDump(string message)
        {
            OutputHelper.WriteLine(Caller + " " + ShortUUID + ": " + message);
        }
    }
}
