/*
 * Checks why wireless networking is unavailable and shows only the fix commands that apply.
 * OnSetActive calls Check_SolveWlanProblemVisibility, which reads WlanApiHelper's availability
 * result and turns on link commands or a start-service command in the view model. The
 * start-service command picks the service name for the OS and refuses when the service is
 * disabled. Otherwise it starts the service on a progress dialog's worker thread and closes the
 * window once the service is running. The worker and the UI thread share
 * _StartStopServiceServiceName and _StartStopServiceDone.
 */
using System;
using MVShared.MView.BaseClasses;
using MCommon;
using Welvetro.MSystemHlp.WLAN;
using System.Diagnostics;
using Welvetro.MSystemHlp.OS;
using System.Windows;
using MCommon.LocalShare;
using MVShared.MView;
using MVShared.MView.Helper;
using Welvetro.MSystemHlp;
using MView = MVShared.MView;
using System.Windows.Media.Animation;
using Welvetro.MSystemHlp.Process;

namespace DlgManagerNS.Pages.PageDlgSolveWlanProblems
{
    public class VMLPageDlgSolveWlanProblems : VMLPageBase
    {
        /// <summary>
        /// Set on each activation from Check_SolveWlanProblemVisibility.
        /// </summary>
        bool _HaveProblem = false;

        bool _StartStopServiceDone = false;
        string _StartStopServiceServiceName = null;

        public DlgSolveWlanProblemsParameter param
        {
            get
            {
                return GetParam<DlgSolveWlanProblemsParameter>();
            }
        }

        public VMPageDlgSolveWlanProblems vm
        {
            get
            {
                return GetVM<VMPageDlgSolveWlanProblems>();
            }
        }

        /// <summary>
        /// Both link commands open a support article in the default browser, requesting a new
        /// instance.
        /// </summary>
        internal void BindingCMDLinkWlanSuppKB918997_Executed()
        {
            string url = "http://support.microsoft.com/kb/918997";
            bool NewInstance = true;
            Welvetro.MSystemHlp.OS.Browser.StartDefaultBrowser(url, NewInstance);
        }

        internal void BindingCMDLinkWPA2FixKB917021_Executed()
        {
            string url = "http://support.microsoft.com/kb/917021";
            bool NewInstance = true;
            Welvetro.MSystemHlp.OS.Browser.StartDefaultBrowser(url, NewInstance);
        }

