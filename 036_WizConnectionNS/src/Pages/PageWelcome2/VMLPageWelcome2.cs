/*
 * Logic for the second welcome page, where pressing Next runs DoAnalyse to decide whether the
 * wizard may leave. DoAnalyse hooks two change events, checks for existing internet access or an
 * active TR-064 router in AAK mode, and if neither is there yet shows a progress dialog for the
 * scan time the info service asks for. Both event handlers cancel that dialog early once internet
 * or such a router appears, and OnKillActive unhooks them. Results go into the shared wizard
 * parameter.
 */
using System;
using WizConnectionNS.Shared.MView;
using MVShared.View.Controls;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Helper;
using DlgMisc;
using Welvetro.MInfraIS2.Info;
using MVShared.Model;
using MCommon;
using MVShared.MView;
using System.Threading;

namespace WizConnectionNS.Pages.PageWelcome2
{
    public class VMLPageWelcome2 : VMLPageBaseEx<VMPageWelcome2, WizConnectionNS.Shared.MView.WizConnectionParameter>
    {
        /// <summary>
        /// Set only while DoAnalyse shows the progress dialog and cleared afterwards; the event
        /// handlers cancel the dialog through it.
        /// </summary>
        private DlgTProgressImpl _dlg;
        private MInfraISClientInfoMain _minfraisClientInfoMain;
        private MInfraISClientInfoCBImpl _minfraisClientInfoCB;
        private ModelMain _modelMain;

        /// <summary>
        /// Returns true when the wizard may continue; false only when the progress dialog was
        /// cancelled and not from extern, which keeps OnNext on this page.
        /// </summary>
        internal bool DoAnalyse()
        {
            bool shallLeaveRoutine = false;
            // Default wait in seconds, kept when the info service is missing or gives no value.
            int waitSecs = 40;

            ITAHMAppModelMain appModel = System.Windows.Application.Current as ITAHMAppModelMain;
                        
            if (appModel != null)
            {
                this._modelMain = appModel.GetModelMain();
                if (_modelMain != null)
                    _modelMain.INetAvailableStateChanged += this.modelMain_INetAvailableStateChanged;

                this._minfraisClientInfoCB = appModel.GetMInfraISClientInfoCBImpl();
                if (this._minfraisClientInfoCB != null)
                    _minfraisClientInfoCB.InfoCMIOB_TR64Router_Changed += this._minfraisClientInfoCB_InfoCMIOB_TR64Router_Changed;

                this._minfraisClientInfoMain = appModel.GetMInfraISClientInfoMain();
                if (this._minfraisClientInfoMain != null)
                {
                    // waitSecs vom WAN- ScanService holen.
                    int? reqWaitSecs = _minfraisClientInfoMain.CalcReqScanUpTimeWaitSecs(waitSecs);
                    if (reqWaitSecs.HasValue)
                        {
                            waitSecs = reqWaitSecs.Value;
                        if (waitSecs < 5)
                            waitSecs = 5; // Es wird eine minimale Wartezeit von 5 sek für den Scan zugelassen.
                        }
                }

            }
            

            // Eine eventuell bereits bestehende aktive Internet-Verbindung
            // oder ein gefundener aktiver Dsl-Router
            // führen zu einer schnellen Welcome2- Umleitung, weil dann die alte Welcome-Page entfallen kann.
            bool isImmediateRedirect = false;
            if (appModel != null)
            {
                // Only an explicit true counts here; false or null falls through to the router
                // check.
                bool? isINetAvailNotNull = appModel.IsINetAvailable();

                if (isINetAvailNotNull == true)
                { // Es existiert bereits jetzt eine aktive Internet-Verbindung.
                    param.pageWelcomeINetAvailable = true;
                    isImmediateRedirect = true;
                }

                // Checked even when internet is already available, so both flags and the found
                // router can be set in one pass.
                if (IsRouterInAAKModeAvailable())
                {  // Es ist bereits ein aktiver Router im AAK-Modus vorhanden.
                    param.pageWelcomeRouterInAAKModeAvailable = true; 
                    isImmediateRedirect = true;
                }
                
            }
            
            if (isImmediateRedirect)
            {
              shallLeaveRoutine = true;
            }
            
            else
            { // if(isImmediateRedirect)
                bool dialogCanceledByUser = false;
                // Without a dialog, dialogCanceledByUser stays false and the results are read at
                // once.
                if (waitSecs > 2)
                {
                    _dlg = new DlgTProgressImpl();
                    // Während des Untersuchens des PC's/Routers soll ein ProgressDialog angezeigt werden.
                    dialogCanceledByUser = _dlg.WaitShowProgressDlg(_PM.wnd, waitSecs);
                }

                // Proceeds when the dialog ran to its end or its DlgTProgress reports
                // CancelledFromExtern; any other cancel skips the reading and returns false.
                if (dialogCanceledByUser == false || (_dlg != null && _dlg.DlgTProgress != null && _dlg.DlgTProgress.CancelledFromExtern))
                // Der Dialog ist zuende gelaufen noch bis zum Timeout durch Nutzer abgebrochen worden.
                // Jetzt sollen bereits erste Erkenntnisse aus der Analyse skizziert werden.
                {
                  bool? isINetAvailNotNull = null;
                  if (appModel != null)
                      isINetAvailNotNull = appModel.IsINetAvailable();
                  // A null answer is stored as false.
                  param.pageWelcomeINetAvailable = isINetAvailNotNull.HasValue ? isINetAvailNotNull.Value : false; 

                  bool isRouterInAAKMode = IsRouterInAAKModeAvailable();
                  // Also refreshes param.Tr64RouterFound when a matching router exists.
                  param.pageWelcomeRouterInAAKModeAvailable = isRouterInAAKMode;

                  shallLeaveRoutine = true;
                } // if (dialogCanceledByUser == false || (_dlg != null && _dlg.DlgTProgress != null && _dlg.DlgTProgress.CancelledFromExtern)) //
                // Cleared so later events no longer reach a closed dialog.
                _dlg = null;

            } // if(isImmediateRedirect)

            return shallLeaveRoutine;
        }

