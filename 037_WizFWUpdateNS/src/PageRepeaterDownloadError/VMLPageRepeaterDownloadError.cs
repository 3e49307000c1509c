/*
 * Logic for the page shown when the firmware download fails. Activation offers only a Next button,
 * relabelled as a retry. It fills the page's error and solution text from the download error
 * information on the shared wizard parameter. A result code, when present, takes precedence over a
 * recorded exception type. Remote-side codes map to a download-failed text, local file or path
 * problems to a file-handling text, and argument exceptions to an internal-error text. Everything
 * else gets a generic text, and Next jumps back to the repeater info page.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using WizFWUpdateNS.Shared.MView;
using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace WizFWUpdateNS.PageRepeaterDownloadError
{
    /// <summary>
    /// Logic of the 'VPageRepeaterDownloadError' page.
    /// </summary>
    public class VMLPageRepeaterDownloadError : VMLPageBaseEx<VMPageRepeaterDownloadError, WizFWUpdateParameter>
    {
        public override void OnInitPage()
        {
            base.OnInitPage();

            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            // Only the Next flag is set, so retry is the one wizard button offered here.
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Next);

            // Relabels the Next button as the retry action and keeps it visible; the remaining
            // flags are passed as shown.
            _PM.OnRealizeBottomButton(NavigBottomBtnID.Next, new NavigBottomParameter("Erneut Versuchen", System.Windows.Visibility.Visible, true, true, false));

            // Read on every activation, so each failed retry shows the information from the latest
            // download attempt.
            this.SetErrorMessage(this.param.FWDownloadErrorInformation);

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
        } // OnHidePage()

        public override void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this);
        } // OnCleanupPage()

        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        } // OnQueryIsModified()

        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        } // OnQueryCancel()

        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        } // OnCancel()

        public override bool OnApply()
        {
            return PageCalledOnApply(this);
        } // OnApply()

        public override void OnOK()
        {
            PageCalledOnOK(this);
        } // OnOK()

        public override bool OnNext()
        {
            // Retry goes straight back to the info page, which downloads again, rather than to
            // the next page in sequence.
            return this._PM.SetActivePage((int)WizFWUpdateNS.Shared.View.Helper.PageIDWizFWUpdate.PageRepeaterInfo, false, true);
        }

        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        } // OnBack

        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        } // OnFinish()

        /// <summary>
        /// Example: DownloadResultCode = Error_Path2Long gives the local text and returns before
        /// DownloadExceptions is looked at. A null code with DownloadExceptions = ArgumentNull
        /// gives the internal text. Both null gives the generic text.
        /// </summary>
        private void SetErrorMessage(FWDownloadErrorInformation fWDownloadErrorInformation)
        {
            if (fWDownloadErrorInformation == null)
            {
                this.SetGenericErrorMessage();
                return;
            }

            // The result code wins: whenever it is set, the method returns after this switch even
            // if an exception type is also recorded.
            if (fWDownloadErrorInformation.DownloadResultCode != null)
            {
                switch (fWDownloadErrorInformation.DownloadResultCode)
                {
                    // OK writes nothing, leaving the view model's current text unchanged.
                    case DownloadResultCode.OK:
                        break;
                    case DownloadResultCode.Error_GenericError:
                        SetGenericErrorMessage();
                        break;
                    // Error_RemoteFileNotFound, Eror_RemoteFiDotExist and Eror_InvalidCharachters
                    // all share the remote download-failed text.
                    case DownloadResultCode.Error_RemoteFileNotFound:
                        this.SetRemoteErrorMessage();
                        break;
                    case DownloadResultCode.Eror_RemoteFiDotExist:
                        this.SetRemoteErrorMessage();
                        break;
                    case DownloadResultCode.Eror_InvalidCharachters:
                        this.SetRemoteErrorMessage();
                        break;
                    // Error_Path2Long, Eror_DirNotFound and Eror_PermissionsProblem all share the
                    // local file-handling text.
                    case DownloadResultCode.Error_Path2Long:
                        this.SetLocalErrorMessage();
                        break;
                    case DownloadResultCode.Eror_DirNotFound:
                        this.SetLocalErrorMessage();
                        break;
                    case DownloadResultCode.Eror_PermissionsProblem:
                        this.SetLocalErrorMessage();
                        break;
                    default:
                        SetGenericErrorMessage();
                        break;
                }

                return;
            }
            
            // Reached only when no result code was recorded.
            if (fWDownloadErrorInformation.DownloadExceptions != null)
            {
                switch (fWDownloadErrorInformation.DownloadExceptions)
                {
                    // Path, directory, IO, access and NotSupported exceptions all map to the local
                    // file-handling text.
                    case DownloadExceptions.PathTooLong:
                        this.SetLocalErrorMessage();
                        break;
                    case DownloadExceptions.DirectoryNotFound:
                        this.SetLocalErrorMessage();
                        break;
                    case DownloadExceptions.IO:
                        this.SetLocalErrorMessage();
                        break;
                    case DownloadExceptions.UnauthorizedAccess:
                        this.SetLocalErrorMessage();
                        break;
                    // ArgumentNull and Argument are the only exception types that map to the
                    // internal-error text.
                    case DownloadExceptions.ArgumentNull:
                        this.SetInternalErrorMessage();
                        break;
                    case DownloadExceptions.Argument:
                        this.SetInternalErrorMessage();
                        break;
                    case DownloadExceptions.NotSupported:
                        this.SetLocalErrorMessage();
                        break;
                    case DownloadExceptions.GenerellException:
                        this.SetGenericErrorMessage();
                        break;
                    default:
                        this.SetGenericErrorMessage();
                        break;
                }

                return;
            }

            // Neither a result code nor an exception type was recorded, so only the generic text
            // is left.
            this.SetGenericErrorMessage();
        }

        /// <summary>
        /// Points the user at the network connection during download.
        /// </summary>
        private void SetRemoteErrorMessage()
        {
            base.vm.FWDownloadError.Value = "Die Firmware konnte nicht heruntergeladen werden.";
            base.vm.FWDownloadErrorSolution.Value = "Bitte stellen Sie sicher, dass die Internetverbindung während des Download-Vorgangs nicht getrennt wird und versuchen Sie es erneut.";
        }

        /// <summary>
        /// Suggests restarting Windows and checking for an application update.
        /// </summary>
        private void SetLocalErrorMessage()
        {
            base.vm.FWDownloadError.Value = "Es ist ein Fehler bei der Bearbeitung der Updatedatei aufgetreten.";
            base.vm.FWDownloadErrorSolution.Value = "Beenden und Starten Sie Windows erneut und versuchen Sie es noch einmal. Überprüfen Sie auch, ob ein Update für den Netzmanager vorliegt und installieren Sie es gegebenenfalls.";
        }

        /// <summary>
        /// Uses the same suggested fix as the local text; only the error line differs.
        /// </summary>
        private void SetInternalErrorMessage()
        {
            base.vm.FWDownloadError.Value = "Es ist ein interner Programmfehler aufgetreten.";
            base.vm.FWDownloadErrorSolution.Value = "Beenden und Starten Sie Windows erneut und versuchen Sie es noch einmal. Überprüfen Sie auch, ob ein Update für den Netzmanager vorliegt und installieren Sie es gegebenenfalls.";
        }

        /// <summary>
        /// Combines the connection advice with the restart and update advice, because the cause is
        /// unknown.
        /// </summary>
        private void SetGenericErrorMessage()
        {
            base.vm.FWDownloadError.Value = "Es ist ein Fehler aufgetreten.";
            base.vm.FWDownloadErrorSolution.Value = "Bitte stellen Sie sicher, dass die Internetverbindung während des Download-Vorgangs nicht getrennt wird. Beenden und Starten Sie Windows erneut und versuchen Sie es noch einmal. Überprüfen Sie auch, ob ein Update für den Netzmanager vorliegt und installieren Sie es gegebenenfalls.";
        }
    }
}
