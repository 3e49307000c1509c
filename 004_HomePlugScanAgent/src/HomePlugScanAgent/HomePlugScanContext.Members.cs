using System;
using MInfraIS2Agents;
using MInfraIS2Agents.Scan;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.HomePlug;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;

namespace HomePlugScanAgent
{
    /// <summary>
    /// Starts the HomePlug scanner thread for the HomePlug agent and sends what it finds to the
    /// agent's clients.
    /// </summary>
    internal sealed partial class HomePlugScanContext
    {
        private const string Caller = "HomePlug";
        private readonly DBCMIOBWorker m_Callback = new DBCMIOBWorker();
        private readonly IManagMIOBDatabase m_SearchObjects;
        private readonly FootprintMethodes footprints = new FootprintMethodes();
        private string m_CMIOB_BridgeAdapter;
        private string m_CMIOB_HomePlugAdapter;
        private string m_CachedARP_destinationIPAddress;
        private string m_CachedARP_destinationIPSubnet;
        private string m_CachedARP_MAC_Address;
        private string m_CachedARP_destinationAdapterId;

        internal HomePlugScanContext(IAgentBaseMainProtected<IAgentHomePlugCallback> agent)
            : base(agent, Caller)
        {
            m_SearchObjects = m_Callback;
            agent.SetCapabilities(CapabilitiesFlags.Start | CapabilitiesFlags.Stop | CapabilitiesFlags.Abort);
        }

        protected override AgentReturn OnInit()
        {
            m_Callback.StartManagMIOBs(string.Format("{0}-WrkDbs[{1}]", Caller, ShortUUID));
            return AgentReturn.OK;
        }

        protected override AgentReturn OnCleanup()
        {
            m_Callback.StopManagMIOBs();
            return AgentReturn.OK;
        }

        internal AgentReturn StartHomePlugScan(AgentPrio prio, string bridgeAdapterDeviceID, string homePlugAdapterDeviceID, bool ignoreDisconnectStatus)
        {
            return Start(prio, new HomePlugStartParams(Caller, this, bridgeAdapterDeviceID, homePlugAdapterDeviceID, ignoreDisconnectStatus));
        }

        internal Footprint GetFootprintTable(int label)
        {
            return footprints.GetCompleteFootprint(label);
        }

        public void OnHomePlugDeviceFound(HomePlugDevice d)
        {
            Store(d);
            IAgentBaseMainProtected<IAgentHomePlugCallback> agent = MainAgent;
            if (agent != null)
                agent.GetCallbackInstance().HomePlugDeviceFound(d);
        }

        public void OnHomePlugResultReceived(HomePlugResult r)
        {
            r.AdapterMac = m_CachedARP_MAC_Address;
            IAgentBaseMainProtected<IAgentHomePlugCallback> agent = MainAgent;
            if (agent != null)
                agent.GetCallbackInstance().HomePlugResultReceived(r);
        }

        /// <summary>
        /// The device goes into the CMIOB_IPMac record of its MAC (under the record lock) as a
        /// HomePlug node with what was read of it, detected on the adapter the scanner names, and
        /// through the database to the clients.
        /// </summary>
        private void Store(HomePlugDevice d)
        {
            using (DBCMIOBTransactions2<CMIOB_IPMac>.LockTable(d.PlcMac.ToString(), Caller))
            {
                CMIOB_IPMac record = m_SearchObjects.GetOrCreateCMIOB_IPMac(d.PlcMac, MACAddress.Null);
                if (record == null)
                    return;
                HomePlugInfo info = new HomePlugInfo();
                info.PlcInfo = d.PlcInfo;
                info.PlcVersion = d.PlcVersion;
                info.PlcPhyRates = d.PlcPhyRates;
                if (d.PlcInfo != null && HomePlugInfo.IsBrirenixSpeedportDuo100(d.PlcInfo.usr))
                    info.HomePlugModel = HomePlugModel.SpeedportPowerlan;
                record.NodeTyp = IPMacType.HomePlug;
                record.HomePlugInfo = info;
                if (!string.IsNullOrEmpty(d.AdapterID))
                {
                    record.DeviceIDAdapterLastSeen_Ref = d.AdapterID;
                    if (record.Adapter_RefList == null)
                        record.Adapter_RefList = new Adapter_RefList();
                    record.Adapter_RefList.Add(d.AdapterID, DateTime.Now, Visibility.Detected, null, true, null, null, null);
                }
                record.Visibility = Visibility.Detected;
                record.UpdateInfo = AgtHelper.GetFirmwareUpdateInfo(info, SrvManager.MInfraIS2Server.SrvManag.ClientDataRootPath);
                m_Callback.InfoCMIOB_IPMacChange(record);
            }
        }

        private void WriteLine(string message)
        {
            OutputHelper.WriteLine(Caller + " " + ShortUUID + ": " + message);
        }
    }
}
