using MVShared.MView.BaseClasses;
using MVShared.MView;
using MWindowsFormsHlp;
using WizConnectionNS.Shared.MView;
using System.Windows;
using MCommon;
using DlgMisc;
using System;
using Common;


namespace  WizConnectionNS.Pages.PageWelcome
{
    /// <summary>
    /// Im VMLPage* befindet sich die (verkappte) Verwaltungslogik.
    /// </summary>
    public class VMLPageWelcome : VMLPageBaseEx< VMPageWelcome, WizConnectionParameter>
    {
        /// <summary>
        /// Set only while the progress dialog is shown; the event handlers read it to cancel the
        /// wait early.
        /// </summary>
        private DlgTProgressImpl    _dlg = null;
        private MInfraISClientInfoMain  _minfraisClientInfoMain = null;
        private MInfraISClientInfoCBImpl _minfraisClientInfoCB = null;
        private ModelMain           _modelMain = null;


        /*
         *** PM-Interface  ***
         */
        #region PM-Interface

        internal void OnCMDPCAnalyse()
        {
            // initial wait time for progress bar, revised in dependency on state requests
            int inetAvailWaitTimerSecs = 40;  // 40 sec initial


            // When the application does not implement ITAHMAppModelMain, no events are hooked and
            // both results later fall back to false.
            MVShared.Model.ITAHMAppModelMain modelMainBase = System.Windows.Application.Current as MVShared.Model.ITAHMAppModelMain;

            // hook to required/available data
            if (modelMainBase != null)
            {
                this._modelMain = modelMainBase.GetModelMain();
                // Events are hooked here and released again in OnKillActive through UnHookEvents.
                if (this._modelMain != null) this._modelMain.INetAvailableStateChanged += new EventHandler<MISCBCustomEventArgs<bool?>>(modelMain_INetAvailableStateChanged);

                this._minfraisClientInfoCB = modelMainBase.GetMInfraISClientInfoCBImpl();
                if (this._minfraisClientInfoCB != null) this._minfraisClientInfoCB.InfoCMIOB_TR64Router_Changed += new EventHandler<MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_TR64Router>>(_minfraisClientInfoCB_InfoCMIOB_TR64Router_Changed);

                this._minfraisClientInfoMain = modelMainBase.GetMInfraISClientInfoMain();
                if (this._minfraisClientInfoMain != null)
                {
                    // get waitTime
                    int? waitSecs = this._minfraisClientInfoMain.CalcReqScanUpTimeWaitSecs( inetAvailWaitTimerSecs);
                    if ( waitSecs.HasValue)
                    {
                        inetAvailWaitTimerSecs = waitSecs.Value;
                        if ( inetAvailWaitTimerSecs < 5) inetAvailWaitTimerSecs = 5;    // at least 5 secs
                    }
                }
            }

            // if one of the tests already available -> suppress wait and jump directly to connection analyse step
            if ( modelMainBase != null)
            {
                bool done = false;

                bool? b = modelMainBase.IsINetAvailable();
                // A null result means the state is still unknown and is treated as not available.
                if (b.HasValue && b.Value == true)
                {
                    this.param.pageWelcomeINetAvailable = true;
                    done = true;
                }

                // Both checks run even when the first one succeeds, so both parameter flags can be
                // set together.
                if (this.IsRouterInAAKModeAvailable())
                {
                    this.param.pageWelcomeRouterInAAKModeAvailable = true;
                    done = true;
                }

                if (done)
                {
                    this._PM.OnRealizePageCMDDirectNavig( this);
                    return;
                }
            }

            bool bCancelled = false;
            // Waits of 2 seconds or less show no dialog; since the minimum is 5, this only happens
            // if the timer value is changed above.
            if (inetAvailWaitTimerSecs > 2)
            {
                this._dlg = new DlgMisc.DlgTProgressImpl();
                bCancelled = this._dlg.WaitShowProgressDlg( this._PM.wnd, inetAvailWaitTimerSecs);
            }

            // analyse which connection way to use
            if ( bCancelled == false || (_dlg != null && _dlg.DlgTProgress != null && _dlg.DlgTProgress.CancelledFromExtern == true))
            {
                // A still unknown internet state is stored as false.
                this.param.pageWelcomeINetAvailable = (modelMainBase != null ? modelMainBase.IsINetAvailable() : null) ?? false;
                
                this.param.pageWelcomeRouterInAAKModeAvailable = this.IsRouterInAAKModeAvailable();

                this._PM.OnRealizePageCMDDirectNavig(this);
            }

            // Dropping the dialog reference also makes later events no longer cancel anything.
            this._dlg = null;   // release even the main window handle
        }

        #endregion

        /*
        ** CallBack-Interface
         */
        #region CallBacks

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die Page erstmalig einmalig aufgerufen wird.
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage();

