/*
 * Runs the firmware update for one repeater from a wizard page and then moves the wizard to an
 * error page or the finish page. When Next is pressed, process_OnNext picks the next device and
 * opens a progress dialog. The dialog's worker checks the repeater's serial number, downloads
 * firmware unless a successful download is already cached, and flashes the device. The worker
 * records how far it got in _updateProcessResult, which process_OnNext reads once RunWorkerThread
 * returns to choose the next page. The GetHumanReadable overloads turn download and flash progress
 * values into German status texts for the dialog, and the other lifecycle callbacks are passed on
 * to the base class PageCalled helpers.
 */
using System;
using MVShared.MView.BaseClasses;
using WizFWUpdateNS.Shared.MView;
using MVShared.View.Helper;
using MVShared.MView.Helper;
using MVShared.Model;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using System.ComponentModel;
using DlgMisc;
using WizFWUpdateNS.Shared.Model;
using System.IO;
using Welvetro.MInfraIS2.Info;
using System.Windows;
using MyPageIDs = WizFWUpdateNS.Shared.View.Helper.PageIDWizFWUpdate;
using DlgTProgressSettings = DlgMisc.DlgProgressSettings;

namespace WizFWUpdateNS.PageRepeaterInfo
{
    /// <summary>
    /// Page logic for VMPageRepeaterInfo that works on the shared WizFWUpdateParameter (param),
    /// where the device choice, the outcome and the error details are written for the pages that
    /// come after it.
    /// </summary>
    public class VMLPageRepeaterInfo : VMLPageBaseEx<VMPageRepeaterInfo, WizFWUpdateParameter>
    {

        /// <summary>
        /// Set by the worker thread and read on the UI thread after the dialog ends. It holds the
        /// error value of the stage that is running, so a return in the middle of the worker leaves
        /// behind the stage that failed.
        /// </summary>
        private UpdateProcesResult _updateProcessResult;
        /// <summary>
        /// Result of the last download by this page instance, kept between presses of Next so that
        /// a successful download is reused and only a missing or failed one is tried again.
        /// </summary>
        private IDownloadResult _fwDownloadResult;

        public override void OnInitPage()
        {
            base.OnInitPage();
            PageCalledOnInitPage(this);
        }

        public override bool OnSetActive()
        {
            // Only Next is enabled, and the bottom right button is relabelled to start the
            // installation, made visible and enabled.
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.PSWIZB_NEXT);
            _PM.OnRealizeBottomButton(NavigBottomBtnID.EBTN_RIGHT, new NavigBottomParameter("Installation starten", System.Windows.Visibility.Visible, true, true, false));
            // Hides the delete-firmware-on-cleanup option again every time the page becomes
            // active.
            this.vm.EnableFWDeleteOnCleanupVisibility.Value = System.Windows.Visibility.Collapsed;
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

        public override bool OnNext()
        {
            // Next runs the whole update at once instead of calling the base helper, and returns
            // whatever the chosen page switch returns.
            return process_OnNext();
        }

        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }

        /// <summary>
        /// Each overload maps one progress enum to a status text, and any value not listed falls
        /// back to the generic please-wait text, so a new enum member still shows something.
        /// </summary>
        private string GetHumanReadable(PreFlashProgress preFlashProgress)
        {
            switch (preFlashProgress)
            {
                case PreFlashProgress.PreFlashInit:
                    return "Vorbereitung der Übertragung. Bitte warten...";

                case PreFlashProgress.PreFlashFinish:
                    return "Vorbereitung der Übertragung beendet.";

            }

            return "Bitte warten...";

        }

