using System;
using System.Collections.Generic;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.Web;

namespace Project.Tests.MCommonTests
{
    /// <summary>
    /// The service's side of the client model in the tests: the full CMIOB lists a test gives; a
    /// list it leaves null, and every other call, must not be asked for.
    /// </summary>
    class ListService : IClientInfo
    {
        public CMIOB_Adapter[] Adapters;
        public CMIOB_IPMac[] IPMacs;
        public CMIOB_TR64Router[] Routers;
        public CMIOB_Connection[] Connections;
        public CMIOB_RASEntry[] RASEntries;
        public CMIOB_WLanBssid[] Bssids;
        public CMIOB_WLanProfile[] Profiles;
        public int IPMacListCalls;

        static T[] Given<T>(T[] list) { if (list == null) throw new NotSupportedException(); return list; }

        public CMIOB_Adapter[] GetCMIOB_AdapterList() { return Given(Adapters); }
        public CMIOB_IPMac[] GetCMIOB_IPMacList() { IPMacListCalls++; return Given(IPMacs); }
        public CMIOB_TR64Router[] GetCMIOB_TR64RouterList() { return Given(Routers); }
        public CMIOB_Connection[] GetCMIOB_ConnectionList() { return Given(Connections); }
        public CMIOB_RASEntry[] GetCMIOB_RASEntryList() { return Given(RASEntries); }
        public CMIOB_WLanBssid[] GetCMIOB_WLanBssidList() { return Given(Bssids); }
        public CMIOB_WLanProfile[] GetCMIOB_WLanProfileList() { return Given(Profiles); }
        public ClientRegisterReturn Register(Guid id, ClientType clientType, string version, string user) { throw new NotSupportedException(); }
        public void UnRegister(Guid id) { throw new NotSupportedException(); }
        public void SetStarter() { throw new NotSupportedException(); }
        public void StartScan(Guid id, int Prio, StartScanParams StartScanParams) { throw new NotSupportedException(); }
        public void StopScan(Guid id) { throw new NotSupportedException(); }
        public void ChangePrio(Guid id, int prio) { throw new NotSupportedException(); }
        public void AutoScan(Guid id, bool On) { throw new NotSupportedException(); }
        public CMIOB_ComputerExtended[] GetCMIOB_ComputerExtendedList() { throw new NotSupportedException(); }
        public CMIOB_UPnPDevice[] GetCMIOB_UPnPDeviceList() { throw new NotSupportedException(); }
        public CMIOB_MedienCenter[] GetCMIOB_MedienCenterList() { throw new NotSupportedException(); }
        public void SetUserInfos(Guid id, Guid BaseObID, CMIOBObjectType Type, UserInfo UserInfo) { throw new NotSupportedException(); }
        public void SetMedienCenterInfos(string userName, WebDAVDriveInfo info) { throw new NotSupportedException(); }
        public void SetUserProxy(Guid id, InternetProxySettings UserProxySettings) { throw new NotSupportedException(); }
        public void SetUserRasPhonebook(Guid id, string User, string PhoneBookPath) { throw new NotSupportedException(); }
        public void SetHotspotSsids(Guid id, Dictionary<string, List<string>> HotspotSsidsWhispr, Dictionary<string, List<string>> HotspotSsidsManual) { throw new NotSupportedException(); }
        public void SetOnlineCheckParams(Guid id, string onlineCheckURI, int onlineCheckInterval) { throw new NotSupportedException(); }
        public void IsAlive(Guid id) { throw new NotSupportedException(); }
        public ServiceState GetServiceState(Guid id) { throw new NotSupportedException(); }
        public void Command(Guid id, ServiceCmd cmd, string Param1, string Param2) { throw new NotSupportedException(); }
        public void StartLEASpeedportFWUpgrade(Guid id, MACAddress mac, MACAddress adapterMac, string FWPath) { throw new NotSupportedException(); }
        public CommonReturn SelectMask(Guid id, CMIOBObjectMask mask) { throw new NotSupportedException(); }
    }
}
