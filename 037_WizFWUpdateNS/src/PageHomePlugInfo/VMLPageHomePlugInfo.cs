/*
 * Runs the wizard page that updates the firmware of the next selected powerline adapter and then
 * moves to an error or success page. The lifecycle overrides pass the call on to the matching
 * PageCalled helper. OnNext is the exception: it picks the next device, then starts a progress
 * dialog whose worker thread does the work. The worker downloads the firmware if it has no
 * successful download yet, finds the MAC of the detected adapter and flashes the firmware through
 * the middleware client. It leaves its outcome in _updateProcessResult, which OnNext reads right
 * after RunWorkerThread to choose the next page.
 */
using DlgMisc;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using MCommon;
using MVShared.Model;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using WizFWUpdateNS.Shared.MView;
using WizFWUpdateNS.Shared.View.Helper;

namespace WizFWUpdateNS.PageHomePlugInfo
{
  /// <summary>
  /// HomePlug-Informationen
  /// </summary>
  public class VMLPageHomePlugInfo : MVShared.MView.BaseClasses.VMLPageBaseEx<VMPageHomePlugInfo, WizFWUpdateParameter>
  {
    /// <summary>
    /// Outcome of the last worker run. The worker sets it to DownloadError at the start, to
    /// UpdateError once the download stage is over, and to Success only at the very end, so any
    /// early return leaves the stage that failed.
    /// </summary>
    private UpdateProcesResult _updateProcessResult;
    /// <summary>
    /// Kept across worker runs. The download is skipped when this is non-null with ResultCode
    /// Success, so a later Next reuses the files already downloaded.
    /// </summary>
    private IDownloadResult _fwDownloadResult;

    public override void OnInitPage()
    {
      base.OnInitPage();
      PageCalledOnInitPage(this);
    }

    public override bool  OnSetActive()
    {
      // Only the Next button is enabled, and its caption is replaced so that pressing Next starts
      // the installation.
      _PM.SetWizardButtons(MVShared.MView.BaseClasses.VMLPageManagBase.PageManagWizButtonsFlags.Next);
      _PM.OnRealizeBottomButton(NavigBottomBtnID.Next, new NavigBottomParameter("Installation starten", System.Windows.Visibility.Visible, true, true, false));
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
      // Stored in param before the dialog opens, because the worker reads
      // param.CurrentUpdatingDevice both for the MAC lookup and for the flash configuration.
      param.CurrentUpdatingDevice = param.Device2UpdateSelector.GetNextDevice2Update();
      if (param.CurrentUpdatingDevice == null)
      {
        //Wenn es kein nächstes Device gibt, wird die Aktualisierung beendet.
        return false;
      }

      DlgTProgress dlg = new DlgTProgress();

      // Gives the progress dialog the wizard window as its owner.
      HelperWindow.SetWndOwnerSafe(dlg, _PM.wndOwnable);

      dlg.DialogText = "Aktualisierung des Speedport Powerline Adapters";
      // The user cannot cancel, but the worker still checks CancellationPending between its steps.
      dlg.CancelAllowed = false;
      DlgProgressSettings settings = new DlgProgressSettings();

      dlg.RunWorkerThread(settings, DlgProgressWorkerThreadUpdateFw);

      // The error pages are activated with (true, false) and the success page with (false, true);
      // the boolean arguments are passed to SetActivePage as they stand.
      switch (_updateProcessResult)
      {
        case UpdateProcesResult.DownloadError:
          return (_PM.SetActivePage((int)PageIDWizFWUpdate.PageHomePlugDownloadError, true, false));
        case UpdateProcesResult.UpdateError:
          return (_PM.SetActivePage((int)PageIDWizFWUpdate.PageHomePlugUpdateError, true, false));
        case UpdateProcesResult.Success:
          return (_PM.SetActivePage((int)PageIDWizFWUpdate.PageHomePlugSuccess, false, true));
      }

      // Reached for any result value not listed in the switch.
      return false;
    }

