/*
 * Runs one wizard page that diagnoses a network access error for the adapter being checked and
 * shows a proposed solution. On activation it chooses the device, either from the wizard parameter
 * or from the adapter where a visible private TR-064 router was last seen, and decides between LAN
 * and WLAN checks. Check4Problems then shows a cancellable progress dialog whose worker waits for
 * adapter state changes and runs the diagnosis, and it turns the result into an error-code
 * container, logs it and displays it. An adapter-changed callback, marshalled to the GUI
 * dispatcher, sets the AutoResetEvents that these worker threads wait on. Solution actions either
 * enable the adapter or DHCP and diagnose again, or store a wizard result and close the wizard.
 */
using System.Windows.Controls;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Interop;
using System.Threading;
using DlgManagerNS;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;
using MCommon;
using MCommon.NMNetwAdaptAdminHelper;
using DlgMisc;
using MVShared;
using MVShared.Model;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using WizAccessErrorNS.Shared.MView;
using WizAccessErrorNS.Shared.Model;
using WizAccessErrorNS.Shared.View.Helper;



namespace WizAccessErrorNS.PageSolution
{
    public class VMLPageSolution : VMLPageBaseEx<VMPageSolution, WizAccessErrorParameter>
    {
        #region ITAHMMain
        /// <summary>
        /// Taken from Application.Current in OnInitPage; when the application does not implement
        /// the interface it stays null and _misCB and _misMain are never fetched.
        /// </summary>
        private MVShared.Model.ITAHMAppModelMain _lorravexAppModelMain = null;
        /// <summary>
        /// Used to look up the active router and adapters by device ID; set only in OnInitPage.
        /// </summary>
        private MCommon.MInfraISClientInfoMain _misMain;
        #endregion
  

        /// <summary>
        /// Error history that Check4Problems adds one entry to per completed diagnosis; it is
        /// rebuilt on every OnSetActive with 50 as its first argument.
        /// </summary>
        private MVShared.Model.PersistentErrorList<ErrorCode> _persErrorList = null;
        /// <summary>
        /// Set by the DHCP worker thread and read on the UI thread after its progress dialog
        /// returns; any value other than eNA_OK is shown in a message box.
        /// </summary>
        private NMNetwAdaptAdmin_ReturnValues _retActivateDHCPNetwAdapter = NMNetwAdaptAdmin_ReturnValues.eNA_OK;
        /// <summary>
        /// Result of the last adapter enable call; besides ActivateNetwAdapter, the DHCP worker
        /// reads it and only waits for a connection when it is still eNA_OK.
        /// </summary>
        private NMNetwAdaptAdmin_ReturnValues _retActivateNetwAdapter = NMNetwAdaptAdmin_ReturnValues.eNA_OK;

        /// <summary>
        /// Source of the InfoCMIOB_Adapter_Changed event that drives all three wait events below.
        /// </summary>
        private MInfraISClientInfoCBImpl _misCB = null;
        /// <summary>
        /// Set by the callback when the tracked adapter leaves a transitional state;
        /// DlgProgressWorkerThread waits on it in one-second slices before diagnosing.
        /// </summary>
        private AutoResetEvent _autresEventadapterstatechanged = new AutoResetEvent(false);
        /// <summary>
        /// Set by the callback when the adapter reports Connected while ActivateNetwAdapter is
        /// running.
        /// </summary>
        private AutoResetEvent _autresEventAktivateNetwAdapter = new AutoResetEvent(false);
        /// <summary>
        /// Set by the callback when the adapter reports Connected while ActivateDHCP4NetwAdapter is
        /// running.
        /// </summary>
        private AutoResetEvent _autresEventAktivateDHCPNetwAdapter = new AutoResetEvent(false);
        /// <summary>
        /// True only while an activate action is running; it switches the callback from the
        /// diagnosis signal to the two activation signals.
        /// </summary>
        private bool _solveSolutionActive = false;
        /// <summary>
        /// Device under diagnosis, read both by the callback on the GUI thread and by worker
        /// threads; when null, the callback also accepts Armed12v07 and Unsynchronized events from
        /// any adapter.
        /// </summary>
        private string _actDeviceID;
        /// <summary>
        /// Written by DlgProgressWorkerThread and read by Check4Problems after the dialog closes;
        /// false there means nothing is logged or displayed.
        /// </summary>
        private bool _errorDiagnosisSuccessfull = false;

        /// <summary>
        /// Creates a fresh AccessErrorDiagnosisLogic per wizard and stores it on the shared
        /// parameter, so the worker threads, Check4Problems and DisplayGuiData all read the same
        /// instance back through GetParam.
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage();

            _lorravexAppModelMain = (Application.Current as MVShared.Model.ITAHMAppModelMain);

            AccessErrorDiagnosisLogic accessErrorDiagnosisLogic = new AccessErrorDiagnosisLogic();
            GetParam<WizAccessErrorParameter>().AccessErrorDiagnosisLogic = accessErrorDiagnosisLogic;

            _lorravexAppModelMain = (Application.Current as MVShared.Model.ITAHMAppModelMain);
            // The callback source and the main client-info object are fetched only when the app
            // model is present; with no callback source, OnSetActive skips the event subscription.
            if (_lorravexAppModelMain != null)
            {
                _misCB = _lorravexAppModelMain.GetMInfraISClientInfoCBImpl();
                _misMain = _lorravexAppModelMain.GetMInfraISClientInfoMain();
            }

