/*
 * Writes the wizard's collected WLAN settings to the selected router and shows the outcome on the
 * final result page. When the page becomes active, TransferData2Router looks up the router and the
 * gateway address of its connected adapter, then fills _setWLANData for either a full edit or a
 * plain switch on or off. A progress dialog runs one of two background workers, which store the
 * router's reply in _retLastActionResult and, after a successful edit, an exportable profile in
 * _ProfileToWrite. Check4ErrorResults then turns that reply into a message and a Try Again choice,
 * and the fields it sets decide what OnShowPage, print and export offer.
 */
using System;
using System.Text;
using System.Windows;
using System.ComponentModel;
using System.Security.Cryptography;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;
using Welvetro.RtrAgent;
using Welvetro.MSystemHlp.WLAN;
using Welvetro.MInfraIS2.Info;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using static MCommon.Helper.WlanHelper;
using MWindowsFormsHlp;
using MCommon.Router;
using DlgManagerNS;
using DlgMisc;
using WizConnectionNS.Shared.MView;
using Visibility = System.Windows.Visibility;

namespace WizConnectionNS.Pages.PageCnfRouterResult
{
    #region VMLPageCnfRouterResult



    public class VMLPageCnfRouterResult : MVShared.MView.BaseClasses.VMLPageBaseEx<VMPageCnfRouterResult, WizConnectionParameter>
    {

        #region member properties

        /// <summary>
        /// Target address for the router proxy calls, taken from the first IPv4 default gateway of
        /// the router's connected adapter; it keeps its old value, starting empty, when no adapter
        /// matches.
        /// </summary>
        String _GatewayIP = String.Empty;
        /// <summary>
        /// Fallback error text, used whenever no more specific reason can be taken from the last
        /// action result.
        /// </summary>
        String _strRouterNotAvailable = 
            "Die Übertragung wurde abgebrochen, da der Router nicht mehr zur Verfügung steht.\n\n"+
            "Schließen Sie dieses Fenster mit \"Assistent beenden\" und starten Sie die Konfiguration erneut.";

        /// <summary>
        /// Router record resolved in TransferData2Router; the workers read its local address and
        /// MAC, and the result texts read its SSID.
        /// </summary>
        CMIOB_TR64Router _router;

        /// <summary>
        /// Created in OnInitPage; opens the WLAN API during the transfer and is closed again in
        /// OnKillActive.
        /// </summary>
        VMLWlanHelper _vmlWlanHelper;

        /// <summary>
        /// Source of router and adapter data, fetched from the application on each transfer and
        /// later asked to refresh the router's extended data.
        /// </summary>
        MCommon.MInfraISClientInfoMain _misMain;

        /// <summary>
        /// Holds the running worker only for the length of a worker call, so that progress can be
        /// reported from it.
        /// </summary>
        BackgroundWorker _worker;

        /// <summary>
        /// Proxy that carries out the router write; the edit worker clears it at the end so the
        /// next run builds a new one.
        /// </summary>
        MCommon.Router.TRtrProxy _rtrproxy;

        /// <summary>
        /// Written by a worker through its out parameter and read on the UI thread by
        /// Check4ErrorResults after the dialog returns.
        /// </summary>
        FENLENOR.CTOTR64ActionResult _retLastActionResult;

        /// <summary>
        /// Request built in full by TransferData2Router before a worker starts; Check4ErrorResults
        /// treats a null value as an error.
        /// </summary>
        TWLANTransferConfigData _setWLANData;

        /// <summary>
        /// Set at the start of each transfer and cleared only when an uncancelled one succeeds.
        /// OnShowPage reads it to decide whether the page becomes a final, non-returnable step.
        /// </summary>
        bool _retTransferErrorExists;

        /// <summary>
        /// Profile built after a successful edit write; OnCMDCnfWLANExport saves it to a file.
        /// </summary>
        public WlanObleNorProfile _ProfileToWrite
        {
            get;
            set;
        }

        #endregion


        #region private help
        /* -------------------------------------------------------------------------*\
         *
         * 		Class: VMLPageCnfRouterResult
         *
         * -------------------------------------------------------------------------*/

