/*
 * Loads the program settings from the configuration interface supplied by the application object
 * into the bound view model when the page becomes active, and writes the user's later edits back.
 * The write-back methods only store values while _areAllSettingsSetFromConfig is true. OnSetActive
 * sets that flag after loading, and OnKillActive clears it. Activation also subscribes to
 * internet-availability and deskband-visibility events, and deactivation removes both and writes
 * the autostart entry. OnNotifyPage picks which settings expander to open. Login name and status
 * properties for three services read from the configuration and, when set, update both the
 * configuration and the view model.
 */
using System;
using System.Windows;
using System.ComponentModel;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using Welvetro.Deskband;
using Welvetro.DeskbandUtilities;
using Welvetro.CommonUtils;
using Welvetro.MSystemHlp;
using LORRAVEX.Model;
using MVShared.Model;
using BELVOLIA.Shared;
using BELVOLIA.Shared.MView;
using System.Windows.Threading;
using MCommon;
using MVShared.MView.DatabindingHelper;
using Microsoft.Win32;
using Welvetro.MSystemHlp.OS;
using DatabindingHelper = MVShared.MView.DatabindingHelper;

namespace BELVOLIA.Pages.PageSettings
{
    /// <summary>
    /// Adds the page logic on top of VMPageSettings. Nearly all internal setter methods share one
    /// gate: the app model, the loaded-flag and _config must all be present. ShowDeskbandChanged is
    /// the exception and is not gated.
    /// </summary>
    internal class VMLPageSettings : VMLPageBase
    {
        #region private data
        /// <summary>
        /// Assigned in OnSetActive from Application.Current. While it is null, there is no update
        /// check, no configuration loading and no write-back.
        /// </summary>
        private ITAHMAppModelMain _lorravexAppModelMain;
        // Das Config Interface (WierModel) zum durchreichen/weiterleiten
        // a) zur Kommunikation mit den Secret-Properties (Anwendung steuert dieses "Secret"-Model) 
        // b)  als Model (der eigenen MVs) sind read-n-write Properties im Model eigtl. ein Muss... (hier aber Input und Output)
        private IConfiguration _config;
        // Deskband
        private DeskbandManager _deskbandManager;
        /// <summary>
        /// Kept in a field so OnKillActive can remove the very delegate instance that OnSetActive
        /// added. Removing a newly created lambda would not match, and the subscription would stay.
        /// </summary>
        private EventHandler<DeskbandManager.DeskbandVisibility> _deskbandVisibilityHandler;
        // Gibt an, darf etwas "Schreiben" der Daten überhaupt erfolgen ohne Dump
        // (Achtung: Auch Init-Daten fallen z.B. unter Änderung! (als DTA Startinformation beim Bilden des VMs)
        private bool _areAllSettingsSetFromConfig = false;

        /// <summary>
        /// Taken from the static view-model factory when the object is created. Used only to create
        /// the ExplorerUtils in ShowDeskbandChanged.
        /// </summary>
        private ITraceFactory _tFactory = TAHMVMStatic.ViewModelFactory.TraceFactory;
        #endregion private data


        #region properties
        /// <summary>
        /// Resolved through GetVM on every access, not cached in a field.
        /// </summary>
        public VMPageSettings vm { get { return GetVM<VMPageSettings>(); } }
        #endregion properties


        #region LifeCycle-methods override

