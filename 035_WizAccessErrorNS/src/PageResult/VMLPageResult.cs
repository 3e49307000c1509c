using System.ComponentModel;
using System.Windows;
using DlgMisc;
using MCommon;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using Welvetro.MInfraIS2.Info;
using WizAccessErrorNS.Shared.Model;
using WizAccessErrorNS.Shared.MView;
using WizAccessErrorNS.Shared.View.Helper;
using Visibility = System.Windows.Visibility;

namespace WizAccessErrorNS.PageResult
{
    /// <summary>
    /// First page when no readable hybrid router is on the default route, and the page the
    /// solution page goes back to: diagnoses all adapters and shows the result for the LAN and
    /// the WLAN adapter (ErrorCodeDataContainerLAN/WLAN). Solving one of them hands its device and
    /// kind to the solution page.
    /// </summary>
    public class VMLPageResult : VMLPageBaseEx<VMPageResult, WizAccessErrorParameter>
    {
        private ITAHMAppModelMain _lorravexAppModelMain;
        private string _lanDeviceID;
        private string _wlanDeviceID;

        public override void OnInitPage()
        {
            base.OnInitPage();
            _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
            PageCalledOnInitPage(this);
        }

        /// <summary>
        /// Refuses the page when the diagnosis is cancelled or fails.
        /// </summary>
        public override bool OnSetActive()
        {
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Cancel);
            if (!Diagnose())
            {
                return false;
            }
            WizAccessErrorParameter p = param;
            bool lanProblem = ShowResult(p.ErrorCodeDataContainerLAN, vm.LANErrorCode, vm.LANErrorMessage, vm.LANVisibility, vm.LANSolveEnabled);
            bool wlanProblem = ShowResult(p.ErrorCodeDataContainerWLAN, vm.WLANErrorCode, vm.WLANErrorMessage, vm.WLANVisibility, vm.WLANSolveEnabled);
            if (lanProblem || wlanProblem)
            {
                vm.ResultText.Value = "Die Diagnose hat ein Problem gefunden. Wählen Sie die Verbindung, deren Lösung angezeigt werden soll.";
            }
            else
            {
                vm.ResultText.Value = "Die Diagnose hat kein Problem gefunden.";
                p._WizAccessErrorResult = WizAccessErrorResult.INetAvailable;
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Finish);
                _PM.OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID.Abort,
                    new NavigBottomParameter(null, Visibility.Collapsed, false, false, false));
            }
            return PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            return PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this);
        }

        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }

        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }

        /// <summary>
        /// Opens the solution page for the WLAN or the LAN adapter of the result.
        /// </summary>
        public void SolveProblem(bool wlan)
        {
            WizAccessErrorParameter p = param;
            p._Current_DeviceID = wlan ? _wlanDeviceID : _lanDeviceID;
            p.Check4WLANProblem = wlan;
            p.Check4LANProblem = !wlan;
            ErrorCodeDataContainer data = wlan ? p.ErrorCodeDataContainerWLAN : p.ErrorCodeDataContainerLAN;
            if (data != null)
            {
                p._InpixErrorCode = data.ErrorCode;
            }
            _PM.SetActivePage((int)PageIDWizAccessError.PageSolution, true);
        }

        /// <summary>
        /// Runs the diagnosis of all adapters on the progress dialog, then picks the LAN and the
        /// WLAN adapter and builds their display data.
        /// </summary>
        private bool Diagnose()
        {
            WizAccessErrorParameter p = param;
            AccessErrorDiagnosisLogic logic = p.AccessErrorDiagnosisLogic;
            if (logic == null)
            {
                logic = new AccessErrorDiagnosisLogic();
                p.AccessErrorDiagnosisLogic = logic;
            }
            bool diagnosed = false;
            DlgTProgress dlg = new DlgTProgress();
            HelperWindow.SetWndOwnerSafe(dlg, this._PM.wndOwnable);
            dlg.DialogText = "Fehlerdiagnose wird durchgeführt. Dieser Vorgang kann bis zu zwanzig Sekunden dauern.";
            dlg.CancelAllowed = true;
            dlg.RunWorkerThread(new DlgProgressSettings(), delegate(object sender, DoWorkEventArgs e)
            {
                diagnosed = logic.StartDiagnosis();
            });
            dlg.Owner = null;
            if (dlg.Cancelled || !diagnosed)
            {
                return false;
            }

            string bestRouteDeviceID;
            bool? bestRouteWLAN;
            logic.GetBestRouteInfos(out bestRouteDeviceID, out bestRouteWLAN);
            CMIOB_Adapter[] adapters = _lorravexAppModelMain.GetMInfraISClientInfoMain().GetAdapterList();
            _lanDeviceID = SelectAdapter(adapters, logic, false, bestRouteDeviceID);
            _wlanDeviceID = SelectAdapter(adapters, logic, true, bestRouteDeviceID);
            p.ErrorCodeDataContainerLAN = _lanDeviceID == null ? null : GenerateData(logic, _lanDeviceID, false);
            p.ErrorCodeDataContainerWLAN = _wlanDeviceID == null ? null : GenerateData(logic, _wlanDeviceID, true);
            return true;
        }

        /// <summary>
        /// The adapter of the kind on the default route, else the first of the kind with a
        /// diagnosis, else the first of the kind (a disabled adapter has no diagnosis).
        /// </summary>
        private static string SelectAdapter(CMIOB_Adapter[] adapters, AccessErrorDiagnosisLogic logic, bool wlan, string bestRouteDeviceID)
        {
            string first = null;
            string diagnosed = null;
            if (adapters == null)
            {
                return null;
            }
            foreach (CMIOB_Adapter adapter in adapters)
            {
                if (adapter.IsWlan() != wlan)
                {
                    continue;
                }
                if (adapter.DeviceID == bestRouteDeviceID)
                {
                    return adapter.DeviceID;
                }
                if (diagnosed == null && logic.GetErrorFADiagnosisErrorClass(adapter.DeviceID) != null)
                {
                    diagnosed = adapter.DeviceID;
                }
                if (first == null)
                {
                    first = adapter.DeviceID;
                }
            }
            return diagnosed ?? first;
        }

        private static ErrorCodeDataContainer GenerateData(AccessErrorDiagnosisLogic logic, string deviceID, bool wlan)
        {
            string routerModelName = logic.GetRouterModelName(deviceID);
            string routerLastConnectionError = logic.GetRouterLastConnctionError(deviceID);
            string authInfo = logic.GetRouterLastAuthErrorInfo(deviceID);
            FADiagnosisErrorClass fa = logic.GetErrorFADiagnosisErrorClass(deviceID);
            if (fa != null && fa._isHybrid)
            {
                return ErrorCodeDataGenerator.GenerateDataHybrid(fa._Errorcode, fa._ErrorcodeAdditional, false, routerModelName, routerLastConnectionError, string.Empty, authInfo);
            }
            int profileCount;
            string profileName = wlan ? logic.GetExistingWLANProfile(deviceID, out profileCount) : string.Empty;
            ErrorCode code = wlan ? logic.GetWLanErrorCode(deviceID) : logic.GetLanErrorCode(deviceID);
            return ErrorCodeDataGenerator.GenerateData(code, false, routerModelName, routerLastConnectionError, profileName, authInfo);
        }

        /// <summary>
        /// Fills one adapter's part of the page; true when it has a problem to solve.
        /// </summary>
        private static bool ShowResult(ErrorCodeDataContainer data, MVShared.MView.DatabindingHelper.MViewType<string> code,
            MVShared.MView.DatabindingHelper.MViewType<string> message, MVShared.MView.DatabindingHelper.MViewType<Visibility> visibility,
            MVShared.MView.DatabindingHelper.MViewType<bool> solveEnabled)
        {
            visibility.Value = data == null ? Visibility.Collapsed : Visibility.Visible;
            if (data == null)
            {
                return false;
            }
            code.Value = data.ErrorCode.ToString();
            message.Value = data.ErrorMessage;
            solveEnabled.Value = data.ErrorStateImage == ErrorStateImage.Problem;
            return solveEnabled.Value;
        }
    }
}