    private void DlgProgressWorkerThreadUpdateFw(Object sender, DoWorkEventArgs e)
    {
      var worker = (BackgroundWorker)sender;
      DlgProgressSettings settings = (DlgProgressSettings)e.Argument;

      // Preset so that a cancellation or failure anywhere in the download stage is reported as a
      // download error.
      _updateProcessResult = UpdateProcesResult.DownloadError;

      // Every progress report passes Int32.MinValue together with a status text; only the text
      // changes between reports.
      worker.ReportProgress(Int32.MinValue, "Beginne Aktualisierung...");
      ITAHMAppModelMain ahmone = Application.Current as ITAHMAppModelMain;
      // The model is needed later for its middleware client: the flash delegate and the progress
      // event.
      ModelMain modelMain = ahmone.GetModelMain();

      if (worker.CancellationPending)
        return;

      // Tracks whether the progress handler was subscribed, so that the finally block only removes
      // a handler that was actually added.
      bool leaFlashConfigEventHandlerIsAttached = false;
      LeaFlashConfig leaFlashConfig = null;

      try
      {
        //Erstmal Daten runterladen.
        if ((_fwDownloadResult == null) || (_fwDownloadResult.ResultCode != DownloadResultCode.Success))
        {
          worker.ReportProgress(Int32.MinValue, "Firmware wird heruntergeladen...");
          // Fetches the default download configuration and creates its directories before anything
          // is downloaded.
          DownloadConfig downloadConfig = param.FWUpdateManager.GetDefaultDownloadConfigAndCreateDirectories(param.FWUpdateHandler);


          // Each of the three callbacks gets its own progress type (pre, main and post download),
          // and overload resolution picks the matching GetHumanReadable.
          _fwDownloadResult = param.FWUpdateHandler.DownloadFirmware(
            downloadConfig,
            param.FWInformationForSelectedDevice,
            p => worker.ReportProgress(Int32.MinValue, GetHumanReadable(p)),
            p => worker.ReportProgress(Int32.MinValue, GetHumanReadable(p)),
            p => worker.ReportProgress(Int32.MinValue, GetHumanReadable(p))
            );
          
          if (_fwDownloadResult.ResultCode != DownloadResultCode.Success)
          {
            // A failed download result is stored with its result code and no exception, so the
            // error page gets a code instead of an exception kind.
            param.FWDownloadErrorInformation = new FWDownloadErrorInformation(_fwDownloadResult.ResultCode, null, null);
            return;
          }
        }
      }
      catch (PathTooLongException ex)
      {
        // The catch order matters. PathTooLongException and DirectoryNotFoundException derive from
        // IOException, and ArgumentNullException derives from ArgumentException, so each must come
        // before its base type or it would never be reached.
        param.FWDownloadErrorInformation = new FWDownloadErrorInformation(null, DownloadExceptions.PathTooLong, ex);
        return;
      }
      catch (DirectoryNotFoundException ex)
      {
        param.FWDownloadErrorInformation = new FWDownloadErrorInformation(null, DownloadExceptions.DirectoryNotFound, ex);
        return;
      }
      catch (IOException ex)
      {
        param.FWDownloadErrorInformation = new FWDownloadErrorInformation(null, DownloadExceptions.IO, ex);
        return;
      }
      catch (UnauthorizedAccessException ex)
      {
        param.FWDownloadErrorInformation = new FWDownloadErrorInformation(null, DownloadExceptions.UnauthorizedAccess, ex);
        return;
      }
      catch (ArgumentNullException ex)
      {
        param.FWDownloadErrorInformation = new FWDownloadErrorInformation(null, DownloadExceptions.ArgumentNull, ex);
        return;
      }
      catch (ArgumentException ex)
      {
        param.FWDownloadErrorInformation = new FWDownloadErrorInformation(null, DownloadExceptions.Argument, ex);
        return;
      }
      catch (NotSupportedException ex)
      {
        param.FWDownloadErrorInformation = new FWDownloadErrorInformation(null, DownloadExceptions.NotSupported, ex);
        return;
      }
      catch (Exception ex)
      {
        param.FWDownloadErrorInformation = new FWDownloadErrorInformation(null, DownloadExceptions.GenerellException, ex);
        return;
      }


      // From here on every early return is reported as an update error.
      _updateProcessResult = UpdateProcesResult.UpdateError;

      try
      {
        if (worker.CancellationPending)
          return;


        MACAddress macOfDetectedAdapter = null;
        //Bestimme die MACADresse des gelernten Adapters.
        macOfDetectedAdapter = GetMACOfDetectedAdapter(param.CurrentUpdatingDevice);

        // Without a visible, processed adapter there is nothing to flash. The method returns with
        // UpdateError, and FlashResultCode is not set.
        if (macOfDetectedAdapter == null)
          return;

        if (worker.CancellationPending)
          return;

        worker.ReportProgress(Int32.MinValue, "Firmware wird installiert...\nTrennen Sie weder die Stromverbindung des Speedport Powerline Adapters, noch die Verbindung zu diesem PC.");

        // The configuration gets the flash delegate, the MAC of the selected device and the MAC of
        // the detected adapter.
        leaFlashConfig = new LeaFlashConfig(

          //Ein wenig gemein hier: die Methode StartLEASpeedportFWUpgrade wird als Argument übergeben.
          //Nicht das Ergebnis der Methode.
          //StartLEASpeedportFWUpgrade is a delegate.
          new StartLEASpeedportFWUpgrade(modelMain.MISClientMain.StartLEASpeedportFWUpgrade),

          param.CurrentUpdatingDevice.MacAddress,
          macOfDetectedAdapter);

        // Subscribed before flashing so that progress events from the middleware callback reach
        // the configuration while the flash runs.
        modelMain.MISClientCBImpl.LEASpeedportFWUpgrade_Changed += leaFlashConfig.FireUpdateProgress;
        leaFlashConfigEventHandlerIsAttached = true;

        var flashResult = param.FWUpdateHandler.FlashFirmware<LeaFlashConfig>(
          leaFlashConfig,
          _fwDownloadResult,

          p => worker.ReportProgress(Int32.MinValue, GetHumanReadable(p)),
          p => worker.ReportProgress(Int32.MinValue, GetHumanReadable(p)),
          p => worker.ReportProgress(Int32.MinValue, GetHumanReadable(p))
          );

        // Stored in param whatever the outcome, so the following pages can show the flash code.
        param.FlashResultCode = flashResult.ResultCode;

        if (flashResult.ResultCode != FlashResultCodes.OK)
        {
          return;
        }
      }
      catch (Exception)
      {
        // Any exception during MAC lookup or flashing ends the run as UpdateError. FlashResultCode
        // is set only if FlashFirmware returned.
        return;
      }
      finally
      {
        // Removed in finally because the callback object is shared. Otherwise each run would add
        // another handler, and later events would also reach configurations from earlier runs.
        if (leaFlashConfigEventHandlerIsAttached)
          modelMain.MISClientCBImpl.LEASpeedportFWUpgrade_Changed -= leaFlashConfig.FireUpdateProgress;

      }

      // Reached only when the download, the MAC lookup and the flash have all succeeded.
      _updateProcessResult = UpdateProcesResult.Success;
    }