        /// <summary>
        /// Step order matters here. All view-model values are copied first, and only then is the
        /// write flag set, so values assigned during loading are not stored back. If the app model
        /// or the configuration is null, nothing is loaded and every write-back stays disabled.
        /// </summary>
        public override bool OnSetActive()
        {
            // Stored for OnKillActive. If the instance is null, the subscription below throws
            // NullReferenceException, and the catch sets the deskband checkbox to false.
            this._deskbandManager = DeskbandManager.GetInstance();
            vm.ResetBtnProgramUpdateCheck();

            // The as cast yields null instead of throwing when the application object does not
            // implement ITAHMAppModelMain.
            _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
            if (_lorravexAppModelMain != null)
            {
                // The update-check button is visible only when internet is reported available.
                // Hidden keeps the button's layout space, unlike Collapsed.
                if (_lorravexAppModelMain.IsINetAvailable() == true)
                {
                    vm.BtnProgramUpdateCheckVisibility.Value = Visibility.Visible;
                }
                else
                {
                    vm.BtnProgramUpdateCheckVisibility.Value = Visibility.Hidden;
                }
            }
            if (_lorravexAppModelMain != null)
            {
                var modelMain = _lorravexAppModelMain.GetModelMain();
                if (modelMain != null)
                {
                    // Attached on every activation and detached in OnKillActive. Activations and
                    // deactivations must therefore pair up, or the handler runs twice per event.
                    modelMain.INetAvailableStateChanged += modelMain_INetAvailableStateChanged;
                }
            }

            if (_lorravexAppModelMain != null)
            {

                // dann ggf. im Secret nach der akt. Einstellung fragen
                _config = _lorravexAppModelMain.GetIConfiguration();
                if (_config != null)
                {
                    // Straight copies of the stored values. The write flag is still false at this
                    // point, so none of them is written back.
                    vm.StartOnWindowsStart.Value = _config.StartOnWindowsStart;
                    vm.ShowProgramUpdateInfo.Value = _config.ShowProgramUpdateInfo;
                    vm.ShowInactiveNetworkDevices.Value = _config.ShowInactiveNetworkDevices;
                    vm.MinimizeOnClose.Value = _config.MinimizeOnClose;
                    try
                    {
                        // Mirrors every DeskbandVisibilityChanged notification into the
                        // ShowDeskband checkbox.
                        _deskbandVisibilityHandler = (object o, DeskbandManager.DeskbandVisibility visib) =>
                        {
                            vm.ShowDeskband.Value = visib.IsVisible;
                        };
                        this._deskbandManager.DeskbandVisibilityChanged += _deskbandVisibilityHandler;
                        // The current state is read after subscribing, so a change that happens
                        // between the two steps is still reflected.
                        vm.ShowDeskband.Value = _deskbandManager.IsDeskbandVisible();
                    }
                    catch (NullReferenceException) // No deskband manager running (windows xp, vista)
                    {
                        vm.ShowDeskband.Value = false;
                    }
                    vm.ShowHotSpotAvailableNotification.Value = _config.ShowHotSpotAvailableNotification;
                    vm.ShowConnectInfoHint.Value = _config.ShowConnectInfoHint;
                    vm.ShowPushNotifications.Value = _config.ShowPushNotifications;

                    // All three radio values are cleared first so that exactly one ends up true.
                    // An unrecognised StartAppMode falls to default and selects the main view, the
                    // same as AlwaysMain.
                    vm.StartAppWithMiniNM.Value = false;
                    vm.StartAppWithMainView.Value = false;
                    vm.StartAppWithLastState.Value = false;
                    switch (_config.StartAppMode)
                    {
                        case MVShared.Model.StartAppMode.AlwaysMini:
                            {
                                vm.StartAppWithMiniNM.Value = true;
                                break;
                            }
                        case MVShared.Model.StartAppMode.AlwaysMain:
                            {
                                vm.StartAppWithMainView.Value = true;
                                break;
                            }
                        case MVShared.Model.StartAppMode.LastUsed:
                            {
                                vm.StartAppWithLastState.Value = true;
                                break;
                            }
                        default:
                            {
                                vm.StartAppWithMainView.Value = true;
                                break;
                            }
                    }

                    vm.MinimizeAfterStart.Value = _config.MinimizeAfterStart;
                    vm.OpenDefaultBrowserAfterStart.Value = _config.OpenDefaultBrowserAfterStart;
                    vm.OpenDefaultWebsiteAfterStart.Value = _config.OpenDefaultWebsiteAfterStart;
                    vm.OpenMailProgramAfterStart.Value = _config.OpenMailProgramAfterStart;
                    vm.OpenCustomProgramAfterStart.Value = _config.OpenCustomProgramAfterStart;
                    vm.CustomProgramExecutionPath.Value = _config.CustomProgramExecutionPath;
                    // These enabled states follow their parent checkbox. For example,
                    // OpenDefaultBrowserAfterStart = false disables the default-website option,
                    // and OpenCustomProgramAfterStart = false disables the program option.
                    vm.OpenDefaultWebsiteIsEnabled.Value = vm.OpenDefaultBrowserAfterStart.Value;
                    vm.OpenProgramIsEnabled.Value = vm.OpenCustomProgramAfterStart.Value;
                    
                    vm.ServiceScanMode.Value = _config.ServiceScanMode;

                    // intern haben wir den DTA-Wert schon "erkannt" und betrachten ab jetzt (erst) DTA als "von außen setzbar"
                    _areAllSettingsSetFromConfig = true;


                    // DTA, BWT stuff
                    ResetSELROLIAVisibleInformation();
                    // The reset methods clear the cached login names, so names and statuses are
                    // re-read from the _config just assigned. Changes made while the page was
                    // inactive then appear.
                    ResetBandbreitenAnalyseInformation();
                }
            }
            // The base helper's result is returned whether or not the configuration could be
            // loaded.
            return PageCalledOnSetActive(this);
        }



