using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Threading;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.Web;

namespace AgentHosting
{
    /// <summary>
    /// The service's ISrvManagSignals (Managers.SrvManagSignals): ClientInfoIF hands every client
    /// request to it, and it passes them to SrvManag, the long ones on a thread of their own.
    /// </summary>
    internal sealed partial class ServiceSignalHandler
    {
        /// <summary>
        /// Registered clients; shown in the log lines as "Inst.".
        /// </summary>
        private int instanceCounter;

        /// <summary>
        /// The ids that asked for a scan, with their proxy settings; the scan stops with the last.
        /// </summary>
        private readonly Dictionary<Guid, InternetProxySettings> scanInstances = new Dictionary<Guid, InternetProxySettings>();

        private void Log(string text)
        {
            if (SrvManager.MInfraIS2Server.SrvManag.IsOutActive)
                OutputHelper.WriteLine("SrvManagSignals: " + text);
        }

        private void StopScanWorker()
        {
            SrvManager.MInfraIS2Server.SrvManag.StopScan();
        }

        private void IsAliveWorker()
        {
            SrvManager.MInfraIS2Server.SrvManag.CheckAlive();
        }

        public ClientRegisterReturn Register(Guid id, IClientInfoCallback InfoCallbackHandler, ClientType clientType, string version, string user, IClientInfo client, String ShortSessionID)
        {
            ClientRegisterReturn result = SrvManager.MInfraIS2Server.SrvManag.Register(id, InfoCallbackHandler, clientType, version, user);
            if (result == ClientRegisterReturn.Success)
                Interlocked.Increment(ref instanceCounter);
            this.Log("Register " + ShortSessionID + ": " + result.ToString() + "; Inst.: " + instanceCounter.ToString());
            return result;
        }

        /// <summary>
        /// A client that leaves also ends its scan request.
        /// </summary>
        public void UnRegister(Guid id, IClientInfoCallback InfoCallbackHandler, String ShortSessionID)
        {
            this.Log("UnRegister " + ShortSessionID + "; Inst.: " + instanceCounter.ToString());
            if (this.scanInstances.ContainsKey(id))
                this.StopScan(id);
            if (SrvManager.MInfraIS2Server.SrvManag.UnRegister(id))
                Interlocked.Decrement(ref instanceCounter);
        }

        public ClientRegisterReturn RegisterInternally(Guid id, IClientInfoCallback InfoCallbackHandler, ClientType clientType, string version, string user, IClientInfo client, String ShortSessionID)
        {
            return this.Register(id, InfoCallbackHandler, clientType, version, user, client, ShortSessionID);
        }

        public void UnRegisterInternally(Guid id, IClientInfoCallback InfoCallbackHandler)
        {
            this.UnRegister(id, InfoCallbackHandler, String.Empty);
        }

        public ServiceState GetServiceState(Guid id)
        {
            return SrvManager.MInfraIS2Server.SrvManag.GetServiceState();
        }

        public void Command(Guid id, ServiceCmd cmd, string Param1, string Param2)
        {
            this.Log("Command " + cmd.ToString() + "; Inst.: " + instanceCounter.ToString());
            SrvManager.MInfraIS2Server.SrvManag.Command(cmd, Param1, Param2);
        }

        public void SetStarter(WindowsIdentity callerWindowsIdentity)
        {
            SrvManager.MInfraIS2Server.SrvManag.SetStarter(callerWindowsIdentity);
        }

        public WindowsIdentity GetStarter()
        {
            return SrvManager.MInfraIS2Server.SrvManag.GetStarter();
        }

        public void StartLEASpeedportFWUpgrade(Guid id, MACAddress mac, MACAddress adapterMac, string FWPath)
        {
            this.Log("StartLEASpeedportFWUpgrade; Inst.: " + instanceCounter.ToString());
            SrvManager.MInfraIS2Server.SrvManag.StartLEASpeedportFWUpgrade(mac, adapterMac, FWPath);
        }

        public CommonReturn SelectMask(Guid id, CMIOBObjectMask mask)
        {
            return SrvManager.MInfraIS2Server.SrvManag.SelectMask(id, mask);
        }

        private sealed class ScanClosure
        {
            public int priority;
            public StartScanParams scanParams;
            public ServiceSignalHandler handler;

            public void Run()
            {
                SrvManager.MInfraIS2Server.SrvManag.StartScan(priority, scanParams);
            }
        }

        private sealed class UserInfoClosure
        {
            public Guid id;
            public Guid baseObId;
            public CMIOBObjectType objectType;
            public UserInfo userInfo;
            public ServiceSignalHandler handler;

            public void Run()
            {
                SrvManager.MInfraIS2Server.SrvManag.SetUserInfos(baseObId, objectType, userInfo);
            }
        }

        private sealed class MediaCenterClosure
        {
            public string userName;
            public WebDAVDriveInfo info;
            public ServiceSignalHandler handler;

            public void Run()
            {
                SrvManager.MInfraIS2Server.SrvManag.SetMedienCenterInfos(userName, info);
            }
        }

        private sealed class UserProxyClosure
        {
            public InternetProxySettings proxySettings;
            public ServiceSignalHandler handler;

            public void Run()
            {
                SrvManager.MInfraIS2Server.SrvManag.SetUserProxy(proxySettings);
            }
        }

        private sealed class OnlineCheckClosure
        {
            public string uri;
            public int interval;
            public ServiceSignalHandler handler;

            public void Run()
            {
                SrvManager.MInfraIS2Server.SrvManag.SetOnlineCheckParams(uri, interval);
            }
        }

        private sealed class RasPhonebookClosure
        {
            public Guid id;
            public string user;
            public string phonebookPath;
            public ServiceSignalHandler handler;

            public void Run()
            {
                SrvManager.MInfraIS2Server.SrvManag.SetUserRasPhonebook(user, phonebookPath);
            }
        }

        private sealed class HotspotSsidsClosure
        {
            public Dictionary<string, List<string>> whisprSsids;
            public Dictionary<string, List<string>> manualSsids;
            public ServiceSignalHandler handler;

            public void Run()
            {
                SrvManager.MInfraIS2Server.SrvManag.SetHotspotSsids(whisprSsids, manualSsids);
            }
        }
    }
}