        /// <summary>
        /// Evaluates the last router action result. Returns true if an error exists.
        /// </summary>
        private bool Check4ErrorResults(out String str)
        {
            // Start from the worst case, the router-not-available text with Try Again hidden, so
            // every path not handled below still returns an error with a usable message.
            str = _strRouterNotAvailable;
            vm.VisibilityBtn_TryAgain.Value = Visibility.Collapsed;

            // Only the NOT_NECESSARY and SUCCESS results clear this; a missing request or result
            // counts as an error.
            bool retErrorExists = true;

            // If the worker returned before calling the proxy, for example because the router had
            // no local address, the result stays null and the default error applies.
            if (_setWLANData != null && _retLastActionResult != null)
            {
                switch (_retLastActionResult.eResult)
                {
                    // A rejected device password can't be fixed by retrying, so Try Again stays
                    // hidden and the user is asked to restart the wizard.
                    case FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.AR_AUTH_FAILED:
                        str = "Das eingegebene Gerätepasswort wurde nicht aktzeptiert.\n\n" +
                              "Schliessen Sie dieses Fenster mit \"Assistent beenden\" und starten Sie die Konfiguration erneut.";
                        vm.VisibilityBtn_TryAgain.Value = Visibility.Collapsed;
                        break;

                    case FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.AR_TR64_ERROR:
                        // TR64 codes 800 to 805 each get their own text. Only 800, 804 and 805,
                        // which describe a temporary lock such as another open configuration
                        // session, show Try Again; 801 to 803 point to bad SSID or key input,
                        // where a retry with the same data can't succeed.
                        if (_retLastActionResult.ulTR64Errorcode == 800)
                        {
                            str = "Die Übertragung wurde abgewiesen, weil gerade die Router-Konfiguration in einem Browser Fenster auf diesem oder von einem anderen PC geöffnet ist.\n\n" +
                                  "Beenden Sie die gerade aktive Browser-Konfiguration und starten Sie die Übertragung erneut.";
                            vm.VisibilityBtn_TryAgain.Value = Visibility.Visible;
                        }
                        else if (_retLastActionResult.ulTR64Errorcode == 801)
                        {
                            str = "Die Übertragung wurde abgewiesen, weil der Netzwerkname (SSID) oder der WLAN-Schlüssel zu kurz ist.\n\n" +
                                  "Prüfen und ändern Sie bitte Ihre Eingabe.";
                            vm.VisibilityBtn_TryAgain.Value = Visibility.Collapsed;
                        }
                        else if (_retLastActionResult.ulTR64Errorcode == 802)
                        {
                            str = "Die Übertragung wurde abgewiesen, weil der Netzwerkname (SSID) oder der WLAN-Schlüssel zu lang ist.\n\n" +
                                  "Prüfen und ändern Sie bitte Ihre Eingabe.";
                            vm.VisibilityBtn_TryAgain.Value = Visibility.Collapsed;
                        }
                        else if (_retLastActionResult.ulTR64Errorcode == 803)
                        {
                            str = "Die Übertragung wurde abgewiesen, weil der Netzwerkname (SSID) oder der WLAN-Schlüssel unerlaubte Zeichen enthält.\n\n" +
                                  "Prüfen und ändern Sie bitte Ihre Eingabe.";
                            vm.VisibilityBtn_TryAgain.Value = Visibility.Collapsed;
                        }
                        else if (_retLastActionResult.ulTR64Errorcode == 804)
                        {
                            str = "Die Übertragung wurde abgewiesen, weil gerade eine automatische Router-Konfiguration aktiv ist.\n\n" +
                                  "Bitte warten Sie einige Minuten und versuchen Sie die Übertragung noch einmal.";
                            vm.VisibilityBtn_TryAgain.Value = Visibility.Visible;
                        }
                        else if (_retLastActionResult.ulTR64Errorcode == 805)
                        {
                            str = "Die Übertragung wurde abgewiesen, weil gerade eine andere Router-Konfiguration durchgeführt wird.\n\n" +
                                  "Bitte warten Sie einen Moment und versuchen es dann noch einmal.";
                            vm.VisibilityBtn_TryAgain.Value = Visibility.Visible;
                        }
                        // Any other TR64 code keeps the default text and still counts as an error.
                        break;

                    case FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.AR_NO_CONNECTION:
                        str = _strRouterNotAvailable;
                        break;

                    // The router needed no change; this is treated as success, but the Try Again
                    // visibility set at the top is left as it is.
                    case FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.AR_NOT_NECESSARY:
                        retErrorExists = false;
                        break;

                    case FENLENOR.CTOTR64ActionResult.E_ACTIONRESULT.AR_SUCCESS:
                        vm.VisibilityBtn_TryAgain.Value = Visibility.Collapsed;
                        retErrorExists = false;
                        break;

                    // Unknown result values stay errors with the default message.
                    default:
                        break;
                }
            }

            // Example: AR_TR64_ERROR with code 804 returns true, with the automatic-configuration
            // text and Try Again visible.
            return retErrorExists;
        }

        #endregion


        #region Page manag funtios

        /// <summary>
        /// Sets up the helper that TransferData2Router relies on, so this has to run before
        /// OnSetActive.
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage();

            // A new helper is made per page initialisation; its WLAN API handle is opened during
            // the transfer.
            _vmlWlanHelper = new VMLWlanHelper();

            // Hide back button 
            PageTopNavigBackButtonEnabled = false;

