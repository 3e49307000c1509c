/*
 * Runs the wizard page that reports a failed firmware download and explains it to the user. Most
 * lifecycle overrides only forward to the matching PageCalledOn... helper of the base class.
 * OnSetActive configures the navigation buttons and fills the error text from the shared wizard
 * parameter's FWDownloadErrorInformation. SetErrorMessage sorts the failure into one of four
 * groups: remote, local, internal or generic. Each group's setter writes a problem text to
 * vm.FWDownloadError and a suggested remedy to vm.FWDownloadErrorSolution. OnNext does not use the
 * base helper and switches to the PageHomePlugInfo page instead.
 */
using Welvetro.MInfraIS2.Info;
using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using WizFWUpdateNS.Shared.MView;
using WizFWUpdateNS.Shared.View.Helper;
using Welvetro.MInfraIS2;
using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace WizFWUpdateNS.PageHomePlugDownloadError
{
	public class VMLPageHomePlugDownloadError : VMLPageBaseEx<VMPageHomePlugDownloadError, WizFWUpdateParameter>
	{
		public override void OnInitPage()
		{            
            base.OnInitPage();
			base.PageCalledOnInitPage(this);
		}

		public override bool OnSetActive()
		{
            // Only the Back wizard button is enabled on this page.
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.PSWIZB_BACK);
            // Shows the left bottom button with the caption "Erneut Versuchen".
            _PM.OnRealizeBottomButton(NavigBottomBtnID.BTN_LEFT, new MVShared.MView.Helper.NavigBottomParameter("Erneut Versuchen",System.Windows.Visibility.Visible,true,true,false));
            // The text is rebuilt each time the page becomes active, so a later failure replaces
            // the message left by an earlier one.
            this.SetErrorMessage(param.FWDownloadErrorInformation);
	    	return base.PageCalledOnSetActive(this);
		}        

		public override void OnShowPage()
		{
			base.PageCalledOnShowPage(this);
		}

		public override bool OnKillActive()
		{
			return base.PageCalledOnKillActive(this);
		}

		public override void OnHidePage()
		{
			base.PageCalledOnHidePage(this);
		}

		public override void OnCleanupPage()
		{
			base.PageCalledOnCleanupPage(this);
		}

		public override bool OnQueryIsModified()
		{
			return base.PageCalledOnQueryIsModified(this);
		}

		public override bool OnQueryCancel()
        {
			return base.PageCalledOnQueryCancel(this);
		}

		public override void OnCancel()
		{
			base.PageCalledOnCancel(this);
		}

		public override bool OnApply()
		{
			return base.PageCalledOnApply(this);
		}

		public override void OnOK()
		{
			base.PageCalledOnOK(this);
		}

		public override bool OnNext()
		{
            // Going forward leads to PageHomePlugInfo instead of the base class's default next
            // page.
            return this._PM.SetActivePage((int)PageIDWizFWUpdate.PageHomePlugInfo,false,true);   
        }

		public override bool OnBack()
		{
			return base.PageCalledOnBack(this);
		}

		public override bool OnFinish()
		{
			return base.PageCalledOnFinish(this);
		}

        /// <summary>
        /// A result code takes precedence, and the exception kind is read only when no result code
        /// is present. When the argument is null, or both values are null, the generic text is
        /// used. For example, DownloadResultCode FileMD5HashFailed leads to SetRemoteErrorMessage,
        /// even if DownloadExceptions is also set.
        /// </summary>
        private void SetErrorMessage(FWDownloadErrorInformation fWDownloadErrorInformation)
        {
            if(fWDownloadErrorInformation == null)
            {
                this.SetGenericErrorMessage();
                return;
            }
            if(fWDownloadErrorInformation.DownloadResultCode != null)
            {
                switch(fWDownloadErrorInformation.DownloadResultCode.Value)
                {
                    // None returns without writing anything, so the view model keeps whatever text
                    // it already held.
                    case DownloadResultCode.None:
                        return;
                    case DownloadResultCode.Generic:
                        this.SetGenericErrorMessage();
                        return;
                    // Failures to get the download URL, MD5 mismatches and invalid signatures all
                    // get the remote text.
                    case DownloadResultCode.CouldNotRetrieveDownloadURL:
                        this.SetRemoteErrorMessage();
                        return;
                    case DownloadResultCode.FileMD5HashFailed:
                        this.SetRemoteErrorMessage();
                        return;
                    case DownloadResultCode.FileSignatureInvalid:
                        this.SetRemoteErrorMessage();
                        return;
                    // Copy failures, failed container generation and a zero-length file all get
                    // the local text.
                    case DownloadResultCode.FileCopyFailed:
                        this.SetLocalErrorMessage();
                        return;
                    case DownloadResultCode.UpdateContainerGenerationFailed:
                        this.SetLocalErrorMessage();
                        return;
                    case DownloadResultCode.FileSizeZero:
                        this.SetLocalErrorMessage();
                        return;
                    default:
                        this.SetGenericErrorMessage();
                        return;
                }
            }
            else if (fWDownloadErrorInformation.DownloadExceptions != null)
            {
                switch (fWDownloadErrorInformation.DownloadExceptions.Value)
                {
                    // Path, directory, IO, access and not-supported exceptions are reported as
                    // local errors.
                    case DownloadExceptions.PathTooLong:
                        this.SetLocalErrorMessage();
                        return;
                    case DownloadExceptions.DirectoryNotFound:
                        this.SetLocalErrorMessage();
                        return;
                    case DownloadExceptions.IO:
                        this.SetLocalErrorMessage();
                        return;
                    case DownloadExceptions.UnauthorizedAccess:
                        this.SetLocalErrorMessage();
                        return;
                    // Argument and ArgumentNull exceptions are the only kinds reported as internal
                    // errors.
                    case DownloadExceptions.ArgumentNull:
                        this.SetInternalErrorMessage();
                        return;
                    case DownloadExceptions.Argument:
                        this.SetInternalErrorMessage();
                        return;
                    case DownloadExceptions.NotSupported:
                        this.SetLocalErrorMessage();
                        return;
                    case DownloadExceptions.GenerellException:
                        this.SetGenericErrorMessage();
                        return;
                    default:
                        this.SetGenericErrorMessage();
                        return;
                }
            }
            // This is reached when neither a result code nor an exception kind is set.
            this.SetGenericErrorMessage();
        }

        /// <summary>
        /// Writes the message pair used for the remote cases. The remedy asks the user to keep the
        /// internet connection up and retry.
        /// </summary>
        private void SetRemoteErrorMessage() 
        {
            this.vm.FWDownloadError.Value = "Die Firmware konnte nicht heruntergeladen werden.";
            this.vm.FWDownloadErrorSolution.Value = "Bitte stellen Sie sicher, dass die Internetverbindung während des Download-Vorgangs nicht getrennt wird und versuchen Sie es erneut.";
        }

        /// <summary>
        /// Writes the message pair for local handling of the update file. The remedy suggests
        /// restarting Windows and checking for a manager update.
        /// </summary>
        private void SetLocalErrorMessage()
        {
            this.vm.FWDownloadError.Value = "Es ist ein Fehler bei der Bearbeitung der Updatedatei aufgetreten.";
            this.vm.FWDownloadErrorSolution.Value = "Beenden und Starten Sie Windows erneut und versuchen Sie es noch einmal. Überprüfen Sie auch, ob ein Update für den Netzmanager vorliegt und installieren Sie es gegebenenfalls.";
        }

        /// <summary>
        /// Writes the internal-error message pair. The remedy text is the same as the local one.
        /// </summary>
        private void SetInternalErrorMessage()
        {
            this.vm.FWDownloadError.Value = "Es ist ein interner Programmfehler aufgetreten.";
            this.vm.FWDownloadErrorSolution.Value = "Beenden und Starten Sie Windows erneut und versuchen Sie es noch einmal. Überprüfen Sie auch, ob ein Update für den Netzmanager vorliegt und installieren Sie es gegebenenfalls.";
        }

        /// <summary>
        /// Writes the fallback message pair. Its remedy joins the connection advice with the
        /// restart and update advice.
        /// </summary>
        private void SetGenericErrorMessage()
        {
            this.vm.FWDownloadError.Value = "Es ist ein Fehler aufgetreten.";
            this.vm.FWDownloadErrorSolution.Value = "Bitte stellen Sie sicher, dass die Internetverbindung während des Download-Vorgangs nicht getrennt wird. Beenden und Starten Sie Windows erneut und versuchen Sie es noch einmal. Überprüfen Sie auch, ob ein Update für den Netzmanager vorliegt und installieren Sie es gegebenenfalls.";
        }
    }
}