        /// <summary>
        /// Flash stages arrive through the FlashFirmware callback in WorkerThread_FlashRepeater and
        /// are shown in the same progress dialog.
        /// </summary>
        private string GetHumanReadable(FlashProgress flashProgress)
        {

            switch (flashProgress)
            {


                case FlashProgress.FlashInit:
                    return "Aktualisierung aktiviert. Bitte warten...";

                case FlashProgress.FlashPrepare:
                    return "Vorbereitung des Adapters. Bitte warten...";

                case FlashProgress.FlashProcessFiles:
                    return "Aufbereitung der Dateien. Bitte warten...";

                case FlashProgress.FlashRunning:
                    return "Aktualisierung läuft. Bitte warten...";

                case FlashProgress.FlashStart:
                    return "Aktualisierung gestartet. Bitte warten...";

                case FlashProgress.FlashTransferToDevice:
                    return "Aktualisierung an das Gerät übertragen. Bitte warten...";

                case FlashProgress.FlashFinish:
                    return "Aktualisierung beendet.";

            }

            return "Bitte warten...";


        }

        private string GetHumanReadable(PostFlashProgress postFlashProgress)
        {
            switch (postFlashProgress)
            {
                case PostFlashProgress.PostFlashInit:
                    return "Aktualisierung Nachbereitung. Bitte warten...";

                case PostFlashProgress.PostFlashRunning:
                    return "Die Aktualisierung wird durchgeführt. Bitte warten...";

                case PostFlashProgress.PostFlashSearchDevice:
                    return "Das Gerät wird gesucht. Bitte warten...";

                case PostFlashProgress.PostFlashWaitForConnect:
                    return "Warte auf Wiederherstellung der WLAN-Verbindung...";

                case PostFlashProgress.PostFlashFinish:
                    return "Aktualisierung beendet.";

            }

            return "Bitte warten...";
        }

        /// <summary>
        /// The three download overloads are passed as the pre, main and post callbacks of
        /// DownloadFirmware.
        /// </summary>
        private string GetHumanReadable(PreDownloadProgress preDownloadProgress)
        {

            switch (preDownloadProgress)
            {
                case PreDownloadProgress.PreDownloadInit:
                    return "Downloadprozess aktiviert. Bitte warten...";

                case PreDownloadProgress.PreDownloadFinish:
                    return "Download vorbereitet.";

                case PreDownloadProgress.FilesDeleted:
                    return "Löschen alter Dateien. Bitte warten...";

            }
            return "Bitte warten...";
        }

        private string GetHumanReadable(DownloadProgress downloadProgress)
        {

            switch (downloadProgress)
            {
                case DownloadProgress.DownloadStart:
                    return "Download gestartet. Bitte warten...";

                case DownloadProgress.DownloadFinish:
                    return "Download beenden.";

            }

            return "Bitte warten...";

        }

        private string GetHumanReadable(PostDownloadProgress postDownloadProgress)
        {
            switch (postDownloadProgress)
            {
                case PostDownloadProgress.PostDownloadInit:
                    return "Download Nachbearbeitung gestartet. Bitte warten...";

                case PostDownloadProgress.PostDownloadFinish:
                    return "Download Nachbearbeitung beenden.";

                case PostDownloadProgress.ExtractFiles:
                    return "Entpacken gestartet. Bitte warten...";

                case PostDownloadProgress.ExtractFinish:
                    return "Entpacken beendet.";


            }

            return "Bitte warten...";
        }