            // The back button is disabled, since after a write to the router the earlier pages
            // can't be used to undo it.
            base.PageCalledOnInitPage(this);
        }
        /// <summary>
        /// The base class calls this routine when the page becomes active.
        /// </summary>
        public override bool OnSetActive()
        {
            // Write data to router

            TransferData2Router();

            // The transfer above runs to completion, including its modal progress dialog, before
            // the navigation buttons change to a finish-only state.
            _PM.OnRealizeBottomButton(NavigBottomBtnID.Un, new NavigBottomParameter(null, Visibility.Collapsed, false, false, false));
            _PM.SetWizardButtons(MVShared.MView.BaseClasses.VMLPageManagBase.PageManagWizButtonsFlags.FINISH);

            // The transfer's own success or failure doesn't change the return value; the outcome
            // is shown through the view model and _retTransferErrorExists.
            return base.PageCalledOnSetActive(this);
        }
        public override void OnShowPage()
        {
            // Only when the last transfer succeeded is the back stack cleared and the Export
            // button shown, which makes this a final step and offers the profile built by the edit
            // worker.
            if (!_retTransferErrorExists)
            {
                _PM.ClearBackStack();
                _PM.OnRealizeBottomButton(NavigBottomBtnID.Export, new NavigBottomParameter(null, Visibility.Visible, false, false, false));
            }

            base.PageCalledOnShowPage(this);
        }
        public override bool OnKillActive()
        {
            // Releases the WLAN API handle that InitWlanApiWithErrorMsg opened during the
            // transfer.
            _vmlWlanHelper.CloseWlanApi();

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
            return base.PageCalledOnNext(this);
        }
        public override bool OnBack()
        {
            return base.PageCalledOnBack(this);
        }
        /// <summary>
        /// The base class calls this routine when the user clicks the Finish button. 
        /// You should perform any final data validation here. 
        /// Return false from this method if you do not want the page manager to close.
        /// </summary>
        public override bool OnFinish()
        {
            return base.PageCalledOnFinish(this);
        }

        #endregion


        #region backgroundworker
        /// <summary>
        /// Background worker for edit mode, started by the progress dialog in TransferData2Router.
        /// It sends the prepared _setWLANData to the router and, if that call succeeds, builds the
        /// exportable profile.
        /// </summary>
        private void DlgProgressWorkerThreadEdit(object sender, DoWorkEventArgs e)
        {
            DlgProgressSettings ps = (DlgProgressSettings)e.Argument;

            // Kept in the field only so ReportProgress can be called; it is reset to null before
            // the method returns.
            _worker = (BackgroundWorker)sender;

            int incCount = 0;

            // Without a local address for the router nothing is sent and _retLastActionResult
            // isn't written, so the error check that follows sees whatever value the field already
            // holds.
            if (_router.LocalIPAddr == null || _router.LocalIPAddr.Length == 0)
            {
                return;
            }

            // Created here without Init, unlike in the switch worker.
            if (_rtrproxy == null) _rtrproxy = new MCommon.Router.TRtrProxy();
            if (_rtrproxy == null) return;

            incCount = 10;
            _worker.ReportProgress(incCount, "Einstieg in die Konfiguration mit Passwort, bitte warten...");

            // The router's reply lands in _retLastActionResult, which the UI thread reads once the
            // dialog has closed.
            bool retOKSetData = _rtrproxy.SetWLANConfigData(_router.MacAddressRtr, _GatewayIP, _setWLANData, out _retLastActionResult);

            if (retOKSetData)
            {
                // The profile is built only when the proxy call reports success, so after a failed
                // write _ProfileToWrite keeps its earlier value.
                _ProfileToWrite = CreateWlanObleNorProfile();
            }

            // Clearing the proxy forces a new one on the next transfer, for example after Try
            // Again.
            _rtrproxy = null;
            _worker = null;
        }
        /// <summary>
        /// Builds the WLAN profile for export from the wizard's WLAN page data and returns null
        /// when that data is missing or WLAN is disabled.
        /// </summary>
        WlanObleNorProfile CreateWlanObleNorProfile()
        {
            WlanObleNorProfile retProfile = null;

            // Returning null here leaves nothing to export.
            if (vm == null || param == null || param.VMDPageCnfRouterWLAN == null) return retProfile;
            // A profile describes an active network, so none is made when WLAN is disabled.
            if (param.VMDPageCnfRouterWLAN.EnableWlan.Value == false) return retProfile;

            // The same key string is used for WEP, WPA and WPA2; only the field it goes into
            // differs.
            String encrKey = param.VMDPageCnfRouterWLAN.rtrWLANEncrKey;

            retProfile = new WlanObleNorProfile();

            // Set SSID

            retProfile.SSID = param.VMDPageCnfRouterWLAN.Ssid.Value;
            retProfile.SSIDHide = param.VMDPageCnfRouterWLAN.HideSsid.Value;

            // Set Encryption

            switch(param.VMDPageCnfRouterWLAN.EncTypeSel.Value.EncType)
            {
                case WLanBssidFlatEncType.None:
                default:
                    retProfile.Encryption = WLanObleNorEncryption.None;
                    break;

                // WEP goes through the key-slot path; WPA and WPA2 below just store the key as PSK
                // material.
                case WLanBssidFlatEncType.Wep:
                    {
                        retProfile.Encryption = WLanObleNorEncryption.WEP;
                        // WEP always uses key slot 0. The key held in the page data is already
                        // hex, and the profile is marked as hex key material.
                        int keyIndex = 0;

                        retProfile.KeyIndex = keyIndex;
                        String hexWep = encrKey;

                        retProfile.WepKeyMode = WlanObleNorWepKeyMode.HexWepKey;
                        retProfile.WepKeyMaterial[keyIndex] = hexWep;
                    }
                    break;
                
                // WPA and WPA2 keep their keys in separate fields, matching the encryption type
                // set just before.
                case WLanBssidFlatEncType.Wpa:
                    retProfile.Encryption = WLanObleNorEncryption.Wpa;
                    retProfile.WpaPskKeyMaterial = encrKey;
                    break;

                case WLanBssidFlatEncType.Wpa2:
                    retProfile.Encryption = WLanObleNorEncryption.Wpa2;
                    retProfile.Wpa2PskKeyMaterial = encrKey;
                    break;
            }

            return retProfile;
        }