        /// <summary>
        /// Clears the write flag before anything else, so values the view model still changes
        /// during teardown are not stored. It then detaches both handlers and writes the autostart
        /// entry.
        /// </summary>
        public override bool OnKillActive()
        {
            // merken, wir sind nicht (mehr) in den init-Daten
            // (model-props. anpassungen wegen eigener Aktion = für die es auch
            // Dumps geben soll)
            _areAllSettingsSetFromConfig = false;
            if (this._deskbandManager != null)
            {
                this._deskbandManager.DeskbandVisibilityChanged -= _deskbandVisibilityHandler;
            }
            if (_config != null)
            {
                // The autostart entry is written on every deactivation, not only after a change,
                // using whatever value the checkbox currently holds.
                _config.SetStartOnWindowsStartInUserAutostart(vm.StartOnWindowsStart.Value);
            }
            if(_lorravexAppModelMain != null)
            {
                var modelMain = _lorravexAppModelMain.GetModelMain();
                if (modelMain != null)
                {
                    modelMain.INetAvailableStateChanged -= modelMain_INetAvailableStateChanged;
                }
            }
            return PageCalledOnKillActive(this);
        }


        // EventMethode
        // wird vom TwoProp-Page-Container aufgerufen, als erste Handlungsanweisung
        // es empfiehlt sich nicht sofort die Page zu aktivieren
        // um Model/VM-Einstellungen "variabel" halten zu können für den
        // DismissDialog-Fall (später)
        public override void OnNotifyPage(object payload)
        {
            // Starts as None, so an unmatched payload opens no expander.
            SettingsExpander toOpen = SettingsExpander.None;

            try
            {
                // A null payload, or one that is not a SettingsExpander, makes the unboxing cast
                // throw. The method then returns without reaching base.OnNotifyPage.
                toOpen = (SettingsExpander)payload;
            }
            catch (Exception)
            {
                return;
            }

            DatabindingHelper.MViewType<bool> open = null;
            // Maps each expander to its IsExpanded property. None and any unlisted value leave
            // open null, so nothing changes.
            switch (toOpen)
            {
                case SettingsExpander.General:
                    open = vm.IsExpandedExp1;
                    break;

                case SettingsExpander.Connections:
                    open = vm.IsExpandedExp2;
                    break;

                case SettingsExpander.SELROLIAServices:
                    open = vm.IsExpandedExp3;
                    break;

                case SettingsExpander.BandwidthTest:
                    open = vm.IsExpandedExp4;
                    break;

                case SettingsExpander.NetworkScan:
                    open = vm.IsExpandedExp5;
                    break;

                default:
                    break;
            }

            if (open != null)
            {
                open.Value = true;
                vm.DisableExpansionExceptOnOne(open);
            }

            base.OnNotifyPage(payload);
        }


        /// <summary>
        /// After the base and page hooks run, the network-drive removal section is shown only where
        /// MapDrive reports WebDAV share mapping as supported. Otherwise it is collapsed and takes
        /// no space.
        /// </summary>
        public override void OnInitPage()
        {
            base.OnInitPage();
            PageCalledOnInitPage(this);

            // Entfernen wir derzeit alle Netzlaufwerke bzw. Platzhalter mit WebDAV-Zielpfad beim Trennen einer Verbindung
            // Windows zeigt derzeit nicht an, ob ein Netzlaufwerk mit WebDAV im Zielpfad erstellt wurde.
            // Das Entfernen der WebDAV-Platzhalter soll nur dann stattfinden, wenn das Netzlaufwerk in "Dieser PC" angezeigt wird. D.h. Windows hat es erstellt.
            // Weiterhin soll die Aktion manuell hier (Einstellungen - Internet - Netzlaufwerk entfernen) auch verfügbar sein.
            // Wichtig: Funktionalität muss nur unterstützt werden wenn WebDAV Netzlaufwerke unterstützt werden:
            vm.VisibleOnVistaWin7Visibility.Value = MapDrive.IsWebDAVShareMappingSupported() ? Visibility.Visible : Visibility.Collapsed;

        }


