/*
 * Drives one wizard page that configures a router's wireless network: the user sets SSID,
 * visibility, encryption and key, the input is validated and sent to the router, and it is then
 * saved as a WLAN profile on the PC. OnInitPage creates the transfer data and WLAN helper;
 * OnSetActive opens the WLAN API, finds the router by serial number and fills the encryption list;
 * OnKillActive clears that state again. OnNext and OnFinish call ApplyChanges, which asks for the
 * router password and runs DlgProgressWorkerThread in a progress dialog. The worker calls the
 * router proxy, whose step callbacks arrive in OnRtrProxyWLANSetData and leave the last result for
 * ApplyChanges to judge. Commands import settings from a profile file and generate random SSIDs
 * and keys.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Security.Cryptography;

using System.Diagnostics;

using Welvetro.RtrAgent;
using DlgManagerNS;
using MWindowsFormsHlp;
using DlgMisc;

using MCommon.Router;
using Welvetro.MInfraIS2.Info;
using MVShared.Model;

using Welvetro.MSystemHlp.WLAN;
using Welvetro.MSystemHlp.OS;
using MCommon.Helper;
using MVShared.View.ValueConverter;

using WizConnectionNS.Shared.MView;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using FENLENOR;

using MessageBox = DlgManagerNS.MessageBox;
using WLanBssidFlatEncType = MCommon.Helper.WlanHelper.WLanBssidFlatEncType;

namespace WizConnectionNS.Pages.PageCnfRouterWLAN
{
	/// <summary>
	/// ViewModel object for the PageView
	/// </summary>
	public class VMLPageCnfRouterWLAN : VMLPageBaseEx<VMPageCnfRouterWLAN, WizConnectionParameter>
    {
        /// <summary>
        /// Display name of the router model, filled in OnSetActive and inserted into the page title
        /// and the password prompt.
        /// </summary>
        string _ModelName = string.Empty;
        /// <summary>
        /// Router proxy created lazily by the worker thread and dropped again at the end of each
        /// run and in OnKillActive.
        /// </summary>
        TRtrProxy           _rtrproxy;
        /// <summary>
        /// Settings and action flags sent to the router. Validation fills SSID, beacon type and
        /// key; ApplyChanges fills the action flags, enable state and password. OnKillActive and
        /// OnCleanupPage set it to null, and ApplyChanges, validation and profile creation return
        /// early while it is null.
        /// </summary>
        TWLANTransferConfigData _newRouterWlanData;

        ITAHMAppModelMain _lorravexAppModelMain;
        MCommon.MInfraISClientInfoMain  _misMain;
        CMIOB_TR64Router                   _router;

        /// <summary>
        /// True only while SetWLANConfigData runs on the worker, so the callback reports progress
        /// just during the transfer.
        /// </summary>
        bool                            _WorkerActive = false;
        /// <summary>
        /// Worker taken from the DoWork sender; the callback uses it to report step texts to the
        /// progress dialog.
        /// </summary>
        BackgroundWorker                _worker = null;
        /// <summary>
        /// Last event args delivered by the router agent; once the worker is done, ApplyChanges
        /// reads their action result to decide between success and an error message.
        /// </summary>
        TRtrAgentSetWLANConfigEventArgs _SetWLANConfigCBData = null;
        string _dlgTitle = "Verbindungsassistent";
        WlanObleNorProfile _ExportWlanRouterXMLProfile = null;

        VMLWlanHelper _vmlWlanHelper;
        /// <summary>
        /// Set in OnSetActive when the router is reached over WLAN; it picks the subtitle ending
        /// and the success message that says the current connection was broken by the change.
        /// </summary>
        bool _configStartedViaWLanConnection = false;


		#region Function Handlers

        /// <summary>
        /// This override and the ones after it through OnBack only forward to the matching
        /// PageCalled method of the base class, passing this page.
        /// </summary>
        public override void OnShowPage()
        {
            base.PageCalledOnShowPage(this);
        }

        public override void OnHidePage()
        {
            base.PageCalledOnHidePage(this);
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
        public override bool OnBack()
        {
            return base.PageCalledOnBack(this);
        }



        public override void OnInitPage()
        {
            base.OnInitPage();

            // The infrastructure info main is fetched only when the application object implements
            // this interface; otherwise _misMain stays null.
            _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;

            if (_lorravexAppModelMain != null)
            {
                _misMain = _lorravexAppModelMain.GetMInfraISClientInfoMain();
            }
            // The transfer data is created here and again on each activation, and ApplyChanges
            // refuses to run once it has been cleared.
            _newRouterWlanData = new TWLANTransferConfigData();
            _ExportWlanRouterXMLProfile = new WlanObleNorProfile();
            _vmlWlanHelper = new VMLWlanHelper();
            
            base.PageCalledOnInitPage(this);

        }


        public override bool OnSetActive()
        {

            // A last-page button is shown when the wizard was started directly for this
            // configuration, a next button when this page is one step of a longer run.
            if (base.param._startMode == WizConnectionStartMode.CnfRouterWLAN)
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.ButtonLast);
            else 
                _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.ButtonNext);

            // OnKillActive clears the transfer data, so a page shown again gets a fresh object
            // here.
            if (_newRouterWlanData == null)
                _newRouterWlanData = new TWLANTransferConfigData();

            // The page data comes from the wizard parameter; the password box is bound to its
            // secret holder, and DelayedInit runs only after both are set.
            base.vm.VMDPageCnfRouterWLAN = base.param.VMDPageCnfRouterWLAN;
            base.vm.PasswordBoxDB = base.param.VMDPageCnfRouterWLAN.InOutSecret;
            base.vm.DelayedInit();

            string dlgText;

            // Without page data nothing can be edited, so the page reports an internal error and
            // refuses activation.
            if (base.vm.VMDPageCnfRouterWLAN == null)
            {
                dlgText = "Interner Programmfehler: Die Seite wurde ohne Parametervorgabe aufgerufen.\n\n" +
                                 "Sollte der Fehler wiederholt auch nach Neustart Ihres Computers auftreten, " +
                                 "prüfen Sie, ob ein Update auf eine neuere Version vorliegt oder installieren Sie die Software neu.";

                MessageBox.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Error);


                return false;
            }

            _vmlWlanHelper.ParentWindow = base.SafeOwner();

            WlanApiAvailability wlanApiAvailability;
            SystemErrorCodes returnCode;
            bool showUserReturnCode;

            // The WLAN API opened here is closed again in OnKillActive.
            bool WLanAvailable = _vmlWlanHelper.InitWlanApiWithErrorMsg(out wlanApiAvailability, out returnCode, out showUserReturnCode);

            // When the API cannot be used, the page stores an error for the view and sets the
            // wizard result: the assistance result if the helper asked for the return code to be
            // shown to the user, a plain error otherwise. Activation then fails.
            if (!WLanAvailable)
            { 
                base.vm.VMDPageCnfRouterWLAN.Error = base.vm.VMDPageCnfRouterWLAN.Match4(wlanApiAvailability, CnfWLANErrorHelper.CnfWLANErrorCode.WLAN_NotAvailable);
                if (showUserReturnCode)
                    base.param.Result = WizConnectionResult.StartErrorAssistanceOnWLANError;
                else
                    base.param.Result = WizConnectionResult.Error;

                return false;
            }

            // Hooks the view model's handler to changes of the enable switch.
            base.vm.VMDPageCnfRouterWLAN.EnableWlan.PropertyChanged += new PropertyChangedEventHandler(base.vm.EnableWLan_PropertyChanged);

            // The router is looked up by serial number on each activation; if it is gone, not
            // signalled or not shown, the user gets a message and the page does not become active.
            _router = null;
            if (_misMain != null)
                _router = _misMain.GetTR64Router4SerialNumber(this.param.VMDPageCnfRouterWLAN.rtrSerialnumber_Key);

            if ((_router == null) || !_router.isSignaled || _router.Visibility != Welvetro.MInfraIS2.Info.Visibility.vbShown)
            {
                dlgText = "Der gewählte Router wurde nicht mehr erkannt.\n\n" +
                                 "Bitte prüfen Sie die Verbindungen und das Gerät.";

                MessageBox.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Error);

                return false;
            }

            // The converter's name for the router type is preferred; the model name reported by
            // the device is used when the converter returns null.
            _ModelName = ConverterNetworkDevice2RouterImageDescription.RouterModelType2Name(_router.RouterType);
            if (_ModelName == null)
            {
                _ModelName = _router.Modelname;
            }
            base.PageStackTitle = GetResourceString("StackTitle");
            base.vm.Title.Value = String.Format(GetResourceString("Title"), _ModelName);

            base.vm.SubTitle.Value = "Ihre Eingaben werden gleichzeitig im Router und auf Ihrem PC gespeichert";
            // Decides whether the PC talks to the router over WLAN; the subtitle then ends with a
            // period, otherwise with a note that the user can keep browsing.
            _configStartedViaWLanConnection = _misMain.IsTR64RouterConnectedViaWLAN(_router);

            if (_configStartedViaWLanConnection)
                base.vm.SubTitle.Value += ".";
            else
                base.vm.SubTitle.Value += ", damit Sie direkt weitersurfen können.";



            // Rebuilds the encryption choices on every activation in the order WPA2, WPA, WEP,
            // none, with WPA2 preselected.
            base.vm.EncTypeList.Clear();
            VMDWlanEncType encTypeVMData;

            encTypeVMData = new VMDWlanEncType();
            encTypeVMData.EncType = WLanBssidFlatEncType.WPA2_PSK;
            base.vm.EncTypeList.Add(encTypeVMData);
            base.vm.VMDPageCnfRouterWLAN.EncTypeSel.Value = encTypeVMData;

            encTypeVMData = new VMDWlanEncType();
            encTypeVMData.EncType = WLanBssidFlatEncType.WPA_PSK;
            base.vm.EncTypeList.Add(encTypeVMData);

            encTypeVMData = new VMDWlanEncType();
            encTypeVMData.EncType = WLanBssidFlatEncType.WEP;
            base.vm.EncTypeList.Add(encTypeVMData);

            encTypeVMData = new VMDWlanEncType();
            encTypeVMData.EncType = WLanBssidFlatEncType.NoAuth;
            base.vm.EncTypeList.Add(encTypeVMData);

            return base.PageCalledOnSetActive(this);
        }

        /// <summary>
        /// Drops the per-activation router, proxy and transfer data and closes the WLAN API;
        /// afterwards ApplyChanges returns false until OnSetActive runs again.
        /// </summary>
        public override bool OnKillActive()
        {
            _rtrproxy = null;
            _newRouterWlanData = null;
            _router = null;
            _vmlWlanHelper.CloseWlanApi();

            return base.PageCalledOnKillActive(this);
        }

        /// <summary>
        /// Releases the references made in OnInitPage before the base cleanup runs.
        /// </summary>
        public override void OnCleanupPage()
        {
            _lorravexAppModelMain = null;
            _misMain = null;
            _newRouterWlanData = null;
            _ExportWlanRouterXMLProfile = null;
            _vmlWlanHelper = null;

            base.PageCalledOnCleanupPage(this);
        }
#endregion // Function Handlers

        /// <summary>
        /// Moving on is allowed only when ApplyChanges has transferred the settings; otherwise the
        /// page stays.
        /// </summary>
        public override bool OnNext()
        {
            if (!this.ApplyChanges())
                return false;

            return base.PageCalledOnNext(this);
        }

        /// <summary>
        /// Same gate as OnNext, for the finish button.
        /// </summary>
        public override bool OnFinish()
        {


            if (!this.ApplyChanges())
                return false;

            return base.PageCalledOnFinish(this);
        }
        
        #region ApplyChanges
        /// <summary>
        /// Validates the input, checks the PC for an existing profile or a WLAN adapter, asks for
        /// the router password, sends the settings in a progress dialog and, on success, saves a
        /// matching profile. Returns true only when the router reported Success; refusal,
        /// cancellation, failed validation or a failed transfer return false so the wizard stays on
        /// the page.
        /// </summary>
        internal bool ApplyChanges()
        {
            bool ret = false;

            // Stays true unless a profile for the SSID already exists; then the save call updates
            // that profile on its adapter.
            bool createNewProfile = true;
            Guid existingAdapterGUID = new Guid();

            string dlgText;

            // Missing view data or cleared transfer data end the method without any message.
            if ((vm == null) || (this.param == null) || (this.param.VMDPageCnfRouterWLAN == null) || (this.vm.VMDPageCnfRouterWLAN == null) || (this.vm.VMDPageCnfRouterWLAN.EncTypeSel == null) || (_newRouterWlanData == null))
                return false;

            string netzwerkschluessel = String.Empty;

            bool noWlanAdapterWarningDisplayed = false;


            // The PC-side checks and the full set of router actions apply only when WLAN is to be
            // enabled.
            if (base.param.VMDPageCnfRouterWLAN.EnableWlan.Value)
            {
                // Validation also copies SSID, beacon type and key into the transfer data and
                // returns the key to store on the PC.
                if (!ValidateInputWithErrMsgBoxCreateOutput(ref netzwerkschluessel))
                    return false;

                // Looks the SSID up among the PC's profiles; if one exists, the user must agree to
                // change it, and its adapter is reused.
                CMIOB_WLanProfile existingWlanProfile = _misMain.GetWLanProfile4Ssid(base.param.VMDPageCnfRouterWLAN.Ssid.Value, true);

                if (existingWlanProfile != null)
                {
                    dlgText = String.Format("Für den gewählten Netzwerknamen \"{0}\" existiert bereits ein WLAN Verbindungsprofil auf Ihrem Rechner.\n\nWollen Sie die vorhandenen Verbindungseinstellung entsprechend Ihrer Eingaben ändern?", base.param.VMDPageCnfRouterWLAN.Ssid.Value);

                    if (MessageBox.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                        return false;
                    createNewProfile = false;
                    existingAdapterGUID = existingWlanProfile.DeviceGUID;

                }
                else
                {
                    // With no existing profile the first WLAN interface is used. A null list means
                    // no adapter: the user may still send the settings, but no profile is saved
                    // afterwards. If the first entry is null the adapter GUID stays empty.
                    VMDWlanInterface[] wlanInterfaces = null;
                    bool reportReturnCode = createNewProfile;
                    string reportText = string.Empty;

                    wlanInterfaces = _vmlWlanHelper.GetWlanInterfacesWithoutErrorMsg(reportText, reportReturnCode);

                    if (wlanInterfaces == null)
                    {
                        dlgText = String.Format("Es wurde kein WLAN Adapter erkannt. Es kann kein WLAN Verbindungsprofil ohne WLAN Adapter gespeichert werden.\n\nSie können hier mit <Nein> abbrechen und einen WLAN Adapter bereitstellen.\n\nWollen Sie Ihre Einstellungen ohne Verbindungsprofil Erstellung zum Router übertragen?");

                        if (MessageBox.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                            return false;

                        noWlanAdapterWarningDisplayed = true;

                    }
                    else if (wlanInterfaces[0] != null)
                    { 
                        existingAdapterGUID = wlanInterfaces[0].InterfaceGuid.Value;
                    }
                }


                // Enabling sends beacon type, SSID, keys, visibility, enable state and the
                // finishing step; disabling, in the else branch, sends only the enable state and
                // the finishing step.
                this._newRouterWlanData.m_RTR_CONFIG_ACTIONS = E_TRT_CONFIG_ACTIONS.BeaconType | E_TRT_CONFIG_ACTIONS.SSID | E_TRT_CONFIG_ACTIONS.SecurityKeys | E_TRT_CONFIG_ACTIONS.BeaconAdvertisement | E_TRT_CONFIG_ACTIONS.Enable | E_TRT_CONFIG_ACTIONS.ConfigurationFinished;

                this._newRouterWlanData.m_Enable = true;
                // The router advertises the network unless the user chose to hide the SSID.
                this._newRouterWlanData.m_BeaconAdvertisement = !base.param.VMDPageCnfRouterWLAN.HideSsid.Value;
            }
            else
            {
                // complete WLan Configuration
                _newRouterWlanData.m_Enable = false;
                _newRouterWlanData.m_RTR_CONFIG_ACTIONS = E_TRT_CONFIG_ACTIONS.Enable | E_TRT_CONFIG_ACTIONS.ConfigurationFinished;
            } 

 


            dlgText = String.Format("Um die Daten zu übernehmen, geben Sie hier das Gerätepasswort Ihres {0} Routers ein.\nDas Gerätepasswort finden Sie auf der Rückseite Ihres Gerätes oder im Benutzerhandbuch.", _ModelName);
            // The password goes straight into the transfer data; closing the dialog with anything
            // but OK aborts before the router is contacted.
            if (DlgPassword.Show(base.SafeOwner(), "Passworteingabe", dlgText, out _newRouterWlanData.m_RouterConfigPwd) != DlgPasswordResult.OK)
                return false;
            


            // The progress dialog runs DlgProgressWorkerThread in the background, lets the user
            // cancel and uses a range of 0 to 100.
            DlgTProgress _dlgProgress = new DlgTProgress();
            _dlgProgress.SetWndOwnerSafe(this._PM.wndOwnable);

            _dlgProgress.DialogText = "Informationen werden übertragen ...";
            _dlgProgress.CancelAllowed = true;

            DlgProgressSettings dlgProgressSettings = new DlgProgressSettings();
            dlgProgressSettings.StartIncValue = 0;
            dlgProgressSettings.EndIncValue = 100;


            _dlgProgress.RunWorkerThread(dlgProgressSettings, DlgProgressWorkerThread );

            // The result is read from the callback data right after RunWorkerThread returns, so
            // the checks below depend on the worker having finished by then. A cancelled dialog
            // returns false with no message.
            if (!_dlgProgress.Cancelled)
            {
                dlgText = String.Empty; 
                // Stays true for results that need the error box: missing callback data or action
                // result, Failure, InvalidPassword and any result not listed. Success, WLANFailure
                // and Cancelled clear it.
                bool bRCodeInvalid = true;
                CTOTR64ActionResult actionRes = null;

                if (_SetWLANConfigCBData != null)
                {
                    actionRes = _SetWLANConfigCBData.m_retTActionResultSetWLANConfigResult;

                    if (actionRes != null)
                    {
                        switch (actionRes.eResult)
                        {
                            case CTOTR64ActionResult.E_ACTIONRESULT.Success:
                                {
                                    bRCodeInvalid = false;
                                    ret = true;
                                    break;
                                }
                            case CTOTR64ActionResult.E_ACTIONRESULT.Failure:
                                {
                                    // Failure codes 800, 804 and 805 each get their own text on
                                    // why the router refused; other codes leave the text empty so
                                    // the generic message below is used.
                                    if (actionRes.ulTR64Errorcode == 800)
                                    {
                                        dlgText = String.Format("Die Übertragung wurde abgewiesen, weil gerade die Router-Konfiguration in einem Browser Fenster auf diesem oder von einem anderen PC geöffnet ist.\n\nBeenden Sie die gerade aktive Browser-Konfiguration." +
                                            "Schliessen Sie dieses Fenster mit \"OK\" und starten Sie die Übertragung im nächsten Fenster mit \"Übernehmen\" erneut.");
                                    }
                                    else if (actionRes.ulTR64Errorcode == 804)
                                    {
                                        dlgText = String.Format("Die Übertragung wurde abgewiesen, weil gerade eine automatische Router-Konfiguration aktiv ist.\n\nBitte warten Sie einige Minuten und versuchen es dann noch einmal." +
                                            "Schliessen Sie dieses Fenster mit \"OK\" und starten Sie die Übertragung im nächsten Fenster mit \"Übernehmen\" erneut.");

                                    }
                                    else if (actionRes.ulTR64Errorcode == 805)
                                    {
                                        dlgText = String.Format("Die Übertragung wurde abgewiesen, weil gerade eine andere Router-Konfiguration durchgeführt wird.\n\nBitte warten Sie einen Moment und versuchen es dann noch einmal." +
                                            "Schliessen Sie dieses Fenster mit \"OK\" und starten Sie die Übertragung im nächsten Fenster mit \"Übernehmen\" erneut.");
                                    }
                                    break;
                                }
                            case CTOTR64ActionResult.E_ACTIONRESULT.InvalidPassword:
                                {
                                    dlgText = String.Format("Das eingegebene Gerätepasswort wurde nicht aktzeptiert.\n\nSchliessen Sie dieses Fenster mit \"OK\" und starten Sie die Übertragung im nächsten Fenster mit \"Übernehmen\" erneut.");
                                    break;
                                }

                            // A WLAN failure shows no box here; it only marks the error type in
                            // the callback data.
                            case CTOTR64ActionResult.E_ACTIONRESULT.WLANFailure:
                                {
                                    bRCodeInvalid = false;
                                    _SetWLANConfigCBData.m_retErrorType = ErrorType.WLanError;
                                    break;
                                }

                            case CTOTR64ActionResult.E_ACTIONRESULT.Cancelled:
                                {
                                    bRCodeInvalid = false;
                                    break;
                                }

                        }
                    }


                }

                if (bRCodeInvalid)
                {
                    // The generic text shows the router's error code and description; with no
                    // action result they become 0 and an empty string, giving "Fehlercode 0 - ".
                    if (String.IsNullOrEmpty(dlgText))
                    {
                        dlgText = String.Format("Die Übertragung ist fehlgeschlagen.\n\nEventuell ist der Router nicht mehr erreichbar.\n\nFehlercode {0} - {1}\nSchliessen Sie dieses Fenster mit \"OK\" und starten Sie die Übertragung im nächsten Fenster mit \"Übernehmen\" erneut.", (actionRes != null ? actionRes.ulTR64Errorcode : 0), (actionRes != null && actionRes.strTR64Errordescription != null ? actionRes.strTR64Errordescription : string.Empty));
                    }

                    MessageBox.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                

                if ( ret )
                {



                    // Builds the PC-side profile passed to the result dialogs; it is null when
                    // WLAN was switched off. It runs validation again, which refills the transfer
                    // data from the current input.
                    WlanObleNorProfile wlo = CreateWlanObleNorProfile();

                    // Three outcomes: no adapter was found, so only the success is shown; WLAN
                    // enabled, so the user is asked about automatic connection and a profile is
                    // saved; WLAN disabled, so the user learns the radio was switched off.
                    if (noWlanAdapterWarningDisplayed)
                    {
                        dlgText = String.Format("Die Übertragung Ihrer Einstellungen zum Router wurde erfolgreich abgeschlossen.");
                        DlgMessageRouterCnfWLAN.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Information, wlo);

                    }
                    else if (base.param.VMDPageCnfRouterWLAN.EnableWlan.Value)
                    {
                        bool createWlanProfile = false;

                        // The two messages differ only in saying that the current WLAN connection
                        // was broken by the change.
                        if (_configStartedViaWLanConnection)
                        {
                            dlgText = String.Format("Die Übertragung war erfolgreich, die bestehende WLAN Verbindung wurde durch die Änderung unterbrochen.\n\nAuf Ihrem PC wird nun ein den neuen Einstellungen entsprechendes WLAN Verbindungsprofil mit dem Namen \"{0}\" erstellt.\n\nSoll sich dieser PC zukünftig automatisch mit den neuen Einstellungen mit dem Router verbinden?", base.param.VMDPageCnfRouterWLAN.Ssid.Value);

                            if (DlgMessageRouterCnfWLAN.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.YesNo, MessageBoxImage.Question, wlo) == MessageBoxResult.Yes)
                                createWlanProfile = true;
                        }
                        else
                        {
                            dlgText = String.Format("Die Übertragung war erfolgreich \n\nAuf Ihrem PC wird nun ein den neuen Einstellungen entsprechendes WLAN Verbindungsprofil mit dem Namen \"{0}\" erstellt.\n\nSoll sich dieser PC zukünftig automatisch mit den neuen Einstellungen mit dem Router verbinden?", base.param.VMDPageCnfRouterWLAN.Ssid.Value);

                            if (DlgMessageRouterCnfWLAN.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.YesNo, MessageBoxImage.Question, wlo) == MessageBoxResult.Yes)
                                createWlanProfile = true;
                        }

                        SystemErrorCodes processResult;
                        WlanReasonCode wlanReasonCode;

                        // The save runs whatever the answer; the answer is passed as
                        // createWlanProfile together with createNewProfile and the adapter GUID
                        // chosen earlier. The SSID is passed twice, and the key is the one
                        // returned by validation, in hex form for WEP.
                        _vmlWlanHelper.SaveProfileWithErrorMsg(createNewProfile, existingAdapterGUID, base.param.VMDPageCnfRouterWLAN.Ssid.Value, String.Empty, base.param.VMDPageCnfRouterWLAN.Ssid.Value, netzwerkschluessel, base.vm.VMDPageCnfRouterWLAN.EncTypeSel.Value.EncType, createWlanProfile, base.param.VMDPageCnfRouterWLAN.HideSsid.Value, out processResult, out wlanReasonCode);
                    }
                    else
                    {
                        dlgText = String.Format("Die Übertragung war erfolgreich, das Funknetzwerk im Router wurde ausgeschaltet.");

                        DlgMessageRouterCnfWLAN.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Information, wlo);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Copies SSID, beacon type and key from the input into the transfer data, shows a message
        /// box and returns false at the first invalid entry, and hands back the key for the PC
        /// profile in netzwerkschluessel. ApplyChanges and CreateWlanObleNorProfile both call it.
        /// </summary>
        private bool ValidateInputWithErrMsgBoxCreateOutput(ref string netzwerkschluessel)
        {
            if ((vm == null) || (this.param == null) || (this.param.VMDPageCnfRouterWLAN == null) || (this.vm.VMDPageCnfRouterWLAN == null) || (this.vm.VMDPageCnfRouterWLAN.EncTypeSel == null) || (_newRouterWlanData == null))
                return false;

            // A null SSID holder or value becomes an empty string, so the length check below
            // catches it.
            if ((param.VMDPageCnfRouterWLAN.Ssid != null) && (param.VMDPageCnfRouterWLAN.Ssid.Value != null))
                _newRouterWlanData.m_SSID = param.VMDPageCnfRouterWLAN.Ssid.Value;
            else
                _newRouterWlanData.m_SSID = String.Empty;

            string dlgText;

            if (_newRouterWlanData.m_SSID.Length == 0)
            {
                dlgText = String.Format("Bitte geben Sie einen Netzwerknamen ein.");
                MessageBox.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Error);

                return false;
            }

            bool needKey = true;

            // Maps the selected entry to the router beacon type; no authentication and any
            // unlisted type map to Basic and need no key.
            switch (vm.VMDPageCnfRouterWLAN.EncTypeSel.Value.EncType)
            {
                case WLanBssidFlatEncType.WEP:
                    _newRouterWlanData.m_BeaconType = E_WLAN_BEACON_TYPE.WEP;
                    break;

                case WLanBssidFlatEncType.WPA_PSK:
                    _newRouterWlanData.m_BeaconType = E_WLAN_BEACON_TYPE.WPA_PSK;
                    break;

                case WLanBssidFlatEncType.WPA2_PSK:
                    _newRouterWlanData.m_BeaconType = E_WLAN_BEACON_TYPE.WPA2_PSK;
                    break;

                case WLanBssidFlatEncType.NoAuth:
                default:
                    _newRouterWlanData.m_BeaconType = E_WLAN_BEACON_TYPE.Basic;
                    needKey = false;
                    break;
            }


            // Both outputs start empty, so an open network sends and stores an empty key.
            netzwerkschluessel = String.Empty;
            _newRouterWlanData.m_EncryptionKey = String.Empty;

            if ((needKey) && (vm.VMDPageCnfRouterWLAN.Secret != null))
            {
                netzwerkschluessel = _newRouterWlanData.m_EncryptionKey = vm.VMDPageCnfRouterWLAN.Secret;
            }


            // A required key that is missing or empty stops here with a warning.
            if ((needKey) && (_newRouterWlanData.m_EncryptionKey.Length == 0))
            {
                dlgText = "Für die ausgewählte Verschlüsselungsart wird ein WLAN-Schlüssel benötigt.\n\nBitte geben Sie den WLAN-Schlüssel ein.";
                MessageBox.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return false;
            }


            if ((_newRouterWlanData.m_BeaconType == E_WLAN_BEACON_TYPE.WPA_PSK) || (_newRouterWlanData.m_BeaconType == E_WLAN_BEACON_TYPE.WPA2_PSK) || (_newRouterWlanData.m_BeaconType == E_WLAN_BEACON_TYPE.WPA_WPA2))
            {
                // WPA and WPA2 keys go through the validator; too short, too long, wrong length or
                // binary form, and invalid characters each get their own message. Per the texts, 8
                // to 63 characters are accepted.
                WPAWPA2KeyValidationState keyValRes = WlanKeyConverterValidator.IsWpaOrWpa2Key(_newRouterWlanData.m_EncryptionKey);

                if (keyValRes == WPAWPA2KeyValidationState.TooShort)
                {
                    dlgText = "Die Eingabe des WLAN-Schlüssels ist zu kurz.\nFür WPA oder WPA2 muss der WLAN-Schlüssel mindestens 8 Zeichen lang sein.\n\nBitte überprüfen und korrigieren Sie Ihre Eingabe.";
                    MessageBox.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Error);

                    return false;
                }
                else if ((keyValRes == WPAWPA2KeyValidationState.TooLong) || (keyValRes == WPAWPA2KeyValidationState.WrongLength) || (keyValRes == WPAWPA2KeyValidationState.IsBinary))
                {
                    dlgText = "Das Profil konnte nicht gespeichert werden. Der WLAN-Schlüssel hat eine falsche Länge.\nFür WPA oder WPA2 darf der WLAN-Schlüssel höchstens 63 Zeichen lang sein.\n\nBitte überprüfen und korrigieren Sie Ihre Eingabe.\n\n";
                    MessageBox.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Error);

                    return false;
                }
                else if (keyValRes == WPAWPA2KeyValidationState.InvalidChars)
                {
                    dlgText = "Das Profil konnte nicht gespeichert werden. Der WLAN-Schlüssel beinhaltet ungültige Zeichen.\nBitte überprüfen und korrigieren Sie Ihre Eingabe.\n\n";
                    MessageBox.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Error);

                    return false;
                }
            }

            if (_newRouterWlanData.m_BeaconType == E_WLAN_BEACON_TYPE.WEP)
            {
                // A WEP key must pass the 128-bit check; the message asks for 13 characters or 26
                // hex digits.
                if (!WlanKeyConverterValidator.IsWepKey128Bit(_newRouterWlanData.m_EncryptionKey))
                {
                    dlgText = "Die Eingabe des WLAN-Schlüssel ist falsch.\nFür WEP ist eine Eingabe von 13 Zeichen erforderlich.\nAlternativ können Sie auch einen Schlüssel bestehend aus 26 hexadezimalen Zeichen (0-9,A-F) eingeben.\nBitte überprüfen und korrigieren Sie Ihre Eingabe.\n\n";
                    MessageBox.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Error);

                    return false;
                }

                // An ASCII WEP key is replaced in both outputs by its hex conversion, so router
                // and PC profile receive the same key.
                if (WlanKeyConverterValidator.IsWepKeyAscii(_newRouterWlanData.m_EncryptionKey))
                {
                    netzwerkschluessel = _newRouterWlanData.m_EncryptionKey = WlanKeyConverterValidator.AsciiToHex(_newRouterWlanData.m_EncryptionKey);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns null when data is missing, WLAN is disabled or validation fails; otherwise
        /// builds a profile from the SSID, the hide flag and the validated key for the selected
        /// encryption.
        /// </summary>
        private WlanObleNorProfile CreateWlanObleNorProfile()
        {

            WlanObleNorProfile retWlanProfile = null;

            if ((vm == null) || (this.param == null) || (this.param.VMDPageCnfRouterWLAN == null) || (this.vm.VMDPageCnfRouterWLAN == null) || (this.vm.VMDPageCnfRouterWLAN.EncTypeSel == null) || (_newRouterWlanData == null))
                return retWlanProfile;

            if (!base.param.VMDPageCnfRouterWLAN.EnableWlan.Value)
                return retWlanProfile;

            string netzwerkschluessel = String.Empty;

            if (!ValidateInputWithErrMsgBoxCreateOutput(ref netzwerkschluessel))
                return retWlanProfile;

            retWlanProfile = new WlanObleNorProfile();

            retWlanProfile.SSID = this.param.VMDPageCnfRouterWLAN.Ssid.Value;
            retWlanProfile.SSIDHide = this.param.VMDPageCnfRouterWLAN.HideSsid.Value;

            switch (vm.VMDPageCnfRouterWLAN.EncTypeSel.Value.EncType)
            {
                case WLanBssidFlatEncType.WEP:
                    retWlanProfile.Encryption = WLanObleNorEncryption.WEP;
                    // WEP always uses key slot 0 and marks it as the active key.
                    int activeWepKey = 0;
                    retWlanProfile.KeyIndex = activeWepKey;

                    // The validation above has already turned an ASCII key into its hex form,
                    // which is what the profile keeps as key material.
                    string activeWepKeyAscii = netzwerkschluessel;

                    retWlanProfile.WepKeyMode = WlanObleNorWepKeyMode.ASCII;
                    retWlanProfile.WepKeyMaterial[activeWepKey] = activeWepKeyAscii;
                    break;

                case WLanBssidFlatEncType.WPA_PSK:
                    retWlanProfile.Encryption = WLanObleNorEncryption.WPA_PSK;
                    retWlanProfile.WpaPskKeyMaterial = netzwerkschluessel;
                    break;

                case WLanBssidFlatEncType.WPA2_PSK:
                    retWlanProfile.Encryption = WLanObleNorEncryption.WPA2;
                    retWlanProfile.Wpa2PskKeyMaterial = netzwerkschluessel;
                    break;

                // NoAuth and any other selection give an unencrypted profile with no key material.
                default:
                    retWlanProfile.Encryption = WLanObleNorEncryption.Unencrypted;
                    break;
            }

            return retWlanProfile;
        }
        #endregion

        /// <summary>
        /// Loads SSID, hide flag, key and encryption from a profile file the user picks into the
        /// page data and switches WLAN on. If an SSID or key is already entered, the user must
        /// first confirm that it will be replaced.
        /// </summary>
        internal void OnCMDCnfWLANImport()
        {
            if ((vm == null) || (vm.VMDPageCnfRouterWLAN == null))
                return;

            string dlgText;

            if ((vm.VMDPageCnfRouterWLAN.Ssid.Value.Length > 0) || ((vm.VMDPageCnfRouterWLAN.Secret != null) && (vm.VMDPageCnfRouterWLAN.Secret.Length > 0)))
            {
                dlgText = String.Format("Beim Import von WLAN-Daten gehen die aktuellen Einstellungen verloren.\n\nWollen Sie WLAN-Daten aus einer Datei importieren?");

                if (MessageBox.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                    return;
            }

            // The file dialog opens in the user's documents folder.
            string initDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            string title = "Verbindungsassistent WLAN-Daten importieren";
            string filter = "Speedport Router Wlan Profile (*.bin)|*.bin|Alles (*.*)|*.*";
            string filePath = String.Empty;

            bool ret = OpenFileDialog.Show(title, initDir, ref filePath, filter);

            if (ret && !string.IsNullOrEmpty(filePath))
            {
                WlanObleNorProfile wlanProfile = null;

                // Anything but ERROR_SUCCESS with a profile shows the error code and leaves the
                // input unchanged.
                SystemErrorCodes errorCode = WlanApiHelper.WlanGetObleNorProfile(filePath, out wlanProfile);

                if (errorCode == SystemErrorCodes.ERROR_SUCCESS && wlanProfile != null)
                {
                    this.param.VMDPageCnfRouterWLAN.Ssid.Value = wlanProfile.SSID;
                    this.param.VMDPageCnfRouterWLAN.HideSsid.Value = wlanProfile.SSIDHide;

                    // The key field gets the key material for the profile's encryption; an
                    // unencrypted profile leaves the current key as it is.
                    switch (wlanProfile.Encryption)
                    {
                        case WLanObleNorEncryption.WEP:
                            this.param.VMDPageCnfRouterWLAN.InOutSecret.Passwd.Value = wlanProfile.ActiveWepKeyAscii;
                            break;

                        case WLanObleNorEncryption.WPA2:
                            this.param.VMDPageCnfRouterWLAN.InOutSecret.Passwd.Value = wlanProfile.Wpa2PskKeyMaterial;
                            break;

                        case WLanObleNorEncryption.WPAMix:
                            this.param.VMDPageCnfRouterWLAN.InOutSecret.Passwd.Value = wlanProfile.WpaMixPskKeyMaterial;
                            break;

                        case WLanObleNorEncryption.WPA_PSK:
                            this.param.VMDPageCnfRouterWLAN.InOutSecret.Passwd.Value = wlanProfile.WpaPskKeyMaterial;
                            break;

                        case WLanObleNorEncryption.Unencrypted:
                            break;

                    }


                    // Selects the list entry matching the imported encryption; a WPA mixed-mode
                    // profile selects the WPA entry. If nothing matches, the previous selection
                    // stays.
                    if (vm.EncTypeList != null)
                        foreach (VMDWlanEncType encTypeVMData in vm.EncTypeList)
                        {
                            if (((wlanProfile.Encryption == WLanObleNorEncryption.WPA2) && (encTypeVMData.EncType == WLanBssidFlatEncType.WPA2_PSK)) ||
                                (((wlanProfile.Encryption == WLanObleNorEncryption.WPA_PSK) || (wlanProfile.Encryption == WLanObleNorEncryption.WPAMix)) && (encTypeVMData.EncType == WLanBssidFlatEncType.WPA_PSK)) ||
                                ((wlanProfile.Encryption == WLanObleNorEncryption.WEP) && (encTypeVMData.EncType == WLanBssidFlatEncType.WEP)) ||
                                ((wlanProfile.Encryption == WLanObleNorEncryption.Unencrypted) && (encTypeVMData.EncType == WLanBssidFlatEncType.NoAuth)))
                            {
                                vm.VMDPageCnfRouterWLAN.EncTypeSel.Value = encTypeVMData;
                                break;
                            }
                        }


                    this.param.VMDPageCnfRouterWLAN.EnableWlan.Value = true;

                }
                else
                {
                    dlgText = String.Format("Das WLAN-Datenprofil konnte nicht importiert werden.\n\n(Fehlercode {0})", errorCode);
                    MessageBox.Show(base.SafeOwner(), _dlgTitle, dlgText, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Replaces the SSID with 8 random letters and digits.
        /// </summary>
        internal void OnCMDGenerateSsid()
        {
            if (vm.VMDPageCnfRouterWLAN.Ssid == null)
                return;

            int len = 8;
            string generatedSsid;
            CreateRandomAlNumString(len, out generatedSsid);
            vm.VMDPageCnfRouterWLAN.Ssid.Value = generatedSsid;
        }

        /// <summary>
        /// Generates a random key of 13 characters for WEP and 20 for WPA or WPA2; for no
        /// authentication len stays 0 and the key is left alone. The key goes to the password box
        /// that OnSetActive bound to the page secret.
        /// </summary>
        internal void OnCMDGenerateKey()
        { 
            if (vm.VMDPageCnfRouterWLAN.EncTypeSel == null)
                return;

            int len = 0;

            switch (vm.VMDPageCnfRouterWLAN.EncTypeSel.Value.EncType)
            {
                case WLanBssidFlatEncType.WEP:
                    len = 13;
                    break;

                case WLanBssidFlatEncType.WPA_PSK:
                case WLanBssidFlatEncType.WPA2_PSK:
                    len = 20;
                    break;
            }

            if (len > 0)
            { 
                string generatedKey;
                CreateRandomAlNumString(len, out generatedKey);

                base.vm.PasswordBoxDB.Passwd.Value = generatedKey;
            }

        }

        /// <summary>
        /// Runs on the progress dialog's background worker. Without a router or local IP address it
        /// returns before contacting anything, leaving _SetWLANConfigCBData as it was. Otherwise it
        /// subscribes OnRtrProxyWLANSetData, sends the settings synchronously and unsubscribes.
        /// </summary>
        private void DlgProgressWorkerThread(object sender, DoWorkEventArgs e)
        {

            DlgProgressSettings dlgProgressSettings = (DlgProgressSettings)e.Argument;
            _worker = (BackgroundWorker)sender;

            int progress = 0;


            if ((_router == null) || (_router.LocalIPAddr == null) || (_router.LocalIPAddr.Length == 0))
                return;

            if (_rtrproxy == null)
                _rtrproxy = new TRtrProxy();

            if (_rtrproxy == null)
                return;

            progress = 10;
            _worker.ReportProgress(progress, "Einstieg in die Konfiguration mit Passwort, bitte warten...");

            // _WorkerActive is set after subscribing and reset before unsubscribing, so only
            // callbacks during SetWLANConfigData report progress.
            _rtrproxy.m_trtAgent.m_TRtrAgentSetWLANConfigEventHandler += new TRtrAgent.TRtrAgentSetWLANConfigEventHandler(OnRtrProxyWLANSetData);

            _WorkerActive = true;

            CTOTR64ActionResult lastActionResult;
            _rtrproxy.SetWLANConfigData(_router.MacAddressRtr, _router.LocalIPAddr, _newRouterWlanData, out lastActionResult);

            _WorkerActive = false;

            // Removing a new delegate instance works because delegates compare equal when target
            // and method match.
            _rtrproxy.m_trtAgent.m_TRtrAgentSetWLANConfigEventHandler -= new TRtrAgent.TRtrAgentSetWLANConfigEventHandler(OnRtrProxyWLANSetData);

            // The proxy is dropped after each run, so the next transfer creates a new one.
            _rtrproxy = null;

            _worker = null;
        }
        /// <summary>
        /// Called by the router agent for each action step. It always keeps the latest event args
        /// for ApplyChanges, and while the worker runs it turns known action names into a step text
        /// for the progress dialog; unknown names report nothing. Errors from ReportProgress are
        /// only written to the debug output.
        /// </summary>
        public void OnRtrProxyWLANSetData(object sender, TRtrAgentSetWLANConfigEventArgs e)
        {
            _SetWLANConfigCBData = e;

            if (_SetWLANConfigCBData != null)
            {
                if (_WorkerActive)
                {
                    if (_worker != null)
                    {
                        if (_SetWLANConfigCBData.m_Actionname != null)
                        {


                            string stepdescr = String.Empty;

                            if (String.Compare(_SetWLANConfigCBData.m_Actionname, "SetBeaconAdvertisement") == 0)
                                stepdescr = "Setze die Netzwerk-Sichtbarkeit";
                            else if (String.Compare(_SetWLANConfigCBData.m_Actionname, "SetBeaconType") == 0)
                                stepdescr = "Setzte die Verschlüsselungsart";
                            else if (String.Compare(_SetWLANConfigCBData.m_Actionname, "SetEnable") == 0)
                                stepdescr = "Ändere die WLAN Verfügbarkeit";
                            else if (String.Compare(_SetWLANConfigCBData.m_Actionname, "SetSecurityKeys") == 0)
                                stepdescr = "Setze den WLAN-Schlüssel";
                            else if (String.Compare(_SetWLANConfigCBData.m_Actionname, "SetSSID") == 0)
                                stepdescr = "Setze den Netzwerknamen";
                            else if (String.Compare(_SetWLANConfigCBData.m_Actionname, "ConfigurationFinished") == 0)
                                stepdescr = "Veranlasse die Übername der Einstellungen";

                            if (stepdescr.Length > 0)
                            {
                                try
                                {
                                    _worker.ReportProgress(0, stepdescr);
                                }
                                catch (Exception ex)
                                {
                                    Debug.WriteLine(ex.ToString());
                                }
                            }

                        }

                    }
                }

              }
        }

        /// <summary>
        /// generate a alphabetic-numeric String with requested passwordLength
        /// </summary>
        /// <param name="iRequiredLen">->length</param>
        /// <param name="strAlNumString"><-generated Alpha-Numeric String</param>
        internal bool CreateRandomAlNumString(int iRequiredLen, out string strAlNumString)
        { 
            // Builds strAlNumString from random letters and digits drawn one byte at a time from a
            // cryptographic generator; a length of 0 or less gives an empty string.
            bool bSuccess = false;
            strAlNumString = String.Empty;
            if (iRequiredLen > 0)
            {
                StringBuilder sb = new StringBuilder();
                using (RandomNumberGenerator RNG = RandomNumberGenerator.Create())
                {
                    byte[] onebyteArray = new byte[1];
                    // Allows up to five draws per requested character. Each byte is taken modulo
                    // 128 and kept only if it is 0-9, A-Z or a-z, 62 of 128 values: 0xC1 is 193,
                    // 193 % 128 = 65, which is 'A', while 0x20 is a space and is dropped. If too
                    // few draws hit, the string is shorter than requested.
                    for (int i = 0; i < iRequiredLen * 5 && sb.Length < iRequiredLen; i++)
                    {
                        RNG.GetBytes(onebyteArray);
                        char ch = (char)(onebyteArray[0] % (0x80));
                        if ((ch >= '0' && ch <= '9') || (ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z'))
                        {
                            sb.Append(ch);
                        }
                    }
                }
                strAlNumString = sb.ToString();
            }
            return bSuccess;
        }

    }
}