    public override bool OnBack()
    {
      return PageCalledOnBack(this);
    }

    public override bool OnFinish()
    {
      return PageCalledOnFinish(this);
    }

    private void DispatchPageChangeToUpdateError()
    {
      // Posts the switch to the update error page asynchronously onto the GUI dispatcher. If no
      // dispatcher is set, nothing happens.
      if (_guiDispatcher != null)
        _guiDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
        {
          _PM.SetActivePage((int)PageIDWizFWUpdate.PageHomePlugUpdateError, true, false);
          return null;
        }), null);
    }

    /// <summary>
    /// Hole die Mac des Adapters, der von der Middleware erkannt wurde
    /// </summary>
    /// <param name="homeplug">Der selektierte HomePlug/Adapter, dessen Firmware aktualisiert werden soll</param>
    private MACAddress GetMACOfDetectedAdapter(CMIOB_IPMac homeplug)
    {
      // A null device yields null, which the worker treats as an update error.
      if (homeplug == null)
        return null;

      MACAddress result = null;

      // homeplug hat eine Liste Adapter_RefList, die wiederum eine Liste "adapters" enthält.
      // Die "adapters"-Liste enthält die Ref-Objekte der Adapter.
      // Ein "Ref"-Objekt enthaelt die MAC-Adresse des Adapterdevices sowie die Visibility
      foreach (Adapter_Ref adapterRef in homeplug.Adapter_RefList.adapters)
      {
        // Eintrag finden, der sichtbar und bereits erkannt ist
        if (adapterRef.IPMacVisibilityOnAdapter == Welvetro.MInfraIS2.Info.Visibility.Visible
            && adapterRef.WasInitialDetectProcessed)
        {
          //Gefunden, jetzt um die MAC kuemmern

          try
          {
            // The MAC is parsed with ':' as separator. An entry whose string fails with
            // ArgumentException is skipped and the search moves to the next entry.
            result = MACAddress.Parse(adapterRef.MacAddressAdapterLastSeen_Ref, ':');
          }
          catch (ArgumentException)
          {
            continue;
          }

          //Suche ist erfolgreich durchgelaufen
          break;
        }
      }
      // The result is the first visible, processed adapter whose MAC parses, or null if there is
      // no such adapter.
      return result;
    }

    /// <summary>
    /// Each GetHumanReadable overload maps one progress enum to a German status text and falls back
    /// to a generic waiting text for values it does not list.
    /// </summary>
    private string GetHumanReadable(PreFlashProgress preFlashProgress)
    {
      switch(preFlashProgress)
      {
        case PreFlashProgress.Started:
          return "Vorbereitung der Übertragung. Bitte warten...";
        case PreFlashProgress.Ended:
          return "Vorbereitung der Übertragung beendet.";
        default:
          return "Bitte warten...";
      }
    }
    /// <summary>
    /// Covers the main flash phases, from activation through partial flashing to the end.
    /// </summary>
    private string GetHumanReadable(FlashProgress flashProgress)
    {
      switch(flashProgress)
      {
        case FlashProgress.Activated:
          return "Aktualisierung aktiviert. Bitte warten...";
        case FlashProgress.PreparationStarted:
          return "Vorbereitung der Aktualisierung. Bitte warten...";
        case FlashProgress.AdapterPreparationStarted:
          return "Vorbereitung des Adapters. Bitte warten...";
        case FlashProgress.FilePreparationStarted:
          return "Aufbereitung der Dateien. Bitte warten...";
        case FlashProgress.FlashStarted:
          return "Aktualisierung gestartet. Bitte warten...";
        case FlashProgress.PartFlashStarted:
          return "Aktualisierung läuft. Bitte warten...";
        case FlashProgress.FlashEnded:
          return "Aktualisierung finalisieren. Bitte warten...";
        case FlashProgress.Ended:
          return "Aktualisierung beendet.";
        default:
          return "Bitte warten...";
      }
    }
    private string GetHumanReadable(PostFlashProgress postFlashProgress)
    {
      switch (postFlashProgress)
      {
        case PostFlashProgress.Started:
          return "Aktualisierung Nachbereitung. Bitte warten...";
        case PostFlashProgress.Ended:
          return "Aktualisierung beendet.";
        default:
          return "Bitte warten...";
      }
    }

    /// <summary>
    /// Includes the step that deletes old files before a new download.
    /// </summary>
    private string GetHumanReadable(PreDownloadProgress preDownloadProgress)
    {
      switch (preDownloadProgress)
      {
        case PreDownloadProgress.Activated:
          return "Downloadprozess aktiviert. Bitte warten...";
        case PreDownloadProgress.PreparationEnded:
          return "Download vorbereitet.";
        case PreDownloadProgress.FileDeletionStarted:
          return "Löschen alter Dateien. Bitte warten...";
        default:
          return "Bitte warten...";
      }
    }
    private string GetHumanReadable(DownloadProgress downloadProgress)
    {
      switch (downloadProgress)
      {
        case DownloadProgress.Started:
          return "Download gestartet. Bitte warten...";
        case DownloadProgress.Ended:
          return "Download beenden.";
        default:
          return "Bitte warten...";
      }
    }
    /// <summary>
    /// Also reports the start and end of unzipping after the download.
    /// </summary>
    private string GetHumanReadable(PostDownloadProgress postDownloadProgress)
    {
      switch (postDownloadProgress)
      {
        case PostDownloadProgress.Started:
          return "Download Nachbearbeitung gestartet. Bitte warten...";
        case PostDownloadProgress.Ended:
          return "Download Nachbearbeitung beenden.";
        case PostDownloadProgress.UnzippingStarted:
          return "Entpacken gestartet. Bitte warten...";
        case PostDownloadProgress.UnzippingEnded:
          return "Entpacken beendet.";
        default:
          return "Bitte warten...";
      }
    }
  }
}