        internal void BindingCMDStartWZCService_Executed()
        {
            _StartStopServiceServiceName = null;
            // On Windows XP the service is WZCSVC; on any other OS it is Wlansvc.
            if (Welvetro.MSystemHlp.OS.OSInfo.IsOSWinXP())
            {
                _StartStopServiceServiceName = "WZCSVC";
            }
            else
            {
                _StartStopServiceServiceName = "Wlansvc";
            }

            _StartStopServiceDone = false;
            // A disabled service is not started at all; the user is told to re-enable the Windows
            // wireless control, for example in a separate wireless program.
            if (ServiceControl.IsDisabled(_StartStopServiceServiceName) == true)
            {
                String msg = String.Format("Der Windows eigene WLAN Dienst kann nicht direkt gestartet werden, da der Starttyp auf \"deaktiviert\" eingestellt ist.\n\n" +
                                           "Wenn Sie ein alternatives WLAN Programm benutzen, prüfen Sie dort in den Einstellungen, wie Sie die \"Microsoft WLAN\" Steuerung wieder aktivieren können."
                                           );
                MessageBox.Show(SafeOwner(), "Netzmanager", msg, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }


            DlgMisc.DlgTProgress dlg = new DlgMisc.DlgTProgress();
            HelperWindow.SetWndOwnerSafe(dlg, SafeOwner());
            dlg.DialogText = "Der Windows eigene WLAN Dienst wird gestartet.";
            dlg.CancelAllowed = false;
            DlgMisc.DlgProgressSettings settings = new DlgMisc.DlgProgressSettings();
            // The worker's own result is overwritten right after, because the line below re-reads
            // the service state. Success therefore means the service is actually running once the
            // dialog returns.
            dlg.RunWorkerThread(settings, DlgProgressWorkerThreadStarStopService);

            _StartStopServiceDone = ServiceControl.IsRunning(_StartStopServiceServiceName);

            if (!_StartStopServiceDone)
            {
                String msg = String.Format("Der Windows eigene WLAN Dienst konnte nicht gestartet werden.");
                MessageBox.Show(SafeOwner(), "Netzmanager", msg, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // On success the hosting window is closed through the page manager.
            _PM.wnd.Close();
        }

        /// <summary>
        /// A false start call still counts as progress when the service is start-pending. In either
        /// case the worker then waits up to 30 seconds (TimeSpan of 0 h, 0 min, 30 s) for the
        /// running state.
        /// </summary>
        private void DlgProgressWorkerThreadStarStopService(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Get the BackgroundWorker that raised this event.
            System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)sender;
            DlgMisc.DlgProgressSettings settings = (DlgMisc.DlgProgressSettings)e.Argument;

            _StartStopServiceDone = Welvetro.MSystemHlp.Process.ServiceControl.StartStopService(_StartStopServiceServiceName, true);

            if (!_StartStopServiceDone)
            {
                _StartStopServiceDone = Welvetro.MSystemHlp.Process.ServiceControl.IsStartPending(_StartStopServiceServiceName);
            }

            if (_StartStopServiceDone)
            {
                // Wir warten ein wenig solange bis der Service tatsächlich gestartet ist
                ServiceControl.WaitForStatusRunning(_StartStopServiceServiceName, new TimeSpan(0, 0, 30));
            }
        }

        /// <summary>
        /// Only three availability results lead to offered fixes. A missing dot1x component shows
        /// both links, an installed one shows only the CMDLinkWPA2FixKB917021 link, and a stopped
        /// service shows the start command. All other results, including a running or disabled
        /// service, return false. Visibilities are only ever set to Visible here, never hidden
        /// again.
        /// </summary>
        private bool Check_SolveWlanProblemVisibility()
        {
            bool bResult = false;

            WlanApiAvailability availability = WlanApiHelper.WlanIsApiAvailable();
            switch (availability)
            {
                case WlanApiAvailability.XPInstallMicrosoftdot1x_doer_access_is_not_installed:
                    vm.CMDLinkWlanSuppKB918997Visibility.Value = Visibility.Visible;
                    vm.CMDLinkWPA2FixKB917021Visibility.Value = Visibility.Visible;
                    bResult = true;
                    break;

                case WlanApiAvailability.XPInstallMicrosoftdot1x_doer_access_installed:
                    vm.CMDLinkWPA2FixKB917021Visibility.Value = Visibility.Visible;
                    bResult = true;
                    break;

                case WlanApiAvailability.ServiceIsNotRunning:
                    vm.CMDStartWZCServiceVisibility.Value = Visibility.Visible;
                    bResult = true;
                    break;

                case WlanApiAvailability.OSNotSupported_XPNotInstalled:
                case WlanApiAvailability.XPInstallMicrosoftdot1x_doer_access_abandon_api:
                case WlanApiAvailability.XPInstallMicrosoftdot1x_doer_access_throw_exception:
                case WlanApiAvailability.XPNonWlanNicFound:
                case WlanApiAvailability.ServiceIsDisabled:
                case WlanApiAvailability.ServiceIsRunning:
                default:
                    break;
            }

            return bResult;
        }

        public override void OnInitPage()
        {
            base.OnInitPage();

            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            // The check runs on every activation. When nothing applies the user is told so, but
            // activation still proceeds with the base helper's result.
            _HaveProblem = Check_SolveWlanProblemVisibility();

            if (!_HaveProblem)
            {
                String msg = String.Format("Es sind keine Problemlösungsvorschläge vorhanden.");
                MessageBox.Show(SafeOwner(), "Netzmanager", msg, MessageBoxButton.OK, MessageBoxImage.Hand);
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

        public override bool OnQueryIsModified()
        {
            // Standardverhalten der Basisklasse aufrufen
            return PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
            // Standardverhalten der Basisklasse aufrufen
            return PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }

        public override bool OnApply()
        {
            return PageCalledOnApply(this);
        }

        public override void OnOK()
        {
            PageCalledOnOK(this);
        }

        public override bool OnNext()
        {
            return PageCalledOnNext(this);
        }

        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }
    }
}
