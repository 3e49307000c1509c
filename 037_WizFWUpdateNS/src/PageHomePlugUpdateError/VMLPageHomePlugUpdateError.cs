/*
 * Logic for the page shown when flashing an adapter fails. On activation it sets no wizard buttons
 * and turns the flash result code on the shared wizard parameter into an error text and suggested
 * fix on the page's view model. All other lifecycle hooks forward to PageCalled callbacks. Lost,
 * unresponsive and power-cycle-required devices share one message. Transfer failure, firmware
 * mismatch and concurrent flashing each get their own. Null, generic or unlisted codes fall back
 * to a generic text.
 */
using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;
using WizFWUpdateNS.Shared.MView;
using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace WizFWUpdateNS.PageHomePlugUpdateError
{
    /// <summary>
    /// Logic of the 'VPageHomePlugUpdateError' page.
    /// </summary>
    public class VMLPageHomePlugUpdateError : VMLPageBaseEx<VMPageHomePlugUpdateError, WizFWUpdateParameter>
    {
        public override void OnInitPage()
        {
            base.OnInitPage();

            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {            
            // The None flag is passed, so no wizard button flag is set while this page is active.
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.None);

            // The code is read from the shared parameter on every activation, so the page shows
            // the result of the most recent flash attempt.
            this.SetErrorMessage(this.param.FlashResultCode);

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
            return PageCalledOnNext(this);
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
        /// Example: Error_TargetDeviceNotResponding falls through to the same "adapter no longer
        /// found" text as Error_TargetDeviceLost and Error_PowerCycleRequired.
        /// </summary>
        private void SetErrorMessage(FlashResultCodes? errorCode)
        {
            // A nullable code that was never set is treated like a generic error.
            if (null == errorCode)
            {
                this.SetGenericErrorMessage();
                return;
            }

            switch (errorCode)
            {
                case FlashResultCodes.OK:
                    // OK writes nothing, so the view model keeps whatever text it already held.
                    break;
                case FlashResultCodes.Error_Generic:
                    this.SetGenericErrorMessage();
                    break;
                case FlashResultCodes.Error_TargetDeviceLost:
                case FlashResultCodes.Error_TargetDeviceNotResponding:
                case FlashResultCodes.Error_PowerCycleRequired:
                    this.vm.SetErrorMessageAndSolution("Der Speedport Powerline Adapter wurde nicht mehr gefunden.",
                        "Stellen Sie sicher, dass der Adapter mit dem Strom und dem Netzwerk verbunden ist.");
                    break;
                case FlashResultCodes.Error_FileTransferErrorOrTimeout:
                    this.vm.SetErrorMessageAndSolution("Die Datenübertragung zum Speedport Powerline Adapter ist gestört.",
                        "Stellen Sie sicher, dass der Adapter mit dem Strom und dem Netzwerk verbunden ist.");
                    break;
                case FlashResultCodes.Error_BASFirmwareDontMatch:
                    this.vm.SetErrorMessageAndSolution("Die Firmwareversion ist nicht kompatibel.",
                        "Starten Sie den Netzmanager neu und versuchen Sie es erneut.");
                    break;
                case FlashResultCodes.Error_AnotherFlashProcessIsRunning:
                    this.vm.SetErrorMessageAndSolution("Der Speedport Powerline Adapter wird gerade von einem anderen Computer aktualisiert.",
                        "Warten Sie bis dieser Updatevorgang abgeschlossen wurde.");
                    break;
                // Any code not listed above, including ones added to the enum later, gets the
                // generic text.
                default:
                    this.SetGenericErrorMessage();
                    break;
            }
        }

        /// <summary>
        /// Writes the view model fields directly; the suggested fix asks the user to restart
        /// Windows and check for an application update.
        /// </summary>
        private void SetGenericErrorMessage()
        {
            base.vm.FWFlashError.Value = "Es ist ein Fehler aufgetreten.";
            base.vm.FWFlashSolution.Value = "Beenden und Starten Sie Windows erneut und versuchen Sie es noch einmal. Überprüfen Sie auch, ob ein Update für den Netzmanager vorliegt und installieren Sie es gegebenenfalls.";
        }
    }
}
