using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;
using AgentHosting;
using MInfraIS2Core;
using MInfraIS2Mgmt;
using MInfraIS2Mgmt.MIOBDatabase;
using MInfraIS2Mgmt.MIOBSignals;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using Welvetro.MSystemHlp.Web;

namespace SrvManager
{
    /// <summary>
    /// The core of the service. Init reads the settings file, Start opens the CMIOB database, the
    /// signal hub and the client host (IClientInfo at the address the desktop program uses) and
    /// fills MInfraIS2Mgmt.Managers; the clients' requests arrive through ServiceSignalHandler and
    /// drive the AgentManager and the adapter manager (ManagAdapterIF, hosted in-process). StartTCPHost opens IClientInfo on net.tcp as well.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public sealed class SrvManag : IManagerStateSink, ISrvEnvironment, IManagAdapterCallback, IDisposable
    {
        /// <summary>
        /// The address and binding of the client's ABC (020): net.pipe://localhost/BrirenixACM.
        /// </summary>
        private const string ClientInfoPath = "BrirenixACM";
        private const string PipeBaseAddress = "net.pipe://localhost/";
        private const int DefaultPriority = 1;

        private readonly object syncRoot = new object();
        private readonly ServiceState serviceState = new ServiceState();
        private string port;
        private string dataRootPath;
        private Config.Config config;
        private bool isOutActive;
        private ServiceHost clientInfoHost;
        private HostRecord tcpHost;
        private ManagMIOBDatabaseImpl database;
        private ManagMIOBSignalsImpl signals;
        private ServiceSignalHandler signalHandler;
        private AgentManager agentManager;
        private IManagAdapter adapterManager;
        private WindowsIdentity starter;
        private int priority = DefaultPriority;
        private StartScanParams scanParams;

        public event EventHandler Faulted;

        public bool IsOutActive
        {
            get { return isOutActive; }
        }

        #region ISrvEnvironment
        public string ExePath
        {
            get { return AppPaths.EntryDirectory; }
        }

        /// <summary>
        /// The service's data folder (%ProgramData%\ManagSrv\SrvManagData unless set before Init).
        /// </summary>
        public string DataRootPath
        {
            get { return dataRootPath ?? AppPaths.AppDataDirectory; }
            set { dataRootPath = value; }
        }

        public string ConfigurationPath
        {
            get { return Path.Combine(DataRootPath, "SrvManag.xml"); }
        }
        #endregion

        /// <summary>
        /// Reads the settings: Trace switches the trace output on, StartScan starts a scan with
        /// the service. The port is the one StartTCPHost listens on.
        /// </summary>
        public void Init(string port)
        {
            this.port = port;
            config = new Config.Config(new FileInfo(ConfigurationPath));
            isOutActive = config.ReadTraceOn() != 0;
            serviceState.AutoScan = config.ReadStartScan() != 0;
            Log("Init port " + port + ", data " + DataRootPath + ", trace " + isOutActive + ", start scan " + serviceState.AutoScan);
        }

        public void Start()
        {
            lock (syncRoot)
            {
                signals = new ManagMIOBSignalsImpl();
                Managers.MIOBSignals = signals;
                database = new ManagMIOBDatabaseImpl(Path.Combine(DataRootPath, "MIOBDatabase"));
                signalHandler = new ServiceSignalHandler();
                Managers.SrvManagSignals = signalHandler;
                Managers.IProxyFactory = new ProxyFactory();
                agentManager = new AgentManager(this);
                agentManager.Init(isOutActive);
                try
                {
                    adapterManager = InProcFactory.GenerateHostWithProxy<ManagAdapterIF, IManagAdapter>(this);
                }
                catch (Exception ex)
                {
                    Log("Adapter manager not started: " + ex.Message);
                }
                try
                {
                    clientInfoHost = new ServiceHost(typeof(ClientInfoIF));
                    clientInfoHost.AddServiceEndpoint(typeof(IClientInfo), ServiceBindings.NamedPipeBinding, PipeBaseAddress + ClientInfoPath);
                    clientInfoHost.Faulted += HostFaulted;
                    clientInfoHost.Open();
                    Log("Client host open at " + PipeBaseAddress + ClientInfoPath);
                }
                catch (Exception ex)
                {
                    // Where there are no named pipes the service still answers over StartTCPHost.
                    Log("Client host not opened: " + ex.Message);
                    clientInfoHost = null;
                }
            }
            if (serviceState.AutoScan)
            {
                // The agents start on their own thread, so the service start returns at once.
                Thread thread = new Thread(() => StartScan(DefaultPriority, null));
                thread.Name = "Srv_AutoScan#";
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// Opens IClientInfo on net.tcp://localhost:port/BrirenixACM (service command 164).
        /// </summary>
        public void StartTCPHost()
        {
            lock (syncRoot)
            {
                if (tcpHost.Host != null)
                    return;
                int tcpPort = Convert.ToInt32(port);
                string tcpAddress = ServiceBindings.TCPBaseAddress + ":" + tcpPort.ToString();
                ServiceHost host = new ServiceHost(typeof(ClientInfoIF));
                host.AddServiceEndpoint(typeof(IClientInfo), ServiceBindings.TcpBinding, tcpAddress + "/" + ClientInfoPath);
                host.Faulted += HostFaulted;
                host.Open();
                tcpHost = new HostRecord(host, tcpAddress + "/" + ClientInfoPath, tcpAddress, tcpPort);
                Log("TCP client host open at " + tcpHost.Address);
            }
        }

        private void HostFaulted(object sender, EventArgs e)
        {
            Log("Client host faulted");
            EventHandler handler = Faulted;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        #region Scanning
        public void StartScan(int prio, StartScanParams startScanParams)
        {
            lock (syncRoot)
            {
                if (agentManager == null)
                    return;
                priority = prio;
                if (startScanParams != null)
                {
                    scanParams = startScanParams;
                    if (startScanParams.UserProxySettings != null)
                        serviceState.UserProxySettings = startScanParams.UserProxySettings;
                    if (startScanParams.OnlineCheckURI != null)
                    {
                        serviceState.OnlineCheckURI = startScanParams.OnlineCheckURI;
                        serviceState.OnlineCheckInterval = startScanParams.OnlineCheckInterval;
                    }
                    if (startScanParams.HotspotSsidsWhispr != null)
                        serviceState.HotspotSsidsWhispr = startScanParams.HotspotSsidsWhispr;
                    if (startScanParams.HotspotSsidsManual != null)
                        serviceState.HotspotSsidsManual = startScanParams.HotspotSsidsManual;
                    if (startScanParams.ScanningMode != null)
                        serviceState.ScanningState.ScanModeParams = startScanParams.ScanningMode;
                    if (!string.IsNullOrEmpty(startScanParams.RasUserPhonebook))
                        agentManager.SetUserRasPhonebook(startScanParams.UserName, startScanParams.RasUserPhonebook);
                }
                agentManager.SetUserProxy(serviceState.UserProxySettings);
                agentManager.SetOnlineCheckParams(serviceState.OnlineCheckURI, serviceState.OnlineCheckInterval);
                agentManager.Start(prio);
                CallAdapterManager(manager =>
                {
                    manager.Init(scanParams != null && scanParams.ClientDataRootPath != null ? scanParams.ClientDataRootPath : DataRootPath,
                                 scanParams != null ? scanParams.ScanningMode : null);
                    manager.ChangePrio(prio);
                    manager.Start();
                });
            }
        }

        /// <summary>
        /// A failing adapter manager is logged; the service goes on.
        /// </summary>
        private void CallAdapterManager(Action<IManagAdapter> call)
        {
            IManagAdapter manager = adapterManager;
            if (manager == null)
                return;
            try
            {
                call(manager);
            }
            catch (Exception ex)
            {
                Log("Adapter manager: " + ex.Message);
            }
        }

        public void StopScan()
        {
            lock (syncRoot)
            {
                if (agentManager != null)
                    agentManager.Stop();
                CallAdapterManager(manager => manager.Stop());
                if (Managers.MioDatabase4Signal != null)
                    Managers.MioDatabase4Signal.SaveAllCMIOBs();
            }
        }

        /// <summary>
        /// The computer suspends: scans stop and the database is saved.
        /// </summary>
        public void StopScanOnPowerSusped(DateTime suspendTime)
        {
            Log("Suspend at " + suspendTime.ToLongTimeString());
            StopScan();
        }

        public void SetPriority(int prio)
        {
            lock (syncRoot)
            {
                priority = prio;
                if (agentManager != null)
                    agentManager.SetPriority(prio);
                CallAdapterManager(manager => manager.ChangePrio(prio));
            }
        }

        /// <summary>
        /// Auto scan is kept in the settings file, so the next start of the service scans at once.
        /// </summary>
        public void SetAutoScan(bool on)
        {
            serviceState.AutoScan = on;
            if (config != null)
                config.WriteStartScan(on ? 1 : 0);
            SignalServiceState();
        }

        public void CheckAlive()
        {
            if (agentManager != null)
                Log(agentManager.CheckAlive());
        }
        #endregion

        #region Clients
        internal ClientRegisterReturn Register(Guid id, IClientInfoCallback callback, ClientType clientType, string version, string user)
        {
            Log("Register " + id.ToString() + " " + clientType.ToString() + " " + version + " " + user);
            if (signals == null)
                return ClientRegisterReturn.Failed;
            bool known = signals.RemoveClient(id);
            signals.AddClient(id, callback);
            serviceState.ClientCount = signals.ClientCount;
            return known ? ClientRegisterReturn.AlreadyRegistered : ClientRegisterReturn.Success;
        }

        internal bool UnRegister(Guid id)
        {
            Log("UnRegister " + id.ToString());
            if (signals == null || !signals.RemoveClient(id))
                return false;
            serviceState.ClientCount = signals.ClientCount;
            return true;
        }

        internal CommonReturn SelectMask(Guid id, CMIOBObjectMask mask)
        {
            return signals != null ? signals.SelectMask(id, mask) : CommonReturn.Unexpected;
        }

        internal ServiceState GetServiceState()
        {
            if (signals != null)
                serviceState.ClientCount = signals.ClientCount;
            return serviceState;
        }

        /// <summary>
        /// The client's data root the scan was started with (the program's data folder, where it
        /// downloads the firmware information), else the service's own.
        /// </summary>
        internal string ClientDataRootPath
        {
            get
            {
                StartScanParams current = scanParams;
                return current != null && current.ClientDataRootPath != null ? current.ClientDataRootPath : DataRootPath;
            }
        }

        internal void SetStarter(WindowsIdentity identity)
        {
            starter = identity;
        }

        internal WindowsIdentity GetStarter()
        {
            return starter;
        }

        /// <summary>
        /// The refresh commands go to the agent that keeps the objects concerned.
        /// </summary>
        internal void Command(ServiceCmd cmd, string param1, string param2)
        {
            Log("Command " + cmd.ToString() + " " + param1 + " " + param2);
            if (agentManager != null)
                agentManager.Command(cmd, param1, param2);
            CallAdapterManager(manager => manager.Command(cmd, param1, param2));
        }

        internal void SetUserInfos(Guid baseObId, CMIOBObjectType type, UserInfo userInfo)
        {
            IMioDatabase4Signal db = Managers.MioDatabase4Signal;
            switch (type)
            {
                case CMIOBObjectType.Adapter: SetUserInfo(db.GetCMIOB_AdapterList(), baseObId, userInfo, db.Save); break;
                case CMIOBObjectType.IPMac: SetUserInfo(db.GetCMIOB_IPMacList(), baseObId, userInfo, db.Save); break;
                case CMIOBObjectType.ComputerExtended: SetUserInfo(db.GetCMIOB_ComputerExtendedList(), baseObId, userInfo, db.Save); break;
                case CMIOBObjectType.Connection: SetUserInfo(db.GetCMIOB_ConnectionList(), baseObId, userInfo, db.Save); break;
                case CMIOBObjectType.TR64Router: SetUserInfo(db.GetCMIOB_TR64RouterList(), baseObId, userInfo, db.Save); break;
                case CMIOBObjectType.RASEntry: SetUserInfo(db.GetCMIOB_RASEntryList(), baseObId, userInfo, db.Save); break;
                case CMIOBObjectType.WLanBssid: SetUserInfo(db.GetCMIOB_WLanBssidList(), baseObId, userInfo, db.Save); break;
                case CMIOBObjectType.WLANProfile: SetUserInfo(db.GetCMIOB_WLanProfileList(), baseObId, userInfo, db.Save); break;
                case CMIOBObjectType.UPnPDevice: SetUserInfo(db.GetCMIOB_UPnPDeviceList(), baseObId, userInfo, db.Save); break;
                case CMIOBObjectType.MedienCenter: SetUserInfo(db.GetCMIOB_MedienCenterList(), baseObId, userInfo, db.Save); break;
            }
        }

        private static void SetUserInfo<T>(T[] list, Guid id, UserInfo userInfo, Action<T> save) where T : CMIOB_BaseOb
        {
            foreach (T ob in list)
            {
                if (ob.ID != id)
                    continue;
                ob.UserInfo = userInfo;
                ob.isDirty = true;
                save(ob);
            }
        }

        internal void SetMedienCenterInfos(string userName, WebDAVDriveInfo info)
        {
            IMioDatabase4Signal db = Managers.MioDatabase4Signal;
            CMIOB_MedienCenter center = new CMIOB_MedienCenter(db.GetOrCreateCMIOB_MedienCenter(userName));
            center.displayName = info.DisplayName;
            center.quotaAvailable = info.QuotaAvailable;
            center.quotaUsed = info.QuotaUsed;
            center.isValid = info.wasSuccessful;
            db.Save(center);
        }

        internal void SetUserProxy(InternetProxySettings proxySettings)
        {
            serviceState.UserProxySettings = proxySettings;
            if (agentManager != null)
                agentManager.SetUserProxy(proxySettings);
            SignalServiceState();
        }

        internal void SetOnlineCheckParams(string uri, int interval)
        {
            serviceState.OnlineCheckURI = uri;
            serviceState.OnlineCheckInterval = interval;
            if (agentManager != null)
                agentManager.SetOnlineCheckParams(uri, interval);
            SignalServiceState();
        }

        internal void SetUserRasPhonebook(string user, string phonebookPath)
        {
            if (agentManager != null)
                agentManager.SetUserRasPhonebook(user, phonebookPath);
        }

        internal void SetHotspotSsids(Dictionary<string, List<string>> whispr, Dictionary<string, List<string>> manual)
        {
            serviceState.HotspotSsidsWhispr = whispr;
            serviceState.HotspotSsidsManual = manual;
            SignalServiceState();
        }

        internal void StartLEASpeedportFWUpgrade(MACAddress mac, MACAddress adapterMac, string fwPath)
        {
            Log("LEA upgrade " + mac + " over " + adapterMac + ": " + fwPath);
            try
            {
                if (adapterManager == null)
                    throw new InvalidOperationException("no adapter manager");
                adapterManager.Init(DataRootPath, null);
                adapterManager.StartLEASpeedportFWUpgrade(mac, adapterMac, fwPath);
            }
            catch (Exception ex)
            {
                Log("LEA upgrade not started: " + ex.Message);
                ((IManagAdapterCallback)this).LEASpeedportFWUpgrade(HomeplugUpgradeProgress.Finished, SystemErrorCodes.ERROR_NOT_SUPPORTED, LEAUpgradeResult.UnknownError, mac);
            }
        }

        private void SignalServiceState()
        {
            if (signals != null)
                signals.SignalServiceState(GetServiceState(), false);
        }
        #endregion

        #region IManagAdapterCallback
        void IManagAdapterCallback.PrioChanged()
        {
        }

        void IManagAdapterCallback.Database2WMIError(string str)
        {
            Log("Adapter manager database error: " + str);
        }

        void IManagAdapterCallback.IsAlive()
        {
        }

        void IManagAdapterCallback.StateChanged(ManagerState newState, ManagerState oldState)
        {
            Log("Adapter manager " + oldState.ToString() + " -> " + newState.ToString());
        }

        void IManagAdapterCallback.SignalAdapterActionModeChanged(string DeviceID, AdapterActionModeParams ActionModeParams, bool MasterSetNotInSync)
        {
            serviceState.ScanningState.MasterSetNotInSync = MasterSetNotInSync;
            SignalServiceState();
        }

        /// <summary>
        /// The progress of a firmware upgrade goes to every client.
        /// </summary>
        void IManagAdapterCallback.LEASpeedportFWUpgrade(HomeplugUpgradeProgress progress, SystemErrorCodes ec, LEAUpgradeResult res, MACAddress mac)
        {
            if (signals != null)
                signals.SignalAll(callback => callback.LEASpeedportFWUpgrade(progress, ec, res, mac));
        }
        #endregion

        #region IManagerStateSink
        void IManagerStateSink.OnStateChanged(AgentManager.MngState oldState, AgentManager.MngState newState)
        {
            Log("Agents " + oldState.ToString() + " -> " + newState.ToString());
        }

        string IManagerStateSink.GetStatusText()
        {
            return serviceState.ToString();
        }

        ServiceScanState IManagerStateSink.GetScanState()
        {
            return serviceState.ScanningState;
        }

        /// <summary>
        /// The agents started or stopped scanning; the clients get the new state.
        /// </summary>
        void IManagerStateSink.SetEnabled(bool enabled)
        {
            if (enabled && !serviceState.ScanActive)
                serviceState.ScanningSince = DateTime.Now;
            else if (!enabled && serviceState.ScanActive)
                serviceState.LastScanDuration = DateTime.Now - serviceState.ScanningSince;
            serviceState.ScanActive = enabled;
            SignalServiceState();
        }
        #endregion

        /// <summary>
        /// Stops the scan and closes hosts, agents and database; Start may run again afterwards.
        /// </summary>
        public void Cleanup()
        {
            Log("Cleanup");
            StopScan();
            lock (syncRoot)
            {
                CloseHost(clientInfoHost);
                clientInfoHost = null;
                CloseHost(tcpHost.Host);
                tcpHost = new HostRecord();
                if (agentManager != null)
                    agentManager.Dispose();
                agentManager = null;
                IManagAdapter manager = adapterManager;
                adapterManager = null;
                if (manager != null)
                {
                    try
                    {
                        manager.Cleanup();
                        InProcFactory.CloseProxy(manager);
                    }
                    catch (Exception ex)
                    {
                        Log("Adapter manager not closed: " + ex.Message);
                    }
                }
                if (Managers.MioDatabase4Signal != null)
                    Managers.MioDatabase4Signal.CleanUp();
                Managers.IProxyFactory = null;
                Managers.SrvManagSignals = null;
                Managers.MIOBSignals = null;
                Managers.MioDatabase4Signal = null;
                signals = null;
                database = null;
            }
        }

        private static void CloseHost(ServiceHost host)
        {
            if (host == null)
                return;
            try
            {
                host.Close(TimeSpan.FromSeconds(5));
            }
            catch (Exception)
            {
                host.Abort();
            }
        }

        public void Dispose()
        {
            Cleanup();
        }

        private void Log(string text)
        {
            if (isOutActive)
                OutputHelper.WriteLine("SrvManag: " + text);
        }
    }
}