            this.PageCalledOnInitPage(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die SetActive-Meldung von der PageManag-Komponente kommt.
        /// </summary>
        /// <returns>true, wenn die Änderung zulässig ist.</returns>
        public override bool OnSetActive()
        {
            // Reset on every activation, so a stale positive result from an earlier pass cannot
            // skip the analysis.
            this.param.pageWelcomeINetAvailable = false;    // reset value

            // No wizard buttons are offered; the page only moves forward through the analysis
            // command.
            this._PM.SetWizardButtons( VMLPageManagBase.PageManagWizButtonsFlags.Flag_none);


            return this.PageCalledOnSetActive(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die Page anzeigebereit ist.
        /// </summary>
        public override void OnShowPage()
        {
            this.PageCalledOnShowPage(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die KillActive-Meldung von der PageManag-Komponente kommt.
        /// </summary>
        /// <returns>true, wenn die Änderung zulässig ist.</returns>
        public override bool OnKillActive()
        {
            // Events are unhooked on leaving the page so model callbacks no longer reach this
            // page.
            this.UnHookEvents();

            return this.PageCalledOnKillActive(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die Page versteckt wird.
        /// </summary>
        public override void OnHidePage()
        {
            this.PageCalledOnHidePage(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die Page optional Resourcen freigeben muß.
        /// </summary>
        public override void OnCleanupPage()
        {
            this.PageCalledOnCleanupPage(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn der Zustand der Page hinterfragt wird.
        /// </summary>
        /// <returns>true, wenn die Page den "Modified-Status" hat.</returns>
        public override bool OnQueryIsModified()
        {
            return this.PageCalledOnQueryIsModified(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn der Abbruch einer Page hinterfragt wird.
        /// Im Fall von false wird der Abbruchbutton gesperrt.
        /// </summary>
        /// <returns>true, wenn der Abbruch der Page zulässig ist.</returns>
        public override bool OnQueryCancel()
        {
            return this.PageCalledOnQueryCancel(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn der Abbruch der Page erfolgt.
        /// </summary>
        public override void OnCancel()
        {
            this.PageCalledOnCancel(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn der Apply-Vorgang ausgelöst wird.
        /// </summary>
        /// <returns>true, wenn der Apply-Vorgang ausgelöst wird.</returns>
        public override bool OnApply()
        {
            return this.PageCalledOnApply(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn im Dialog der OK-Button gedrückt wurde. Wird nur
        /// gerufen, wenn der zugehörige Dialog die Flag_showOK-Flag gesetzt hat.
        /// </summary>
        public override void OnOK()
        {
            this.PageCalledOnOK(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, bevor die einzeln registrierte Page weitergeschaltet wird.
        /// </summary>
        /// <returns>true, wenn die nächste Page aktiviert werden soll.</returns>
        public override bool OnNext()
        {
            return this.PageCalledOnNext(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, bevor die einzeln registrierte Page weitergeschaltet wird.
        /// </summary>
        /// <returns>true, wenn die nächste Page aktiviert werden soll.</returns>
        public override bool OnBack()
        {
            return this.PageCalledOnBack(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, bevor die einzeln registrierte Page weitergeschaltet wird.
        /// </summary>
        /// <returns>true, wenn die nächste Page aktiviert werden soll.</returns>
        public override bool OnFinish()
        {
            return this.PageCalledOnFinish(this);
        }

        #endregion



        /*
        ** Eventhandler
        ** */
        #region eventhandling

        void modelMain_INetAvailableStateChanged(object sender, MISCBCustomEventArgs<bool?> e)
        {
            // check data only if Available is ready!->nullable
            if ( e != null && e.Data == true)
            {
                // The field is copied to a local so a concurrent reset to null between the check
                // and the call cannot cause a null dereference.
                DlgTProgressImpl dlg = this._dlg;   // same as this._dlg unless second access on another thread
                if (dlg != null && dlg.DlgTProgress != null)
                    dlg.DlgTProgress.Cancel();
            }
        }

        /// <summary>
        /// checks presence of a available active router
        /// </summary>
        private bool IsRouterInAAKModeAvailable()
        {
            // Stores the first active router in AAK mode into the parameter as a side effect;
            // returns false when no client info or no routers exist.
            bool found = false;

            if ( this._minfraisClientInfoMain != null)
            {
                Welvetro.MInfraIS2.Info.CMIOB_TR64Router[] objs = this._minfraisClientInfoMain.GetTR64RouterObjects();
                if ( objs != null && objs.Length > 0)
                {
                    foreach (Welvetro.MInfraIS2.Info.CMIOB_TR64Router _obj in objs)
                    {
                        if ( TR064RouterHelper.IsRouterActiveAndInAAKMode(_obj))
                        {
                            this.param.Tr64RouterFound = _obj;
                            found = true;
                            break;
                        }
                    }
                }
            }

            return found;
        }


        /// <summary>
        /// Any active AAK-mode router reported during the wait ends the progress dialog early.
        /// </summary>
        void _minfraisClientInfoCB_InfoCMIOB_TR64Router_Changed(object sender, MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_TR64Router> e)
        {
            if (e != null && TR064RouterHelper.IsRouterActiveAndInAAKMode(e.Data))
            {
                // da wir nicht selbst im GUI-Thread sind (implicit call from DBAgent) -> trigger it here in the dlg.

                DlgTProgressImpl dlg = this._dlg;   // same as this._dlg unless second access on another thread
                if (dlg != null && dlg.DlgTProgress != null)
                    dlg.DlgTProgress.Cancel();  // cancel inside GUI-Thread context!!!
            }
        }

        #endregion


        void UnHookEvents()
        {
            if ( this._minfraisClientInfoCB != null) this._minfraisClientInfoCB.InfoCMIOB_TR64Router_Changed -= new EventHandler<MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_TR64Router>>(this._minfraisClientInfoCB_InfoCMIOB_TR64Router_Changed);
            if ( this._modelMain != null) this._modelMain.INetAvailableStateChanged -= new EventHandler<MISCBCustomEventArgs<bool?>>(this.modelMain_INetAvailableStateChanged);
        }
    }
}