        /// <summary>
        /// Gets the next device from the selector. If there is none, it sets Error and returns
        /// false so the wizard does not move on. Otherwise it runs the update worker inside a modal
        /// progress dialog and turns the stage it ended at into a page switch. For example, a
        /// serial check that fails leaves PrepareError, which leads to PAGEID_UPDATE_FW_ERROR with
        /// param.FlashResultCode already set by PreCheckFindRepeater.
        /// </summary>
        private bool process_OnNext()
        {

            base.param.CurrentUpdatingDevice = param.Device2UpdateSelector.GetNextDevice2Update();
            if (base.param.CurrentUpdatingDevice == null)
            {
                param.WizFWUpdateResult = WizFWUpdateResult.Error;
                return false;
            }

            // The dialog is owned by the wizard window, and its cancel button is turned off, so
            // the worker's CancellationPending checks do not come from the user here.
            DlgTProgress dlgProgress = new DlgTProgress();
            HelperWindow.SetWndOwnerSafe(dlgProgress, this._PM.wndOwnable);
            dlgProgress.DialogText = "Aktualisierung des Speedport W100 Repeater";
            dlgProgress.CancelAllowed = false;

            DlgTProgressSettings settings = new DlgTProgressSettings();
            dlgProgress.RunWorkerThread(settings, DlgProgressWorkerThreadUpdateFw);

            // Prepare and update failures share one error page, while download failures get their
            // own page, which reads param.FWDownloadErrorInformation. Success is the only case
            // that passes the flag pair false, true.
            switch (_updateProcessResult)
            {
                case UpdateProcesResult.PrepareError:
                    param.WizFWUpdateResult = WizFWUpdateResult.Error;
                    return this._PM.SetActivePage((int)MyPageIDs.PAGEID_UPDATE_FW_ERROR, true, false);

                case UpdateProcesResult.DownloadError:
                    param.WizFWUpdateResult = WizFWUpdateResult.Error;
                    return this._PM.SetActivePage((int)MyPageIDs.PAGEID_DOWNLOAD_FW_ERROR, true, false);

                case UpdateProcesResult.UpdateError:
                    param.WizFWUpdateResult = WizFWUpdateResult.Error;
                    return this._PM.SetActivePage((int)MyPageIDs.PAGEID_UPDATE_FW_ERROR, true, false);


                case UpdateProcesResult.Success:
                    param.WizFWUpdateResult = WizFWUpdateResult.Ok;
                    return this._PM.SetActivePage((int)MyPageIDs.PAGEID_UPDATE_FINISH, false, true);
            }


            // Reached only for an enum value not handled above.
            param.WizFWUpdateResult = WizFWUpdateResult.Error;
            return false;
        }

        /// <summary>
        /// Runs on the dialog's worker thread. Before each stage it sets _updateProcessResult to
        /// that stage's error value, so every early return is reported as the right failure and
        /// Success is written only after flashing succeeds. Every ReportProgress call in this class
        /// passes int.MinValue as the percentage and puts its message in the user state.
        /// </summary>
        private void DlgProgressWorkerThreadUpdateFw(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker dlgWorker = sender as BackgroundWorker;
            DlgTProgressSettings workSettings = e.Argument as DlgTProgressSettings;

            _updateProcessResult = UpdateProcesResult.PrepareError;
            dlgWorker.ReportProgress(int.MinValue, "Beginne Aktualisierung...");

            ITAHMAppModelMain model = System.Windows.Application.Current as ITAHMAppModelMain;
            model.GetModelMain();


            // Before the first stage, a pending cancel ends the worker while PrepareError is still
            // set.
            if (dlgWorker.CancellationPending)
            {
                return;
            }           

            // When the check fails, the reason is already stored in param.FlashResultCode and the
            // stage stays PrepareError.
            if(!PreCheckFindRepeater(base.param.CurrentUpdatingDevice, dlgWorker))
            {
               return;

            }

            _updateProcessResult = UpdateProcesResult.DownloadError;
            // The download is skipped when an earlier press of Next already downloaded
            // successfully, so a retry after a failed flash goes straight to flashing.
            if (this._fwDownloadResult == null || this._fwDownloadResult.ResultCode != DownloadResultCode.Success)
            {
                dlgWorker.ReportProgress(int.MinValue, "Firmware wird heruntergeladen...");

                FWDownloadErrorInformation downloadInfo = WorkerThread_DownloadFirmware(dlgWorker);
                // A non-null value means the download failed. It is stored for the download error
                // page, and the stage stays DownloadError.
                if (downloadInfo != null)
                {
                    param.FWDownloadErrorInformation = downloadInfo;
                    return;

                }
            }

            // From this point on, any return counts as UpdateError, including a cancel noticed
            // after the download.
            _updateProcessResult = UpdateProcesResult.UpdateError;
            if (dlgWorker.CancellationPending)
            {
                return;
            }
            dlgWorker.ReportProgress(int.MinValue, "Firmware wird installiert...\nTrennen Sie weder die Stromverbindung des Speedport W100 Repeaters, noch die Verbindung zu diesem PC.");

            if (!WorkerThread_FlashRepeater(dlgWorker))
            {
                return;
            }

            _updateProcessResult = UpdateProcesResult.Success;

        }

