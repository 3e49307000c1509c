using System;
using System.Collections.Generic;
using MCommon;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.Web;
using Xunit;

namespace Project.Tests.MCommonTests
{
    /// <summary>
    /// The client model as the program joins it (ModelMain with its ClientInfoMain and callback
    /// object): the service's full lists come in through the callback object's list calls, pushed
    /// changes are merged into its shadow lists, and the model's queries answer from those.
    /// </summary>
    public class ClientModelTests
    {
        /// <summary>
        /// The service's side: only the full IP/MAC list is asked for.
        /// </summary>
        class Service : IClientInfo
        {
            public CMIOB_IPMac[] IPMacs = new CMIOB_IPMac[0];
            public int IPMacListCalls;

            public CMIOB_IPMac[] GetCMIOB_IPMacList() { IPMacListCalls++; return IPMacs; }
            public ClientRegisterReturn Register(Guid id, ClientType clientType, string version, string user) { throw new NotSupportedException(); }
            public void UnRegister(Guid id) { throw new NotSupportedException(); }
            public void SetStarter() { throw new NotSupportedException(); }
            public void StartScan(Guid id, int Prio, StartScanParams StartScanParams) { throw new NotSupportedException(); }
            public void StopScan(Guid id) { throw new NotSupportedException(); }
            public void ChangePrio(Guid id, int prio) { throw new NotSupportedException(); }
            public void AutoScan(Guid id, bool On) { throw new NotSupportedException(); }
            public CMIOB_Adapter[] GetCMIOB_AdapterList() { throw new NotSupportedException(); }
            public CMIOB_ComputerExtended[] GetCMIOB_ComputerExtendedList() { throw new NotSupportedException(); }
            public CMIOB_Connection[] GetCMIOB_ConnectionList() { throw new NotSupportedException(); }
            public CMIOB_TR64Router[] GetCMIOB_TR64RouterList() { throw new NotSupportedException(); }
            public CMIOB_RASEntry[] GetCMIOB_RASEntryList() { throw new NotSupportedException(); }
            public CMIOB_WLanBssid[] GetCMIOB_WLanBssidList() { throw new NotSupportedException(); }
            public CMIOB_WLanProfile[] GetCMIOB_WLanProfileList() { throw new NotSupportedException(); }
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

        /// <summary>
        /// A file server with one visible share, seen or not seen on the LAN adapter.
        /// </summary>
        static CMIOB_IPMac FileServer(Visibility onAdapter)
        {
            CMIOB_IPMac host = new CMIOB_IPMac(MACAddress.Parse("00:11:22:33:44:55"), MACAddress.Parse("00:00:00:00:00:00"));
            host.isSignaled = true;
            host.NBShareList.SharesEx = new[] { new NBShare("Musik") { IsSeen = true } };
            host.Adapter_RefList.Add("{LAN}", DateTime.Now, onAdapter, "", true, "", "", "");
            return host;
        }

        static ModelMain ConnectedModel()
        {
            ModelMain model = new ModelMain();
            model.MISClientMain.Connect(model.MISClientCBImpl);
            return model;
        }

        [Fact]
        public void PushedChangeIsMergedAndAnswersTheQuery()
        {
            ModelMain model = ConnectedModel();
            Service service = new Service { IPMacs = new[] { FileServer(Visibility.NotDetected) } };
            model.MISClientCBImpl.GetIPMacList(service);
            Assert.False(model.MISClientMain.NetworkShareExists());

            List<SignalTyp> seen = new List<SignalTyp>();
            model.MISClientCBImpl.InfoCMIOB_IPMac_Changed += (s, e) => seen.Add(e.SignalTyp);
            model.MISClientCBImpl.InfoCMIOB_IPMac(SignalTyp.Changed, FileServer(Visibility.Detected));

            Assert.True(model.MISClientMain.NetworkShareExists());
            Assert.Single(model.MISClientMain.GetIPMacObjects());
            Assert.Equal(new[] { SignalTyp.Changed }, seen.ToArray());
            Assert.Equal(1, service.IPMacListCalls);
        }

        [Fact]
        public void ListLossSignalsEveryObjectAsDeletedAndRefetches()
        {
            ModelMain model = ConnectedModel();
            Service service = new Service { IPMacs = new[] { FileServer(Visibility.Detected) } };
            model.MISClientCBImpl.GetIPMacList(service);
            List<MISCBCustomEventArgs<CMIOB_IPMac>> lost = new List<MISCBCustomEventArgs<CMIOB_IPMac>>();
            model.MISClientCBImpl.InfoCMIOB_IPMac_Changed += (s, e) => lost.Add(e);

            model.MISClientCBImpl.ClearAllListsWithSignals();

            Assert.Single(lost);
            Assert.Equal(SignalTyp.ListLost, lost[0].SignalTyp);
            Assert.Equal(Visibility.Deleted, lost[0].Data._Visibility);
            service.IPMacs = new CMIOB_IPMac[0];
            Assert.Empty(model.MISClientCBImpl.GetIPMacList(service));
            Assert.Equal(2, service.IPMacListCalls);
        }
    }
}