            PageCalledOnInitPage(this);
        }
        /// <summary>
        /// Category of the error last shown; Check4Problems compares the next category with it to
        /// choose between showing the result and jumping to the hotline page.
        /// </summary>
        private string _LastErrorCategory;
        /// <summary>
        /// Code last shown; DisplayGuiData uses it to queue the success report and switch to Finish
        /// only on the change from a non-success code to a success code.
        /// </summary>
        private ErrorCode _LastErrorCode;
        /// <summary>
        /// Returns false after cancelling the wizard when no check was set up or the first
        /// diagnosis does not succeed; otherwise it subscribes to adapter changes and displays the
        /// result.
        /// </summary>
        public override bool OnSetActive()
        {
            // Becomes true when the parameter already names a device, and is overwritten by the
            // Check4Problems result when a visible private router is found.
            bool bdoAffectedCheck = false;

            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Next | VMLPageManagBase.PageManagWizButtonsFlags.Cancel);

            this._actDeviceID = this.GetParam<WizAccessErrorParameter>()._Current_DeviceID;
            // The error list is built with a device ID present; without one it also gets the log
            // file's directory and an "FA_Open" reporting request is queued.
            if (!string.IsNullOrEmpty(this._actDeviceID))
            {
                bdoAffectedCheck = true;
                _persErrorList = new PersistentErrorList<ErrorCode>(50, _lorravexAppModelMain.GetErrorAssistentErrorLogPath());
            }
            else if (string.IsNullOrEmpty(this._actDeviceID))
            {
                // Kein adapter vorhanden deshalb ist DeviceId null

                // Ausgabedirectory für den gelesenen Gescheiterten Servie - Calls ist das Verzeichnis wo auch die Ergebnisdatei liegt
                string pathActFehlerAssistentErrorLog = _lorravexAppModelMain.GetErrorAssistentErrorLogPath();
                // The service-call results are stored in the directory of the error log file.
                string pathStoreServieCallResults = System.IO.Path.GetDirectoryName(pathActFehlerAssistentErrorLog);

                _persErrorList = new PersistentErrorList<ErrorCode>(50, _lorravexAppModelMain.GetErrorAssistentErrorLogPath(), pathStoreServieCallResults);
                _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(
                 "http://redirect.portal.example/fehlerassistent/index.php?var=" + "FA_Open", "FA");
            }

            // This lookup runs in both cases; a visible router replaces the device ID with the
            // adapter it was last seen on and writes that ID back to the parameter.
            CMIOB_TR64Router tR64Router = _misMain.GetActiveTR64Router4RouterTyp(InfoRouterType.RouterPrivat);
            if (tR64Router != null && tR64Router._Visibility == Welvetro.MInfraIS2.Info.Visibility.Visible)
            {
                _actDeviceID = tR64Router.DeviceIDAdapterLastSeen_Ref;
                GetParam<WizAccessErrorParameter>()._Current_DeviceID = _actDeviceID;
                var _actAdapter = _misMain.GetAdapter4ID(_actDeviceID, true);
                // Exactly one of the two flags is set here; DisplayGuiData throws
                // NotSupportedException when neither is set.
                if (_actAdapter.IsWlan())
                {
                    GetParam<WizAccessErrorParameter>().Check4WLANProblem = true;
                    GetParam<WizAccessErrorParameter>().Check4LANProblem = false;
                }
                else
                {
                    GetParam<WizAccessErrorParameter>().Check4LANProblem = true;
                    GetParam<WizAccessErrorParameter>().Check4WLANProblem = false;
                }
                bdoAffectedCheck = Check4Problems();
            }

            // Cancelling before returning false ends the wizard instead of leaving an empty page.
            if (!bdoAffectedCheck)
            {
                PageCalledOnCancel(this);
                return bdoAffectedCheck;
            }
            // Removed again in OnKillActive; the removal uses a new delegate for the same target
            // and method, which delegate equality matches.
            if (_misCB != null)
                _misCB.InfoCMIOB_Adapter_Changed += new EventHandler<MCommon.MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_Adapter>>(misCB_InfoCMIOB_Adaper_Changed);


            // Cleared so adapter events go to the diagnosis wait, not to the activation waits.
            _solveSolutionActive = false;
            _PM.OnRealizeBottomButton(NavigBottomBtnID.Abort,
                new NavigBottomParameter(_PM.AbortButtonText, System.Windows.Visibility.Visible, true, false, true));

