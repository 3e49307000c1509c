namespace App.Network
{
    using Welvetro.MInfraIS2;
    using Welvetro.MInfraIS2.Arp;
    using Welvetro.MInfraIS2.Http;
    using Welvetro.MInfraIS2.Info;
    using Welvetro.MInfraIS2.NetBios;
    using Welvetro.MSystemHlp.Container;
    using MInfraIS2Agents;
    using MInfraIS2Agents.ARPLib;
    using MInfraIS2Core;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.ServiceModel;
    using System.Threading;

    /// <summary>
    /// The IP/MAC agent's scan of one adapter's subnet, repeated every timer interval: the ARP agent
    /// finds the hosts, each host goes into its CMIOB_IPMac record (seen on this adapter) and to the
    /// clients as IPMacResult; a host seen for the first time is also probed over HTTP (the repeater
    /// address with the special-device request) and NetBIOS, and what they find is added to its
    /// record. Hosts no longer answering are marked not detected on the adapter.
    /// </summary>
    internal sealed partial class IpMacScanner
    {
        private const int ProbeTimeoutMs = 30000;
        private readonly ManualResetEvent arpFinished = new ManualResetEvent(false);
        private readonly FootprintMethodes footprints = new FootprintMethodes();
        private readonly Dictionary<string, IPMACEntry> knownHosts = new Dictionary<string, IPMACEntry>();
        private AgentPrio prio = new AgentPrio(1);
        private string adapterDeviceID;
        private string clientDataRootPath;
        private int timerIntervall;
        private volatile bool paused;

        internal AgentReturn Program_init()
        {
            stateLock = new object();
            stopEvent = new ManualResetEvent(false);
            callbackRegistry = new CallbackRegistry();
            dbWorker.StartManagMIOBs(string.Format("IPMac-WrkDbs[{0}]", shortSessionId));
            mainAgent.SetState(AgentState.Init);
            return AgentReturn.OK;
        }

        internal AgentReturn Program_start(string AdapterDeviceID, int TimerIntervall, string clientDataRootPath)
        {
            CMIOB_Adapter adapter = database.FindCMIOB_Adapter(AdapterDeviceID);
            IPAddress ip, mask;
            if (adapter == null || adapter.IPAddressv4 == null || adapter.IPAddressv4.Length == 0 || adapter.IPSubnetv4 == null || adapter.IPSubnetv4.Length == 0
                || !IPAddress.TryParse(adapter.IPAddressv4[0], out ip) || !IPAddress.TryParse(adapter.IPSubnetv4[0], out mask))
                return AgentReturn.ErrorWrongInput;
            lock (stateLock)
            {
                adapterInfo = adapter;
                adapterDeviceID = AdapterDeviceID;
                this.clientDataRootPath = clientDataRootPath;
                adapterName = adapter.Name;
                timerIntervall = TimerIntervall;
                HelperIPSubnet subnet = new HelperIPSubnet(ip, mask);
                networkAddress = subnet.Network;
                firstAddress = subnet.HostMin;
                lastAddress = subnet.HostMax;
                stopEvent.Reset();
                paused = false;
                isRunning = true;
                scanThread = new Thread(ScanLoop);
                scanThread.Name = "IpMacScanner " + shortSessionId;
                scanThread.IsBackground = true;
                scanThread.Start();
            }
            mainAgent.SetState(AgentState.Running);
            return AgentReturn.OK;
        }

        internal AgentReturn Program_pause()
        {
            paused = true;
            mainAgent.SetState(AgentState.Paused);
            return AgentReturn.OK;
        }

        internal AgentReturn Program_resume()
        {
            paused = false;
            mainAgent.SetState(AgentState.Running);
            return AgentReturn.OK;
        }

        internal AgentReturn Program_abort()
        {
            StopScanning();
            mainAgent.SetState(AgentState.Init);
            return AgentReturn.OK;
        }

        internal AgentReturn Program_cleanup()
        {
            if (stateLock == null)
                return AgentReturn.OK;
            StopScanning();
            ArpProxy = null;
            dbWorker.StopManagMIOBs();
            if (mainAgent != null)
                mainAgent.SetState(AgentState.Stopped);
            return AgentReturn.OK;
        }

        internal void Program_set_priority(AgentPrio newPrio)
        {
            prio = newPrio;
            mainAgent.SetPrioSuccess(newPrio);
        }

        internal Footprint Program_send_footprint_table(int label)
        {
            return footprints.GetCompleteFootprint(label);
        }

        private void StopScanning()
        {
            Thread thread;
            lock (stateLock)
            {
                stopEvent.Set();
                thread = scanThread;
                scanThread = null;
                isRunning = false;
            }
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join(scanTimeoutMs);
            if (callbackRegistry != null)
                callbackRegistry.ReleaseAll();
        }

        private void ScanLoop()
        {
            do
            {
                if (!paused)
                {
                    try
                    {
                        ScanRound();
                    }
                    catch (CommunicationException e)
                    {
                        DebugMessage("scan round: " + e.Message);
                        ArpProxy = null;
                    }
                }
            } while (timerIntervall > 0 && !stopEvent.WaitOne(timerIntervall, false));
        }

        private void ScanRound()
        {
            lastScanTime = DateTime.Now;
            if (ArpProxy == null)
                ArpProxy = InProcFactory.GenerateHostWithProxy<AgentArpIF, IAgentArp>(this);
            arpFinished.Reset();
            IPAddress ip = IPAddress.Parse(adapterInfo.IPAddressv4[0]);
            IPAddress mask = IPAddress.Parse(adapterInfo.IPSubnetv4[0]);
            if (AgentReturn.OK != ArpProxy.ScanIPRange(prio, new SingleAdapterIPOptionsRange(ip, mask, firstAddress, lastAddress), true))
                return;
            if (0 == WaitHandle.WaitAny(new WaitHandle[] { stopEvent, arpFinished }, scanTimeoutMs, false))
                return;
            ArpScanResult result = ArpProxy.GetResult();
            IPMACEntry[] hosts = result == null || result.Result == null ? new IPMACEntry[0] : result.Result;

            scanContext = new ScanContext(this);
            HashSet<string> seen = new HashSet<string>();
            foreach (IPMACEntry entry in hosts)
            {
                string key = entry.Mac.ToString();
                seen.Add(key);
                bool known;
                lock (resultLock)
                {
                    known = knownHosts.ContainsKey(key);
                    knownHosts[key] = entry;
                }
                if (known)
                {
                    OnHostChanged(entry, entry.Mac);
                    continue;
                }
                OnHostAdded(entry, entry.Mac);
                scanContext.Probe(entry.Ip, entry.Ip.ToString() == defaultGateway ? HTTPSpecialDetectType.Repeater : HTTPSpecialDetectType.none);
                NetBiosProbe probe = new NetBiosProbe(this, entry);
                callbackRegistry.Add(probe);
                probe.Start();
            }
            DateTime end = DateTime.Now.AddMilliseconds(ProbeTimeoutMs);
            while (DateTime.Now < end && !(scanContext.AllCompleted & callbackRegistry.ReleaseCompleted()))
                if (stopEvent.WaitOne(200, false))
                    break;
            scanContext.Release();
            callbackRegistry.ReleaseAll();
            lock (resultLock)
            {
                foreach (string key in new List<string>(knownHosts.Keys))
                {
                    if (seen.Contains(key))
                        continue;
                    MACAddress mac = knownHosts[key].Mac;
                    knownHosts.Remove(key);
                    UpdateHost(mac, delegate(CMIOB_IPMac record)
                    {
                        if (record.Adapter_RefList != null)
                            record.Adapter_RefList.UpdateState(adapterDeviceID, Visibility.NotDetected);
                    });
                }
            }
            OnScanCompleted();
        }

        /// <summary>
        /// Changes the host's record under its record lock and signals it to the database.
        /// </summary>
        private void UpdateHost(MACAddress mac, Action<CMIOB_IPMac> change)
        {
            using (DBCMIOBTransactions2<CMIOB_IPMac>.LockTable(mac.ToString(), "IPMac"))
            {
                CMIOB_IPMac record = database.GetOrCreateCMIOB_IPMac(mac, MACAddress.Null);
                if (record == null)
                    record = new CMIOB_IPMac(mac, MACAddress.Null);
                change(record);
                dbWorker.InfoCMIOB_IPMacChange(record);
            }
        }

        private void HostSeen(IPMACEntry entry)
        {
            CMIOB_Adapter adapter = adapterInfo;
            string gateway = adapter.DefaultIPGatewayIPv4 != null && adapter.DefaultIPGatewayIPv4.Length > 0 ? adapter.DefaultIPGatewayIPv4[0] : null;
            UpdateHost(entry.Mac, delegate(CMIOB_IPMac record)
            {
                record.IPAddress = entry.Ip.ToString();
                record.IPAddressSubnetMask = adapter.IPSubnetv4[0];
                record.RTT = entry.RTT;
                record.DeviceIDAdapterLastSeen_Ref = adapterDeviceID;
                record.IPAdapterLastSeen_Ref = adapter.IPAddressv4[0];
                record.DefaultIPGatewayIPv4 = gateway;
                record.LastSeenDateTime = DateTime.Now;
                if (record.Adapter_RefList == null)
                    record.Adapter_RefList = new Adapter_RefList();
                record.Adapter_RefList.Add(adapterDeviceID, DateTime.Now, Visibility.Detected, null, true, null, adapter.IPAddressv4[0], adapter.IPSubnetv4[0]);
                record.Visibility = Visibility.Detected;
            });
            IPMacResult result = new IPMacResult();
            result.IPMac = entry;
            result.AdapterDeviceID = adapterDeviceID;
            IAgentBaseMainProtected<IAgentIPMacCallback> agent = mainAgent;
            if (agent != null)
                agent.GetCallbackInstance().IPMacResult(result);
        }

        private MACAddress MacOf(string address)
        {
            lock (resultLock)
            {
                foreach (IPMACEntry entry in knownHosts.Values)
                    if (entry.Ip.ToString() == address)
                        return entry.Mac;
            }
            return null;
        }

        #region IScanListener

        public void OnHostAdded(IPMACEntry entry, MACAddress macAddress)
        {
            HostSeen(entry);
        }

        public void OnHostChanged(IPMACEntry entry, MACAddress macAddress)
        {
            HostSeen(entry);
        }

        public void OnPageScanned(string targetName, MainPageResult pageResult)
        {
            MACAddress mac = MacOf(targetName);
            if (mac == null || pageResult == null)
                return;
            UpdateHost(mac, delegate(CMIOB_IPMac record)
            {
                HttpInfo info = new HttpInfo();
                info.Device = pageResult.HTTPType;
                info.ReqResult = pageResult.HttpReqResult;
                info.StartPageTitle = pageResult.Title;
                info.StartPageContent = pageResult.Content;
                info.StartPageContentType = pageResult.ContentType;
                info.HttpPort = pageResult.HttpPort;
                record.HttpInfo = info;
            });
        }

        public void OnSpecialDeviceFound(string targetName, HTTPSpecialDevice specialDevice)
        {
            MACAddress mac = MacOf(targetName);
            if (mac == null || specialDevice == null || HttpReqResult.OK != specialDevice.HttpReqResult)
                return;
            UpdateHost(mac, delegate(CMIOB_IPMac record)
            {
                HttpInfo info = new HttpInfo();
                info.IsSpecialDetect = true;
                specialDevice.WriteContent2(CMIOB_IPMac.HttpInfoAsSpecial(info));
                record.HttpInfo = info;
                record.UpdateInfo = AgtHelper.GetFirmwareUpdateInfo(CMIOB_IPMac.HttpInfoAsSpecial(info), clientDataRootPath);
            });
        }

        public void OnNameRequestResult(NBNRResult nbnrResult, NameRequestResult nameRequestResult, IPMACEntry entry, MACAddress macAddress)
        {
            UpdateHost(macAddress, delegate(CMIOB_IPMac record)
            {
                record.NBName = nameRequestResult.Name;
                record.NBWorkGroupOrDomain = nameRequestResult.WorkGroupOrDomainName;
                record.CompType = nameRequestResult.CompType.ToString();
            });
        }

        public void OnNameRequestFailed(ErrorCode errorCode, IPMACEntry entry, MACAddress macAddress)
        {
            DebugMessage("no NetBIOS name from " + entry.Ip + ": " + errorCode);
        }

        public void OnServerInfoResult(NetServerInfoResult serverInfo, IPMACEntry entry, MACAddress macAddress)
        {
            UpdateHost(macAddress, delegate(CMIOB_IPMac record)
            {
                record.NetBiosComment = serverInfo.Comment;
            });
        }

        public void OnServerInfoFailed(ErrorCode errorCode, IPMACEntry entry, MACAddress macAddress, NetServerInfoLevel level)
        {
            DebugMessage("no server info from " + entry.Ip + ": " + errorCode);
        }

        public void OnSharesListed(int totalEntries, ShareInfo[] shares, IPMACEntry entry, MACAddress macAddress)
        {
            DebugMessage(totalEntries + " shares on " + entry.Ip);
            List<NBShare> disks = new List<NBShare>();
            List<NBShare> printers = new List<NBShare>();
            foreach (ShareInfo info in shares ?? new ShareInfo[0])
            {
                List<NBShare> list = NetShareEnumShareType.STYPE_DISKTREE == info.sharetype ? disks : NetShareEnumShareType.STYPE_PRINTQ == info.sharetype ? printers : null;
                if (list == null)
                    continue;
                NBShare share = new NBShare(info.shareName);
                share.Comment = info.shareRemark;
                share.ShareLocalPath = info.shareLocalPath;
                share.IsSeen = true;
                share.LastSeenDateTime = DateTime.Now;
                list.Add(share);
            }
            UpdateHost(macAddress, delegate(CMIOB_IPMac record)
            {
                record.NBShareList = ShareList(disks);
                record.NBPrinter = ShareList(printers);
            });
        }

        private static NBShareList ShareList(List<NBShare> shares)
        {
            NBShareList list = new NBShareList();
            list.SharesEx = shares.ToArray();
            list.Shares = shares.ConvertAll(share => share.Name).ToArray();
            list.SharesHash = NBShareList.GenerateShareHash(list.SharesEx);
            return list;
        }

        public void OnShareListFailed(int totalEntries, ErrorCode errorCode, IPMACEntry entry, MACAddress macAddress)
        {
            DebugMessage("no share list from " + entry.Ip + ": " + errorCode);
        }

        public void OnScanCompleted()
        {
            statusText = string.Format("{0} hosts on {1} at {2}", knownHosts.Count, adapterName, lastScanTime);
            DebugMessage(statusText);
        }

        #endregion

        #region IAgentArpCallback

        public void StateChanged(StateChange e)
        {
            if (AgentState.Init == e.actState)
                arpFinished.Set();
        }

        public void PrioChanged(PrioChange e)
        {
        }

        public void IsAlive()
        {
        }

        #endregion

        private void DebugMessage(string message)
        {
            MTraceBase.Trace("IPMAC " + shortSessionId + ": " + message);
        }
    }
}