        /// <summary>
        /// This and the following lifecycle overrides only forward to the matching PageCalled
        /// helper, passing this page.
        /// </summary>
        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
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
        #endregion LifeCycle-methods override


        #region command implementation-methods
        /// <summary>
        /// Opens the service configuration wizard and ignores its result. This method does not
        /// refresh the login data shown on the page itself.
        /// </summary>
        internal void CMDConfSELROLIAServices()
        {
            // Call dta-dialog
            WizConnectionNS.Shared.MView.WizConnectionResult res =
                BELVOLIA.Shared.CallWizConn.CallCnfSELROLIAServices();
        }

        // IZM-687 connect2: Auch SnapOnForApp-nutzer brauchen php check
        internal void CMDExecutedProgramUpdateCheck()
        {
            // Does nothing before the first OnSetActive, because the app model is only assigned
            // there. SafeOwner supplies the owner handed to the update check.
            if (_lorravexAppModelMain != null)
            {
                _lorravexAppModelMain.User4UpdateCheck(SafeOwner());
            }
        }

        // IZM-687 connect2: Auch SnapOnForApp-nutzer brauchen php check
        private void modelMain_INetAvailableStateChanged(object sender, MISCBCustomEventArgs<bool?> e)
        {
            // Marshals the update onto _guiDispatcher, so the view model is written on the
            // dispatcher's thread. If no dispatcher is set, the notification is ignored.
            if (_guiDispatcher != null)
            {
                _guiDispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(arg =>
                    {
                        // Only an explicit false hides the button. For example, Data = false gives
                        // Hidden, Data = true gives Visible, and a null event or Data = null also
                        // gives Visible.
                        if (e != null && e.Data != null)
                        {
                            if (e.Data.Value)
                            {
                                vm.BtnProgramUpdateCheckVisibility.Value = Visibility.Visible;
                            }
                            else
                            {
                                vm.BtnProgramUpdateCheckVisibility.Value = Visibility.Hidden;
                            }
                        }
                        else
                        {
                            vm.BtnProgramUpdateCheckVisibility.Value = Visibility.Visible;
                        }

                        return null; 
                }), null);
            }
        }

