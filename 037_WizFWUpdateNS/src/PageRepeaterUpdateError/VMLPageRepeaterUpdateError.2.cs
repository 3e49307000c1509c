/*
 * Drives the page shown when flashing firmware onto a repeater failed. On activation it sets the
 * wizard buttons to 0. It then turns the shared parameter's FlashResultCode into an error text and
 * a suggested solution on the page's view model. Listed codes get specific texts; unlisted codes
 * and a null code get a generic text; Ok leaves the texts untouched. All other lifecycle overrides
 * only forward to the page manager.
 */
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizFWUpdateNS.Shared.MView;

using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace WizFWUpdateNS.PageRepeaterUpdateError
{
    public class VMLPageRepeaterUpdateError: VMLPageBaseEx<VMPageRepeaterUpdateError, WizFWUpdateParameter>
    {
        public override void OnInitPage()
        {
            base.OnInitPage();
            base.PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            _PM.SetWizardButtons(0);
            // The texts are chosen anew on every activation, from the value param holds at that
            // moment.
            this.SetErrorMessage(this.param.FlashResultCode);

            return base.PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            base.PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
			return  base.PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            base.PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            base.PageCalledOnCleanupPage(this);
        }

		//IVMLPage-Methods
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
            return base.PageCalledOnNext(this);
        }

        public override bool OnBack()
        {
			return base.PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
			return base.PageCalledOnFinish(this);
        }

        // private Methoden

        private void SetErrorMessage(FlashResultCodes? errorCode)
        {
            // A null code gets the generic text. Reading Value on a null nullable would throw
            // InvalidOperationException.
            if (errorCode == null)
            {
                this.SetGenericErrorMessage();
                return;
            }

            switch (errorCode.Value)
            {
                // The bootloader signature failure has its own case but shares the generic text
                // with the default branch.
                case FlashResultCodes.BootLoaderSignatureTestFailed:
                    this.SetGenericErrorMessage();
                    break;

                // These three upload codes share one pair of texts, which says the repeater was no
                // longer found and asks the user to check power and network.
                case FlashResultCodes.UploadNoResponse:
                case FlashResultCodes.UploadReceiveNoAnswer:
                case FlashResultCodes.UploadRetransmissionFinallyFailed:
                    this.vm.SetErrorMessageAndSolution(
                        "Der Speedport W100 Repeater wurde nicht mehr gefunden.",
                        "Stellen Sie sicher, dass der Repeater mit dem Strom und dem Netzwerk verbunden ist.");
                    break;

                // A checksum error gets its own error text but the same power-and-network solution
                // as the cases above.
                case FlashResultCodes.UploadCheckSumError:
                    this.vm.SetErrorMessageAndSolution(
                        "Die Datenübertragung zum Speedport W100 Repeater ist gestört.",
                        "Stellen Sie sicher, dass der Repeater mit dem Strom und dem Netzwerk verbunden ist.");
                    break;

                // Both codes share the text saying the firmware was not installed. The solution
                // suggests retrying and then restarting the repeater.
                case FlashResultCodes.FlashProcessFailed:
                case FlashResultCodes.UploadNotStarted:
                    this.vm.SetErrorMessageAndSolution(
                        "Die Firmwareversion wurde auf dem Speedport W100 Repeater nicht eingespielt.",
                        "Versuchen Sie es noch einmal, sollte es nicht funkionieren, starten Sie den Speedport W100 Repeater neu und versuchen Sie es erneut.");
                    break;

                case FlashResultCodes.UploadIsBusy:
                    this.vm.SetErrorMessageAndSolution(
                        "Der Speedport W100 Repeater wird gerade von einem anderen Computer aktualisiert.",
                        "Warten Sie bis dieser Updatevorgang abgeschlossen wurde.");
                    break;

                // The error text spans two lines through the embedded newline: the selected
                // repeater is gone and a different one answered.
                case FlashResultCodes.SourceBecameStale:
                    this.vm.SetErrorMessageAndSolution(
                        "Der ausgewaehlte Speedport W100 Repeater wurde nicht mehr gefunden.\n"
                        + "Ein anderer Repeater meldet sich, bitte führen Sie ein Update nur mit einem aktiven Repeater aus.",
                        "Stellen Sie sicher, dass nur ein Repeater mit dem Strom und dem Netzwerk verbunden ist.");
                    break;

                // The timeout is reported as the connection not coming back, so the new firmware
                // could not be checked. The solution asks the user to restore the link until the
                // status light is green.
                case FlashResultCodes.DetermineFirmwareVersionTimeout:
                    this.vm.SetErrorMessageAndSolution(
                        "Die Verbindung zum Speedport W100 Repeater wurde nicht wiederhergestellt,\n"
                        + "daher konnte eine Prüfung der neuen Firmware  nicht durchgeführt werden.",
                        "Stellen Sie die Verbindung vom Repeater zum Netzwerk wieder her, stellen Sie dazu sicher, dass die Statusanzeige"
                        +" des Repeaters wieder grün leuchtet."
                        +" Wird der Speedport wieder erkannt, kann die Firmware ermittelt werden und in der Netzwerkübersicht wieder angezeigt werden.");
                    break;
 
                // Ok writes nothing, so the view model keeps whatever texts it already held.
                case FlashResultCodes.Ok:
                    break;

                default:
                    this.SetGenericErrorMessage();
                    break;
            }
        }

        /// <summary>
        /// Writes the fallback pair directly to FWFlashError and FWFlashSolution rather than
        /// through SetErrorMessageAndSolution. The text asks the user to restart Windows and check
        /// for an application update.
        /// </summary>
        private void SetGenericErrorMessage()
        {
            vm.FWFlashError.Value = "Es ist ein Fehler aufgetreten.";
            vm.FWFlashSolution.Value =
                "Beenden und Starten Sie Windows erneut und versuchen Sie es noch einmal. Überprüfen Sie auch,"
                + " ob ein Update für den Netzmanager vorliegt und installieren Sie es gegebenenfalls.";
        }
    }
}
