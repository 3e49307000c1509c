using System;
using System.Collections.Generic;
using MCommon;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.Web;
using Project.Tests.MCommonTests;
using WizAccessErrorNS.Shared.Model;
using WizAccessErrorNS.Shared.View.Helper;
using Xunit;

namespace Project.Tests.WizAccessError
{
    /// <summary>
    /// The access-error diagnosis as the wizard runs it: the program's client model (ModelMain with
    /// its ClientInfoMain and shadow lists) filled with the service's CMIOB objects, one diagnosis
    /// per adapter kind, the escalation over repeated runs and the code categories the solution
    /// page compares.
    /// </summary>
    public class AccessErrorDiagnosisTests
    {
        const string Lan = "{LAN-ADAPTER}";
        const string Wlan = "{WLAN-ADAPTER}";

        /// <summary>
        /// The service's side: the full lists the client model asks for once.
        /// </summary>
        class Service : ListService
        {
            public Service()
            {
                Adapters = new CMIOB_Adapter[0];
                IPMacs = new CMIOB_IPMac[0];
                Routers = new CMIOB_TR64Router[0];
                Connections = new CMIOB_Connection[0];
                RASEntries = new CMIOB_RASEntry[0];
                Bssids = new CMIOB_WLanBssid[0];
                Profiles = new CMIOB_WLanProfile[0];
            }
        }

        /// <summary>
        /// The application as the diagnosis uses it.
        /// </summary>
        class AppModel : IAccessErrorDiagnosisAppModel
        {
            public MInfraISClientInfoMain ClientInfoMain;
            public bool? INetAvailable;
            public bool? IsINetAvailable() { return INetAvailable; }
            public MInfraISClientInfoMain GetMInfraISClientInfoMain() { return ClientInfoMain; }
        }

        /// <summary>
        /// The diagnosis over a client model that got the service's lists (internet not reachable).
        /// </summary>
        static AccessErrorDiagnosisLogic Diagnosis(Service service)
        {
            ModelMain model = new ModelMain();
            model.MISClientMain.Connect(model.MISClientCBImpl);
            model.MISClientCBImpl.GetAdapterList(service);
            model.MISClientCBImpl.GetIPMacList(service);
            model.MISClientCBImpl.GetTR64RouterList(service);
            model.MISClientCBImpl.GetConnectionList(service);
            model.MISClientCBImpl.GetRASEntryList(service);
            model.MISClientCBImpl.GetWLanBssidList(service);
            model.MISClientCBImpl.GetWLanProfileList(service);
            return new AccessErrorDiagnosisLogic(new AppModel { ClientInfoMain = model.MISClientMain, INetAvailable = false });
        }

        static CMIOB_Adapter Adapter(string deviceID, AdapterOptions kind, AdapterStateValues state)
        {
            CMIOB_Adapter adapter = new CMIOB_Adapter(deviceID);
            adapter.AdapterOptions = kind;
            adapter.AdapterState = state;
            adapter.DHCPEnabled = true;
            adapter.isSignaled = true;
            adapter.Visibility = Visibility.Detected;
            return adapter;
        }

        /// <summary>
        /// A LAN adapter with an address whose gateway answers (seen as IP/MAC on the adapter).
        /// </summary>
        static Service LanBehindRouter(CMIOB_TR64Router router)
        {
            CMIOB_Adapter adapter = Adapter(Lan, AdapterOptions.LAN, AdapterStateValues.mbmbUpHasIP);
            adapter.IPAddressv4 = new[] { "10.1.2.20" };
            adapter.IPSubnetv4 = new[] { "255.255.255.0" };
            adapter.DefaultIPGatewayIPv4 = new[] { "10.1.2.1" };
            CMIOB_IPMac gateway = new CMIOB_IPMac(MACAddress.Parse("00:11:22:33:44:55"), MACAddress.Parse("00:00:00:00:00:00"));
            gateway.IPAddress = "10.1.2.1";
            gateway.Visibility = Visibility.Detected;
            gateway.Adapter_RefList.Add(Lan, DateTime.Now, Visibility.Detected, "", true, "", "", "");
            router.DeviceIDAdapterLastSeen_Ref = Lan;
            router.Visibility = Visibility.Detected;
            router.isSignaled = true;
            router.Modelname = "Router X";
            return new Service { Adapters = new[] { adapter }, IPMacs = new[] { gateway }, Routers = new[] { router } };
        }

        static CMIOB_TR64Router HybridRouter(LTE_Data lte, Tunnel_Data tunnel)
        {
            CMIOB_TR64Router router = new CMIOB_TR64Router("HYBRID-1");
            router.RouterType = InfoRouterType.InfoRouterType_HybridRouter;
            router.LastConnectionError = "ERROR_NONE";
            router.LastAuthErrorInfo = "";
            router.TR64_I2_Data = new TR64_I2_Data { Status_DSL_PPP = RTR_CONNECTION_STATUS.Connected };
            router.LTE_Data = lte;
            router.Tunnel_Data = tunnel;
            return router;
        }

        [Fact]
        public void LanAdapterWithMediaDownIsACableProblemWithoutFurtherSolution()
        {
            Service service = new Service { Adapters = new[] { Adapter(Lan, AdapterOptions.LAN, AdapterStateValues.mbmbDown) } };
            AccessErrorDiagnosisLogic logic = Diagnosis(service);

            Assert.True(logic.StartDiagnosis());

            Assert.Equal(ErrorCode.L2000, logic.GetLanErrorCode(Lan));
            logic.check4additionalLANSolutions(Lan);
            Assert.True(logic._IsNoSolutionAvailable);
        }

