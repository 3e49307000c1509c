/*
 * Logic for the page shown when flashing the repeater device fails. Activation sets no wizard
 * buttons and maps the flash result code on the shared parameter to an error and solution pair on
 * the view model. Next restarts the flow at the HomePlug scan page. It handles the same flash
 * result codes as the adapter error page, but with texts about the repeater and its
 * telephone-socket connection. Null, generic and unlisted codes get a generic text telling the
 * user to restart the application.
 */
using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;
using WizFWUpdateNS.Shared.MView;
using Welvetro.MSystemHlp.SELROLIA.Firmware;

namespace WizFWUpdateNS.PageRepeaterUpdateError
{
    /// <summary>
    /// Logic of the 'VPageRepeaterUpdateError' page.
    /// </summary>
    public class VMLPageRepeaterUpdateError : VMLPageBaseEx<VMPageRepeaterUpdateError, WizFWUpdateParameter>
    {
        public override void OnInitPage()
        {
            base.OnInitPage();

            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {            
            // The cast is to the enum's own type and does not change the value.
            _PM.SetWizardButtons((VMLPageManagBase.PageManagWizButtonsFlags)VMLPageManagBase.PageManagWizButtonsFlags.None);

            this.SetErrorMessage(this.param.FlashResultCode);

            return PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            // Trace.Assert reports a failed assertion when _PM is null, and execution then
            // continues to the callback.
            System.Diagnostics.Trace.Assert(_PM != null);
             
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

        /// <summary>
        /// Uses the Pages.E_Pages id instead of the PageIDWizFWUpdate enumeration used by the other
        /// pages, and returns true whatever SetActivePage reports.
        /// </summary>
        public override bool OnNext()
        {
            this._PM.SetActivePage((int)Pages.E_Pages.PageHomePlugScan, false, true);

            return true;
        }

        public override bool OnBack()
        {
            return PageCalledOnBack(this); ;
        } // OnBack

        public override bool OnFinish()
        {
            return PageCalledOnFinish(this); ;
        } // OnFinish()

        /// <summary>
        /// Example: Error_PowerCycleRequired falls through to the same telephone-socket text as
        /// Error_TargetDeviceLost.
        /// </summary>
        private void SetErrorMessage(FlashResultCodes? errorCode)
        {
            if (errorCode == null)
            {
                // A null code is treated like a generic error.
                this.SetGenericErrorMessage();
                return;
            }

            switch (errorCode) {
                // OK writes nothing, so the fields keep their previous values, which start as
                // "ERROR" and "SOLUTION" from the view model constructor.
                case FlashResultCodes.OK:
                    break;
                case FlashResultCodes.Error_Generic:
                    this.SetGenericErrorMessage();
                    break;
                case FlashResultCodes.Error_TargetDeviceLost:
                case FlashResultCodes.Error_TargetDeviceNotResponding:
                case FlashResultCodes.Error_PowerCycleRequired:
                    // The solution text is joined from three literals, so it reaches the view
                    // model as one string.
                    this.vm.SetErrorMessageAndSolution("Die Telefondose an welcher der Speedport Hybrid W angeschlossen ist, wurde nicht mehr gefunden", 
                        "Stellen Sie sicher, dass an der Telefondose keine andere Kommunikationstechnik (z. B. Internet vDSL Neo Splitter) angeschlossen ist," +
                        " die Telefondose mit dem Netz verbunden ist und verwenden Sie einen einwandfreien TAE-Stecker, um den Speedport Hybrid W an die" +
                        " Telefondose anzuschließen.");
                    break;
                // A transfer error or timeout is reported as the device no longer being found, not
                // as a data-transfer problem.
                case FlashResultCodes.Error_FileTransferErrorOrTimeout:
                    this.vm.SetErrorMessageAndSolution("Der Speedport Hybrid W wurde nicht mehr gefunden.", 
                        "Stellen Sie sicher, dass Sie mit dem richtigen Computer updaten, das Gerät an den Computer angeschlossen ist, und das Gerät über die" +
                        " Telefondose mit dem Netz verbunden ist.");
                    break;
                case FlashResultCodes.Error_BASFirmwareDontMatch:
                    this.vm.SetErrorMessageAndSolution("Die Firmwareversion ist nicht kompatibel.", "Starten Sie den Netzmanager neu und versuchen Sie es erneut.");
                    break;
                case FlashResultCodes.Error_AnotherFlashProcessIsRunning:
                    this.vm.SetErrorMessageAndSolution("Der Speedport Hybrid W wird gerade von einem anderen Computer aktualisiert.", "Warten Sie bis dieser Updatevorgang abgeschlossen wurde.");
                    break;
                // Any unlisted code gets the generic text.
                default:
                    this.SetGenericErrorMessage();
                    break;
            }
        }

        /// <summary>
        /// Writes the view model fields directly instead of going through
        /// SetErrorMessageAndSolution; the text asks the user to restart the application and
        /// possibly the computer.
        /// </summary>
        private void SetGenericErrorMessage()
        {
            base.vm.FWFlashError.Value = "Es ist ein Fehler aufgetreten.";
            base.vm.FWFlashSolution.Value = "Beenden Sie die Firmware-Aktualisierung, starten Sie Bitte-Magenta neu und versuchen Sie es erneut. Starten Sie ggf. auch Ihren Computer neu.";
        }
    }
}