        /// <summary>
        /// Returns null on success or when the cached download is reused, and returns error
        /// information otherwise. A failing result code gives a code with no exception, and a
        /// thrown exception gives an exception category with no code. The catch order runs from
        /// derived to base types: PathTooLong and DirectoryNotFound come before IOException, and
        /// ArgumentNullException before ArgumentException. This is needed because C# rejects a
        /// catch that an earlier base catch already covers.
        /// </summary>
        private FWDownloadErrorInformation WorkerThread_DownloadFirmware(BackgroundWorker worker)
        {
            FWDownloadErrorInformation returnValue = null;
            try
            {
                // Repeats the caller's cache check, so calling this method directly still reuses a
                // successful download.
                if (this._fwDownloadResult == null || this._fwDownloadResult.ResultCode != DownloadResultCode.Success)
                {

                    // Gets the default download settings and creates their directories before
                    // downloading, so missing folders are not the cause of an IO failure.
                    DownloadConfig downloadConfig = param.FWUpdateManager.GetDefaultDownloadConfigAndCreateDirectories(param.FWUpdateHandler);

                    this._fwDownloadResult = param.FWUpdateHandler.DownloadFirmware(downloadConfig, param.FWInformationForSelectedDevice,
                        (preDownloadProgress) => { worker.ReportProgress(int.MinValue, GetHumanReadable(preDownloadProgress)); },
                        (downloadProgress) => { worker.ReportProgress(int.MinValue, GetHumanReadable(downloadProgress)); },
                        (postDownloadProgress) => { worker.ReportProgress(int.MinValue, GetHumanReadable(postDownloadProgress)); });

                    // The result is stored in the field even when it failed, so the next press of
                    // Next sees the failure and downloads again.
                    if (this._fwDownloadResult.ResultCode != DownloadResultCode.Success)
                    {
                        returnValue = new FWDownloadErrorInformation(this._fwDownloadResult.ResultCode, null, null);
                    }

                }
            }
            catch (System.IO.PathTooLongException ex)
            {
                returnValue = new FWDownloadErrorInformation(null, DownloadExceptions.PathTooLong, ex);
            }
            catch (System.IO.DirectoryNotFoundException ex)
            {
                returnValue = new FWDownloadErrorInformation(null, DownloadExceptions.DirectoryNotFound, ex);
            }
            catch (System.IO.IOException ex)
            {
                returnValue = new FWDownloadErrorInformation(null, DownloadExceptions.IO, ex);
            }
            catch (UnauthorizedAccessException ex)
            {
                returnValue = new FWDownloadErrorInformation(null, DownloadExceptions.UnauthorizedAccess, ex);
            }
            catch (ArgumentNullException ex)
            {
                returnValue = new FWDownloadErrorInformation(null, DownloadExceptions.ArgumentNull, ex);
            }
            catch (ArgumentException ex)
            {
                returnValue = new FWDownloadErrorInformation(null, DownloadExceptions.Argument, ex);
            }
            catch (NotSupportedException ex)
            {
                returnValue = new FWDownloadErrorInformation(null, DownloadExceptions.NotSupported, ex);
            }
            catch (Exception ex)
            {
                returnValue = new FWDownloadErrorInformation(null, DownloadExceptions.GenerellException, ex);
            }


            return returnValue;
        }