        [Fact]
        public void WlanWithoutAccessPointEscalatesOnTheSecondRun()
        {
            Service service = new Service { Adapters = new[] { Adapter(Wlan, AdapterOptions.WLAN, AdapterStateValues.mbmbConnecting) } };
            AccessErrorDiagnosisLogic logic = Diagnosis(service);

            logic.StartDiagnosis();
            Assert.Equal(ErrorCode.W5220A, logic.GetWLanErrorCode(Wlan));
            logic.check4additionalWLANSolutions(Wlan);
            Assert.False(logic._IsNoSolutionAvailable);

            logic.StartDiagnosis();
            Assert.Equal(ErrorCode.W5220B, logic.GetWLanErrorCode(Wlan));
            logic.check4additionalWLANSolutions(Wlan);
            Assert.True(logic._IsNoSolutionAvailable);
        }

        [Fact]
        public void RouterAuthenticationErrorIsReadFromTheRouterOfTheAdapter()
        {
            CMIOB_TR64Router router = new CMIOB_TR64Router("DSL-1");
            router.WANAccessMode = "DSL";
            router.UpstreamBitRate = 2400;
            router.DownstreamBitRate = 16000;
            router.ProvisioningCode = "000.004";
            router.Connection_Status = RTR_CONNECTION_STATUS.Connecting;
            router.LastConnectionError = "ERROR_AUTHENTICATION_FAILURE";
            router.LastAuthErrorInfo = "0010 wrong Username, Passwort or Realm";
            AccessErrorDiagnosisLogic logic = Diagnosis(LanBehindRouter(router));

            logic.StartDiagnosis();

            Assert.Equal(ErrorCode.L9422, logic.GetLanErrorCode(Lan));
            Assert.Equal("Router X", logic.GetRouterModelName(Lan));
            Assert.Equal(router.LastAuthErrorInfo, logic.GetRouterLastAuthErrorInfo(Lan));
        }

        [Fact]
        public void HybridRouterWithoutSimCardReportsTheMissingSim()
        {
            LTE_Data lte = new LTE_Data { ServiceStatus = "NoService", SIM_Status = "NoCard" };
            AccessErrorDiagnosisLogic logic = Diagnosis(LanBehindRouter(HybridRouter(lte, new Tunnel_Data())));

            logic.StartDiagnosis();

            FADiagnosisErrorClass result = logic.GetErrorFADiagnosisErrorClass(Lan);
            Assert.True(result._isHybrid);
            Assert.Equal(ErrorCode.H1001, result._Errorcode);
            Assert.Equal(ErrorCode.INIT, result._ErrorcodeAdditional);
        }

        /// <summary>
        /// A SIM that reports no IMSI and no group, with the tunnel refusing it, is one the
        /// operator blocks for hybrid access.
        /// </summary>
        [Fact]
        public void HybridSimWithoutImsiRefusedByTheTunnelIsNotEnabledForHybrid()
        {
            LTE_Data lte = new LTE_Data { ServiceStatus = "NoService", SIM_Status = "Ready", LTE_Status = "Up", LTE_Enable = true };
            Tunnel_Data tunnel = new Tunnel_Data { Status = "Offline", LastErrorInfo = "NoHybridAccessSupportforSIMCard" };
            AccessErrorDiagnosisLogic logic = Diagnosis(LanBehindRouter(HybridRouter(lte, tunnel)));

            logic.StartDiagnosis();

            Assert.Equal(ErrorCode.H1007, logic.GetErrorFADiagnosisErrorClass(Lan)._Errorcode);
        }

        [Fact]
        public void AuthErrorWithoutReasonNumberIsFoundByItsText()
        {
            AccessErrorDiagnosisLogic logic = new AccessErrorDiagnosisLogic(new AppModel());

            Assert.Equal(ErrorCode.W8421, logic.GetErrorcode4TR64RouterLastAuthErrorInfo("PPP: Port limit exceeded", true, false));
            Assert.Equal(ErrorCode.H9422, logic.GetErrorcode4TR64RouterLastAuthErrorInfo("auth: zugriff verweigert", true, true));
            Assert.Equal(ErrorCode.L9423, logic.GetErrorcode4TR64RouterLastAuthErrorInfo("no such reason", false, false));
        }

        [Fact]
        public void EscalationStagesShareTheirCategoryAndOkHasNone()
        {
            AccessErrorDiagnosisLogic logic = new AccessErrorDiagnosisLogic(new AppModel());

            Assert.Equal("W5320", logic.GetErrorCodeCategory(ErrorCode.W5320A));
            Assert.Equal("W5320", logic.GetErrorCodeCategory(ErrorCode.W5320C));
            Assert.Equal("H1040", logic.GetErrorCodeCategory(ErrorCode.H1040B));
            Assert.NotEqual(logic.GetErrorCodeCategory(ErrorCode.L9421), logic.GetErrorCodeCategory(ErrorCode.L9422));
            Assert.Equal(string.Empty, logic.GetErrorCodeCategory(ErrorCode.L0000));
            Assert.Equal(string.Empty, logic.GetErrorCodeCategory(ErrorCode.INIT));
        }
    }
}