        //---------------------------------------------------------------
        // OnInitPage
        //---------------------------------------------------------------
        public override void OnInitPage()
        {
            base.OnInitPage();
            PageCalledOnInitPage(this);
        }

        //---------------------------------------------------------------
        // OnSetActive
        //---------------------------------------------------------------
        public override bool OnSetActive()
        {   
            // Cleared on each entry so an earlier result does not survive until the next analysis.
            param.pageWelcomeINetAvailable = false;
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.OnlyBKENActive);
            // Shows the bottom KennenLernen button, labelled with the page manager's abort text.
            _PM.OnRealizeBottomButton(MVShared.View.Helper.NavigBottomBtnID.KennenLernen, new MVShared.MView.Helper.NavigBottomParameter(_PM.AbortButtonText, System.Windows.Visibility.Visible, true, false, true));

            return PageCalledOnSetActive(this);
        }
        //---------------------------------------------------------------
        // OnShowPage
        //---------------------------------------------------------------
        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        //---------------------------------------------------------------
        // OnKillActive
        //---------------------------------------------------------------
        public override bool OnKillActive()
        {
            // Unhooked before leaving so no change event reaches this page once another page is
            // active.
            UnHookEvents();
            return PageCalledOnKillActive(this);
        }

        //---------------------------------------------------------------
        // OnHidePage
        //---------------------------------------------------------------
        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }

        //---------------------------------------------------------------
        // OnCleanupPage
        //---------------------------------------------------------------
        public override void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this);
        }

        //---------------------------------------------------------------
        // OnQueryIsModified
        //---------------------------------------------------------------
        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        }

        //---------------------------------------------------------------
        // OnQueryCancel
        //---------------------------------------------------------------
        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        }

        //---------------------------------------------------------------
        // OnCancel
        //---------------------------------------------------------------
        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }

        //---------------------------------------------------------------
        // OnApply
        //---------------------------------------------------------------
        public override bool OnApply()
        {
            return PageCalledOnApply(this);
        }

        //---------------------------------------------------------------
        // OnOK
        //---------------------------------------------------------------
        public override void OnOK()
        {
            PageCalledOnOK(this);
        }

        //---------------------------------------------------------------
        // OnNext
        //---------------------------------------------------------------
        public override bool OnNext()
        {
            // Untersuche den PC und z.B. vorhandene USB/LAN-Dsl-Router
            if (DoAnalyse() == false)
                return false;

            // Reached only when DoAnalyse allowed leaving the page.
            return PageCalledOnNext(this);
        }

        //---------------------------------------------------------------
        // OnBack
        //---------------------------------------------------------------
        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        }

        //---------------------------------------------------------------
        // OnFinish
        //---------------------------------------------------------------
        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }

        /// <summary>
        /// Ignores null arguments and any state other than true; a positive internet state cancels
        /// the running progress dialog, if there is one.
        /// </summary>
        private void modelMain_INetAvailableStateChanged(Object sender, MCommon.MISCBCustomEventArgs<bool?> e)
        {

            if (e != null)
            {
                bool? isINetAvail = e.Data;
                if (isINetAvail == true)
                {
                    // Read once into a local so the checks and the Cancel call use the same
                    // instance even if DoAnalyse clears the field meanwhile.
                    DlgTProgressImpl dlgProgr = this._dlg;
                    if (dlgProgr != null && dlgProgr.DlgTProgress != null)
                        dlgProgr.DlgTProgress.Cancel();
                }
            }
        }

        /// <summary>
        /// Returns true for the first router that TR064RouterHelper reports as active and in AAK
        /// mode and stores it in param.Tr64RouterFound; returns false when the info object is
        /// missing or nothing matches, leaving the stored router as it was.
        /// </summary>
        private bool IsRouterInAAKModeAvailable()
        {
            bool isRouterInAAKModeAvailable = false;
            if (_minfraisClientInfoMain != null)
            {
                CMIOB_TR64Router[] ar_tr64Rtrs = _minfraisClientInfoMain.GetTR64RouterObjects();
                if (ar_tr64Rtrs != null && ar_tr64Rtrs.Length > 0)
                {
                    foreach (var tr64Rtr in ar_tr64Rtrs)
                    {
                        if (TR064RouterHelper.IsRouterActiveAndInAAKMode(tr64Rtr))
                        {
                            param.Tr64RouterFound = tr64Rtr;
                            isRouterInAAKModeAvailable = true;
                            break;
                        }
                    }
                }
            }
            return isRouterInAAKModeAvailable;
        }

        /// <summary>
        /// Same early cancel as for the internet state, triggered by a single changed router that
        /// passes the same AAK test.
        /// </summary>
        private void _minfraisClientInfoCB_InfoCMIOB_TR64Router_Changed(object sender, MCommon.MISCBCustomEventArgs<CMIOB_TR64Router> e)
        {
            if (e != null)
            {
                CMIOB_TR64Router tr64Rtr = e.Data;
                if (TR064RouterHelper.IsRouterActiveAndInAAKMode(tr64Rtr))
                {
                    DlgTProgressImpl dlgProgr = this._dlg;
                    if (dlgProgr != null && dlgProgr.DlgTProgress != null)
                        dlgProgr.DlgTProgress.Cancel();
                }
            }
        }

        /// <summary>
        /// Each removal is skipped when its event source was never obtained.
        /// </summary>
        private void UnHookEvents()
        {
            if (this._minfraisClientInfoCB != null)
                _minfraisClientInfoCB.InfoCMIOB_TR64Router_Changed -= this._minfraisClientInfoCB_InfoCMIOB_TR64Router_Changed;
            if (this._modelMain != null)
                _modelMain.INetAvailableStateChanged -= this.modelMain_INetAvailableStateChanged;
        }
    }
}