        /// <summary>
        /// Flashes the cached download to the current device and returns true only when
        /// FlashFirmware reports Success. Any exception is swallowed and gives false, and
        /// param.FlashResultCode stays as it was in that case. It is set only when FlashFirmware
        /// returns.
        /// </summary>
        private bool WorkerThread_FlashRepeater(BackgroundWorker worker)
        {
            bool returnValue = false;

            RepeaterFWUpgradeHandler repeaterUpgradeHandler = null;
            RepeaterFlashConfig flashConfig = null;
            bool checkFinishHandlerAdded = false;

            try
            {
                // The handler wraps the worker, and its start and check-finish methods go into the
                // flash configuration together with the device's IP address and serial number.
                repeaterUpgradeHandler = new RepeaterFWUpgradeHandler(worker);

                flashConfig = new RepeaterFlashConfig(repeaterUpgradeHandler.StartRepeaterSpeedportFWUpgrade,
                    param.CurrentUpdatingDevice.IPAddress,
                    param.CurrentUpdatingDevice.HttpInfoSpecial.SerialNumber,
                    repeaterUpgradeHandler.CheckFinishRepeaterSpeedportFWUpgrade);
                // Passes the handler's progress events on to the configuration's fire methods. The
                // flag is set only after both subscriptions, so the finally block never removes
                // handlers that were not added.
                repeaterUpgradeHandler.RepeaterSpeedportFWUpgrade_Changed += flashConfig.FireUpdateProgress;
                repeaterUpgradeHandler.RepeaterSpeedportFWCheckFinish_Changed += flashConfig.FireCheckFinishProgress;

                checkFinishHandlerAdded = true;

                IFlashResult flashResult = param.FWUpdateHandler.FlashFirmware(flashConfig, this._fwDownloadResult,
                    (preFlashProgress) => { worker.ReportProgress(int.MinValue, GetHumanReadable(preFlashProgress)); },
                    (flashProgress) => { worker.ReportProgress(int.MinValue, GetHumanReadable(flashProgress)); },
                    (postFlashProgress) => { worker.ReportProgress(int.MinValue, GetHumanReadable(postFlashProgress)); });

                // The code is stored before the success check, so the error page can show why
                // flashing failed.
                param.FlashResultCode = flashResult.ResultCode;
                if (flashResult.ResultCode != FlashResultCodes.Success)
                {
                    return returnValue;
                }


                returnValue = true;

            }
            catch (Exception)
            {

            }
            finally
            {
                // Runs on every exit, including the early return and a swallowed exception, so the
                // handler's events stop pointing at this flash configuration.
                if (repeaterUpgradeHandler != null)
                {
                    if (checkFinishHandlerAdded)
                    {
                        repeaterUpgradeHandler.RepeaterSpeedportFWCheckFinish_Changed -= flashConfig.FireCheckFinishProgress;
                        repeaterUpgradeHandler.RepeaterSpeedportFWUpgrade_Changed -= flashConfig.FireUpdateProgress;
                    }
                }
            }

            return returnValue;

        }

        /// <summary>
        /// Checks the repeater at the device's address against the serial number stored for it. It
        /// returns true only for Success. Two known failures are written to param.FlashResultCode
        /// with their own codes, and any other result becomes UnknownErrorCode.
        /// </summary>
        private bool PreCheckFindRepeater(CMIOB_IPMac repeaterDevice, BackgroundWorker worker)
        {
            HttpInfoSpecial httpInfoSpecial = repeaterDevice.HttpInfoSpecial;

            SPW100RepeaterHelper repeaterTest = new SPW100RepeaterHelper(repeaterDevice.IPAddress);
            RepeaterUpgradeResult upgradeResult = repeaterTest.RepeaterCheckSerial(worker, httpInfoSpecial.SerialNumber);
            if (upgradeResult == RepeaterUpgradeResult.MoreThanOneDeviceFound)
            {
                param.FlashResultCode = FlashResultCodes.MoreThanOneDeviceFoundErrorCode;
                return false;
            }
            else if (upgradeResult == RepeaterUpgradeResult.SerialNotSufficient)
            {
                param.FlashResultCode = FlashResultCodes.SerialNotSufficientErrorCode;
                return false;

            }
            else if (upgradeResult != RepeaterUpgradeResult.Success)
            {
                param.FlashResultCode = FlashResultCodes.UnknownErrorCode;
                return false;
            }

            return true;
        }

    }
}