        /// <summary>
        /// Background worker for switching WLAN on or off. It sends the prepared request with only
        /// the enable flag set and leaves the outcome in _retLastActionResult; no profile is built
        /// here.
        /// </summary>
        private void DlgProgressWorkerThreadSwitchONOFF(object sender, DoWorkEventArgs e)
        {
            DlgProgressSettings ps = (DlgProgressSettings)e.Argument;

            _worker = (BackgroundWorker)sender;

            int incCount = 0;

            if (_router.LocalIPAddr == null || _router.LocalIPAddr.Length == 0)
            {
                return;
            }

            // Unlike the edit worker, this one calls Init on a new proxy and does not clear the
            // proxy when it finishes, so a later run reuses the same instance.
            if (_rtrproxy == null)
            {
                _rtrproxy = new MCommon.Router.TRtrProxy();
                _rtrproxy.Init();
            }
            if (_rtrproxy == null) return;

            incCount = 10;
            _worker.ReportProgress(incCount, "Die Daten werden übertragen, bitte warten...");

            // Only the out result matters here: Check4ErrorResults reads _retLastActionResult
            // after the dialog closes.
            bool retOKSetData = _rtrproxy.SetWLANConfigData(_router.MacAddressRtr, _GatewayIP, _setWLANData, out _retLastActionResult);

        }
        #endregion




        #region print

        /// <summary>
        /// Prints the changed WLAN settings as plain text, with a title and a footer line.
        /// </summary>
        public void OnCMDCnfWLANPrint()
        {
            String inf = InformationToText();
            PrinterHelper.PrintText("Geänderte Funknetzwerk-Einstellungen", inf, "Netzmanager Systemanalyse Protokoll");
        }
        /// <summary>
        /// Builds the printout from the WLAN page data: SSID, encryption type, network key and the
        /// current local time. Each entry is followed by blank lines so the printed entries are
        /// spaced apart.
        /// </summary>
        private String InformationToText()
        {
            StringBuilder sb = new StringBuilder();

            if (vm != null || param != null || param.VMDPageCnfRouterWLAN != null)
            {
                sb.AppendFormat("Netzwerkname (SSID): {0}\t\t", param.VMDPageCnfRouterWLAN.Ssid);
                sb.AppendLine();
                sb.AppendLine();

                sb.AppendFormat("Verschlüsselungsart: {0}\t\t", param.VMDPageCnfRouterWLAN.EncTypeSel);
                sb.AppendLine();
                sb.AppendLine();

                sb.AppendFormat("Netzwerkschlüssel: {0}\t\t", param.VMDPageCnfRouterWLAN.rtrWLANEncrKey);
                sb.AppendLine();
                sb.AppendLine();
                sb.AppendLine();

                // The timestamp is the time of printing, not the time of the transfer.
                sb.AppendFormat("geändert am: {0}", DateTime.Now.ToString());
            }
            return sb.ToString();
        }


        #endregion


        #region export