        internal void StartOnWindowsStartChanged(Boolean value)
        {
            // Same gate as in every config setter below: a value is stored only between a
            // successful load in OnSetActive and the flag reset in OnKillActive. Outside that
            // window it is dropped. This setter also updates the user autostart entry right away.
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.StartOnWindowsStart = value;
                Boolean result = _config.SetStartOnWindowsStartInUserAutostart(vm.StartOnWindowsStart.Value);
            }
            return;
        }

        internal void ShowProgramUpdateInfoChanged(Boolean value)
        {
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.ShowProgramUpdateInfo = value;
            }
            return;
        }

        internal void ShowInactiveNetworkDevicesChanged(Boolean value)
        {
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.ShowInactiveNetworkDevices = value;
            }
            return;
        }

        internal void MinimizeOnCloseChanged(Boolean value)
        {
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.MinimizeOnClose = value;
            }
            return;
        }


        /// <summary>
        /// Not gated by the loaded-flag. It loads the deskband only when it should be shown but is
        /// hidden, and unloads it only when it should be hidden but is visible. For example, p =
        /// true while already visible does nothing.
        /// </summary>
        internal void ShowDeskbandChanged(bool p)
        {
            try
            {
                var deskbandManager = DeskbandManager.GetInstance();
                var isDeskbandVisible = deskbandManager.IsDeskbandVisible();

                if (p == true && isDeskbandVisible == false)
                {
                    var explorerUtil = ExplorerUtils.Create(_tFactory);
                    deskbandManager.LoadDeskband();
                    // After loading, Explorer is brought to the front on every OS except Windows
                    // XP.
                    if (OSInfo.IsOSWinXP() == false)
                    {
                        explorerUtil.BringExplorerToFront();
                    }
                }
                else if (p == false && isDeskbandVisible == true)
                {
                    deskbandManager.UnloadDeskband();
                }
            }
            catch (System.NullReferenceException) // Deskband Manager not running
            {
                // nothing to do, manager was not started (only supported on vista+)
            }
        }

        internal void ShowHotSpotAvailableNotificationChanged(Boolean value)
        {
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.ShowHotSpotAvailableNotification = value;
            }
            return;
        }

        internal void ShowConnectInfoHint(Boolean value)
        {
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.ShowConnectInfoHint = value;
            }
            return;
        }

        internal void ShowPushNotifications(bool value)
        {
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.ShowPushNotifications = value;
            }
            return;
        }

        // the radio boxes
        internal void StartAppMode(StartAppMode value)
        {
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.StartAppMode = value;
            }
            return;
        }

        internal void CustomProgramExecutionPath(string value)
        {
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.CustomProgramExecutionPath = value;
            }
            return;
        }

        internal void OpenCustomProgramAfterStart(Boolean value)
        {
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.OpenCustomProgramAfterStart = value;
            }
            return;
        }

        internal void OpenMailProgramAfterStart(Boolean value)
        {
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.OpenMailProgramAfterStart = value;
            }
            return;
        }

        internal void OpenDefaultWebsiteAfterStart(Boolean value)
        {
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.OpenDefaultWebsiteAfterStart = value;
            }
            return;
        }

        internal void OpenDefaultBrowserAfterStart(Boolean value)
        {
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.OpenDefaultBrowserAfterStart = value;
            }
            return;
        }


        internal void MinimizeAfterStart(Boolean value)
        {
            if (_lorravexAppModelMain != null &&
            _areAllSettingsSetFromConfig == true &&
            _config != null)
            {
                _config.MinimizeAfterStart = value;
            }
            return;
        }


        /// <summary>
        /// Besides saving the mode to the configuration, it also passes the mode to the
        /// service-scan object, if the app model returns one.
        /// </summary>
        internal void ServiceScanMode(MVShared.Model.ScanMode value)
        {
            if (_lorravexAppModelMain != null &&
                _areAllSettingsSetFromConfig == true &&
                _config != null)
            {
                _config.ServiceScanMode = value;
                var serviceScanMode = _lorravexAppModelMain.GetServiceScanMode();
                if (serviceScanMode != null)
                {
                    serviceScanMode.SetScanMode(value);
                }
            }
        }

        /// <summary>
        /// null means the value has not been read yet. The getter then fills it from _config, or
        /// with an empty string when there is no config. ResetSELROLIAVisibleInformation sets it
        /// back to null to force a re-read. The MeineDienste and BandbreitenAnalyse names follow
        /// the same pattern.
        /// </summary>
        private string _MedienCenterLogin = null;
        private String MedienCenterLogin
        {
            get
            {
                if (_MedienCenterLogin == null)
                {
                    _MedienCenterLogin = (_config != null ? _config.MedienCenterUser : "");
                }
                return _MedienCenterLogin;
            }
            set
            {
                // Writes the name to both the configuration and the view model. With no config,
                // the assigned value is not stored anywhere.
                if (_config != null)
                {
                    _config.MedienCenterUser = value;
                    vm.MedienCenterLoginName = value;
                }
            }
        }

        private SELROLIAServicesLoginVerificationStatus _MedienCenterLoginValidity;
        /// <summary>
        /// Unlike the name, the status is read from the configuration on every get, and the field
        /// only holds the last value read. Without config this one reports
        /// UNDEFINED_SELROLIA_STATUS, while the other two statuses fall back to
        /// NONE_SELROLIA_STATUS.
        /// </summary>
        private SELROLIAServicesLoginVerificationStatus MedienCenterLoginValidity
        {
            get
            {
                _MedienCenterLoginValidity = (_config != null ? _config.MedienCenterLoginStatus : SELROLIAServicesLoginVerificationStatus.UNDEFINED_SELROLIA_STATUS);
                return _MedienCenterLoginValidity;
            }
            set
            {
                if (_config != null)
                {
                    _config.MedienCenterLoginStatus = value;
                    vm.MedienCenterLoginStatus.Value = value;
                }
            }
        }


        private string _MeineDiensteLogin = null;
        private String MeineDiensteLogin
        {
            get
            {
                if (_MeineDiensteLogin == null)
                {
                    _MeineDiensteLogin = (_config != null ? _config.MeineDiensteUser : "");
                }
                return _MeineDiensteLogin;
            }
            set
            {
                if (_config != null)
                {
                    _config.MeineDiensteUser = value;
                    vm.MeineDiensteLoginName = value;
                }
            }
        }

        private SELROLIAServicesLoginVerificationStatus _MeineDiensteLoginValidity;
        private SELROLIAServicesLoginVerificationStatus MeineDiensteLoginValidity
        {
            get
            {
                _MeineDiensteLoginValidity = (_config != null ? _config.MeineDiensteLoginStatus : SELROLIAServicesLoginVerificationStatus.NONE_SELROLIA_STATUS);
                return _MeineDiensteLoginValidity;
            }
            set
            {
                if (_config != null)
                {
                    _config.MeineDiensteLoginStatus = value;
                    vm.MeineDiensteLoginStatus.Value = value;
                }
            }
        }

        private string _BandbreitenAnalyseLogin = null;
        private String BandbreitenAnalyseLogin
        {
            get
            {
                if (_BandbreitenAnalyseLogin == null)
                {
                    _BandbreitenAnalyseLogin = (_config != null ? _config.BandbreitenAnalyseUser : "");
                }
                return _BandbreitenAnalyseLogin;
            }
            set
            {
                if (_config != null)
                {
                    _config.BandbreitenAnalyseUser = value;
                    vm.BandbreitenAnalyseLoginName = value;
                }
            }
        }

        private SELROLIAServicesLoginVerificationStatus _BandbreitenAnalyseLoginValidity;
        private SELROLIAServicesLoginVerificationStatus BandbreitenAnalyseLoginValidity
        {
            get
            {
                _BandbreitenAnalyseLoginValidity = (_config != null ? _config.BandbreitenAnalyseLoginStatus : SELROLIAServicesLoginVerificationStatus.NONE_SELROLIA_STATUS);
                return _BandbreitenAnalyseLoginValidity;
            }
            set
            {
                if (_config != null)
                {
                    _config.BandbreitenAnalyseLoginStatus = value;
                    vm.BandbreitenAnalyseLoginStatus.Value = value;
                }
            }
        }

        /// <summary>
        /// Clears name, password and status. Name and status go through the properties, so the view
        /// model updates as well. Needs a non-null _config, because the password line dereferences
        /// it directly. The other two Delete methods work the same way.
        /// </summary>
        internal void DeleteMedienCenterLogin()
        {
            MedienCenterLogin = "";
            _config.MedienCenterPassword = "";
            MedienCenterLoginValidity = SELROLIAServicesLoginVerificationStatus.NONE_SELROLIA_STATUS;
        }

        internal void DeleteMeineDiensteLogin()
        {
            MeineDiensteLogin = "";
            _config.MeineDienstePassword = "";
            MeineDiensteLoginValidity = SELROLIAServicesLoginVerificationStatus.NONE_SELROLIA_STATUS;
        }
        /// <summary>
        /// Both name caches are nulled first, so the getters reload from the current config. The
        /// status getters read the config on every call anyway.
        /// </summary>
        internal void ResetSELROLIAVisibleInformation()
        {
            _MedienCenterLogin = _MeineDiensteLogin = null;
            vm.MedienCenterLoginStatus.Value = MedienCenterLoginValidity;
            vm.MedienCenterLoginName = MedienCenterLogin;
            vm.MeineDiensteLoginStatus.Value = MeineDiensteLoginValidity;
            vm.MeineDiensteLoginName = MeineDiensteLogin;
        }
        /// <summary>
        /// Same reload as above, for the bandwidth-analysis login only.
        /// </summary>
        internal void ResetBandbreitenAnalyseInformation()
        {
            _BandbreitenAnalyseLogin = null;
            vm.BandbreitenAnalyseLoginStatus.Value = BandbreitenAnalyseLoginValidity;
            vm.BandbreitenAnalyseLoginName = BandbreitenAnalyseLogin;
        }
        internal void DeleteBandbreitenAnalyseLogin()
        {
            BandbreitenAnalyseLogin = "";
            _config.BandbreitenAnalysePassword = "";
            BandbreitenAnalyseLoginValidity = SELROLIAServicesLoginVerificationStatus.NONE_SELROLIA_STATUS;
        }

        #endregion command implementation-methods
    }
}