            // Requires that the LAN or WLAN container on the parameter has already been filled by
            // a diagnosis.
            this.DisplayGuiData();
            return PageCalledOnSetActive(this);
        }
        /// <summary>
        /// Goes straight to the result page without calling PageCalledOnBack.
        /// </summary>
        public void BtnBacktoResult()
        {
            _PM.SetActivePage((int)PageIDWizAccessError.PageResult, false, true);
        }

        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        /// <summary>
        /// Undoes OnSetActive: clears the shown details, leaves activation mode and unsubscribes
        /// from adapter changes.
        /// </summary>
        public override bool OnKillActive()
        {
            this.vm.SolutionDetails.Value = null;
            _solveSolutionActive = false;

            if (_misCB != null)
                _misCB.InfoCMIOB_Adapter_Changed -= new EventHandler<MCommon.MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_Adapter>>(misCB_InfoCMIOB_Adaper_Changed);
            // Cleared so the next visit's first diagnosis is not compared with a category from an
            // earlier visit.
            _LastErrorCategory = "";
            return PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            this.vm.SolutionDetails.Value = null;
            PageCalledOnCleanupPage(this);
        }

        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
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

        /// <summary>
        /// Runs the diagnosis again; when it does not succeed, the wizard is cancelled and false is
        /// returned. Check4Problems also returns true after moving to the hotline page, and
        /// PageCalledOnNext is then still called.
        /// </summary>
        public override bool OnNext()
        {
            var bProblemPresent = this.Check4Problems();
            if (bProblemPresent)
                return PageCalledOnNext(this);
            else
            {
                PageCalledOnCancel(this);
                bProblemPresent = false;
            }
            return bProblemPresent;
        }

        /// <summary>
        /// Switches to the result page before the base handler is notified.
        /// </summary>
        public override bool OnBack()
        {
            _PM.SetActivePage((int)PageIDWizAccessError.PageResult,false,true);
            return PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }

        /// <summary>Führt die Diagnose durch. return false->Liefert Meldung an die Basisklasse dass dieser Schritt noch nicht erfolgreich war</summary>
        /// <returns></returns>
        private bool Check4Problems()
        {
            // Returns true when a result was displayed or the hotline page was chosen, and false
            // when the dialog was cancelled or the diagnosis did not succeed.
            bool retOkNextPerform = false;
            DlgTProgress dlg = new DlgTProgress();
            // Parents the progress dialog to the wizard's window.
            HelperWindow.SetWndOwnerSafe((Window)dlg, this._PM.wndOwnable);
            dlg.DialogText = "Fehlerdiagnose wird durchgeführt. Dieser Vorgang kann bis zu zwanzig Sekunden dauern.";
            dlg.CancelAllowed = true;
            DlgProgressSettings dlgProgressSettings = new DlgProgressSettings();
            dlgProgressSettings.StartIncValue = 0;
            dlgProgressSettings.EndIncValue = 100;
            // The code below reads dlg.Cancelled and _errorDiagnosisSuccessfull, which the worker
            // sets, so it relies on this call returning only after DlgProgressWorkerThread has
            // finished.
            dlg.RunWorkerThread((object)dlgProgressSettings, new DoWorkEventHandler(this.DlgProgressWorkerThread));

            if (!dlg.Cancelled)
            {
                AccessErrorDiagnosisLogic accessErrorDiagnosisLogic = GetParam<WizAccessErrorParameter>().AccessErrorDiagnosisLogic;

                if (_errorDiagnosisSuccessfull)
                {
                    // Stays INIT when neither the LAN flag nor the WLAN flag is set, and is then
                    // the code passed to GetErrorCodeCategory.
                    ErrorCode activeErrorCode = ErrorCode.INIT;
                    // The LAN branch collects router model, last connection error, authentication
                    // info, gateway IP and the existing PPPoE/DSL connection with its count, and
                    // stores them on the parameter for later pages.
                    if (GetParam<WizAccessErrorParameter>().Check4LANProblem)
                    {
                        string _actDeviceID = GetParam<WizAccessErrorParameter>()._Current_DeviceID;
                        string routerModelName = String.Empty;
                        string routerLastConnctionError = String.Empty;
                        string AuthInfo = String.Empty;
                        ErrorCode errCode = accessErrorDiagnosisLogic.GetLanErrorCode(_actDeviceID);
                        activeErrorCode = errCode;
                        int resultPEConnections;
                        routerModelName = accessErrorDiagnosisLogic.GetRouterModelName(_actDeviceID);
                        routerLastConnctionError = accessErrorDiagnosisLogic.GetRouterLastConnctionError(_actDeviceID);
                        AuthInfo = accessErrorDiagnosisLogic.GetRouterLastAuthErrorInfo(_actDeviceID);
                        GetParam<WizAccessErrorParameter>()._Current_GatewayIP = accessErrorDiagnosisLogic.GetGatewayIP(_actDeviceID);
                        GetParam<WizAccessErrorParameter>()._PPPoE_DSL_Connection = accessErrorDiagnosisLogic.GetExistingRASDSLConnection(out resultPEConnections);
                        GetParam<WizAccessErrorParameter>()._icountPPPoE_DSL_Connection = resultPEConnections;

                        var faDiagnosisErrorClass = accessErrorDiagnosisLogic.GetErrorFADiagnosisErrorClass(_actDeviceID);
                        // A hybrid result replaces the LAN code and is built with
                        // GenerateDataHybrid, which also receives the additional code; both paths
                        // pass an empty profile name.
                        if (faDiagnosisErrorClass._isHybrid)
                        {
                            errCode = faDiagnosisErrorClass._Errorcode;
                            activeErrorCode = faDiagnosisErrorClass._Errorcode;
                            GetParam<WizAccessErrorParameter>().ErrorCodeDataContainerLAN = ErrorCodeDataGenerator.GenerateDataHybrid(faDiagnosisErrorClass._Errorcode, faDiagnosisErrorClass._ErrorcodeAdditional, false, routerModelName, routerLastConnctionError, string.Empty, AuthInfo);
                        }
                        else
                        {
                            GetParam<WizAccessErrorParameter>().ErrorCodeDataContainerLAN = ErrorCodeDataGenerator.GenerateData(errCode, false, routerModelName, routerLastConnctionError, string.Empty, AuthInfo);
                        }

                        string strMessage = GetParam<WizAccessErrorParameter>().ErrorCodeDataContainerLAN.ErrorMessage;
                        // For these six authentication-related codes, the router's auth info is
                        // appended only to the logged message after " Details: "; the container's
                        // ErrorMessage is left unchanged.
                        if ((errCode == ErrorCode.L9421) || (errCode == ErrorCode.L9422) || (errCode == ErrorCode.L9423) || (errCode == ErrorCode.H9421) || (errCode == ErrorCode.H9422) || (errCode == ErrorCode.H9423))
                            strMessage = strMessage + " Details: " + AuthInfo;

                        // Each diagnosis adds one entry with local time, code and message.
                        _persErrorList.Add(new ErrorInformation<ErrorCode>(
                            DateTime.Now, errCode, strMessage));
                    }
                    else if (GetParam<WizAccessErrorParameter>().Check4WLANProblem)
                    {
                        // The WLAN branch also asks for the best available WLAN profile and the
                        // profile count, and stores both on the parameter.
                        ErrorCode errCode = accessErrorDiagnosisLogic.GetWLanErrorCode(GetParam<WizAccessErrorParameter>()._Current_DeviceID);
                        activeErrorCode = errCode;
                        int iCountPEConnection;
                        int iCountWLANPEs;
                        string _actDeviceID = GetParam<WizAccessErrorParameter>()._Current_DeviceID;
                        string routerModelName = String.Empty;
                        string routerLastConnctionError = String.Empty;
                        routerModelName = accessErrorDiagnosisLogic.GetRouterModelName(_actDeviceID);
                        routerLastConnctionError = accessErrorDiagnosisLogic.GetRouterLastConnctionError(_actDeviceID);
                        string AuthInfo = accessErrorDiagnosisLogic.GetRouterLastAuthErrorInfo(_actDeviceID);
                        GetParam<WizAccessErrorParameter>()._PPPoE_DSL_Connection = accessErrorDiagnosisLogic.GetExistingRASDSLConnection(out iCountPEConnection);
                        GetParam<WizAccessErrorParameter>()._icountPPPoE_DSL_Connection = iCountPEConnection;
                        string strActiveProfileName = accessErrorDiagnosisLogic.GetExistingWLANProfile(_actDeviceID, out iCountWLANPEs);
                        GetParam<WizAccessErrorParameter>()._bestAvailableWLANProflileName = strActiveProfileName;
                        GetParam<WizAccessErrorParameter>()._icountWLANProflile = iCountWLANPEs;

                        var faDiagnosisErrorClass = accessErrorDiagnosisLogic.GetErrorFADiagnosisErrorClass(_actDeviceID);
                        // Same hybrid override as the LAN branch, except that the non-hybrid
                        // GenerateData call receives the active profile name instead of an empty
                        // string.
                        if (faDiagnosisErrorClass._isHybrid)
                        {
                            errCode = faDiagnosisErrorClass._Errorcode;
                            activeErrorCode = faDiagnosisErrorClass._Errorcode;
                            GetParam<WizAccessErrorParameter>().ErrorCodeDataContainerWLAN = ErrorCodeDataGenerator.GenerateDataHybrid(faDiagnosisErrorClass._Errorcode, faDiagnosisErrorClass._ErrorcodeAdditional, false, routerModelName, routerLastConnctionError, string.Empty, AuthInfo);
                        }
                        else
                        {
                            GetParam<WizAccessErrorParameter>().ErrorCodeDataContainerWLAN = ErrorCodeDataGenerator.GenerateData(errCode, false, routerModelName, routerLastConnctionError, strActiveProfileName, AuthInfo);
                        }

                        string strMessage = GetParam<WizAccessErrorParameter>().ErrorCodeDataContainerWLAN.ErrorMessage;
                        // W8421 to W8423 take the place of the LAN codes here; the H942x codes get
                        // the same " Details: " suffix as in the LAN branch.
                        if ((errCode == ErrorCode.W8421) || (errCode == ErrorCode.W8422) || (errCode == ErrorCode.W8423) || (errCode == ErrorCode.H9421) || (errCode == ErrorCode.H9422) || (errCode == ErrorCode.H9423))
                            strMessage = strMessage + " Details: " + AuthInfo;
                        _persErrorList.Add(new ErrorInformation<ErrorCode>(
                            DateTime.Now, errCode, strMessage));
                    }
                    // The page stays and redisplays when a solution exists, when the category
                    // changed, or when the code is L0000 or W0000. Example: last shown category A,
                    // the user applies a fix, the new code is again in A with
                    // _IsNoSolutionAvailable true, so the wizard moves to the hotline page and
                    // true is returned.
                    string nextErrorCategory = accessErrorDiagnosisLogic.GetErrorCodeCategory(activeErrorCode);
                    if (accessErrorDiagnosisLogic._IsNoSolutionAvailable == false ||
                        _LastErrorCategory != nextErrorCategory ||
                        activeErrorCode == ErrorCode.L0000 ||
                        activeErrorCode == ErrorCode.W0000
                        )
                    {
                        this.DisplayGuiData();
                        retOkNextPerform = true;
                    }
                    else
                    {
                        dlg.Owner = null;
                        dlg = null;
                        // Jumps to the hotline page without calling DisplayGuiData, so
                        // _LastErrorCode and _LastErrorCategory keep their previous values.
                        _PM.SetActivePage((int)PageIDWizAccessError.PageHotlineCall, false, true);
                        return true;
                    }
                }
            }
            else
            {
                retOkNextPerform = false;
            }
            dlg.Owner = null;
            dlg = null;
            return retOkNextPerform;
        }

        /// <summary>
        /// Runs on the progress dialog's BackgroundWorker: it looks for additional solutions, reads
        /// the current code, waits for adapter state changes signalled by the callback, and then
        /// runs the diagnosis. A cancellation during a wait returns early, leaving
        /// _errorDiagnosisSuccessfull untouched.
        /// </summary>
        private void DlgProgressWorkerThread(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            worker.ReportProgress(2, "Bitte warten...");
            AccessErrorDiagnosisLogic accessErrorDiagnosisLogic = GetParam<WizAccessErrorParameter>().AccessErrorDiagnosisLogic;
            ErrorCode actErrorCode = ErrorCode.INIT;
            if (GetParam<WizAccessErrorParameter>().Check4LANProblem)
            {
                // Receives the field's current value; the field is reloaded from the parameter
                // only on the next line.
                accessErrorDiagnosisLogic.check4additionalLANSolutions(_actDeviceID);
                _actDeviceID = GetParam<WizAccessErrorParameter>()._Current_DeviceID;
                // Stays INIT when neither flag is set, and that case takes the first group of the
                // switch below.
                actErrorCode = accessErrorDiagnosisLogic.GetErrorCode(_actDeviceID);
            }
            else if (GetParam<WizAccessErrorParameter>().Check4WLANProblem)
            {
                accessErrorDiagnosisLogic.check4additionalWLANSolutions(_actDeviceID);
                _actDeviceID = GetParam<WizAccessErrorParameter>()._Current_DeviceID;
                actErrorCode = accessErrorDiagnosisLogic.GetErrorCode(_actDeviceID);
            }

            // For INIT and the L1000 to L4000B and W1000 to W4000 codes, the worker first waits up
            // to 15 one-second slices for a state change, checking for cancellation after each
            // slice.
            switch (actErrorCode)
            {
                case ErrorCode.INIT:
                case ErrorCode.L1000:
                case ErrorCode.L2000:
                case ErrorCode.L3000:
                case ErrorCode.L4000A:
                case ErrorCode.L4000B:

                case ErrorCode.W1000:
                case ErrorCode.W2000:
                case ErrorCode.W3000:
                case ErrorCode.W4000:
                    // Resetting first discards any signal set before this wait began.
                    _autresEventadapterstatechanged.Reset();

                    bool bAdapterStateChanged = false;
                    for (int iwaitLoop = 0; iwaitLoop < 15 && !bAdapterStateChanged; iwaitLoop++)
                    {
                        bAdapterStateChanged = _autresEventadapterstatechanged.WaitOne(1000);
                        if (worker.CancellationPending)
                            return;
                    }
                    _autresEventadapterstatechanged.Reset();
                    if (bAdapterStateChanged)
                    {
                        // After a change, these codes wait up to 2 s for a second change and, if
                        // one comes, sleep a further 10 s that cancellation does not interrupt, so
                        // the worst case is about 15 + 2 + 10 = 27 s.
                        if ((actErrorCode == ErrorCode.L3000)
                            || (actErrorCode == ErrorCode.W3000)
                            || (actErrorCode == ErrorCode.W4000)
                            || (actErrorCode == ErrorCode.L5200)
                            )
                        {
                            if (_autresEventadapterstatechanged.WaitOne(2000))
                            {
                                Thread.Sleep(10000);
                            }
                        }
                        else
                        {
                            // Other codes in this group always wait ten one-second slices whatever
                            // is signalled, so a change after 3 s gives about 3 + 10 = 13 s in
                            // total.
                            for (int iwaitLoop = 0; iwaitLoop < 10; iwaitLoop++)
                            {
                                bool bret = _autresEventadapterstatechanged.WaitOne(1000);
                                if (worker.CancellationPending)
                                    return;
                            }
                            _autresEventadapterstatechanged.Reset();
                        }
                    }
                    break;
                // Every other code gets only the up-to-15-second wait for a change, which ends
                // early on the first signal.
                default:
                    _autresEventadapterstatechanged.Reset();
                    bool bStateChanged = false;
                    for (int iwaitLoop = 0; iwaitLoop < 15 && !bStateChanged; iwaitLoop++)
                    {
                        bStateChanged = _autresEventadapterstatechanged.WaitOne(1000);
                        if (worker.CancellationPending)
                            return;
                    }
                    _autresEventadapterstatechanged.Reset();
                    break;
            }

            // In test mode the logic's DBGSetNextErrorCode for the device replaces the real
            // diagnosis.
            if (!GetParam<WizAccessErrorParameter>().isAccessErrorTestting)
                _errorDiagnosisSuccessfull = accessErrorDiagnosisLogic.StartDiagnosis();
            else
                _errorDiagnosisSuccessfull = accessErrorDiagnosisLogic.DBGSetNextErrorCode(GetParam<WizAccessErrorParameter>()._Current_DeviceID);
        }

        /// <summary>
        /// Pushes the LAN or WLAN container to the view model (the bool is true for WLAN), reports
        /// and finishes on a first success, and records the shown code for the next comparison.
        /// </summary>
        private void DisplayGuiData()
        {
            AccessErrorDiagnosisLogic accessErrorDiagnosisLogic = GetParam<WizAccessErrorParameter>().AccessErrorDiagnosisLogic;
            ErrorCodeDataContainer errorCodeDataContainer = null;
            if (GetParam<WizAccessErrorParameter>().Check4LANProblem)
            {
                errorCodeDataContainer = GetParam<WizAccessErrorParameter>().ErrorCodeDataContainerLAN;
                vm.SetErrorCodeData(errorCodeDataContainer, false);
            }
            else if (GetParam<WizAccessErrorParameter>().Check4WLANProblem)
            {
                errorCodeDataContainer = GetParam<WizAccessErrorParameter>().ErrorCodeDataContainerWLAN;
                vm.SetErrorCodeData(errorCodeDataContainer, true);
            }
            else
                throw new NotSupportedException("not set if to solve lan or wlan problem");

            // Example: last shown L2000, now L0000, so a report tagged "L2000_Success" is queued
            // and the page switches to Finish only; a later display of L0000 skips this because
            // _LastErrorCode is then L0000.
            if ((_LastErrorCode != ErrorCode.L0000) && (_LastErrorCode != ErrorCode.W0000))
            {
                if ((errorCodeDataContainer.ErrorCode == ErrorCode.W0000)
                    || (errorCodeDataContainer.ErrorCode == ErrorCode.L0000)
                    || (errorCodeDataContainer.ErrorCode == ErrorCode.H0000)
                    )
                {
                    _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(
                     "http://redirect.portal.example/fehlerassistent/index.php?var=" + _LastErrorCode.ToString() + "_Success",
                     "FA");
                    GetParam<WizAccessErrorParameter>()._WizAccessErrorResult = WizAccessErrorResult.INetAvailable;
                    _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Finish);
                    _PM.OnRealizeBottomButton(NavigBottomBtnID.Abort,
                        new NavigBottomParameter(null, System.Windows.Visibility.Collapsed, false, false, false));
                }

            }
            // _InpixErrorCode is what OpenTcpIpProperties puts into its reporting request.
            _LastErrorCategory = accessErrorDiagnosisLogic.GetErrorCodeCategory(errorCodeDataContainer.ErrorCode);
            _LastErrorCode = errorCodeDataContainer.ErrorCode;
            GetParam<WizAccessErrorParameter>()._InpixErrorCode = errorCodeDataContainer.ErrorCode;
        }

        /// <summary>
        /// The event may come from another thread, so its handling is queued on the GUI dispatcher
        /// with BeginInvoke and runs later; with no dispatcher the event is ignored.
        /// </summary>
        private void misCB_InfoCMIOB_Adaper_Changed(object sender, MCommon.MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_Adapter> e)
        {
            if (_guiDispatcher != null)
                _guiDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                    new System.Windows.Threading.DispatcherOperationCallback(
                    delegate
                    {
                        // Only events for the tracked device pass, or, while no device is tracked,
                        // events whose last state is Armed12v07 or Unsynchronized.
                        if ((_actDeviceID == e.Data.DeviceID) ||
                            ((null == _actDeviceID) && (e.Data._LastAdapterState == Welvetro.MInfraIS2.Info.AdapterStateValues.Armed12v07)) ||
                            ((null == _actDeviceID) && (e.Data._LastAdapterState == Welvetro.MInfraIS2.Info.AdapterStateValues.Unsynchronized))
                            )
                        {
                            // During an activate action only a Connected state counts, and
                            // _isAktivateAdapterActive picks which activation event is set.
                            if (_solveSolutionActive)
                            {
                                if (_isAktivateAdapterActive)
                                {
                                    if (e.Data.AdapterState == Welvetro.MInfraIS2.Info.AdapterStateValues.Connected)
                                        _autresEventAktivateNetwAdapter.Set();
                                }
                                else
                                {
                                    if (e.Data.AdapterState == Welvetro.MInfraIS2.Info.AdapterStateValues.Connected)
                                        _autresEventAktivateDHCPNetwAdapter.Set();
                                }
                            }
                            else
                            {
                                // Outside an activate action, leaving any of these five
                                // transitional states signals the diagnosis wait.
                                if (((e.Data._LastAdapterState == Welvetro.MInfraIS2.Info.AdapterStateValues.Negotiating) && (e.Data._AdapterState != Welvetro.MInfraIS2.Info.AdapterStateValues.Negotiating)) ||
                                    ((e.Data._LastAdapterState == Welvetro.MInfraIS2.Info.AdapterStateValues.Connecting) && (e.Data._AdapterState != Welvetro.MInfraIS2.Info.AdapterStateValues.Connecting)) ||
                                    ((e.Data._LastAdapterState == Welvetro.MInfraIS2.Info.AdapterStateValues.Authenticating) && (e.Data._AdapterState != Welvetro.MInfraIS2.Info.AdapterStateValues.Authenticating)) ||
                                    ((e.Data._LastAdapterState == Welvetro.MInfraIS2.Info.AdapterStateValues.Disconnecting) && (e.Data._AdapterState != Welvetro.MInfraIS2.Info.AdapterStateValues.Disconnecting)) ||
                                    ((e.Data._LastAdapterState == Welvetro.MInfraIS2.Info.AdapterStateValues.Allowed) && (e.Data._AdapterState != Welvetro.MInfraIS2.Info.AdapterStateValues.Allowed))
                                    )
                                {
                                    _autresEventadapterstatechanged.Set();
                                }
                                else if (((null == _actDeviceID) && (e.Data._LastAdapterState == Welvetro.MInfraIS2.Info.AdapterStateValues.Unsynchronized)
                                          && (e.Data._AdapterState != Welvetro.MInfraIS2.Info.AdapterStateValues.Unsynchronized)) ||
                                         ((null == _actDeviceID) && (e.Data._LastAdapterState == Welvetro.MInfraIS2.Info.AdapterStateValues.Armed12v07)
                                          && (e.Data._AdapterState != Welvetro.MInfraIS2.Info.AdapterStateValues.Armed12v07)))
                                {
                                    // With no tracked device, the first adapter leaving
                                    // Unsynchronized or Armed12v07 is adopted; Check4Problems
                                    // reads the device ID from the parameter, so its LAN and WLAN
                                    // queries then use this adapter.
                                    GetParam<WizAccessErrorParameter>()._Current_DeviceID = e.Data.DeviceID;
                                    _autresEventadapterstatechanged.Set();
                                }
                            }
                        }
                        return null;
                    }),
                    null);
        }
        /// <summary>
        /// True during ActivateNetwAdapter and set false by ActivateDHCP4NetwAdapter; the callback
        /// uses it to pick which activation event to set.
        /// </summary>
        private bool _isAktivateAdapterActive = false;
        /// <summary>
        /// Enables the adapter under a progress dialog; on success it diagnoses again, on failure
        /// it shows the return value, and on cancel it does nothing more.
        /// </summary>
        public void ActivateNetwAdapter()
        {
            _isAktivateAdapterActive = true;
            _solveSolutionActive = true;
            DlgTProgress dlgTProgress = new DlgTProgress();
            dlgTProgress.CancelAllowed = true;
            dlgTProgress.Title = "Netzmanger";
            dlgTProgress.DialogText = "Der Adapter wird aktiviert...";
            DlgProgressSettings dlgProgressSettings = new DlgProgressSettings();
            dlgProgressSettings.StartIncValue = 0;
            dlgProgressSettings.EndIncValue = 100;
            dlgTProgress.RunWorkerThread(dlgProgressSettings, DlgProgress_ActivateNetwAdapter_WorkerThread);
            bool bokNextPerform = false;
            if (!dlgTProgress.Cancelled)
            {
                if (_retActivateNetwAdapter == NMNetwAdaptAdmin_ReturnValues.eNA_OK)
                {
                    // Erneute Diagnose, ob weitere Probleme vorhanden sind
                    bokNextPerform = Check4Problems();
                    if (bokNextPerform)
                        this.DisplayGuiData();

                }
                else
                {
                    _lorravexAppModelMain.MessageBox(_PM.wndOwnable, "Netzmanger", "Der Adapter konnte nicht aktiviert werden! Fehler " + _retActivateNetwAdapter, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            _solveSolutionActive = false;
        }
        /// <summary>
        /// Enables the adapter by its WMI GUID string, then waits up to 0.5 s for the Connected
        /// signal; the wait's outcome does not change the result.
        /// </summary>
        private void DlgProgress_ActivateNetwAdapter_WorkerThread(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            DlgProgressSettings dlgProgressSettings = (DlgProgressSettings)e.Argument;

            MInfraISClientInfoMain misMain = _lorravexAppModelMain.GetMInfraISClientInfoMain();
            // The adapter to enable is a disabled one, which the found-only lookup skips.
            CMIOB_Adapter actAdapter = misMain.GetAdapter4ID(this._actDeviceID, false);
            bool set = true;
            _retActivateNetwAdapter = NMNetwAdaptAdminHelper.EnableNWAdapter(set, actAdapter.wmiGUID.ToString());
            if (_retActivateNetwAdapter == NMNetwAdaptAdmin_ReturnValues.eNA_OK)
            {
                if (_autresEventAktivateNetwAdapter.WaitOne(500))
                    _autresEventAktivateNetwAdapter.Reset();
                _solveSolutionActive = false;
            }
        }
        /// <summary>
        /// Same flow as ActivateNetwAdapter, but it turns on automatic IP addressing and clears
        /// _solveSolutionActive itself before diagnosing again.
        /// </summary>
        public void ActivateDHCP4NetwAdapter()
        {
            _isAktivateAdapterActive = false;
            _solveSolutionActive = true;
            DlgTProgress dlgTProgress = new DlgTProgress();
            dlgTProgress.CancelAllowed = true;
            dlgTProgress.Title = "Netzmanger";
            dlgTProgress.DialogText = "\"IP-Adresse automatisch beziehen\" wird aktiviert...";
            DlgProgressSettings dlgProgressSettings = new DlgProgressSettings();
            dlgProgressSettings.StartIncValue = 0;
            dlgProgressSettings.EndIncValue = 100;
            dlgTProgress.RunWorkerThread(dlgProgressSettings, DlgProgress_ActivateDHCP4NetwAdapter_WorkerThread);
            if (!dlgTProgress.Cancelled)
            {
                if (_retActivateDHCPNetwAdapter == NMNetwAdaptAdmin_ReturnValues.eNA_OK)
                {
                    _solveSolutionActive = false;
                    /////Erneute Diagnose, ob weitere Probleme vorhanden sind
                    bool bokNextPerform = Check4Problems();
                    if (bokNextPerform)
                        this.DisplayGuiData();
                }
                else
                {
                    _lorravexAppModelMain.MessageBox(_PM.wndOwnable, "Netzmanger", "Das automatische Beziehen der IP-Addresse konnte nicht aktiviert werden! Fehler " + _retActivateDHCPNetwAdapter, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            _solveSolutionActive = false;
        }
        /// <summary>
        /// Passes the device ID itself rather than a WMI GUID. After success, and only if the last
        /// adapter enable result is eNA_OK, it waits up to 10 s for a Connected signal and then up
        /// to 30 s for a second one, about 40 s at most with no cancellation check.
        /// </summary>
        private void DlgProgress_ActivateDHCP4NetwAdapter_WorkerThread(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            DlgProgressSettings dlgProgressSettings = (DlgProgressSettings)e.Argument;

            bool set = true;
            _retActivateDHCPNetwAdapter = NMNetwAdaptAdminHelper.EnableNWAdapterDHCP(set, this._actDeviceID);
            if (_retActivateDHCPNetwAdapter == NMNetwAdaptAdmin_ReturnValues.eNA_OK)
            {
                if (_retActivateNetwAdapter == NMNetwAdaptAdmin_ReturnValues.eNA_OK)
                {
                    if (_autresEventAktivateDHCPNetwAdapter.WaitOne(10000))
                    {
                        if (_autresEventAktivateDHCPNetwAdapter.WaitOne(30000))
                        {
                            _autresEventAktivateDHCPNetwAdapter.Reset();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the adapter's first IPv4 gateway, when there is one, to the parameter for the
        /// caller, records the result and closes the wizard; it does nothing without the app model.
        /// </summary>
        public void OpenGatewayWebUI()
        {
            string _actDeviceID = GetParam<WizAccessErrorParameter>()._Current_DeviceID;
            MInfraISClientInfoMain misMain = null;

            if (_lorravexAppModelMain != null)
            {
                misMain = _lorravexAppModelMain.GetMInfraISClientInfoMain();
                CMIOB_Adapter actAdapter = misMain.GetAdapter4ID(_actDeviceID, true);
                if ((actAdapter.DefaultIPGatewayIPv4 != null) && (actAdapter.DefaultIPGatewayIPv4.Length > 0))
                    GetParam<WizAccessErrorParameter>()._Current_GatewayIP = actAdapter.DefaultIPGatewayIPv4[0];
                GetParam<WizAccessErrorParameter>()._WizAccessErrorResult = WizAccessErrorResult.StartOpenGatewayGUI;
                _PM.CloseWizWithCleanup(WizCloseState.INVALID);
            }
        }
        /// <summary>
        /// Only records the result and closes the wizard; the caller acts on the stored result.
        /// </summary>
        public void OpenLTE_Verfuegbarkeit_UI()
        {
            GetParam<WizAccessErrorParameter>()._WizAccessErrorResult = WizAccessErrorResult.BrowserStart_w_LTE_Availablity;
            _PM.CloseWizWithCleanup(WizCloseState.INVALID);
        }
        public void OpenLTE_Sender_Map_UI()
        {
            GetParam<WizAccessErrorParameter>()._WizAccessErrorResult = WizAccessErrorResult.BrowserStart_w_LTE_Sender_Map;
            _PM.CloseWizWithCleanup(WizCloseState.INVALID);
        }
        /// <summary>
        /// Reports with the code last shown by DisplayGuiData, then opens the adapter's TCP/IP
        /// properties dialog with the wizard window handle passed as a string.
        /// </summary>
        public void OpenTcpIpProperties()
        {
            // dialog would be modal -- so we ecnuque before!
            _lorravexAppModelMain.GetIInPixReporting().EnqueueInPixFollowRedirects(
                "http://redirect.portal.example/fehlerassistent/index.php?var=" + GetParam<WizAccessErrorParameter>()._InpixErrorCode.ToString() + "_OpenTCP_IP_Dialog",
                "FA");

            MInfraISClientInfoMain misMain = _lorravexAppModelMain.GetMInfraISClientInfoMain();

            if (misMain != null)
            {
                CMIOB_Adapter actAdapter = misMain.GetAdapter4ID(GetParam<WizAccessErrorParameter>()._Current_DeviceID, true);
                string strAdapterNameINterner = actAdapter.wmiGUID.ToString();
                WindowInteropHelper helper = new WindowInteropHelper(_PM.wndOwnable);
                string sHandle = helper.Handle.ToString();
                NMNetwAdaptAdminHelper.OpenTCPIPPropertiesDialog(strAdapterNameINterner, sHandle);
            }
        }

        /// <summary>
        /// Same steps as OpenGatewayWebUI, but it records StartAAK as the result.
        /// </summary>
        public void StartAAK()
        {
            string _actDeviceID = GetParam<WizAccessErrorParameter>()._Current_DeviceID;
            MInfraISClientInfoMain misMain = null;

            if (_lorravexAppModelMain != null)
            {
                misMain = _lorravexAppModelMain.GetMInfraISClientInfoMain();
                CMIOB_Adapter actAdapter = misMain.GetAdapter4ID(_actDeviceID, true);
                if ((actAdapter.DefaultIPGatewayIPv4 != null) && (actAdapter.DefaultIPGatewayIPv4.Length > 0))
                    GetParam<WizAccessErrorParameter>()._Current_GatewayIP = actAdapter.DefaultIPGatewayIPv4[0];
                GetParam<WizAccessErrorParameter>()._WizAccessErrorResult = WizAccessErrorResult.StartAAK;
                _PM.CloseWizWithCleanup(WizCloseState.INVALID);
            }
        }
        /// <summary>
        /// Like the other Start methods, it does nothing when the app model is missing;
        /// StartWLANDialing and the LTE methods close without that check.
        /// </summary>
        public void StartRASDialing()
        {
            if (_lorravexAppModelMain != null)
            {
                GetParam<WizAccessErrorParameter>()._WizAccessErrorResult = WizAccessErrorResult.LANDSL_RasDial;
                _PM.CloseWizWithCleanup(WizCloseState.INVALID);
            }

        }
        public void StartWLANDialing()
        {
            GetParam<WizAccessErrorParameter>()._WizAccessErrorResult = WizAccessErrorResult.WLAN_Dial;
            _PM.CloseWizWithCleanup(WizCloseState.INVALID);
        }
        public void StartWizConnCnfNew()
        {
            if (_lorravexAppModelMain != null)
            {
                GetParam<WizAccessErrorParameter>()._WizAccessErrorResult = WizAccessErrorResult.StartWizConnection4New;
                _PM.CloseWizWithCleanup(WizCloseState.INVALID);
            }
        }
        public void StartWizConnCnfNewWLAN()
        {
            if (_lorravexAppModelMain != null)
            {
                GetParam<WizAccessErrorParameter>()._WizAccessErrorResult = WizAccessErrorResult.StartWizConnection4NewWLAN;
                _PM.CloseWizWithCleanup(WizCloseState.INVALID);
            }
        }
        public void StartWizConnCnfNewDSL()
        {
            if (_lorravexAppModelMain != null)
            {
                GetParam<WizAccessErrorParameter>()._WizAccessErrorResult = WizAccessErrorResult.StartWizConnection4NewDSL;
                _PM.CloseWizWithCleanup(WizCloseState.INVALID);
            }
        }
        /// <summary>
        /// NOSELECTION and PROBLEMSOLVED leave the page unchanged; any other choice resets the
        /// logic's stored code for the field's device and diagnoses again, ignoring the returned
        /// value.
        /// </summary>
        public void ShowGrafic(bool bWLAN)
        {
            var selRes = DlgRouterWiringSelector.Show(_PM.wndOwnable, bWLAN);
            if (selRes == DlgRouterWiringSelectorResult.NOSELECTION)
                return;
            if (selRes != DlgRouterWiringSelectorResult.PROBLEMSOLVED)
            {
                GetParam<WizAccessErrorParameter>().AccessErrorDiagnosisLogic.ResetErrorCode(_actDeviceID);
                this.Check4Problems();
            }
        }
    }
}