        /// <summary>
        /// Saves _ProfileToWrite to a file the user picks. The button for it is only shown by
        /// OnShowPage after a successful transfer.
        /// </summary>
        public void OnCMDCnfWLANExport()
        {
            String fileName = String.Empty;
            // The save dialog starts in the user's Personal (Documents) folder.
            String initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            String title = "Verbindungsassistent WLAN-Daten exportieren";
            String filter = "Speedport Router Wlan Profile (*.bin)|*.bin|Alles (*.*)|*.*";

            // The call returns false when the user cancels, and nothing is written in that case.
            if (SaveFileDialog.Show(title, initialDirectory, ref fileName, filter))
            {
                if (!String.IsNullOrEmpty(fileName))
                {
                    // Any result other than ERROR_SUCCESS is shown to the user together with its
                    // numeric code.
                    SystemErrorCodes err = WlanApiHelper.WlanSetObleNorProfile(fileName, _ProfileToWrite);
                    if (err != SystemErrorCodes.ERROR_SUCCESS)
                    {
                        String str = String.Format("Das WLAN-Datenprofil konnte nicht erzeugt werden.\n\n(Fehlercode {0})", err);
                        DlgManagerNS.MessageBox.Show(SafeOwner(), "Verbindungsassistent", str, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }
            }

        }
        #endregion

        #region TryAgain command

        /// <summary>
        /// Runs the whole transfer again, including the router lookup, WLAN API setup and progress
        /// dialog, using the same wizard data.
        /// </summary>
        internal void OnBtn_TryAgainRouterTransfer()
        {
            TransferData2Router();
        }
 
        #endregion



        #region transfer to router

        /// <summary>
        /// Looks up the router, prepares the WLAN request for the current mode, runs the matching
        /// worker under a progress dialog and fills the result texts in the view model. It returns
        /// false only when the router is no longer visible or the WLAN API can't be set up;
        /// router-side errors are reported through _retTransferErrorExists instead.
        /// </summary>
        internal bool TransferData2Router()
        {
            bool retOKFkt = true;
            // Set to error first, so an early return, a cancelled dialog or a mode that skips the
            // check all leave the page in its error state.
            _retTransferErrorExists = true;

            // get router info

            MVShared.Model.ITAHMAppModelMain appModelMain = Application.Current as MVShared.Model.ITAHMAppModelMain;
            if (appModelMain != null)
            {
                _misMain = appModelMain.GetMInfraISClientInfoMain();
                
                // The router is found again by the serial number chosen earlier, so a router that
                // has disappeared since that step is caught here.
                CMIOB_TR64Router router = _misMain.GetTR64Router4SerialNumber(param.VMDPageCnfRouterWLAN.rtrSerialnumber_Key);

                // A router that is no longer visible ends the transfer with a message that it
                // can't be reached; nothing is sent.
                if (router.Visibility == Welvetro.MInfraIS2.Info.Visibility.Visible)
                {
                    _router = router;
                }
                else
                {
                    vm.VisibilityWLANData.Value = Visibility.Collapsed;
                    vm.VisibilityBtn_TryAgain.Value = Visibility.Collapsed;
                    vm.ResultHeaderMvT.Value = vm._ResultHeaderChange;
                    vm.ResultOKMessage1ImageMvT.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.ICON_215);
                    vm.ResultOKMessage1TextMvT.Value = "Der gewählte Router ist nicht mehr erreichbar!";
                    vm.ResultOKMessage2TextMvT.Value =
                        "Die Verbindung zum Router ist unterbrochen. Die Übertragung kann nicht fortgesetzt werden.\n\n" +
                        "Bitte stellen Sie die Verbindung zum gewählten Router erneut her und beginnen Sie die Konfiguration erneut.";
                    retOKFkt = false;
                    return retOKFkt;
                }

                // The gateway of the adapter on which the router was last seen becomes the address
                // the worker talks to.
                CMIOB_Adapter[] aListArray = _misMain.GetAdapterList();
                if (aListArray != null)
                {
                    foreach (CMIOB_Adapter currA in aListArray)
                    {
                        if (currA.AdapterState == AdapterStateValues.Connected &&
                            currA.DeviceID == _router.DeviceIDAdapterLastSeen_Ref)
                        {
                            // Only the first IPv4 gateway of the matching adapter is used, and the
                            // search stops at the first connected match.
                            _GatewayIP = currA.DefaultIPGatewayIPv4[0];
                            break;
                        }
                    }
                }
            }

            // Gives the helper an owner window for any error dialogs it shows.
            _vmlWlanHelper.ParentWindow = this.SafeOwner();

            // Wifi API initialisieren

            if (param.VMDPageCnfRouterWLAN.noProfileCreation == false)
            {
                WlanApiAvailability wlanAvailability;
                SystemErrorCodes errIfIDResult;
                bool showErrorAssistant;

                // When no local profile is to be created the WLAN API isn't needed and this step
                // is skipped. On failure the wizard result tells the caller whether to start the
                // WLAN error assistant or just report an error.
                if (!_vmlWlanHelper.InitWlanApiWithErrorMsg(out wlanAvailability, out errIfIDResult, out showErrorAssistant))
                {
                    if (showErrorAssistant)
                    {
                        param.Result = WizConnectionResult.StartErrorAssistanceOnWLANError;
                    }
                    else
                    {
                        param.Result = WizConnectionResult.Error;
                    }
                    return false;
                }
            }

            // A new request is built on each transfer, so Try Again doesn't carry over settings
            // from the previous attempt.
            _setWLANData = new TWLANTransferConfigData();

            {
                // Set here for both branches; the edit and switch branches set it again as well.
                _setWLANData.m_RouterConfigPwd = param.VMDPageCnfRouterWLAN.rtrConfigPwd;

                // Edit sends SSID, beacon type, advertisement, security and enable state; any
                // other mode only sends the enable flag.
                if (param.pageCnfTR64RouterConfigMode == PageCnfTR64RouterConfigMode.Edit)
                {
                    _setWLANData.m_RTR_CONFIG_ACTIONS =
                        E_TRT_CONFIG_ACTIONS.RTR_CFG_ACTION_ENABLE |
                        E_TRT_CONFIG_ACTIONS.RTR_CFG_ACTION_BEACON_TYPE |
                        E_TRT_CONFIG_ACTIONS.RTR_CFG_ACTION_BEACON_ADVERTISEMENT |
                        E_TRT_CONFIG_ACTIONS.RTR_CFG_ACTION_SECURITY_PROPERTIES |
                        E_TRT_CONFIG_ACTIONS.RTR_CFG_ACTION_SSID;

                    _setWLANData.m_Enable = true;

                    bool setEncrypt = true;
                    String encTypeStr = "Keine Verschlüsselung";

                    // Maps the chosen encryption to a router beacon type and a display label.
                    // Example: WPA2 gives RTR2_WLAN_BCT_WPA2ONLY and "WPA2" and keeps setEncrypt
                    // true, so the key and its action flag are added below. An unknown type is
                    // treated as no encryption.
                    switch (param.VMDPageCnfRouterWLAN.EncTypeSel.Value.EncType)
                    {
                        default:
                        case WLanBssidFlatEncType.None:
                            _setWLANData.m_BeaconType = E_WLAN_BEACON_TYPE.RTR2_WLAN_BCT_NONE;
                            encTypeStr = "Keine Verschlüsselung";
                            setEncrypt = false;
                            break;

                        case WLanBssidFlatEncType.Wep:
                            _setWLANData.m_BeaconType = E_WLAN_BEACON_TYPE.RTR2_WLAN_BCT_BASIC;
                            encTypeStr = "WEP";
                            break;

                        case WLanBssidFlatEncType.Wpa:
                            _setWLANData.m_BeaconType = E_WLAN_BEACON_TYPE.RTR2_WLAN_BCT_WPAEITHER;
                            encTypeStr = "WPA";
                            break;

                        case WLanBssidFlatEncType.Wpa2:
                            _setWLANData.m_BeaconType = E_WLAN_BEACON_TYPE.RTR2_WLAN_BCT_WPA2ONLY;
                            encTypeStr = "WPA2";
                            break;
                    }

                    // The router advertises the SSID exactly when the user did not ask to hide it.
                    _setWLANData.m_BeaconAdvertisement = !param.VMDPageCnfRouterWLAN.HideSsid.Value;

                    // With no encryption the key is neither set nor flagged, so the router doesn't
                    // get a key change.
                    if (setEncrypt)
                    {
                        _setWLANData.m_EncryptionKey = param.VMDPageCnfRouterWLAN.rtrWLANEncrKey;
                        _setWLANData.m_RTR_CONFIG_ACTIONS |= E_TRT_CONFIG_ACTIONS.RTR_CFG_ACTION_ENCRYPTION_KEY;
                    }

                    _setWLANData.m_RouterConfigPwd = param.VMDPageCnfRouterWLAN.rtrConfigPwd;
                    _setWLANData.m_SSID = param.VMDPageCnfRouterWLAN.Ssid.Value;

                    // The dialog is owned by the page manager's window and can be cancelled in
                    // edit mode.
                    DlgTProgress dlg = new DlgTProgress();
                    HelperWindow.SetWndOwnerSafe(dlg, _PM.wndOwnable);
                    dlg.DialogText = "Informationen werden übertragen ...";
                    dlg.CancelAllowed = true;
                    DlgProgressSettings ps = new DlgProgressSettings();
                    ps.StartIncValue = 0;
                    ps.EndIncValue = 100;
                    // RunWorkerThread runs the edit worker, with ps passed on as the worker's
                    // argument, and returns once the worker has finished or been cancelled.
                    dlg.RunWorkerThread(ps, DlgProgressWorkerThreadEdit);

                    // After a cancel no result is evaluated, so _retTransferErrorExists stays true
                    // and no result texts are changed.
                    if (!dlg.Cancelled)
                    {
                        // Asks for fresh extended router data before the result is shown.
                        _misMain.ForceRtrExtData(_router.DeviceIDAdapterLastSeen_Ref);

                        String errStr;
                        // Turns the router's reply into an error flag and message; the flag also
                        // decides what OnShowPage offers.
                        _retTransferErrorExists = Check4ErrorResults(out errStr);


                        if (param.pageCnfTR64RouterConfigMode == PageCnfTR64RouterConfigMode.Edit)
                        {
                            if (!_retTransferErrorExists)
                            {
                                vm.ResultHeaderMvT.Value = vm._ResultHeaderChange;
                                vm.VisibilityBtn_TryAgain.Value = Visibility.Collapsed;
                                vm.VisibilityWLANData.Value = Visibility.Visible;
                                vm.ResultOKMessage1ImageMvT.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.ICON_227);
                                vm.ResultOKMessage1TextMvT.Value =
                                      "Im Router und auf Ihrem Computer wurden erfolgreich folgende Daten übernommen:";
                                vm.SSIDMvT.Value = param.VMDPageCnfRouterWLAN.Ssid.Value;
                                vm.EncryptiontypeMvT.Value = encTypeStr;
                                vm.NetKeyMvT.Value = param.VMDPageCnfRouterWLAN.rtrWLANEncrKey;

                                // For WEP the stored key is hex. When the user typed it as ASCII
                                // it is converted back for display, so the result shows the key in
                                // the form it was entered.
                                if (param.VMDPageCnfRouterWLAN.EncTypeSel.Value.EncType == WLanBssidFlatEncType.Wep)
                                {
                                    if (param.VMDPageCnfRouterWLAN.rtrWLANEncrKeyUserInputIsAscii)
                                    {
                                        vm.NetKeyMvT.Value = WlanKeyConverterValidator.HexToAscii(param.VMDPageCnfRouterWLAN.rtrWLANEncrKey);
                                    }
                                    else
                                    {
                                        vm.NetKeyMvT.Value = param.VMDPageCnfRouterWLAN.rtrWLANEncrKey;
                                    }
                                }

                                vm.ResultOKMessage2TextMvT.Value =
                                    "Damit weitere Geräte, die dieses Funknetzwerk (WLAN) benutzen, " +
                                    "dies weiterhin können, müssen Sie nun diese Zugangsdaten in den entsprechenden " +
                                    "Geräten ändern. Dazu können Sie die Ex- und Importfunktion des Netzmanagers verwenden.";
                                vm.ResultOKMessage2ImageMvT.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.ICON_209);

                                // save profile

                                if (param.VMDPageCnfRouterWLAN.noProfileCreation == false)
                                {
                                    SystemErrorCodes errIfIDResult;
                                    WlanReasonCode reasonCode;

                                    // Saves a matching WLAN profile on this computer, using the
                                    // SSID for both name arguments and the unencoded key. The
                                    // error outputs are not evaluated here.
                                    _vmlWlanHelper.SaveProfileWithErrorMsg(
                                            param.VMDPageCnfRouterWLAN.newProfileCreation,
                                            param.VMDPageCnfRouterWLAN.interfaceGuid,
                                            param.VMDPageCnfRouterWLAN.Ssid.Value,
                                            String.Empty,
                                            param.VMDPageCnfRouterWLAN.Ssid.Value,
                                            param.VMDPageCnfRouterWLAN.rtrWLANEncrKey,
                                            param.VMDPageCnfRouterWLAN.EncTypeSel.Value.EncType,
                                            true,
                                            param.VMDPageCnfRouterWLAN.HideSsid.Value,
                                            out errIfIDResult,
                                            out reasonCode
                                    );
                                }

                            }
                            else
                            {
                                // On failure the WLAN data block is hidden and the specific reason
                                // from Check4ErrorResults is shown, followed by a hint to go back
                                // and check the input.
                                vm.VisibilityWLANData.Value = Visibility.Collapsed;
                                vm.ResultHeaderMvT.Value = vm._ResultHeaderChange;
                                vm.ResultOKMessage1ImageMvT.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.ICON_215);
                                vm.ResultOKMessage1TextMvT.Value = "Während der Übertragung ist ein Fehler aufgetreten.";
                                vm.ResultOKMessage2TextMvT.Value = errStr + "\n\n" +
                                    "Falls der Fehler bestehen bleibt, gehen Sie zurück und prüfen Sie Ihre Eingaben.";
                            }
                        }
                    }

                }
                else
                {
                    // Switching only touches the enable state; SSID, key and security on the
                    // router stay as they are.
                    _setWLANData.m_RTR_CONFIG_ACTIONS = E_TRT_CONFIG_ACTIONS.RTR_CFG_ACTION_ENABLE;

                    DlgTProgress dlg = new DlgTProgress();
                    HelperWindow.SetWndOwnerSafe(dlg, _PM.wndOwnable);
                    // Switching can't be cancelled, so the result is evaluated once the worker
                    // returns.
                    dlg.CancelAllowed = false;
                    DlgProgressSettings ps = new DlgProgressSettings();
                    ps.StartIncValue = 0;
                    ps.EndIncValue = 100;

                    _setWLANData.m_RouterConfigPwd = param.VMDPageCnfRouterWLAN.rtrConfigPwd; 

                    // The direction of the switch comes from the wizard mode and sets both
                    // m_Enable and the dialog text.
                    if (param.pageCnfTR64RouterConfigMode == PageCnfTR64RouterConfigMode.SwitchOFF)
                    {
                        _setWLANData.m_Enable = false;
                        dlg.DialogText = "Das Funknetzwerk (WLAN) wird im Router ausgeschaltet...";
                    }
                    else
                    if (param.pageCnfTR64RouterConfigMode == PageCnfTR64RouterConfigMode.SwitchON)
                    {
                        _setWLANData.m_Enable = true;
                        dlg.DialogText = "Das Funknetzwerk (WLAN) wird im Router aktiviert...";
                    }

                    // Runs the switch worker; the dialog returns once it has finished.
                    dlg.RunWorkerThread(ps, DlgProgressWorkerThreadSwitchONOFF);

                    if (!dlg.Cancelled)
                    {
                        String errStr;
                        // Switch mode uses the same error mapping as edit, so the same messages
                        // and Try Again rules apply.
                        _retTransferErrorExists = Check4ErrorResults(out errStr);

                        if (param.pageCnfTR64RouterConfigMode == PageCnfTR64RouterConfigMode.SwitchOFF)
                        {
                            if (!_retTransferErrorExists)
                            {
                                vm.VisibilityBtn_TryAgain.Value = Visibility.Collapsed;
                                vm.VisibilityWLANData.Value = Visibility.Collapsed;
                                vm.ResultHeaderMvT.Value = vm._ResultHeaderOFF;
                                vm.ResultOKMessage1ImageMvT.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.ICON_227);
                                // The SSID shown comes from the router's status data, not from the
                                // wizard input, since switching doesn't change the SSID.
                                vm.ResultOKMessage1TextMvT.Value = "Das Funknetzwerk (WLAN) \"" + _router.StatusExtData.WLANSSID + "\" wurde erfolgreich abgeschaltet.";
                                vm.ResultOKMessage2TextMvT.Value = "";
                            }
                            else
                            {
                                vm.VisibilityWLANData.Value = Visibility.Collapsed;
                                vm.ResultHeaderMvT.Value = vm._ResultHeaderOFF;
                                vm.ResultOKMessage1ImageMvT.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.ICON_215);
                                vm.ResultOKMessage1TextMvT.Value = "Beim Versuch das Funknetzwerk (WLAN) \"" + _router.StatusExtData.WLANSSID + "\" abzuschalten ist ein Fehler aufgetreten.";
                                vm.ResultOKMessage2TextMvT.Value = errStr;
                            }
                        }
                        else
                        if (param.pageCnfTR64RouterConfigMode == PageCnfTR64RouterConfigMode.SwitchON)
                        {
                            if (!_retTransferErrorExists)
                            {
                                vm.VisibilityBtn_TryAgain.Value = Visibility.Collapsed;
                                vm.VisibilityWLANData.Value = Visibility.Collapsed;
                                vm.ResultHeaderMvT.Value = vm._ResultHeaderON;
                                vm.ResultOKMessage1ImageMvT.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.ICON_227);
                                vm.ResultOKMessage1TextMvT.Value = "Das Funknetzwerk (WLAN) \"" + _router.StatusExtData.WLANSSID + "\" wurde erfolgreich aktiviert.";
                                vm.ResultOKMessage2TextMvT.Value = "";
                            }
                            else
                            {
                                vm.VisibilityWLANData.Value = Visibility.Collapsed;
                                vm.ResultHeaderMvT.Value = vm._ResultHeaderON;
                                vm.ResultOKMessage1ImageMvT.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.ICON_215);
                                vm.ResultOKMessage1TextMvT.Value = "Beim Versuch das Funknetzwerk (WLAN) \"" + _router.StatusExtData.WLANSSID + "\" zu aktivieren ist ein Fehler aufgetreten.";
                                vm.ResultOKMessage2TextMvT.Value = errStr;
                            }
                        }

                        // After a switch, the router's extended data is refreshed through the
                        // connected adapter it was last seen on, so the WLAN state shown elsewhere
                        // is updated; nothing is refreshed when no connected adapter matches.
                        CMIOB_Adapter[] aListArray = _misMain.GetAdapterList();
                        if (aListArray != null)
                        {
                            foreach (CMIOB_Adapter currA in aListArray)
                            {
                                if (currA.AdapterState == AdapterStateValues.Connected &&
                                    currA.DeviceID == _router.DeviceIDAdapterLastSeen_Ref)
                                {
                                    _misMain.ForceRtrExtData(currA.DeviceID);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return retOKFkt;
        }
        #endregion
    }
    #endregion
}
