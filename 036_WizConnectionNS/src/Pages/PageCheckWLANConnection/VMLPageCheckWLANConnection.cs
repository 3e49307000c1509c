/*
 * Drives a wizard page that looks for a wirelessly connected router. OnCMDWlanAnalyse dials the
 * WLAN whose SSID and adapter GUID sit in the shared wizard parameter, waits behind a progress
 * dialog, then reads the TR-064 router list and either moves the wizard on or offers to close it.
 * Results go back through the same parameter object as a router-found flag and the router itself,
 * and OnSetActive clears both each time the page is entered. The other lifecycle overrides forward
 * to the matching PageCalled helper of the base class.
 */
using System;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.Model;
using WizConnectionNS.Shared.MView;
using Welvetro.MInfraIS2.Info;
using System.Windows;
using DlgManagerNS;
using DlgMisc;
using MVShared.MView;
using MCommon;

namespace WizConnectionNS.Pages.PageCheckWLANConnection
{
    public class VMLPageCheckWLANConnection : VMLPageBaseEx<VMPageCheckWLANConnection, WizConnectionNS.Shared.MView.WizConnectionParameter>
    {
        /// <summary>
        /// Taken from the running WPF application on each analysis, so it is only assigned once
        /// OnCMDWlanAnalyse has run.
        /// </summary>
        private ITAHMAppModelMain _lorravexAppModelMain;
        private MInfraISClientInfoMain _mis;

        /// <summary>
        /// The router-found flag is cleared before dialling, so a failed or skipped attempt never
        /// leaves a positive result from an earlier run. The router list is read only when the dial
        /// attempt reports the TR-064/plugin case; every other outcome returns at once.
        /// </summary>
        public void OnCMDWlanAnalyse()
        {
            // Maximum wait in seconds handed to the progress dialog before the router list is
            // read.
            int waitSecs = 20;
            
            this._lorravexAppModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            if (this._lorravexAppModelMain != null)
                this._mis = this._lorravexAppModelMain.GetMInfraISClientInfoMain();
            
            // Both the application model and its info object are needed for dialling and router
            // lookup, so a missing one ends the command with a generic error box before any
            // parameter is changed.
            if (this._lorravexAppModelMain == null || this._mis == null)
            {
                string errorFormat = "Es ist ein Fehler in der internen Verarbeitung aufgetreten.";
                string error = string.Format(errorFormat);
                DlgManagerNS.MessageBox.Show(this.SafeOwner(),
                    "Verbindungsassistent", error,
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // keinen Router angeschlossen
            param.pageCheckWLANConnectionRouterFound = false;

            // A missing adapter is tolerated: the dial call then gets an empty connection id
            // instead of the adapter's NetConnectionID.
            CMIOB_Adapter adapter = this._mis.GetAdapter(param.pageCheckWLANConnectionGuid, true);
            string netConnectionId = String.Empty;
            if (adapter != null)
                netConnectionId = adapter.NetConnectionID;

            bool silentDial = true;
            Window owner = this.SafeOwner();
            // The dial runs with silentDial set to true and the owner window resolved once above.
            MCommon.Dialer.DialResult dialResult = this._lorravexAppModelMain.DialWLan(param.pageCheckWLANConnectionSsid, param.pageCheckWLANConnectionGuid, netConnectionId, silentDial, owner);

            // A null result is handled like any other non-TR-064 outcome and ends the command
            // here.
            if (dialResult == null || dialResult.DialError != MCommon.Dialer.DialError.TR064OrAVMPlugin)
            {   // keine Anwendung aufrufen, auf die Shell warten bzw. DSL-Router erkannt;
                // wenn TR-064 vorhanden, geh nach 10s weiter
                return;
            }

            DlgTProgressImpl dlgProgr = new DlgTProgressImpl();
            string prgMsg = "Die Funknetzwerk (WLAN) Verbindung wird analysiert.";
            // The return value is true when the dialog was cancelled; then the router list is not
            // read and the page stays as it is.
            bool dialogCancelled = dlgProgr.WaitShowProgressDlg(_PM.wnd, waitSecs, prgMsg);
            if (!dialogCancelled)
            {
                Welvetro.MInfraIS2.Info.CMIOB_TR64Router[] tr64Rtrs = null;
                // Snapshot of the router objects known to the info service after the wait; null or
                // empty leaves the flag false.
                tr64Rtrs = _mis.GetTR64RouterObjects();
                if (tr64Rtrs != null && tr64Rtrs.Length > 0)
                {
                    foreach (CMIOB_TR64Router tr64Rtr in tr64Rtrs)
                    {
                        // A router counts only if it is signalled and has default visibility; the
                        // loop does not stop at a match, so with several matches the last one in
                        // the array ends up in Tr64RouterFound.
                        if (tr64Rtr.isSignaled && tr64Rtr.Visibility == Welvetro.MInfraIS2.Info.Visibility.Default)
                        {   // vom Netmanager verwendeter WLAN-Adapter
                            param.pageCheckWLANConnectionRouterFound = true;
                            param.Tr64RouterFound = tr64Rtr;
                        }
                    }
                }

                {
                    string msg;
                    // With a router found, navigation goes straight to the page manager without
                    // asking the user.
                    if (!param.pageCheckWLANConnectionRouterFound)
                    {
                        msg = string.Format(
                            "Es wurde kein kabellos angeschlossener Router erkannt. Die Einrichtung der Verbindung ist beendet.\n\n" +
                            "Klicken Sie <OK> um den Assistenten zu schließen oder <Abbrechen> wenn Sie die Erkennung wiederholen wollen.");
                        // OK closes the whole wizard with default cleanup; Cancel returns without
                        // changes, so the user can start the analysis again from the same page.
                        if (DlgManagerNS.MessageBox.Show(this.SafeOwner(), "Verbindungsassistent",
                            msg, MessageBoxButton.OKCancel, MessageBoxImage.Information) ==
                            MessageBoxResult.OK)
                        {
                            _PM.CloseWizWithCleanup(WizCloseState.CloseDefault);

                        }
                    }
                    else
                        _PM.OnRealizePageCMDDirectNavig(this);
                }
            }

            return;
        }

        //---------------------------------------------------------------
        // OnInitPage
        //---------------------------------------------------------------
        public override void OnInitPage()
        {
            // Base initialisation runs before the shared PageCalledOnInitPage hook.
            base.OnInitPage();
            PageCalledOnInitPage(this);
        }

        //---------------------------------------------------------------
        // OnSetActive
        //---------------------------------------------------------------
        public override bool OnSetActive()
        {
            // The normal wizard buttons give way to the internal-command state and the top back
            // button is disabled; both router outputs are cleared so a result from an earlier
            // visit does not carry over.
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.InternalCMDActive);
            // keinen Router angeschlossen
            param.pageCheckWLANConnectionRouterFound = false;
            param.Tr64RouterFound = null;
            PageTopNavigBackButtonEnabled = false;

            // The base helper's result decides whether activation succeeds.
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
    }
}
