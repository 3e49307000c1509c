#define DEBUGOUT

using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Threading;
using System.Diagnostics;
using MWindowsFormsHlp.Systray;
using LORRAVEX.Model;
using BELVOLIA.Adaptor;
using DlgManagerNS;
using MVShared.Model;
using MVShared.MView;
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MVShared.View.Controls;
using BELVOLIA.Shared;
using BELVOLIA.Shared.Model;
using BELVOLIA.Shared.MView;
using BELVOLIA.Shared.View.Helper;
using BELVOLIA.Shared.SELROLIA;
using DlgMisc;
using BELVOLIA.Pages.PageSettings;
using BELVOLIA.Pages.PageShares;
using WindowMessages;
using WizConnectionNS.Shared.MView;
using WizAccessErrorNS.Shared.MView;
using MCommon;
using MCommon.Dialer;
using MCommon.Container;
using Welvetro.CommonUtils;
using Welvetro.Transferrate;
using Welvetro.Statistics.ConnectionsDatabase;
using Welvetro.Deskband;
using Welvetro.DeskbandUtilities;
using Adaptors = Welvetro.Deskband.Adaptors;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.WMI;
using Welvetro.MSystemHlp.HSDB;
using Welvetro.MSystemHlp.Container;
using Welvetro.MInfraIS2;
using MessageBox = System.Windows.MessageBox;

namespace BELVOLIA {
    public partial class AppX :
    Application,
    ITAHMDialerSignals,
    IAppX4PushinfoData,
    IDialerSessionCallback,
    IAppX4NSManager,
    IAppXWindowHandling,
    IDeskbandWindowMessages,
    INMRemoteCommandWindowMessages,
    ITAHMAppModelMain,
    IDTAGServicesAccess {

        private const int EXITCODE_SUCCESS = 0;
        /// <summary>
        /// Exit codes handed to ShutdownApp: 65534 for every failed start check (OS version,
        /// service state), 65533 when ModelMain.Init does not succeed or another instance is
        /// running, 65532 when the service state changes while the app runs, and 0 for a
        /// user-requested exit.
        /// </summary>
        private const int EXITCODE_EARLY_SHUTDOWN_STARTCHECK = 65534;
        private const int EXITCODE_EARLY_SHUTDOWN_INFRAISCLIENTINFO = 65533;
        private const int EXITCODE_SERVICESTATECHANGED = 65532;

        /// <summary>
        /// Created first in Application_Startup; the deskband, transfer-rate and statistics
        /// components all receive it, so none of them may be built before it exists.
        /// </summary>
        private ITraceFactory _traceFactory = null;
        private ITrace _tracer = null;
        /// <summary>
        /// Disposed through IDisposable both in ShutdownApp and in Application_SessionEnding; stays
        /// null if InitializeStatisticsModule caught an ApplicationException while creating it.
        /// </summary>
        private IStatisticsDatabase _connectionStatisticsDatabase = null;
        private BELVOLIA.Adaptor.LORRAVEXStatisticsAdaptor _statisticsAdaptor = null;
        /// <summary>
        /// Captured in Application_Startup after the blocking start checks; handlers raised on
        /// other threads post their UI work through it, and several of them skip that work while it
        /// is still null.
        /// </summary>
        Dispatcher _dispatcher;
        ELBERENNotifyIcon _notifyIcon;
        /// <summary>
        /// Central binding object: its INetAvailable value is a nullable bool where null means
        /// undetermined, true online and false offline; it drives the tray icon colour and
        /// IsINetAvailable, and its ToolTipText mirrors the tray tooltip.
        /// </summary>
        public INetAvailabilityIndicatorStateBindingTarget INetAvailabilityIndicatorState;
        private MainWindowType _activeMainWindow;
        /// <summary>
        /// Records which window kind is current, DlgMiniNM (compact view) or VMLPages (page view);
        /// ShowCurrentWindow uses it to rebuild the right window when MainWindow is null. Every
        /// assignment makes the deskband resignal its status, even when the value does not change.
        /// </summary>
        MainWindowType ActiveMainWindow {
            get {
                return _activeMainWindow;
            }
            set {
                this._activeMainWindow = value;
                if (_deskbandManager != null) {
                    _deskbandManager.ResignalStatus();
                }
            }
        }
        /// <summary>
        /// Owner of the page-based main window; created in InitialzeLORRAVEXAppWindow and used by
        /// view switching, page-stack saving, update checks and the service status checks.
        /// </summary>
        LORRAVEXApp tahmapp = null;
        DlgMiniNM _dlgMiniNM = null;
        MCommon.ModelMain _modelMain;
        Configuration _userConfig;
        private DlgAbout _dlgAbout;
        /// <summary>
        /// Tracks only what was last reported to the transfer-rate source, so SignalDown can skip
        /// repeated down reports.
        /// </summary>
        private enum internalWANState {
            UP = 0,
            DOWN
        }
        private internalWANState _internalWANState = internalWANState.DOWN;
        /// <summary>
        /// HTTP connection reference of the last connection reported as up, or empty when none is.
        /// It is cleared on every down report and on errors, so the next up signal for the same
        /// reference is reported again.
        /// </summary>
        private string _lastConnectionKey = string.Empty;
        /// <summary>
        /// Set when start-up aborts before normal operation; Application_Exit then leaves the
        /// SecureStore and ConfigUser UserConfig objects as they are instead of setting them to
        /// null.
        /// </summary>
        private bool _isearly_shutdown = false;
        /// <summary>
        /// Set by ShutdownAppWithoutDisconnectingEstablishedConnections;
        /// DisconnectEstablishedConnectionsOnShutdown then returns true at once, with no question,
        /// no disconnects and no clearing of the recorded connections.
        /// </summary>
        private bool _shutdownAppWithoutDisconnectingEstablishedConnections = false;
        private BELVOLIA.Shared.MView.NotifyIconTooltipTimerHelper _notifyIconTooltipTimerHelper = null;
        /// <summary>
        /// Handed to the NotifyIconTooltipTimerHelper constructor; each time the helper fires, the
        /// tooltip is rebuilt, so the online-time text advances at this interval while online.
        /// </summary>
        private int _notifyIconTooltipTimerDelay = 10000;
        /// <summary>
        /// Last internet state applied on the dispatcher (null undetermined, true online, false
        /// offline). Each new event is compared with it to detect transitions, and the push start,
        /// which runs on a timer thread, reads it to decide whether the start counts as initial.
        /// </summary>
        private bool? _lastOnlineState = null;
        /// <summary>
        /// Moment of the last change to online; shown as Time Online in the tooltip and copied into
        /// OnlineTime. Cleared whenever the state changes to offline or undetermined.
        /// </summary>
        private DateTime? _onlineSinceDate = null;
        /// <summary>
        /// Snapshot built on each online event; read by the tooltip builder and set to null when
        /// the state leaves online.
        /// </summary>
        private MVShared.Model.InternetConnectionInfoContainer _currentInetconnectionInfo;
        /// <summary>
        /// Remembers a hotspot seen while the internet state was undetermined, so the hotspot hint
        /// can be shown once the state turns offline; cleared when the state turns online instead.
        /// </summary>
        private bool _hotSpotDetectedWhileInetStateUndefined;
        private AppXShutdownMsgScanner _appXShutdownMsgScanner;
        MVShared.Model.INSManager4AppX _notificationSystemManager;
        System.Threading.Timer _pushNotifStartDelayTimer = null;
        /// <summary>
        /// Two minutes: the push notification system is started only after this delay, by a
        /// one-shot timer.
        /// </summary>
        TimeSpan _pushNotificationStartDelay = new TimeSpan(0, 2, 00);
        PushinfoDataCallback _pushinfoDataCallback = null;
        NetworkNotificationCreator _networkNotificationCreator = null;
        MVShared.Model.IServiceScanMode _serviceScanMode = null;
        /// <summary>
        /// Set at the start of ShutdownApp, Application_Exit and Application_SessionEnding; other
        /// components read it through ITAHMAppModelMain.ApplicationIsShuttingDown.
        /// </summary>
        bool _applicationIsShuttingDown = false;
        bool ITAHMAppModelMain.ApplicationIsShuttingDown {
            get { return _applicationIsShuttingDown; }
        }
        /// <summary>
        /// Set only in Application_SessionEnding, so it separates a Windows log-off from a normal
        /// exit.
        /// </summary>
        bool _sessionIsLogginOff = false;
        bool SessionIsLoggingOff {
            get { return _sessionIsLogginOff; }
        }

        /// <summary>
        /// Returns true if any command-line argument equals the autostart token exactly. Unlike the
        /// substring test on AppBaseData.CmdLine in Application_Startup, a token embedded in a
        /// longer argument is not recognised here.
        /// </summary>
        private bool CheckCommandLineParameterAutostart() {
            bool res = false;
            String[] cmds = System.Environment.GetCommandLineArgs();
            if (cmds != null) {
                foreach (String cmd in cmds) {
                    if (String.Equals(cmd, BELVOLIA.Pages.PageSettings.SettingsRegistry2.TOKEN_COMLINE_SWITCH_NM_AUTOSTART)) {
                        res = true;
                    }
                }
            }

            return res;
        }
        #region Deskband

        /// <summary>
        /// Null until InitializeDeskbandMangagement and again after CloseDeskband; callers such as
        /// the status handlers check for null, so status signals sent outside that span are
        /// dropped.
        /// </summary>
        DeskbandManager _deskbandManager = null;
        Welvetro.Transferrate.InformationSource _transferRateInformationSource;
        IConnectionFactory _connFactory = null;
        WindowMessages.HiddenWindow _hiddenWindow;

        /// <summary>
        /// Called from Deskband via Window Message 
        /// </summary>
        public void DeskbandSaysHello() {
            // A hello can arrive before the manager exists or after CloseDeskband; it is then
            // ignored.
            if (_deskbandManager != null) {
                _deskbandManager.DeskbandSaysHelloCallback();
            }
        }

        /// <summary>
        /// Builds the deskband manager from the context-menu actions the deskband may trigger and
        /// the transfer-rate source it displays, then creates a hidden window that listens for the
        /// registered deskband hello message. Uses _traceFactory and _userConfig, so both must
        /// already be set.
        /// </summary>
        private void InitializeDeskbandMangagement(Welvetro.Transferrate.IRegisterForTransferRate transferRateHandler) {
            DeskbandUtilitiesShell deskbandUtilities = DeskbandUtilitiesShell.Create(_traceFactory.GetDebugTracer());

            // The deskband menu reuses the same handlers as the tray menu, so both menus open,
            // view, exit, show the about box, start a new connection and start the connection test
            // in the same way.
            IDeskbandCommands innerCmd = Adaptors.ContextMenuCommands.Create(LambdaCatchCreator.CreateTraceCatcher(_traceFactory.GetDebugTracer()),
                 new Action(OpenMainWindowWithPossiblePageChange),
                 new Action(this.ContextMenuViewClicked),
                 new Action(this.ContextMenuExitClicked),
                 new Action(this.ContextMenuAboutClicked),
                 new Action(this.ContextMenuNewConnectionClicked),
                 new Action(this.ContextMenuDSLConnectionTestClicked)
            );
           _deskbandManager = DeskbandManager.Create(_traceFactory, deskbandUtilities, innerCmd, transferRateHandler);

           // Persists each visibility change into the user configuration, which is what
           // InitialShowDeskband reads on the next start.
           _deskbandManager.DeskbandVisibilityChanged += (o, v) =>
           {
               _userConfig.ShowDeskbandOnStart = v.IsVisible;
           };

           // hier wird bei Explorer-Neustart der Deskband überprüft und ggf. neu geladen
           Welvetro.MSystemHlp.OS.WndMsg wm = default(Welvetro.MSystemHlp.OS.WndMsg);
           // Fills wm with the registered message id; the hidden window below is keyed on that id.
           Welvetro.MSystemHlp.OS.SystemErrorCodes rc1 = Welvetro.MSystemHlp.OS.WindowsMessages.RegisterNMDeskbandHelloMessage(ref wm);
               
           // Init Windows Message Handler für Deskband
           this._hiddenWindow = new WindowMessages.HiddenWindow(_traceFactory,
                new Dictionary<Welvetro.MSystemHlp.OS.WndMsg,List<HiddenWindow.MsgHandler>>
                    {{ wm,
                        new List<HiddenWindow.MsgHandler>{
                        HiddenWindow.MsgHandler.CreateForCurrentDispatcher(
                            (lParam,wParam) =>
                                {
                                    // Both message parameters are ignored; any hello simply
                                    // forwards to DeskbandSaysHello.
                                    this.DeskbandSaysHello();
                                    return;
                                }
                        )}
                    }}
                );
        }

        /// <summary>
        /// Loads the deskband only if it was visible at the last exit, then stores whether it
        /// really became visible, so a load that fails turns the option off for the next start.
        /// </summary>
        private void InitialShowDeskband() {
            if (_userConfig.ShowDeskbandOnStart) {
                _deskbandManager.LoadDeskband();
                _userConfig.ShowDeskbandOnStart = _deskbandManager.IsDeskbandVisible();
            }
        }

        #endregion

        #region TransferRate
        
        /// <summary>
        /// This methods connects the transfer rate manager with the statistics module and registers
        /// for changes to the connection circumstances that influence transfer rate.
        /// </summary>
        private IRegisterForTransferRate InitializeTransferRateManagement() {

            // Shared transfer-rate source; it is returned at the end and passed on to the deskband
            // manager as the handler it registers with.
            _transferRateInformationSource = Welvetro.Transferrate.InformationSource.GetInstance(_traceFactory);

            // erst mal Dialer reinschieben:
            _connFactory = ConnectionFactory.Create(_traceFactory, this);

            // anmelden auf die Events, die auf Verbindungsänderungen hinweisen
            _modelMain.MISClientCBImpl.InfoCMIOB_Connection_Changed += this.TransferRateConnectionChangedHandler;

            // aktuelle Verbindung initial melden
            var initConn = ((ITAHMAppModelMain)this).GetDefaultInetConnection();
            // The connection-changed event fires only on later changes, so the current default
            // connection is posted once here; posting queues it behind the rest of start-up on the
            // UI thread.
            if (initConn != null) {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => HandleWANSignal(initConn)));
            }

            return _transferRateInformationSource;
        }

        /// <summary>
        /// Runs on whatever thread ModelMain raises the event on; non-WAN objects are dropped here
        /// and the rest is posted to the dispatcher, so all WAN state changes happen on one thread.
        /// </summary>
        private void TransferRateConnectionChangedHandler(object o, MCommon.MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_Connection> arg) {
            var cmiob = arg.Data;
            // nur diesen Typ wollen wir behandeln, nur der signalisiert uns Internet
            if (cmiob.eConnectionType != Welvetro.MInfraIS2.Info.ConnectionType.WAN) { return; }

            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => HandleWANSignal(cmiob)));
        }

        /// <summary>
        /// Reports up only when HTTP and reliable internet are both available and the WAN data
        /// carries an HTTP connection reference; anything else reports down. Example: a repeated
        /// event with the same reference returns without any report, while a changed reference
        /// reports the new connection.
        /// </summary>
        private void HandleWANSignal(Welvetro.MInfraIS2.Info.CMIOB_Connection cmiob) {

            _tracer.Writeline("received cmiob {0}", cmiob.eConnectionTypeSNrOrBSSIDOrMACOrRuidHash);

            try {
                if (cmiob.bHttpINetAvailable && cmiob.ReliableINetAvailable && cmiob.WANConnData != null && cmiob.WANConnData.GetHttpConnectionRef() != null) {
                    if (!IsNewConnection(cmiob.WANConnData.GetHttpConnectionRef())) return;
                    SignalUp(cmiob);
                }
                else {
                    SignalDown();
                }

            }
            catch (Exception e) {
                // FindConnection throws when no connection object carries the reference; clearing
                // the key before SignalDown makes the same reference count as new when it appears
                // again.
                _tracer.TraceException(e);
                _lastConnectionKey = string.Empty;
                SignalDown();
            }
        }

        /// <summary>
        /// A new reference is stored right away, before SignalUp runs, so a later failure inside
        /// SignalUp relies on the catch in HandleWANSignal to clear it again.
        /// </summary>
        private bool IsNewConnection(string connectionRef) {
            if (connectionRef == _lastConnectionKey) {
                _tracer.Writeline("same connection reference, so no new connection found.");
                return false;
            }

            _lastConnectionKey = connectionRef;
            _tracer.Writeline("New connection reference {0} found.", _lastConnectionKey);

            return true;
        }

        /// <summary>
        /// Builds a connection object from the matching CMIOB_Connection and hands it to the
        /// transfer-rate source; the state becomes UP only after that call returns, so a throw
        /// leaves the state unchanged.
        /// </summary>
        private void SignalUp(Welvetro.MInfraIS2.Info.CMIOB_Connection cmiob) {
            _tracer.Writeline("SignalUp");
            _transferRateInformationSource.ConnectionChanged(_connFactory.CreateConnectionObject(FindConnection(cmiob.WANConnData.GetHttpConnectionRef())));
            _internalWANState = internalWANState.UP;
        }

        /// <summary>
        /// Down reports are sent only when the last report was up; repeated down signals, including
        /// the first ones after start-up, change nothing.
        /// </summary>
        private void SignalDown() {
            // nur melden, wenn gerade noch eine Verbindung besteht
            if (_internalWANState == internalWANState.DOWN) { return; }

            _tracer.Writeline("SignalDown");
            _internalWANState = internalWANState.DOWN;

            _transferRateInformationSource.NoConnection();
            _lastConnectionKey = string.Empty;
        }

        // findet das MISClient_Connection-Objekt, welches den übergegebenen Key enthält
        private Welvetro.MInfraIS2.Info.CMIOB_Connection FindConnection(string key) {
            // Linear search over the current connection objects by their combined key; the first
            // match wins.
            foreach (Welvetro.MInfraIS2.Info.CMIOB_Connection mInfraISClientCMIOB_Connection in this._modelMain.MISClientMain.GetConnectionObjects()) {
                if (mInfraISClientCMIOB_Connection.eConnectionTypeSNrOrBSSIDOrMACOrRuidHash == key) {
                    _tracer.Writeline("Kontext-Connection mit Key {0} und Typ {1} gefunden", key, mInfraISClientCMIOB_Connection.eConnectionType);

                    return mInfraISClientCMIOB_Connection;
                }
            }
            // Caught by HandleWANSignal, which then reports the connection as down.
            throw new ApplicationException("internal error");
        }

        #endregion

        #region Statistics

        /// <summary>
        /// Creates the per-user statistics database, prunes old rows, and connects an adaptor to
        /// ModelMain's connection-changed event. Only ApplicationException is caught; it is traced
        /// and whatever was not yet assigned stays null.
        /// </summary>
        private void InitializeStatisticsModule() {
            try {
                // The database is keyed by the Windows user name; the cut-off used right after is
                // 365 + 30 = 395 days before now.
                this._connectionStatisticsDatabase = DatabaseManager.Create(this._traceFactory,
                    System.Environment.UserName,
                    LORRAVEXStatisticsSystemAdaptor.Create(_userConfig),
                    ConnectionTable.Create(this._traceFactory));

                // alte Datensätze löschen (älter als 1 Jahr und 30 Tage)
                ((IStatisticsSignals)this._connectionStatisticsDatabase).ClearOldRecords(DateTime.Now - TimeSpan.FromDays(365 + 30));


                this._statisticsAdaptor = BELVOLIA.Adaptor.LORRAVEXStatisticsAdaptor.Create(_traceFactory, _connectionStatisticsDatabase
                    , ConnectionFactory.Create(_traceFactory, this)
                    , this);


                // This subscription and the one in InitializeTransferRateManagement both receive
                // every connection change; the statistics adaptor gets all connection types, not
                // only WAN.
                _modelMain.MISClientCBImpl.InfoCMIOB_Connection_Changed +=
                    (object sender, MCommon.MISCBCustomEventArgs<Welvetro.MInfraIS2.Info.CMIOB_Connection> e) => _statisticsAdaptor.NewConnectionSignalled(e.Data);

                // erste Meldung über die aktuelle Verbindung erzwingen (normalerweise kommen die MISClient-Meldungen nur nach Änderungen eines Parameters)
                var defconn = ((ITAHMAppModelMain)this).GetDefaultInetConnection();
                // Null means there is no default connection yet, and the adaptor then waits for
                // the first change event.
                if (defconn != null)
                    _statisticsAdaptor.NewConnectionSignalled(defconn);

            }
            catch (ApplicationException e) {
                _tracer.AssertAndWriteLine("CONNSTAT_DBMISSING");
                _tracer.TraceException(e);
            }
        }

        #endregion
        #region MedienCenter
        /// <summary>
        /// Volatile because MountMedienCenter runs on whichever thread raises
        /// INetAvailability4OnlineNotifyChanged; once true, later online events skip mounting for
        /// the rest of the process.
        /// </summary>
        volatile bool alreadyMountedWebDAVDrive = false;

        /// <summary>
        /// Tries to map the WebDAV drive each time the online notify state becomes true, until one
        /// mount returns ERROR_SUCCESS. It needs a configuration and a VALID media-center login;
        /// any other result leaves the flag false, so the next online event tries again.
        /// </summary>
        private void MountMedienCenter(object sender, MCommon.MISCBCustomEventArgs<bool?> e) {
            if (this.alreadyMountedWebDAVDrive) { return; }
            // wenn die INet-Info gesetzt ist und auf Online steht, automatisch probieren
            if (e != null && e.Data.HasValue && e.Data == true) {
                IConfiguration config = ((ITAHMAppModelMain)this).GetIConfiguration();
                if (config == null) {
                    return;
                }
                if (config.MedienCenterLoginStatus == SELROLIAServicesLoginVerificationStatus.VALID) {
                    try {
                        // Uses the default location, shell name and drive-letter choices; progress
                        // is written through OutputHelper.WriteLine.
                        var mountRes = MapDrive.MountSELROLIAWebDAVShare(config.MedienCenterUser, config.MedienCenterPassword, MapDrive.GetDefaultSELROLIAWebDAVLocation(), MapDrive.GetDefaultShellName(), MapDrive.GetDefaultWebDAVDriveLetterChoices(), OutputHelper.WriteLine);
                        if (mountRes == SystemErrorCodes.ERROR_SUCCESS) { this.alreadyMountedWebDAVDrive = true; }
                    }
                    catch (Exception ex) {
                        // The exception is only logged; the flag stays false and the next online
                        // event retries.
                        OutputHelper.WriteLine("Error: Error while mapping SELROLIA Mediencenter WebDAV-Drive: {0}", ex.Message);
                    }
                }
            }

        }

        #endregion

        #region NotifyIcon Event
        /// <summary>
        /// Does nothing when the tray icon is not yet created or already disposed.
        /// </summary>
        public void ShowNotifyIconMessage(int timeout, string title, string message) {
            if (this._notifyIcon != null) {
                this._notifyIcon.ShowBalloonTip(timeout, title, message, ELBERENToolTipIcon.Info);
            }
        }
        /// <summary>
        /// Balloon shown when an action is refused because the current main window owns child
        /// windows; the timeout 15 is passed unchanged to ShowBalloonTip.
        /// </summary>
        public void ShowNotifyIconOwnerHasChildWindowMessage() {
            if (this._notifyIcon != null) {
                ShowNotifyIconMessage(15, AppString.GetString("appname"), "Bitte schließen Sie zuerst alle anderen Fenster!");
            }
        }

        private void _notifyIcon_ContextMenuExitClicked(object sender, EventArgs e) {
            ContextMenuExitClicked();
        }

        /// <summary>
        /// Exits only if both gates pass: established connections were disconnected or kept by the
        /// user's choice, and the HSDB closing preprocess allows it. Either gate returning false
        /// cancels the exit without further message here.
        /// </summary>
        private void ContextMenuExitClicked() {
            Debugout("Application wird auf ausdrücklichen Benutzerwunsch geschlossen.");
            if (((ITAHMAppModelMain)this).DisconnectEstablishedConnectionsOnShutdown()) {
                if (this.CallFinishHSDBUdpateOnShutdown()) {
                    ((ITAHMAppModelMain)this).ShutdownApp(EXITCODE_SUCCESS);
                }
            }
        }

        private void _notifyIcon_ContextMenuOpenClicked(object sender, EventArgs e) {
            this.OpenMainWindowWithPossiblePageChange();
        }

        private void _notifyIcon_ContextMenuSettingsClicked(object sender, EventArgs e) {
            this.ContextMenuSettingsClicked();
        }

        /// <summary>
        /// After the guarded switch to the main view, navigates to the Settings page, leaving
        /// KillStack at its default.
        /// </summary>
        private void ContextMenuSettingsClicked() {
            if (this.TryToSwitchToMainView(true)) {
                this.SwitchToMainView();
                VMLPageMngCMDParameter parm = new VMLPageMngCMDParameter();
                parm.TargetPage = (int)PageIDApp.Settings;
                MVShared.View.Helper.NavigationCMDs.VMLPageMngCMD.Execute(parm, null);
            }
        }

        private void _notifyIcon_ContextMenuAboutBoxClicked(object sender, EventArgs e) {
            this.ContextMenuAboutClicked();
        }

        /// <summary>
        /// ShowDialog blocks until the about box closes; while it is open the main window owns it,
        /// so other guarded actions are refused. The field is set back to null afterwards.
        /// </summary>
        private void ContextMenuAboutClicked() {
            if (!this.HasCurrentWndOwnedWindows()) {
                ShowCurrentWindow();
                _dlgAbout = new DlgAbout();
                HelperWindow.SetWndOwnerSafe(_dlgAbout, GetCurrentActiveMainWindow());
                _dlgAbout.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                _dlgAbout.ShowDialog();
                _dlgAbout = null;
            }
            else {
                ShowNotifyIconOwnerHasChildWindowMessage();
            }
        }

        private void _notifyIcon_MouseLeftDoubleClick(object sender, EventArgs e) {
            this.OpenMainWindowWithPossiblePageChange();
        }
        /// <summary>
        /// A single left click opens the notification list if the notification system exists; a
        /// double click opens the main window instead.
        /// </summary>
        private void _notifyIcon_MouseLeftClick(object sender, EventArgs e) {
            if (_notificationSystemManager != null) {
                _notificationSystemManager.ShowFromSystrayIcon();
            }
        }

        private void _notifyIcon_ContextMenuDSLConnectionTestClicked(object sender, EventArgs e) {
            this.ContextMenuDSLConnectionTestClicked();
        }

        /// <summary>
        /// Starts the access-error wizard after the guarded switch to the main view; its result is
        /// not used.
        /// </summary>
        private void ContextMenuDSLConnectionTestClicked() {
            if (this.TryToSwitchToMainView(true)) {
                this.SwitchToMainView();
                WizAccessErrorNS.Shared.MView.WizAccessErrorResult res = CallWizAccErr.CallWizAccessError();
            }
        }

        private void _notifyIcon_ContextMenuNewConnectionClicked(object sender, EventArgs e) {
            this.ContextMenuNewConnectionClicked();
        }
        /// <summary>
        /// Starts the new-connection wizard after the guarded switch to the main view; its result
        /// is not used.
        /// </summary>
        private void ContextMenuNewConnectionClicked() {
            if (this.TryToSwitchToMainView(true)) {
                this.SwitchToMainView();

                WizConnectionNS.Shared.MView.WizConnectionResult res = CallWizConn.CallCnfNew();
            }
        }

        /// <summary>
        /// Shows the current window first, then opens the statistics dialog owned by MainWindow
        /// unless a child window already blocks it.
        /// </summary>
        private void ContextMenuViewClicked() {

             ShowCurrentWindow();

             if (this.HasCurrentWndOwnedWindows()) {
                 this.ShowNotifyIconOwnerHasChildWindowMessage();
                 return;
             }

            // sonst den kompletten Dialog anzeigen
            DlgManagerNS.DlgConnectionStatisticsResult res = DlgManagerNS.DlgConnectionStatistics.Show(this.MainWindow);
        }

        // zeigt das HauptMainWindow 
        private void OpenMainWindowWithPossiblePageChange() {
            // The page-change decision is taken before ShowCurrentWindow. Only when the page view
            // is active and has no owned windows does it jump to Mainview with the stack cleared;
            // any exception is swallowed so a click never ends the app.
            try {
                bool notifyListForceChange = false;
                if (this.ActiveMainWindow == MainWindowType.VMLPages) {
                    if (!this.HasCurrentWndOwnedWindows()) { notifyListForceChange = true; }
                }

                ShowCurrentWindow();

                if (notifyListForceChange) {
                    VMLPageMngCMDParameter parm = new VMLPageMngCMDParameter();
                    parm.TargetPage = (int)PageIDApp.Mainview;
                    parm.KillStack = true;
                    MVShared.View.Helper.NavigationCMDs.VMLPageMngCMD.Execute(parm, null);
                }
            }
            catch (System.Exception) {
            }
        }
        #endregion

        #region AppX events
        /// <summary>
        /// Overrides two access-key strings in the editor library's string resources.
        /// </summary>
        private void InitializeActiProResources() {

            ActiproSoftware.Products.Editors.SR.SetCustomString(ActiproSoftware.Products.Editors.SRName.WindowCloseAccessKey.ToString(), "i");
            ActiproSoftware.Products.Editors.SR.SetCustomString(ActiproSoftware.Products.Editors.SRName.TextEditorCutAccessKey.ToString(), "C");
        }

        /// <summary>
        /// Creates the tray icon, wires all menu and mouse events, then sets the first icon from
        /// the current internet state: yellow for undetermined, green with the OK text for online,
        /// red with the not-OK text for offline. Nothing is changed when the indicator or its
        /// INetAvailable is null.
        /// </summary>
        private void InitializeNotifyIcon() {
            _notifyIcon = new ELBERENNotifyIcon();
            _notifyIcon.ContextMenuExitClicked += this._notifyIcon_ContextMenuExitClicked;
            _notifyIcon.ContextMenuOpenClicked += this._notifyIcon_ContextMenuOpenClicked;
            _notifyIcon.ContextMenuSettingsClicked += this._notifyIcon_ContextMenuSettingsClicked;
            _notifyIcon.ContextMenuAboutBoxClicked += this._notifyIcon_ContextMenuAboutBoxClicked;
            _notifyIcon.ContextMenuNewConnectionClicked += this._notifyIcon_ContextMenuNewConnectionClicked;
            _notifyIcon.ContextMenuStartWizAccClicked += this._notifyIcon_ContextMenuDSLConnectionTestClicked;
            _notifyIcon.MouseLeftDoubleClick += this._notifyIcon_MouseLeftDoubleClick;
            _notifyIcon.MouseLeftClick += this._notifyIcon_MouseLeftClick;
            this._notifyIcon.InitializeContextMenu();
            _notifyIcon.Text = AppString.GetString("appname");
            if (this.INetAvailabilityIndicatorState != null && this.INetAvailabilityIndicatorState.INetAvailable != null) {
                // optische Anzeige Ampel im Systray-Icon umschalten und Mouseover ändern
                if (this._notifyIcon != null) {
                    if (!this.INetAvailabilityIndicatorState.INetAvailable.Value.HasValue) {
                        this._notifyIcon.ShowAmpelGelbIcon();
                    }
                    else if (this.INetAvailabilityIndicatorState.INetAvailable.Value.HasValue && this.INetAvailabilityIndicatorState.INetAvailable.Value.Value == true) {
                        this._notifyIcon.Text = AppString.GetString("appname_inetok");
                        this._notifyIcon.ShowAmpelGruenIcon();
                    }
                    else if (this.INetAvailabilityIndicatorState.INetAvailable.Value.HasValue && this.INetAvailabilityIndicatorState.INetAvailable.Value.Value == false) {
                        this._notifyIcon.ShowAmpelRedIcon();
                        this._notifyIcon.Text = AppString.GetString("appname_inetnotok");
                    }
                }
            }
        }

        /// <summary>
        /// Creates the manager and its queue now, defers InitializeGUI to the dispatcher,
        /// optionally creates the device notifier, and arms the delayed push start. Called after
        /// ModelMain.Init, because the notifier and the push callback take ModelMain objects.
        /// </summary>
        private void InitializeNotificationSystem(bool bCreateNetworkNotif) {
            _notificationSystemManager = new NotificationSystemManager();
            _notificationSystemManager.InitializeQueue(this);
            // Posted instead of called, so it runs after the current start-up code has finished;
            // the returned operation is not awaited.
            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() {
                _notificationSystemManager.InitializeGUI();            // das darf erst aufgerufen werden, nachdem _modelMain erzeugt wurde
            });

            // Devices-Notification erstellen
            this.InitializeNetworkNotificationCreator(bCreateNetworkNotif);
            // Push-Notifications:
            this.InitializePushNotificationSystemDelayed(_pushNotificationStartDelay);
        }

        /// <summary>
        /// The first-start path passes false, so that session produces no device notifications.
        /// </summary>
        private void InitializeNetworkNotificationCreator(bool bCreateNetworkNotif) {
            if (bCreateNetworkNotif == true) {
                if (_notificationSystemManager != null) {
                    _networkNotificationCreator = new NetworkNotificationCreator(_modelMain.MISClientCBImpl, _notificationSystemManager);
                }
            }
        }

        /// <summary>
        /// Builds the push callback now but starts the system only when the timer fires, after
        /// delay (two minutes at start-up). A period of TimeSpan.Zero makes the
        /// System.Threading.Timer fire exactly once.
        /// </summary>
        private void InitializePushNotificationSystemDelayed(TimeSpan delay) {
            _pushinfoDataCallback = new PushinfoDataCallback(this,
                _modelMain.MISClientMain,
                _userConfig,
                AppBaseData.GetInstallVersionDecimal());
            TimerCallback tcb = this.InitializePushNotificationSystem;
            _pushNotifStartDelayTimer = new System.Threading.Timer(tcb, null, delay, TimeSpan.Zero);
        }
        /// <summary>
        /// Runs on a thread-pool thread. characterizeAsInit is true unless the last applied state
        /// is online: null gives true, false gives true, true gives false.
        /// </summary>
        private void InitializePushNotificationSystem(object state) {
            // den Timer killen
            _pushNotifStartDelayTimer.Dispose();
            _pushNotifStartDelayTimer = null;

            if (_notificationSystemManager != null) {
                bool characterizeAsInit = _lastOnlineState != null ? _lastOnlineState.Value == false : true;
                _notificationSystemManager.StartPushNotificationSystem(_pushinfoDataCallback, characterizeAsInit);
            }
        }

        /// <summary>
        /// Tears down the device notifier, then the pending start timer so its callback no longer
        /// fires, then the manager itself. Each step sets its field to null, so a second call does
        /// nothing.
        /// </summary>
        public void CloseNotificationSystem() {
            if (this._networkNotificationCreator != null) {
                this._networkNotificationCreator.Dispose();
                this._networkNotificationCreator = null;
            }

            if (this._pushNotifStartDelayTimer != null) {
                this._pushNotifStartDelayTimer.Dispose();
                this._pushNotifStartDelayTimer = null;
            }

            if (_notificationSystemManager != null) {
                _notificationSystemManager.Close();
                _notificationSystemManager = null;
            }
            _pushinfoDataCallback = null;
        }
        /// <summary>
        /// Initialises the mobile volume monitor for the current Windows user and subscribes its
        /// two events; CloseMobileVolume removes the same two handlers before Cleanup.
        /// </summary>
        private void InitializeMobileVolume() {
            var osret = SELROLIAMobileVolume.Init(System.Environment.UserName);
            SELROLIAMobileVolume.OnVolumeLimitNotification += this.SELROLIAMobileVolume_OnVolumeLimitNotification;
            SELROLIAMobileVolume.OnVolumeReducedSpeedNotification += this.SELROLIAMobileVolume_OnVolumeReducedSpeedNotification;
        }
        private void CloseMobileVolume() {
            SELROLIAMobileVolume.OnVolumeLimitNotification -= this.SELROLIAMobileVolume_OnVolumeLimitNotification;
            SELROLIAMobileVolume.OnVolumeReducedSpeedNotification -= this.SELROLIAMobileVolume_OnVolumeReducedSpeedNotification;
            SELROLIAMobileVolume.Cleanup();
        }

        /// <summary>
        /// Restores the saved page stack only for RestoreOld with MaxSize; other modes start with
        /// the default pages. MainWindow and the view-model factory's window are both set to the
        /// page window, because dialogs elsewhere use MainWindow as their owner.
        /// </summary>
        private void InitialzeLORRAVEXAppWindow() {
            this.tahmapp = new LORRAVEXApp();
            LORRAVEXAppParameter parm = new LORRAVEXAppParameter();

            if (this._userConfig.StartAppMode == StartAppMode.RestoreOld) {
                if (this._userConfig.StartAppState == StartAppState.MaxSize) {
                    parm.StartPages = this._userConfig.LastActivePageIDAppStack;
                }
            }
            this._isearly_shutdown = false;
            bool started = this.tahmapp.Start(parm);
            this.MainWindow = this.tahmapp.GetMainwin();
            TAHMVMStatic.ViewModelFactory.MainWnd = tahmapp.GetMainwin();
        }
        /// <summary>
        /// Called only on the first start, after the main view has been shown.
        /// </summary>
        private void StartWithConnectionWizard() {
            WizConnectionNS.Shared.MView.WizConnectionResult res = CallWizConn.CallCnfInitialWelcome();

        }

        /// <summary>
        /// Any failed start check shows a message, marks early shutdown and leaves through
        /// ShutdownApp before the subsystems are set up. Otherwise ModelMain is registered and the
        /// parts are initialised in an order where each uses what earlier steps set: _userConfig,
        /// _dispatcher and _modelMain first, then transfer rate, statistics, deskband,
        /// notifications and windows.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e) {
            // Tracer output goes through Debugout, so it exists only in builds where DEBUGOUT is
            // defined.
            _traceFactory = TraceFactory.Create((string str, object[] args) => Debugout(String.Format(str, args)));
            _tracer = _traceFactory.GetDebugTracer();
            OutputHelper.AppID = AppString.GetShortApplicationName();

            DispatcherUnhandledException += AppX_DispatcherUnhandledException;            

            ShutdownMode = System.Windows.ShutdownMode.OnExplicitShutdown; //fuer den Start um zu vermeiden, dass beim Schliessen einer Messagebox das Programm beendet wird
            _isearly_shutdown = false;

            // Assembly initialisieren mit Dummydata
            object dummy = new object();
            DlgManagerNS.LoadAssemblyDummy.Dummy(ref dummy);

            // Das Working-Directory ist beim Autostart nicht immer das Verzeichnis der Anwendung,
            // einige Code-Passagen gehen aber davon aus. Deshalb hier ggf. korrigieren.
            string current_working_directory = "";
            string current_local_path = "";
            try {
                current_working_directory = Directory.GetCurrentDirectory();
                current_local_path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);

                // Plain string comparison, so it is case-sensitive: any difference, even in case
                // or a trailing separator, triggers the reset.
                if (!current_working_directory.Equals(current_local_path)) {
                    Debugout($"Working directory {current_working_directory} does not match local path of executable {current_local_path}. Resetting working directory to local path.");
                    Directory.SetCurrentDirectory(current_local_path);
                }
            }
            catch (Exception exc) { 
                Debugout($"Error while setting working directory {current_working_directory} and local path {current_local_path} ");
                Debugout($"Error: {exc.Message}");
            }

            // nicht unterstützte Windows-Versionen abfangen
            bool is_autostart = false;
            // Substring match on the raw command line, used only for the OS checks below;
            // appWasAutostarted uses exact argument matching instead.
            if (!String.IsNullOrEmpty(AppBaseData.CmdLine) &&
                 AppBaseData.CmdLine.Contains(BELVOLIA.Pages.PageSettings.SettingsRegistry2.TOKEN_COMLINE_SWITCH_NM_AUTOSTART)
                ) {
                is_autostart = true;
            }

            // On 64-bit systems anything other than Windows 8, 7 or Vista is rejected unless
            // autostarted. Example: a 64-bit XP started by hand stops here, before the
            // service-pack check below is reached.
            if (OSInfo.IsOSArchitectureX64() &&
                        !OSInfo.IsOsWin8() && !OSInfo.IsOsWin7() && !OSInfo.IsOSWinVista() &&
                        !is_autostart
                ) {

                MessageBoxResult mbres = MessageBox.Show(BELVOLIA.Position.resFramework.GetString("OSNOTSUPPORTED_WIN8_64"),
                        BELVOLIA.Position.resFramework.GetString("appname"), MessageBoxButton.OK, MessageBoxImage.Hand);
                _isearly_shutdown = true;

                ((ITAHMAppModelMain)this).ShutdownApp(EXITCODE_EARLY_SHUTDOWN_STARTCHECK);
                return;
            }

            // XP below Service Pack 2 is rejected whether or not it was autostarted; XP with SP2
            // or later passes.
            if (OSInfo.IsOSWinXP()) {
                if (OSInfo.GetServicePackMajor() < 2) {
                    MessageBoxResult mbres = MessageBox.Show(BELVOLIA.Position.resFramework.GetString("OSNOTSUPPORTED_WIN_XP_LESSSP2"),
                            BELVOLIA.Position.resFramework.GetString("appname"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    _isearly_shutdown = true;

                    ((ITAHMAppModelMain)this).ShutdownApp(EXITCODE_EARLY_SHUTDOWN_STARTCHECK);
                    return;
                }
            }
            else if (!OSInfo.IsOSWinVista() && !OSInfo.IsOsWin8() && !OSInfo.IsOsWin7()) {
                // Other versions outside Vista, 7 and 8 only get an information box when
                // autostarted and keep running; a manual start exits.
                if (is_autostart) {
                    // beim Autostart nur informieren
                    MessageBox.Show(BELVOLIA.Position.resFramework.GetString("OSNOTSUPPORTED_WIN8_AUTOSTART"),
                            BELVOLIA.Position.resFramework.GetString("appname"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                else {
                    MessageBoxResult mbres = MessageBox.Show(BELVOLIA.Position.resFramework.GetString("OSNOTSUPPORTED_WIN8"),
                            BELVOLIA.Position.resFramework.GetString("appname"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    _isearly_shutdown = true;

                    ((ITAHMAppModelMain)this).ShutdownApp(EXITCODE_EARLY_SHUTDOWN_STARTCHECK);
                    return;
                }
            }

            // Only the first returned entry is checked; a null or empty result lets start-up
            // continue.
            WMIWin32_Service[] servcs = SystemInfos.GetServiceInfos("Netzmanager_Service");
            if (servcs != null) {
                if (servcs.Length > 0) {
                    // der Dienst muss laufen oder gestoppt sein, sonst gibt es Zugriffsprobleme
                    if (servcs[0].State != WMIWIN32_Service_State.RUNNING &&
                        servcs[0].State != WMIWIN32_Service_State.STOPPED
                        ) {


                        MessageBoxResult mbres;
                        // The message depends on the start mode: boot, system or automatic start
                        // get the access-problem text, every other mode the
                        // not-installed-or-access text; both end the start.
                        if (servcs[0].StartMode == WMIWIN32_Service_StartMode.BOOT ||
                            servcs[0].StartMode == WMIWIN32_Service_StartMode.SYSTEM ||
                            servcs[0].StartMode == WMIWIN32_Service_StartMode.AUTO) {
                            mbres = MessageBox.Show(BELVOLIA.Position.resFramework.GetString("NMDIENST_ZUGRIFFSPROBELME"),
                                BELVOLIA.Position.resFramework.GetString("appname"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else {
                            mbres = MessageBox.Show(BELVOLIA.Position.resFramework.GetString("NMDIENST_NICHTINSTALLIERTODERZUGRIFFSPROBLEMSINDBEIMSTART"),
                                    BELVOLIA.Position.resFramework.GetString("appname"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        _isearly_shutdown = true;

                        ((ITAHMAppModelMain)this).ShutdownApp(EXITCODE_EARLY_SHUTDOWN_STARTCHECK);
                        return;

                    }
                }
            }

            this._appXShutdownMsgScanner = new AppXShutdownMsgScanner(this, Dispatcher.CurrentDispatcher);
            this._appXShutdownMsgScanner.StartShutdownMsgScanner();

            // Versuch die SecureStore zu öffnen, ggf. gleich handeln, da sonst ja nachher die Daten ggf. nicht gespeichert werden können
            try {
                // Reading the property is enough to load the store; on failure the user is told,
                // the store is reset and start-up continues.
                var tmpsecure = BELVOLIA.Shared.Settings.SecureStore.UserConfig;
            }
            catch (Exception) {
                // bei Fehlern in der SecureStore ist die Datenbank kaputt gegangen
                MessageBox.Show(BELVOLIA.Position.resFramework.GetString("ERRORLOADINGUSERCONFIG_SECUREDATABASE"),
                    AppString.GetString("appname"), MessageBoxButton.OK, MessageBoxImage.Hand);
                // SecureStore zurücksetzen
                bool resetokay = BELVOLIA.Shared.Model.Factory.Configuration.ResetSecureStore();
            }

            // Versuch den Config-User zu öffnen, ggf. gleich handeln, da sonst ja nachher die Daten ggf. nicht gespeichert werden können
            try {
                // Same pattern for the user configuration file: a read failure leads to a message
                // and a reset, not to an exit.
                var tmpsecure = BELVOLIA.Shared.Settings.ConfigUser.UserConfig;
            }
            catch (Exception) {
                // bei Fehlern in der Benutzerkonfiguration ist die Datei beschädigt
                MessageBox.Show(BELVOLIA.Position.resFramework.GetString("ERRORLOADINGUSERCONFIG"),
                    AppString.GetString("appname"), MessageBoxButton.OK, MessageBoxImage.Hand);
                // Benutzerkonfiguration zurücksetzen
                BELVOLIA.Shared.Model.Factory.Configuration.ResetConfigUser();
            }

            // Taken after both load attempts, so any reset has already happened.
            this._userConfig = BELVOLIA.Shared.Model.Factory.Configuration;
            // IsFirstApplicationStart is cleared at once, so only this run takes the first-start
            // path, even if it later ends early.
            bool erststart = false;
            // Prüfen ob wir das erste Mal starten
            if (this._userConfig.IsFirstApplicationStart == true) {
                erststart = true;
                this._userConfig.IsFirstApplicationStart = false;
            }

            this._userConfig.ValidateAndCorrectSettings();

            // Binding-Objekt fürs Internetstate anlegen (muss ein zentrales Objekt sein, an das die GUIs sich binden)
            this.INetAvailabilityIndicatorState = new INetAvailabilityIndicatorStateBindingTarget();
            // Tooltip setzen
            this.INetAvailabilityIndicatorState.ToolTipText.Value = BELVOLIA.Position.resFramework.GetString("appname_inetnotok");

            // Captured after the blocking message boxes above; work posted to it runs on this UI
            // thread.
            this._dispatcher = Dispatcher.CurrentDispatcher;

            // beim Start überprüfen, ob das Autostart-Token angehängt wurde
            bool appWasAutostarted = this.CheckCommandLineParameterAutostart();

            // Handlers are attached before Init; INetAvailability4OnlineNotifyChanged drives both
            // the online hint and the WebDAV mount.
            _modelMain = new MCommon.ModelMain();
            _modelMain.INetAvailableStateChanged += _modelMain_INetAvailableStateChanged;
            _modelMain.ServiceStateChanged += _modelMain_ServiceStateChanged;
            _modelMain.HotSpotAvailableChanged += _modelMain_HotSpotAvailableChanged;
            _modelMain.INetAvailability4OnlineNotifyChanged += _modelMain_INetAvailability4OnlineNotifyChanged;
            _modelMain.INetAvailability4OnlineNotifyChanged += MountMedienCenter;

            // Create NotifyIcon Tooltip Control with Timer
            this._notifyIconTooltipTimerHelper = new NotifyIconTooltipTimerHelper(this._notifyIconTooltipTimerDelay);
            this._notifyIconTooltipTimerHelper.NotifyIconUpdateTimerElapsed += _notifyIconTooltipTimerHelper_NotifyIconUpdateTimerElapsed;

            this._isearly_shutdown = false;
            // Registers with the service using the program-data path; the result selects the
            // outcome in the switch below.
            var regret = _modelMain.Init(BELVOLIA.Shared.Settings.Environment.ProgramDataPath);

            // beim NMAutostart mehrere Sekunden lang probieren, ob Dienst verfuegbar und wenn wir an Port gebunden werden koennen
            if (appWasAutostarted) {
                // Only an autostarted instance retries, and only for InfraISError2. Trace: the
                // check sees 10, 9, …, 1 before up to 10 retries with 5 s sleeps (50 s at most on
                // the start-up thread), and breaks when it sees 0.
                int i_retryCounter = 10;        // 10 * 5s = 50s
                while (regret == ClientRegisterReturn.InfraISError2) {
                    if (i_retryCounter-- <= 0) break;
                    System.Threading.Thread.Sleep(5 * 1000);

                    regret = _modelMain.Init(BELVOLIA.Shared.Settings.Environment.ProgramDataPath);
                }
            }

            // Success continues. AlreadyRunning shows no message but brings the running instance's
            // window forward; the other listed cases show a message. Each listed case except
            // Success sets _isearly_shutdown; a value not listed leaves it false and start-up
            // continues.
            switch (regret) {
                case ClientRegisterReturn.Success:
                    //alles gut!
                    break;
                case ClientRegisterReturn.AlreadyRunning:
                    _isearly_shutdown = true;
                    WindowHelper.BringProcessWithNameOfCurrentProcessToForeground(); // das aktive Fenster in den Vordergrund setzen
                    break;
                case ClientRegisterReturn.SocketAlreadyBoundError:
                    MessageBoxResult mbres = MessageBox.Show(BELVOLIA.Position.resFramework.GetString("SERVICEALREADYRUNNING"),
                        AppString.GetString("appname"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    _isearly_shutdown = true;
                    break;
                case ClientRegisterReturn.InfraISError2:
                    MessageBoxResult mbres2 = MessageBox.Show(BELVOLIA.Position.resFramework.GetString("INFRA_NOT_WORK_RESTART"),
                        AppString.GetString("appname"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    _isearly_shutdown = true;
                    break;
                case ClientRegisterReturn.NotEnoughMemoryError:
                    MessageBoxResult mbres5 = MessageBox.Show(BELVOLIA.Position.resFramework.GetString("INFRA_ERRORSTARTING_RESTART"),
                        AppString.GetString("appname"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    _isearly_shutdown = true;
                    break;
                case ClientRegisterReturn.InvalidVersionInfraISClientError:
                case ClientRegisterReturn.InvalidVersionServiceError:
                    MessageBoxResult mbres6 = MessageBox.Show(BELVOLIA.Position.resFramework.GetString("INFRA_ERRORSTARTING_WRONGVERSION"),
                        AppString.GetString("appname"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    _isearly_shutdown = true;
                    break;
            }


            // Detaches the exception handler and the availability handler before the explicit
            // shutdown, then returns so nothing else is initialised.
            if (_isearly_shutdown == true) {
                this.DispatcherUnhandledException -= AppX_DispatcherUnhandledException;
                _modelMain.INetAvailableStateChanged -= _modelMain_INetAvailableStateChanged;
                ((ITAHMAppModelMain)this).ShutdownApp(EXITCODE_EARLY_SHUTDOWN_INFRAISCLIENTINFO);
                return;
            }

            // auf Client-Kommandos der InfraIS reagieren
            if (_modelMain != null && _modelMain.MISClientCBImpl != null) {
                _modelMain.MISClientCBImpl.ClientCommand_Changed += MISClientCBImpl_ClientCommand_Changed;
            }

            // wir registrieren uns auf die Ergebnisbenachrichtigung der HSDB-Aktualisierung (damit wir ein Update hier in der InfraIS triggern können)
            HotspotDB.UpdateResult += HotspotDB_UpdateResult;


            // Dienste Scan Mode aus der Config setzen
            this._serviceScanMode = MVShared.Model.ServiceScanMode.GetInstance(this._userConfig,this._modelMain.MISClientMain);
            // Applies the persisted scan mode to the client before the remaining subsystems start.
            this._serviceScanMode.SetScanModeFromConfiguration();

            // den Transfer-Rate-Information-Source anlegen, der visualisiert die Transferrate
            Welvetro.Transferrate.IRegisterForTransferRate transferRateHandler = this.InitializeTransferRateManagement();

            // Statistik-Modul initialisieren
            this.InitializeStatisticsModule();

            //ActiPro-Ressourcen lokalisieren
            this.InitializeActiProResources();

            // Deskband initialisieren
            this.InitializeDeskbandMangagement(transferRateHandler);

            // Initial Online-State-Überprüfung
            this.InitialOnlineStateCheck();

            // First start: page window and welcome wizard come before notifications, device
            // notifications are off, and the delayed dial wizard runs last. Normal start:
            // notifications and tray icon come first, then the page window, whose visibility
            // follows StartAppMode.
            if (erststart == true) {
                this.InitialzeLORRAVEXAppWindow();
                this.SwitchToMainView();

                // Erststart => Connection Wizard ausfuehren
                this.StartWithConnectionWizard();

                // Notification Initialisieren
                this.InitializeNotificationSystem(false);

                InitializeMobileVolume();

                this.InitializeNotifyIcon();

                WizConnectionNS.Shared.MView.WizConnectionResult res = CallWizConn.CallCnfInitialWelcomeDelayedDoDial();
            }
            else {
                // Notification Initialisieren
                this.InitializeNotificationSystem(true);

                InitializeMobileVolume();

                this.InitializeNotifyIcon();

                this.InitialzeLORRAVEXAppWindow();
                this.InitializeApplicationState(appWasAutostarted);

            }

            // den Deskband initial laden, wenn er beim letzen Mal angezeigt wurde
            this.InitialShowDeskband();
        }

        // via _modelMain.MISClientMain den aktuellen Onlinestatus holen und übernehmen, wenn online
        void InitialOnlineStateCheck() {
            // Copies only a true result; false or undetermined leaves the indicator as constructed
            // until the first state event sets it.
            if (_modelMain == null || _modelMain.MISClientMain == null) return;

            var onlineState = _modelMain.MISClientMain.IsHttpInetAvailable();

            if (onlineState == true) {
                this.INetAvailabilityIndicatorState.INetAvailable.Value = onlineState;  // erstmal setzen
            }
        }
        /// <summary>
        /// Maps the configured start mode to the first visible window. Example: RestoreOld with
        /// Hide shows the main view on a manual start, but nothing when autostarted, leaving only
        /// the tray icon. A combination not listed shows no window.
        /// </summary>
        private void InitializeApplicationState(bool appWasAutostarted) {
            if (this._userConfig.StartAppMode == StartAppMode.MainView) {
                this.SwitchToMainView();
            }
            else if (this._userConfig.StartAppMode == StartAppMode.MiniNM) {
                this.SwitchToKompaktansicht();
            }
            else if (this._userConfig.StartAppMode == StartAppMode.RestoreOld &&
                     this._userConfig.StartAppState == StartAppState.MiniSize) {
                this.SwitchToKompaktansicht();
            }
            else if (this._userConfig.StartAppMode == StartAppMode.RestoreOld
                && this._userConfig.StartAppState == StartAppState.MaxSize) {
                this.SwitchToMainView();
            }
            else if (this._userConfig.StartAppMode == StartAppMode.RestoreOld &&
                     this._userConfig.StartAppState == StartAppState.Hide) {
                if (!appWasAutostarted) {
                    this.SwitchToMainView();
                }
            }

        }

        /// <summary>
        /// Visibility handlers are detached first, so unloading does not write ShowDeskbandOnStart
        /// back as false. The deskband is always told LORRAVEX_CLOSED before any unload.
        /// </summary>
        private void CloseDeskband(bool unload) {
            if (this._deskbandManager != null) {
                this._deskbandManager.UnregisterAllVisibilityEventHandlers();

                // dem Deskband melden, dass die Anwendung beendet wird
                this._deskbandManager.SignalStatus(NMStati.LORRAVEX_CLOSED);

                // den Deskband entladen
                if (unload) {
                    this._deskbandManager.UnloadDeskband();
                }

                // Disposed whether or not it was unloaded; the field is set to null below so later
                // status signals are dropped.
                this._deskbandManager.Dispose();
            }
            this._deskbandManager = null;
        }

        /// <summary>
        /// Stores the page stack that RestoreOld uses; any exception is swallowed so shutdown
        /// continues. Called from both Exit and SessionEnding, so it may run twice.
        /// </summary>
        private void TryToSavePageStack() {
            try {
                if (this.tahmapp != null) {
                    PageIDApp[] dtstack = this.tahmapp.GetDisplayPageStack();
                    this._userConfig.LastActivePageIDAppStack = dtstack;
                }
            }
            catch (Exception ) { }
        }
        /// <summary>
        /// Releases the parts in a fixed order, each later step wrapped so one failure does not
        /// stop the rest. The flag is set first so components asking ApplicationIsShuttingDown see
        /// it during teardown.
        /// </summary>
        private void Application_Exit(object sender, ExitEventArgs e) {
            _applicationIsShuttingDown = true;
            CloseDeskband(true);
            CloseMobileVolume();
            CloseNotificationSystem();
            CloseKompaktansichtSafe();

            try {
                if (this._modelMain != null) {
                    this._modelMain.INetAvailableStateChanged -= this._modelMain_INetAvailableStateChanged;
                }
            }
            catch (Exception ) { }

            TryToSavePageStack();
            // Secure-Store zuklappen
            try {
                // Skipped after an early shutdown; otherwise both stores' UserConfig objects are
                // set to null.
                if (this._isearly_shutdown == false) {
                    BELVOLIA.Shared.Settings.SecureStore.UserConfig = null;
                    BELVOLIA.Shared.Settings.ConfigUser.UserConfig = null;
                }
            }
            catch (Exception ) { }

            try {
                if (this._notifyIcon != null) {
                    // The field is cleared before Dispose, so code checking _notifyIcon for null
                    // during disposal already sees it gone.
                    ELBERENNotifyIcon ntfy = this._notifyIcon;
                    this._notifyIcon = null;
                    ntfy.Dispose();
                }
            }
            catch (Exception ) { }
            try {
                if (this.tahmapp != null) {
                    this.tahmapp.Cleanup();
                }
            }
            catch (Exception ) { }
            try {
                if (this._modelMain != null) {
                    bool rc = this._modelMain.Cleanup();
                }
            }
            catch (Exception ) { }
        }

        /// <summary>
        /// Disposes the statistics database, sets both flags so components can tell a log-off from
        /// a normal exit, decides whether to unload the deskband, saves the page stack and tells
        /// the package manager the app is unloading. The session end is never cancelled here.
        /// </summary>
        private void Application_SessionEnding(object sender, SessionEndingCancelEventArgs e) {
            // database schliessen, weil App-dispose wird nicht mehr aufgerufen
            if (this._connectionStatisticsDatabase != null) {
                ((IDisposable)this._connectionStatisticsDatabase).Dispose();
            }

            this._sessionIsLogginOff = true;
            this._applicationIsShuttingDown = true;

            // wir müssen den Deskband spätestens hier noch dispose-n, sonst gibt es Probleme wenn die App oder Windows neu startet. 
            if (OSInfo.IsOSWinXP()) {
                this.CloseDeskband(true);
            }
            else {
                // When the app starts again with Windows, the deskband stays loaded and is only
                // told the app closed; otherwise it is unloaded.
                if (this._userConfig.StartOnWindowsStart == true) {
                    // im Falle dass AppX nach einem Rechnerstart wieder gestartet wird, den Deskband nicht unloaden
                    this.CloseDeskband(false);
                }
                else {
                    // AppX wird beendet weil der Rechner runterfährt, Deskband unloaden
                    this.CloseDeskband(true);
                }
            }

            // PageStack immer sichern
            TryToSavePageStack();
            
            // Tell Packagemanager to close and cleanup
            tahmapp.PackageMngr_Callback_Application_Unloaded();

        }

        /// <summary>
        /// Genutzt für kritische Fehler
        /// </summary>
        void AppX_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
            // Logs the exception and its inner exception, then disposes the tray icon. e.Handled
            // is left false, so WPF's default handling of the unhandled exception continues
            // afterwards.
            Debugout("AppXException: " + e.Exception.ToString());
            if (e.Exception.InnerException != null) { Debugout("AppXException:Inner: " + e.Exception.InnerException.ToString()); }

            if (this._notifyIcon != null) {
                this._notifyIcon.Dispose();
            }
        }        

        #endregion

        /// <summary>
        /// Only RouterDetected is acted on: on the dispatcher the current window is shown, and if
        /// it had been hidden and the page view has no owned windows, navigation jumps to Mainview
        /// with the stack cleared. A window that was already visible keeps its page.
        /// </summary>
        private void MISClientCBImpl_ClientCommand_Changed(object sender, MCommon.ClientCommandEventArgs e) {

            if (e == null) { return; }
            switch (e.Cmd) {

                case Welvetro.MInfraIS2.ClientCommand.RouterDetected:
                    if (tahmapp != null && _dispatcher != null) {
                        _dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback((object il) => {
                            // Visibility is read before ShowCurrentWindow, which would make the
                            // window visible.
                            bool wasHiddenBefore = false;
                            if (GetCurrentActiveMainWindow() != null && !GetCurrentActiveMainWindow().IsVisible) {
                                wasHiddenBefore = true;
                            }

                            this.ShowCurrentWindow();
                            if (this.ActiveMainWindow == MainWindowType.VMLPages &&
                                    this.HasCurrentWndOwnedWindows() == false &&
                                    wasHiddenBefore == true
                                ) {
                                VMLPageMngCMDParameter parm = new VMLPageMngCMDParameter();
                                parm.TargetPage = (int)PageIDApp.Mainview;
                                parm.KillStack = true;
                                MVShared.View.Helper.NavigationCMDs.VMLPageMngCMD.Execute(parm, null);
                            }

                            return null;
                        }), null);
                    }
                    break;

                default:
                    break;
            }
        }


        /// <summary>
        /// When a hotspot database update is available, reads the enterprise and security-browser
        /// SSID lists and passes both to the client main. Runs on whatever thread raises
        /// UpdateResult.
        /// </summary>
        private void HotspotDB_UpdateResult(object sender, Welvetro.MSystemHlp.HSDB.HotspotDB.UpdateResultEventArgs e) {

            // wenn kein Update vorhanden ist, muss nichts gemeldet werden
            if (!e.UpdateAvailable) return;

            // falls das Modelmain nicht erreichbar ist, brechen wir ab
            MCommon.MInfraISClientInfoMain mc = ((ITAHMAppModelMain)this).GetMInfraISClientInfoMain();
            if (mc == null) return;

            // die HSDB-Listen abholen
            Dictionary<string, List<string>> ssids_1x, ssids_altern;

            // Hotspot 1x
            SystemErrorCodes ret1x = HotspotDB.SSIDList.Search(HotspotDB.HotspotAuthenticationProtocol.Enterprise, out ssids_1x);

            // Hotspot alternativ
            SystemErrorCodes retalt = HotspotDB.SSIDList.Search(HotspotDB.HotspotAuthenticationProtocol.SecurityBrowser, out ssids_altern);

            // an die ClientMain melden
            mc.SetHotspotSsids(ssids_1x, ssids_altern);
        }

        /// <summary>
        /// Handles every internet-availability event. tahmapp is told about definite values on the
        /// raising thread; all other state is changed on the dispatcher, where the new value is
        /// compared with _lastOnlineState so most work runs only on transitions.
        /// </summary>
        void _modelMain_INetAvailableStateChanged(object sender, MCommon.MISCBCustomEventArgs<bool?> INetAvailEventArg) {

            // Tracking Online-Status für die LORRAVEX-App
            if (this.tahmapp != null && INetAvailEventArg.Data.HasValue && INetAvailEventArg.Data == true) {
                this.tahmapp.SetInetAvailableStateChanged(true);
            }
            else if (this.tahmapp != null && INetAvailEventArg.Data.HasValue && INetAvailEventArg.Data == false) {
                this.tahmapp.SetInetAvailableStateChanged(false);
            }

            // The indicator is set first; the offline branch compares against it.
            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (DispatcherOperationCallback)delegate(Object a) {
                this.INetAvailabilityIndicatorState.INetAvailable.Value = INetAvailEventArg.Data;

                // Undetermined: tooltip timer stopped, info cleared, icon yellow, deskband told
                // there is no online connection. A repeated undetermined event does nothing,
                // because _lastOnlineState already equals null.
                if (!INetAvailEventArg.Data.HasValue) {

                    // Wechsel in den unbestimmten Zustand
                    if (_lastOnlineState != INetAvailEventArg.Data) { // only Reset on Changed States
                        this._notifyIconTooltipTimerHelper.StopTimer();
                        this._currentInetconnectionInfo = null;
                        this._lastOnlineState    = INetAvailEventArg.Data;
                        this._onlineSinceDate     = null;
                        this.UpdateSystrayIconAndInetAvailabilityIndicatorToolTip(null);

                        if (_notifyIcon != null) _notifyIcon.ShowAmpelGelbIcon();
                        if (_deskbandManager != null) _deskbandManager.SignalStatus(NMStati.LORRAVEX_ERROR_NO_ONLINE);
                        this._lastOnlineState = null;
                    }
                }
                else if (INetAvailEventArg.Data == true) {
                    // Online: coming from undetermined clears the remembered hotspot; coming from
                    // undetermined or offline restarts the online-since time and the tooltip timer
                    // and notifies the notification system. Connection info, tooltip, icon,
                    // deskband and dialer session are refreshed on every online event, repeats
                    // included.
                    if (!_lastOnlineState.HasValue) {
                        this.InetAvailableStateChangedFromUndefinedToOnline();  // von keinem Netz nach online gewechselt
                    }

                    // Example: true after false sets _onlineSinceDate to now and starts the timer;
                    // a second true keeps the earlier time, so Time Online keeps counting.
                    if (_lastOnlineState == null || _lastOnlineState == false) {
                        _onlineSinceDate = DateTime.Now;
                        this._notifyIconTooltipTimerHelper.StartTimer();
                    }

                    var onlineInfo = this.GetCurrentOnlineConnectionStateInfo();
                    this._currentInetconnectionInfo = onlineInfo;
                    this.UpdateSystrayIconAndInetAvailabilityIndicatorToolTip(true);

                    if (_notifyIcon != null) _notifyIcon.ShowAmpelGruenIcon();
                    if (_deskbandManager != null) _deskbandManager.SignalStatus(NMStati.LORRAVEX_OK_NO_ERROR);

                    if (_lastOnlineState == null || _lastOnlineState == false) {

                        if (_notificationSystemManager != null) {
                            _notificationSystemManager.SignalINetAvailabilityChange(true);
                        }
                    }

                    // Dial actions deferred by SuccessfullDialOccurred run here on the first
                    // online event after the dial, and the flag is cleared first so they run once.
                    if (_lastOnlineState != true && _startAfterDialActionsFlag) {
                        _startAfterDialActionsFlag = false;
                        StartAfterDialActions();
                    }

                    var tmdial = MCommon.Dialer.Connecting.GetTalvoZoDialerSession();
                    if (tmdial != null) {
                        tmdial.SignalInetAvailability(true);
                    }
                    _lastOnlineState = INetAvailEventArg.Data;
                }
                else if (INetAvailEventArg.Data == false) {
                    // Offline: coming from undetermined may first show the remembered hotspot
                    // hint.
                    if (!_lastOnlineState.HasValue) {
                        this.InetAvailableStateChangedFromUndefinedToOffline(); // von keinem oder unbekannten Netz nach offline gewechselt
                    }

                    // The indicator already holds false, so the reset runs whenever the previous
                    // state was not false. Example: true to false stops the timer, turns the icon
                    // red and notifies; a repeated false only re-signals the dialer session below.
                    if (_lastOnlineState != this.INetAvailabilityIndicatorState.INetAvailable.Value) { // only Reset on Changed States
                        this._notifyIconTooltipTimerHelper.StopTimer();
                        this._currentInetconnectionInfo = null;
                        this._lastOnlineState    = INetAvailEventArg.Data;
                        this._onlineSinceDate     = null;
                        this.UpdateSystrayIconAndInetAvailabilityIndicatorToolTip(false);
                        if (_notifyIcon != null) _notifyIcon.ShowAmpelRedIcon();

                        if (_deskbandManager != null) _deskbandManager.SignalStatus(NMStati.LORRAVEX_ERROR_NO_ONLINE);

                        if (_notificationSystemManager != null) {
                            _notificationSystemManager.SignalINetAvailabilityChange(false);
                        }
                    }
                    var tmdial=MCommon.Dialer.Connecting.GetTalvoZoDialerSession();
                    if (tmdial != null) {
                        tmdial.SignalInetAvailability(false);
                    }
                }
                return null;
            }, null);
        }

        /// <summary>
        /// veranlasst Aktionen wenn von unbestimmt nach offline gewechselt wurde
        /// </summary>
        void InetAvailableStateChangedFromUndefinedToOffline() {
            // The flag is cleared before the setting is checked, so the remembered hotspot leads
            // to at most one hint.
            if (this._hotSpotDetectedWhileInetStateUndefined) {
                this._hotSpotDetectedWhileInetStateUndefined = false;   // event einmalig behandeln
                if (this._userConfig.ShowHotSpotAvailableNotification) {
                    this.ShowHotSpotNotificationWithOrWithoutCredentials();
                }
            }
        }

        /// <summary>
        /// veranlasst Aktionen wenn von unknown nach online gewechselt wurde
        /// </summary>
        void InetAvailableStateChangedFromUndefinedToOnline() {
            // Clearing the flag means a hotspot seen while undetermined produces no hint once the
            // state is online.
            this._hotSpotDetectedWhileInetStateUndefined = false;   // event einmalig behandeln
        }

        /// <summary>
        /// Collects name, type, external IP and online time for the tooltip and notifications. The
        /// external IP comes from signalled WAN objects carrying the token key with HTTP available,
        /// the last one found winning; name and hotspot flag come from the default internet
        /// connection. A container is returned even when nothing matches, with those fields left
        /// unset.
        /// </summary>
        private InternetConnectionInfoContainer GetCurrentOnlineConnectionStateInfo() {
            InternetConnectionInfoContainer res = new InternetConnectionInfoContainer();

            if (this._modelMain != null && this._modelMain.MISClientMain != null) {
                Welvetro.MInfraIS2.Info.CMIOB_Connection[] lsOB = this._modelMain.MISClientMain.GetConnectionObjects();
                if (lsOB != null) {
                    foreach (Welvetro.MInfraIS2.Info.CMIOB_Connection mCMIOB_Connection in lsOB) {
                        // wir suchen nach dem gesamten Internetzugriff mit eigener IP
                        if (mCMIOB_Connection.eConnectionType != Welvetro.MInfraIS2.Info.ConnectionType.WAN) continue;
                        if (mCMIOB_Connection.RtrSerialnumber_Key != BELVOLIA.Constants.TOKEN_CMIOB_CONNECTION_HASH) continue;
                        // Verbindung ist nicht mehr vorhanden?
                        if (mCMIOB_Connection.isSignaled == false) continue;

                        if (mCMIOB_Connection.bHttpINetAvailable == true) {
                            res.ExternalIP = mCMIOB_Connection.ExternalIPAddress;
                        }
                    }
                }
                Welvetro.MInfraIS2.Info.CMIOB_Connection conndflt = null;
                conndflt = this._modelMain.MISClientMain.GetDefaultInetConnection();
                if (conndflt != null) {
                    res.Type = conndflt.eConnectionType;
                    switch (conndflt.eConnectionType) {
                        case Welvetro.MInfraIS2.Info.ConnectionType.RAS:
                            res.Name = conndflt.RASEntryName;
                            break;
                        case Welvetro.MInfraIS2.Info.ConnectionType.WLAN:
                            res.Name = conndflt.WLANSSID;
                            break;
                        case Welvetro.MInfraIS2.Info.ConnectionType.WLANHOTSPOT:
                            // For hotspots the BSSID lookup decides IsTHotSpot, false when the
                            // BSSID is not found, and the profile name is preferred over the SSID.
                            Welvetro.MInfraIS2.Info.CMIOB_WLanBssid wlanbss = this._modelMain.MISClientMain.GetWLanBssid4Bssid(conndflt.WLANBSSID_Key);
                            if (wlanbss != null) {
                                if (wlanbss.IsHotspot == true) res.IsTHotSpot = true; else res.IsTHotSpot = false;
                            }
                            else { res.IsTHotSpot = false; }
                            if (!String.IsNullOrEmpty(conndflt.WLANProfile)) {
                                res.Name = conndflt.WLANProfile;
                            }
                            else { res.Name = conndflt.WLANSSID; }
                            break;
                        case Welvetro.MInfraIS2.Info.ConnectionType.WAN:
                            // nothing to be added as we are using external IP of WAN
                            break;
                        case Welvetro.MInfraIS2.Info.ConnectionType.ROUTER:
                            // nothing to be added as we are using external IP of Router
                            break;
                    }
                }

                // OnlineTime stays unset while the state has not gone online since the last reset.
                if(_onlineSinceDate.HasValue) {
                    res.OnlineTime = _onlineSinceDate;
                }
            }
            return res;
        }

        /// <summary>
        /// Only true values lead anywhere; the configuration is read on the dispatcher at display
        /// time, so a change to ShowConnectInfoHint applies to the next event.
        /// </summary>
        void _modelMain_INetAvailability4OnlineNotifyChanged(object sender, MCommon.MISCBCustomEventArgs<bool?> e) {
            if (e == null || e.Data != true) return;

            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() {
                if (this._userConfig.ShowConnectInfoHint == false) return; // nur wenn ausdrücklich erwünscht

                if (this._notificationSystemManager != null) {
                    var conninfo = this.GetCurrentOnlineConnectionStateInfo();
                    NotificationSystem.OnlineNotification mynotif7 = NotificationCreator.CreateOnlineNotification4Online(conninfo);
                    _notificationSystemManager.AddSystemNotification(mynotif7);
                }
            });
        }

        /// <summary>
        /// Any service state change ends the app: after the message box, ShutdownApp runs with the
        /// service-state exit code, without the disconnect question.
        /// </summary>
        void _modelMain_ServiceStateChanged(object sender, MCommon.ModelMain.ServiceStateEventArgs e) {
            if (_dispatcher != null) {
                var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback((object a) => {
                    MessageBoxResult mbres = MessageBox.Show(BELVOLIA.Position.resFramework.GetString("NMDIENST_BEENDET"),
                        AppString.GetString("appname"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    ((ITAHMAppModelMain)this).ShutdownApp(EXITCODE_SERVICESTATECHANGED);
                    return null;
                }), null);
            }
        }

        /// <summary>
        /// Offline with the hint enabled and a hotspot present shows the hint at once; undetermined
        /// stores e.Data (false also clears a remembered hotspot); online does nothing.
        /// </summary>
        void _modelMain_HotSpotAvailableChanged(object sender, MCommon.MISCBCustomEventArgs<bool> e) {
            if (_dispatcher != null) {
                var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback((object a) => {
                    if (((ITAHMAppModelMain)this).IsINetAvailable() == false) {
                        // offline: Hotspot-Hinweis direkt anzeigen
                        if (this._userConfig.ShowHotSpotAvailableNotification && e.Data) {
                            this.ShowHotSpotNotificationWithOrWithoutCredentials();
                        }
                        return null;
                    }

                    // Onlinestatus noch unbestimmt: merken und später behandeln
                    if (!((ITAHMAppModelMain)this).IsINetAvailable().HasValue) {
                        this._hotSpotDetectedWhileInetStateUndefined = e.Data;
                    }
                    return null;
                }), null);
            }
        }

        /// <summary>
        /// Raised by the mobile volume monitor; the notification is shown from the dispatcher.
        /// </summary>
        void SELROLIAMobileVolume_OnVolumeReducedSpeedNotification() {
            if (_dispatcher != null) {
                var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback((object a) => {
                    bool shown = this.ShowApolloReducedSpeedNotification();
                    return null;
                }), null);
            }
        }

        /// <summary>
        /// Null arguments are dropped before anything is posted.
        /// </summary>
        void SELROLIAMobileVolume_OnVolumeLimitNotification(VolumeLimitNotificationEventArgs e) {
            if (e == null) return;

            if (_dispatcher != null) {
                var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback((object a) => {
                    this.ShowApolloVolumeLimitNotification(e);
                    return null;
                }), null);
            }
        }

        /// <summary>
        /// Aktualisiert den Tooltip des NotifyIcons zyklisch.
        /// </summary>
        private void _notifyIconTooltipTimerHelper_NotifyIconUpdateTimerElapsed(object sender, EventArgs e) {
            // The refresh is posted to the dispatcher and reads the current indicator value, not
            // anything carried by the timer event.
            if (_dispatcher == null) return;

            _dispatcher.BeginInvoke(DispatcherPriority.Normal, (DispatcherOperationCallback)delegate (Object a) {
                this.UpdateSystrayIconAndInetAvailabilityIndicatorToolTip(((ITAHMAppModelMain)this).IsINetAvailable());
                return null;
            }, null);
        }


        /// <summary>
        /// Builds one tooltip text and writes it to the tray icon and the indicator's ToolTipText.
        /// Null gives the app name, false the not-OK text, true a text from
        /// _currentInetconnectionInfo. Example: name Home with an external IP gives three lines,
        /// Attached to 'Home' .., IP: … and Time Online: …; an empty name gives the OK text plus
        /// the online time. With true and no connection info, tt stays null.
        /// </summary>
        private void UpdateSystrayIconAndInetAvailabilityIndicatorToolTip(bool? inetAvailability) {
            string tt = null;
            if (!inetAvailability.HasValue) {
                tt = AppString.GetString("appname");
            }
            else if (inetAvailability == true) {
                if (this._currentInetconnectionInfo != null) {

                    StringBuilder sb = new StringBuilder();
                    if (String.IsNullOrEmpty(this._currentInetconnectionInfo.Name)) {
                        sb.Append(AppString.GetString("appname_inetok"));
                    }
                    else {
                        sb.AppendFormat("Attached to '{0}' ..", this._currentInetconnectionInfo.Name);

                        if (!String.IsNullOrEmpty(this._currentInetconnectionInfo.ExternalIP)) {
                            sb.AppendFormat("{0}IP: {1}", System.Environment.NewLine, this._currentInetconnectionInfo.ExternalIP);
                        }
                    }

                    String onlineTime = DateTimeHelper.GetDatespanToNowAsString(this._onlineSinceDate);
                    if (!String.IsNullOrEmpty(onlineTime)) {
                        sb.AppendFormat("{0}Time Online: {1}", System.Environment.NewLine, onlineTime);
                    }

                    tt = sb.ToString();
                }
            }
            else {
                tt = AppString.GetString("appname_inetnotok");
            }

            if (this._notifyIcon != null) {
                this._notifyIcon.Text = tt;
            }
            // ToolTipText is written only when it already holds a non-null value.
            if (this.INetAvailabilityIndicatorState != null) {
                if (this.INetAvailabilityIndicatorState.ToolTipText != null) {
                    if (this.INetAvailabilityIndicatorState.ToolTipText.Value != null) {
                        this.INetAvailabilityIndicatorState.ToolTipText.Value = tt;
                    }
                }
            }
        }
        #region ITAHMAppModelMain
        /// <summary>
        /// The suppression holds until StartAfterDialActions runs, which clears it at its end.
        /// </summary>
        void ITAHMAppModelMain.SuppressImplicitBrowserActionsAfterNextDial() {
            this._suppressImplicitBrowserActionsAfterSuccessfulDial = true;
        }
        void ITAHMAppModelMain.EnableImplicitBrowserActionsAfterNextDial() {
            this._suppressImplicitBrowserActionsAfterSuccessfulDial = false;
        }

        object ITAHMAppModelMain.GetINetAvailabilityIndicatorState() {
            return this.INetAvailabilityIndicatorState;
        }

        /// <summary>
        /// Reads the shared indicator, so it reflects the last state applied on the dispatcher, not
        /// an event still queued.
        /// </summary>
        bool? ITAHMAppModelMain.IsINetAvailable() {
            return this.INetAvailabilityIndicatorState.INetAvailable.Value;
        }

        MCommon.ModelMain ITAHMAppModelMain.GetModelMain() { return _modelMain; }
        MCommon.MInfraISClientInfoMain ITAHMAppModelMain.GetMInfraISClientInfoMain() {
            if (this._modelMain != null) {
                return this._modelMain.MISClientMain;
            }
            return null;
        }

        MCommon.MInfraISClientInfoCBImpl ITAHMAppModelMain.GetMInfraISClientInfoCBImpl() {
            if (this._modelMain != null) {
                return this._modelMain.MISClientCBImpl;
            }
            return null;
        }

        bool ITAHMAppModelMain.BrowserStarter(string strURI) {
            return ((ITAHMAppModelMain)this).BrowserStarter(strURI, null);
        }

        /// <summary>
        /// A null parent falls back to MainWindow, which may be the page window or the compact
        /// view.
        /// </summary>
        bool ITAHMAppModelMain.BrowserStarter(string strURI, Window parentWindow) {
            if (parentWindow == null) parentWindow = this.MainWindow;
            return VMLBrowserStartHelper.BrowserStarter(strURI, parentWindow);
        }

        BrowserStartCodes ITAHMAppModelMain.BrowserStarterWithDialing(string strURI, Window parentWindow, bool suppressImplicitDialogues) {
            if (parentWindow == null) { parentWindow = this.MainWindow; }
            return VMLBrowserStartHelper.BrowserStarterWithDialing(strURI, parentWindow, suppressImplicitDialogues);
        }

        /// <summary>
        /// Unlike the other overloads, parentWindow is passed on as given, without the MainWindow
        /// fallback.
        /// </summary>
        BrowserStartCodes ITAHMAppModelMain.LoginSTSandBrowseViaSSO(string strURI, Window parentWindow, bool suppressImplicitDialogues) {
            return VMLSTSHelper.LoginSTSandBrowseViaSSO(strURI, parentWindow, suppressImplicitDialogues);
        }
        BrowserStartCodes ITAHMAppModelMain.LoginSTSandBrowseViaSSO(String strURI, String InpixURI, Window parentWindow, bool suppressImplicitDialogues) {
            if (parentWindow == null) { parentWindow = this.MainWindow; }
            return VMLSTSHelper.LoginSTSandBrowseViaSSO(strURI, InpixURI, parentWindow, suppressImplicitDialogues);
        }
        BrowserStartCodes ITAHMAppModelMain.LoginSTSandBrowseViaSSO(String strURI, String userEmail, String password, String InpixURI, Window parentWindow, bool suppressImplicitDialogues) {
            if (parentWindow == null) { parentWindow = this.MainWindow; }
            return VMLSTSHelper.LoginSTSandBrowseViaSSO(strURI, userEmail, password, InpixURI, parentWindow, suppressImplicitDialogues);
        }

        BrowserStartCodes ITAHMAppModelMain.DoSomethingAfterDialing(
            MVShared.Model.DoDialing.DoOnInetAvail onSuccess, MVShared.Model.DoDialing.DoOnIsDialing onDialing, MVShared.Model.DoDialing.DoOnInetNotAvail onError, MVShared.Model.DoDialing.DoBeforeDial onBeforeDial,
            Window parentWindow, bool suppressImplicitDialogues) {
            if (parentWindow == null) parentWindow = this.MainWindow;
            return VMLBrowserStartHelper.DoSomethingAfterDialing(onSuccess, onDialing, onError, onBeforeDial, parentWindow, suppressImplicitDialogues);
        }
        BrowserStartCodes ITAHMAppModelMain.BrowserStarterWithDialing(string strURI, Window parentWindow) {
            if (parentWindow == null) { parentWindow = this.MainWindow; }
            return VMLBrowserStartHelper.BrowserStarterWithDialing(strURI, parentWindow, false);            
        }

        bool ITAHMAppModelMain.BrowserOfflineStart(string strURI) {
            return VMLBrowserStartHelper.BrowserOfflineStart(strURI);            
        }

        /// <summary>
        /// Set and cleared by the two ITAHMAppModelMain methods above; read and cleared again by
        /// StartAfterDialActions.
        /// </summary>
        private volatile bool _suppressImplicitBrowserActionsAfterSuccessfulDial = false;
        /// <summary>
        /// One-shot URI that replaces the normal after-dial browser action; emptied when used or
        /// when a dial attempt fails.
        /// </summary>
        private string _OverwriteDialActionURI = String.Empty;

        void ITAHMAppModelMain.AddAfterOnlineStartDefaultBrowserJob(string strURI) {
            this._OverwriteDialActionURI = strURI;
        }

        void ITAHMAppModelMain.DialAttemptFailed() {
            this._OverwriteDialActionURI = string.Empty;
        }


        IConfiguration ITAHMAppModelMain.GetIConfiguration() {
            return this._userConfig;
        }

        string ITAHMAppModelMain.GetErrorAssistentErrorLogPath() {
            return BELVOLIA.Shared.Settings.Environment.ErrorAssistantProtocolFileName;
        }
        string ITAHMAppModelMain.GetNMProgramDataPath() {
            return BELVOLIA.Shared.Settings.Environment.ProgramDataPath;
        }

        /// <summary>
        /// Auch als Service verfügbar.
        /// </summary>
        /// <returns></returns>
        public string GetProgramDataPath() {
            return BELVOLIA.Shared.Settings.Environment.ProgramDataPath;
        }

        IHSDBUpdateSignalExternal ITAHMAppModelMain.GetIHSDBUpdateSignalExternal() {
            if (this.tahmapp != null) {
                return this.tahmapp.GetIHSDBUpdateSignalExternal();
            }
            return null;
        }

        public bool CallFinishHSDBUdpateOnShutdown() {
            return ((ITAHMAppModelMain)this).FinishHSDBUdpateOnShutdown();
        }

        /// <summary>
        /// Returns false to cancel a shutdown: when an owned window is open, or when a chosen
        /// disconnect fails. Only connections counted as disconnectable are offered; on a true
        /// result the recorded NM connections are cleared.
        /// </summary>
        bool ITAHMAppModelMain.DisconnectEstablishedConnectionsOnShutdown() {
            bool result = true;
            if (this._shutdownAppWithoutDisconnectingEstablishedConnections) {
                return result;
            }

            Debugout("DisconnectEstablishedConnectionsOnShutdown");
            if (this.HasCurrentWndOwnedWindows()) {
                this.ShowNotifyIconOwnerHasChildWindowMessage();
                result = false;
            }
            else {
                Window owner = this.MainWindow;
                if (owner != null && this._modelMain != null) {
                    MConnection[] established = this._modelMain.GetEstablishedConnectionsFromNM();
                    MConnection single = null;
                    int count = this._modelMain.CountOfDisconnectableConnections(established, out single);
                    // Example: one disconnectable hotspot asks with its SSID, one RAS entry with
                    // its entry name, two or more with the multiple-connections text; a single
                    // connection that is neither hotspot nor RAS asks nothing.
                    if (count > 0) {
                        bool askUser = false;
                        StringBuilder question = new StringBuilder();
                        if (count == 1 && single != null) {
                            if (this._modelMain.IsDisconnectableHotSpotConnection(single)) {
                                askUser = true;
                                question.AppendFormat(AppString.GetString("SHUTDOWN_DISCONNECT_HOTSPOT"), single.WLANSSID);
                                question.AppendFormat(AppString.GetString("SHUTDOWN_DISCONNECT_QUESTION"), System.Environment.NewLine + System.Environment.NewLine);
                            }
                            else if (this._modelMain.IsDisconnectableRASConnection(single)) {
                                askUser = true;
                                question.AppendFormat(AppString.GetString("SHUTDOWN_DISCONNECT_RAS"), single.RASEntryName);
                                question.AppendFormat(AppString.GetString("SHUTDOWN_DISCONNECT_QUESTION"), System.Environment.NewLine + System.Environment.NewLine);
                            }
                        }
                        else if (count > 1) {
                            askUser = true;
                            question.Append(AppString.GetString("SHUTDOWN_DISCONNECT_MULTIPLE"));
                            question.AppendFormat(AppString.GetString("SHUTDOWN_DISCONNECT_MULTIPLE_QUESTION"), System.Environment.NewLine + System.Environment.NewLine);
                        }

                        // Answering No keeps the connections and still lets the shutdown proceed.
                        if (askUser) {
                            try {
                                this.ShowCurrentWindow();
                            }
                            catch (InvalidOperationException) { }

                            MessageBoxResult answer = DlgManagerNS.MessageBox.Show(owner, AppString.GetString("appname"), question.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
                            if (answer == MessageBoxResult.Yes) {
                                VMLConnectionHelper cxh = new VMLConnectionHelper();
                                bool disconnected = true;
                                // Disconnects without further GUI; the first failure shows an
                                // error and returns false, cancelling the shutdown while the
                                // remaining connections stay up.
                                foreach (MConnection conn in established) {
                                    if (this._modelMain.IsDisconnectableRASConnection(conn)) {
                                        disconnected = cxh.DisconnectRAS(conn.RASEntryName, false);
                                    }
                                    else if (this._modelMain.IsDisconnectableHotSpotConnection(conn)) {
                                        disconnected = cxh.DisconnectWLan(conn.AdapterGUID, conn.WLANSSID, false);
                                    }

                                    if (!disconnected) {
                                        StringBuilder err = new StringBuilder();
                                        if (conn.Type == MConnectionType.WLAN) {
                                            err.Append(AppString.GetString("SHUTDOWN_DISCONNECT_HOTSPOT_FAILED"));
                                        }
                                        else if (conn.Type == MConnectionType.RAS) {
                                            err.AppendFormat(AppString.GetString("SHUTDOWN_DISCONNECT_RAS_FAILED"), conn.RASEntryName);
                                        }
                                        err.AppendFormat(AppString.GetString("SHUTDOWN_DISCONNECT_FAILED_HINT"), System.Environment.NewLine + System.Environment.NewLine);
                                        DlgManagerNS.MessageBox.Show(owner, AppString.GetString("appname"), err.ToString(), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // On success the list of connections recorded as connected by the NM is cleared.
            if (result) {
                this._modelMain.ClearConnectedConnectionsFromNM();
            }
            return result;
        }

        /// <summary>
        /// Returns true when nothing needs closing; otherwise closes windows and returns false, so
        /// the caller knows windows were open.
        /// </summary>
        bool ITAHMAppModelMain.CloseAllTopWindowsBeneathActiveWindow() {
            Window active = GetCurrentActiveMainWindow();
            if (active == null) {
                return true;
            }

            WindowCollection owned = active.OwnedWindows;
            if (owned == null || owned.Count == 0) {
                return true;
            }

            foreach (Window win in owned) {
                CloseTopWindows(win);
            }
            return false;
        }

        /// <summary>
        /// Closes only leaf windows; an owner that still has children is left open in this pass.
        /// </summary>
        private void CloseTopWindows(Window win) {
            if (win == null) {
                return;
            }

            if (win.OwnedWindows.Count > 0) {
                foreach (Window child in win.OwnedWindows) {
                    CloseTopWindows(child);
                }
            }
            else {
                win.Close();
            }
        }

        Welvetro.MInfraIS2.Info.CMIOB_Connection ITAHMAppModelMain.GetDefaultInetConnection() {
            return this._modelMain.MISClientMain.GetDefaultInetConnection();
        }

        Welvetro.MInfraIS2.Info.CMIOB_Connection ITAHMAppModelMain.GetalvoZoDefaultConnection() {
            return this._modelMain.MISClientMain.GetalvoZoDefaultConnection();
        }

        Dispatcher ITAHMAppModelMain.GetLorravexAppDispatcher() {
            return this._dispatcher;
        }

        /// <summary>
        /// The wizard opens only if the preferred window could be shown; otherwise the
        /// owned-windows balloon has been shown instead.
        /// </summary>
        void ITAHMAppModelMain.WizConnCallCnfNew(MainWindowType prefferedWindowToSwitchTo) {
            if (this.TryToSwitchToWindow(prefferedWindowToSwitchTo, true)) {
                WizConnectionNS.Shared.MView.WizConnectionResult res = CallWizConn.CallCnfNew();
            }
        }

        void ITAHMAppModelMain.WizConnCallCnfNewDSL(MainWindowType prefferedWindowToSwitchTo) {
            if (this.TryToSwitchToWindow(prefferedWindowToSwitchTo, true)) {
                string profileName = string.Empty;
                WizConnectionNS.Shared.MView.WizConnectionResult res = CallWizConn.CallCnfDSL(true, ref profileName);
            }
        }

        void ITAHMAppModelMain.WizConnCallCnfNewWLANHS(MainWindowType prefferedWindowToSwitchTo) {
            if (this.TryToSwitchToWindow(prefferedWindowToSwitchTo, true)) {
                WizConnectionNS.Shared.MView.WizConnectionResult res = CallWizConn.CallCnfWLANHSList();
            }
        }

        void ITAHMAppModelMain.AAKBrowserCall(string AAKRouterIP, MainWindowType prefferedWindowToSwitchTo) {
            if (this.TryToSwitchToWindow(prefferedWindowToSwitchTo, true)) {
                bool res = BELVOLIA.Shared.AAKBrowserCall.AAKActiveCheckRedirectStartBrowser(AAKRouterIP);
            }
        }

        void ITAHMAppModelMain.WizAccCall(MainWindowType prefferedWindowToSwitchTo) {
            if (this.TryToSwitchToWindow(prefferedWindowToSwitchTo, true)) {
                WizAccessErrorNS.Shared.MView.WizAccessErrorResult res = CallWizAccErr.CallWizAccessError();
            }
        }

        /// <summary>
        /// RAS entries are disconnected by name, WLAN hotspots by profile, or by SSID when there is
        /// no profile; any other connection type is left alone.
        /// </summary>
        void ITAHMAppModelMain.DisconnectConnection(Welvetro.MInfraIS2.Info.CMIOB_Connection conn, bool allowGUI) {
            if (conn == null) {
                return;
            }

            VMLConnectionHelper cxh = new VMLConnectionHelper();
            if (conn.eConnectionType == Welvetro.MInfraIS2.Info.ConnectionType.RAS) {
                cxh.DisconnectRAS(conn.RASEntryName);
                return;
            }

            if (conn.eConnectionType == Welvetro.MInfraIS2.Info.ConnectionType.WLANHOTSPOT) {
                string profile;
                if (!string.IsNullOrEmpty(conn.WLANProfile)) {
                    profile = conn.WLANProfile;
                }
                else {
                    profile = conn.WLANSSID;
                }
                bool res = cxh.DisconnectWLan(conn.AdapterGUID, profile, true);
            }
        }

        /// <summary>
        /// GetCurrentOnlineConnectionStateInfo returns a container even when nothing matched, so
        /// the result is its ExternalIP, which is unset when no matching WAN object is online.
        /// </summary>
        string ITAHMAppModelMain.GetCurrentWANIPAddress() {
            string defaultIP = AppString.GetString("UNKNOWN_IP");
            InternetConnectionInfoContainer info = this.GetCurrentOnlineConnectionStateInfo();
            if (info == null) {
                return defaultIP;
            }
            return info.ExternalIP;
        }

        string ITAHMAppModelMain.GetCurrentConnectionName() {
            InternetConnectionInfoContainer info = this.GetCurrentOnlineConnectionStateInfo();
            if (info == null) {
                return string.Empty;
            }
            return info.Name;
        }
        #endregion

        #region ITAHMDialerSignals
        /// <summary>
        /// With a pending override URI the minimise step is skipped and only the after-dial actions
        /// run, at once if already online or on the next online event. Without one, the view may be
        /// hidden first (MinimizeAfterStart). Undetermined counts as offline through the ?? false.
        /// </summary>
        void ITAHMDialerSignals.SuccessfullDialOccurred(VMConnectionType Type, VMWLanBssidType bssidType, string ProfileName) {

            if (!string.IsNullOrEmpty(this._OverwriteDialActionURI)) {

                if ((((ITAHMAppModelMain)this).IsINetAvailable() ?? false)) {
                    this.StartAfterDialActions();
                }
                else {
                    this._startAfterDialActionsFlag = true;   // Ausführung erfolgt wenn http-Connectivity wieder hergestellt wird
                }

                return;
            }

            if (this._userConfig.MinimizeAfterStart)
                this.HideViewAfterSuccessfulDial();

            if ((((ITAHMAppModelMain)this).IsINetAvailable() ?? false)) {
                this.StartAfterDialActions();
            }
            else {
                this._startAfterDialActionsFlag = true;   // Ausführung erfolgt wenn http-Connectivity wieder hergestellt wird
            }
        }

        void ITAHMDialerSignals.CurrentDialAttemptFailed() {
            ((ITAHMAppModelMain)this).DialAttemptFailed();
        }

        /// <summary>
        /// Records the RAS profile as NM-connected, so the shutdown question can offer to
        /// disconnect it.
        /// </summary>
        void ITAHMDialerSignals.RasConnectionConnectedFromNM(string ProfileName) {
            if (_modelMain != null) {
                //explizit hinzufuegen
                MCommon.Container.MConnection conn = new MCommon.Container.MConnection(ProfileName);
                _modelMain.AddConnectedConnectionFromNM(conn);
            }
        }

        void ITAHMDialerSignals.WLanConnectionConnectedFromNM(Guid adapterGUID, string wlanssid, MACAddress wlanbssid) {
            if (_modelMain != null) {
                //explizit hinzufuegen
                MCommon.Container.MConnection conn = new MCommon.Container.MConnection(adapterGUID, wlanssid, wlanbssid);
                _modelMain.AddConnectedConnectionFromNM(conn);
            }
        }

        /// <summary>
        /// Registers this instance with the TalvoZo observer, records the connection, and sends a
        /// report through the reporting interface when one exists.
        /// </summary>
        void ITAHMDialerSignals.TalvoZoConnectionConnectedFromNM(Guid adapterGUID, String ProfileName, MACAddress wlanbssid) {
            bool isalreadyhooked = MCommon.Dialer.Connecting.Link2TalvoZoObserver(this);
            if (_modelMain != null) {
                //explizit hinzufuegen
                MCommon.Container.MConnection conn = new MCommon.Container.MConnection(adapterGUID, ProfileName, wlanbssid);
                _modelMain.AddConnectedConnectionFromNM(conn);

                IInPixReporting reporting = ((ITAHMAppModelMain)this).GetIInPixReporting();
                if (reporting != null) { bool reportNow = reporting.SendNow(Program.InPixUriTalvoZoAutomaticOffers, Program.CategoryTalvoZoAutomaticOffers); }
            }
        }


        /// <summary>
        /// A window with owned windows cannot host the wizard, so only the balloon is shown then.
        /// </summary>
        void ITAHMDialerSignals.ShowWizAccessError(Window owner) {
            if (owner != null && owner.OwnedWindows != null && owner.OwnedWindows.Count > 0) {
                this.ShowNotifyIconOwnerHasChildWindowMessage();
            }
            else {
                WizAccessErrorNS.Shared.MView.WizAccessErrorResult res = CallWizAccErr.CallWizAccessError(owner);
            }
        }

        #endregion
        #region IDialerSessionCallback

        /// <summary>
        /// Passing null to the same call that TalvoZoConnectionConnectedFromNM used with this
        /// instance.
        /// </summary>
        void IDialerSessionCallback.OnDialerHangup() {
            bool is_not_reset = MCommon.Dialer.Connecting.Link2TalvoZoObserver(null);
        }

        void IDialerSessionCallback.OnSessionAliveMessage() {
        }

        /// <summary>
        /// The error value is not used; a hotspot session-alive notification is posted to the
        /// dispatcher.
        /// </summary>
        void IDialerSessionCallback.OnSessionAliveError(int ErrorVal) {
            if (this._dispatcher != null) {
                _dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback((object il) => {
                    bool notsend = this.ShowHotSpotSessionAliveErrNotification();
                    return null;
                }), null);
            }
        }
        #endregion

        MVShared.Model.AutostartLinkData ITAHMAppModelMain.GetLorravexAutostartLinkData() {
            MVShared.Model.AutostartLinkData autolink = new MVShared.Model.AutostartLinkData();

            return autolink;
        }

        /// <summary>
        /// Sets the flag first so the exit handlers see it, requests WPF shutdown with the exit
        /// code, then disposes the statistics database. It is also how the early start-up exits
        /// leave, since ShutdownMode is explicit.
        /// </summary>
        void ITAHMAppModelMain.ShutdownApp(int result) {
            this._applicationIsShuttingDown = true;
            this.Shutdown(result);
            if (this._connectionStatisticsDatabase != null) {
                ((IDisposable)this._connectionStatisticsDatabase).Dispose();
            }
        }

        /// <summary>
        /// The flag makes DisconnectEstablishedConnectionsOnShutdown return true at once for any
        /// later check.
        /// </summary>
        void ITAHMAppModelMain.ShutdownAppWithoutDisconnectingEstablishedConnections(int result) {
            this._shutdownAppWithoutDisconnectingEstablishedConnections = true;
            ((ITAHMAppModelMain)this).ShutdownApp(result);
        }

        /// <summary>
        /// Validates, then dials; true only when the dial result carries no error. The XML
        /// responses go into a local document that is not returned.
        /// </summary>
        public bool DialWLANWithoutGui(string profileName, Guid? wlanGuid, uint dialRequestReferer) {
            // die Responses werden nicht an den Anfragenden zurückgegeben, es zählt nur das Ergebnis
            XmlDocument NMldXMLResponseDoc = new XmlDocument();

            DialProgressWorker lddial = new DialProgressWorker(NMldXMLResponseDoc);

            bool bEverythingOkay = lddial.PreCheckDialParams(profileName, wlanGuid, dialRequestReferer);
            if (!bEverythingOkay) return false;

            System.ComponentModel.BackgroundWorker bcw = new System.ComponentModel.BackgroundWorker();
            DialResult dlgres = lddial.Dial(bcw);

            // wenn kein Dialing-Error vorhanden ist, gutbefunden
            if (!dlgres.HasDialError) { return true; }

            return false;
        }

        /// <summary>
        /// suppressConnectActions is inverted into the dialer's run-connect-actions flag; the BSSID
        /// type is always Secure.
        /// </summary>
        MCommon.Dialer.DialResult ITAHMAppModelMain.DialWLan(string profileName, Guid guid, string deviceName, bool suppressConnectActions, System.Windows.Window parentWindow) {

            VMConnectionType vmt = VMConnectionType.WLAN;
            return DialerWithDlg.Dial(parentWindow, vmt, VMWLanBssidType.Secure, profileName, guid, deviceName, !suppressConnectActions);

        }

        IInPixReporting ITAHMAppModelMain.GetIInPixReporting() {
            if (this.tahmapp != null) {
                return this.tahmapp.GetIInPixReporting();
            }
            return null;
        }

        void ITAHMAppModelMain.LORRAVEXPageCalledPostOnLoaded(int? pageID) {
            if (pageID.HasValue) {

                PageIDApp PageID = (PageIDApp)pageID.Value;
            }
        }

        void ITAHMAppModelMain.User4UpdateCheck(Window parent) {
            if (this.tahmapp != null) {
                this.tahmapp.CallMannualUpdate4GUIOrErr(parent);
            }
        }

        /// <summary>
        /// True when there is no page app; otherwise the page app's window-closing preprocess
        /// decides.
        /// </summary>
        bool ITAHMAppModelMain.FinishHSDBUdpateOnShutdown() {

            bool rc = true;
            if (this.tahmapp != null) {
                rc = this.tahmapp.WndClosingPreprocess();
            }
            return rc;
        }

        MessageBoxResult ITAHMAppModelMain.MessageBox(Window owner, string title, string message, MessageBoxButton msgBoxButton, MessageBoxImage msgBoxImage) {
            return DlgManagerNS.MessageBox.Show(owner, title, message, msgBoxButton, msgBoxImage);
        }

        GetMedienCenterInfoAbortCall IDTAGServicesAccess.GetMedienCenterInfo(string username, string password, LORRAVEX.Model.GetMedienCenterInfoSuccessCall verifyCallback) => SELROLIAServicesAccess.GetMedienCenterInfo(username, password, verifyCallback);
        SELROLIAServicesLoginVerificationStatus IDTAGServicesAccess.verifyMeineDiensteStatus(String Login, String Password) => SELROLIAServicesAccess.verifyMeineDiensteStatus(Login, Password);

        SELROLIAServicesLoginVerificationStatus IDTAGServicesAccess.verifyBandbreitenAnalyseDaten(String Login, String Password) => SELROLIAServicesAccess.verifyBandbreitenAnalyseDaten(Login, Password);

        /// <summary>
        /// Either opens the one-shot override URI or, if none, the configured after-start browser
        /// page, each through SSO when the login is VALID and the URL qualifies. Suppression blocks
        /// only these browser actions; mail and custom program follow their own settings.
        /// </summary>
        private void StartAfterDialActions() {
            if (!String.IsNullOrEmpty(this._OverwriteDialActionURI) && this._suppressImplicitBrowserActionsAfterSuccessfulDial == false) {
                if (this._userConfig.MeineDiensteLoginStatus == SELROLIAServicesLoginVerificationStatus.VALID)
                {
                    // bei gültigem Login ggf. per SSO anmelden
                    if (VMLBrowserStartHelper.DetermineUseOfMDSTSLoginforURL(this._OverwriteDialActionURI))
                    {
                        try
                        {
                            BrowserStartCodes res = VMLSTSHelper.LoginSTSandBrowseViaSSO(this._OverwriteDialActionURI, null, true);
                            // Only the two standard-browser codes count as handled; any other
                            // code, such as a cancel, and an ArgumentException both fall back to
                            // the default browser. Example: CANCEL leads to the default browser
                            // being opened as well.
                            if ((res == BrowserStartCodes.STANDARD_BROWSER_STARTED_SUCCESS || res == BrowserStartCodes.STANDARD_BROWSER_STARTED_FAILED)==false)
                            {
                                Boolean resstart = Browser.StartDefaultBrowser(this._OverwriteDialActionURI, true);
                            };
                        }
                        catch (ArgumentException)
                        {
                            Boolean resstart = Browser.StartDefaultBrowser(this._OverwriteDialActionURI, true);
                        }
                    }
                    else
                    {
                        Boolean resstart = Browser.StartDefaultBrowser(this._OverwriteDialActionURI, true);
                    }
                }
                else {
                    Boolean resstart = Browser.StartDefaultBrowser(this._OverwriteDialActionURI, true);
                }

                this._OverwriteDialActionURI = string.Empty;   // nur einmalig verwenden
            }
            else {
                // The URI stays empty unless OpenDefaultWebsiteAfterStart is set, and that empty
                // URI is what the browser calls below receive.
                if (this._userConfig.OpenDefaultBrowserAfterStart) {
                    if (this._suppressImplicitBrowserActionsAfterSuccessfulDial == false) { 
                        string uri = string.Empty;
                        if (this._userConfig.OpenDefaultWebsiteAfterStart) {
                            uri = LORRAVEXStaticConstants.NM_DEFAULT_INET_KONNTAKTIERT_SITE;
                        }

                        if (this._userConfig.MeineDiensteLoginStatus == SELROLIAServicesLoginVerificationStatus.VALID)
                        {                        
                            // bei gültigem Login ggf. per SSO anmelden
                            if (VMLBrowserStartHelper.DetermineUseOfMDSTSLoginforURL(uri))
                            {
                                try
                                {
                                    BrowserStartCodes res = VMLSTSHelper.LoginSTSandBrowseViaSSO(uri, null, true);
                                    if ((res==BrowserStartCodes.STANDARD_BROWSER_STARTED_SUCCESS || res == BrowserStartCodes.STANDARD_BROWSER_STARTED_FAILED) == false)
                                    {
                                        Boolean resstart = Browser.StartDefaultBrowser(uri, true);
                                    };
                                }
                                catch (ArgumentException)
                                {
                                    Boolean resstart = Browser.StartDefaultBrowser(uri, true);
                                }
                            }
                            else
                            {
                                Boolean resstart = Browser.StartDefaultBrowser(uri, true);
                            }
                        }
                        else
                        {
                            Boolean resstart = Browser.StartDefaultBrowser(uri, true);
                        }
                    }
                }
            }

            // Runs after every pass, independent of the override URI and the suppression flag; the
            // custom program starts only if its file exists, and any exception is swallowed.
            if (this._userConfig.OpenMailProgramAfterStart) {
                var mailstart = Welvetro.MSystemHlp.OS.EmailClient.StartDefaultEmailClient();
            }
            if (this._userConfig.OpenCustomProgramAfterStart) {
                if (!string.IsNullOrEmpty(this._userConfig.CustomProgramExecutionPath)) {
                    try {
                        FileInfo fi_cp = new FileInfo(this._userConfig.CustomProgramExecutionPath);
                        if (fi_cp.Exists) {
                            Process proc = Process.Start(this._userConfig.CustomProgramExecutionPath);
                        }
                    }
                    catch
                    {}
                }
            }

            // The suppression covers exactly one pass.
            this._suppressImplicitBrowserActionsAfterSuccessfulDial = false;
        }

        /// <summary>
        /// Set when a dial succeeds while not yet online; consumed by the online branch of the
        /// availability handler.
        /// </summary>
        private bool _startAfterDialActionsFlag = false;
        #region IAppX4NSManager
        /// <summary>
        /// Each IAppX4NSManager callback posts its work to the dispatcher and returns at once.
        /// </summary>
        void IAppX4NSManager.InputHotSpotCredentialsClicked() {
            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate()
            {
                if (TryToSwitchToMainView(true))
                {
                    VMLConnectionHelper cxh = new VMLConnectionHelper();

                    Welvetro.MInfraIS2.Info.CMIOB_WLanBssid wlan2conn = null;
                    // Strongest hotspot with a null filter; the dialog opens without a hotspot
                    // when none is found.
                    wlan2conn = this._modelMain.MISClientMain.GetStrongestHotSpot(null);
                    if (wlan2conn != null) {
                        cxh.OpenConnCnfExcWLanTMobHS(wlan2conn);
                    }
                    else {
                        cxh.OpenConnCnfExcWLanTMobHS(null); // ohne HotSpot aufrufen
                    }
                }
            });
        }

        void IAppX4NSManager.ConnectToHotSpotClicked() {
            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() {
                if (TryToSwitchToMainView(true))
                {
                    SwitchToMainView();
                    Welvetro.MInfraIS2.Info.CMIOB_WLanBssid wlan2conn = null;
                    wlan2conn = this._modelMain.MISClientMain.GetStrongestHotSpot(null);
                    if (wlan2conn != null)
                    {
                        VMLConnectionHelper cxh = new VMLConnectionHelper();                        
                        bool res = cxh.ConnectToHotSpot(wlan2conn);                        
                    }
                }                
            });
        }
        /// <summary>
        /// Navigates to Devices, then notifies that page with the GUIDs of the affected objects so
        /// it can highlight them; null entries are skipped.
        /// </summary>
        void IAppX4NSManager.ShowDevices(List<NotificationSystem.NetworkNotification> notifList) {
            // Fenster aktivieren
            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() {

                if (this.TryToSwitchToMainView(true) == false) return;

                this.SwitchToMainView();
                VMLPageMngCMDParameter parm = new VMLPageMngCMDParameter();
                parm.TargetPage = (int)PageIDApp.Devices;
                MVShared.View.Helper.NavigationCMDs.VMLPageMngCMD.Execute(parm, null);

                if (notifList != null) {
                    List<Guid> guidLsIDsAffected = new List<Guid>();

                    foreach (var i in notifList) {
                        if (i == null) continue;
                        guidLsIDsAffected.Add(i.CMIOBBaseGuid);
                    }

                    VMLPageMngCMDNotifyPageParameter parmFLT = new VMLPageMngCMDNotifyPageParameter();
                    parmFLT.Payload = guidLsIDsAffected;
                    parmFLT.TargetPage = (int)PageIDApp.Devices;
                    MVShared.View.Helper.NavigationCMDs.VMLPageMngCMDNotifyPage.Execute(parmFLT, null);
                }
            });

        }

        /// <summary>
        /// Navigates to Shares, then passes GUID and name of each affected share to that page; null
        /// entries are skipped.
        /// </summary>
        void IAppX4NSManager.ShowShares(List<NotificationSystem.NetworkNotification> notifList) {
            // Fenster aktivieren
            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() {
                if (this.TryToSwitchToMainView(true) == false) return;

                this.SwitchToMainView();

                // am Ende wollen wir an die Page wechseln
                VMLPageMngCMDParameter parm = new VMLPageMngCMDParameter();
                parm.TargetPage = (int)PageIDApp.Shares;
                MVShared.View.Helper.NavigationCMDs.VMLPageMngCMD.Execute(parm, null);

                // wenn wir die Page wechseln, müssen die Ids getriggert werden
                if (notifList != null) {
                    List<NotifyParamNetworkShareHighlight> ls = new List<NotifyParamNetworkShareHighlight>();

                    foreach (var i in notifList) {
                        if (i == null) continue;
                        ls.Add(new NotifyParamNetworkShareHighlight(i.CMIOBBaseGuid, i.Name));
                    }

                    VMLPageMngCMDNotifyPageParameter parmFLT = new VMLPageMngCMDNotifyPageParameter();
                    parmFLT.Payload = ls;
                    parmFLT.TargetPage = (int)PageIDApp.Shares;
                    MVShared.View.Helper.NavigationCMDs.VMLPageMngCMDNotifyPage.Execute(parmFLT, null);
                }

            });

        }
        /// <summary>
        /// Printers are shown on the Shares page with the same highlight payload as shares.
        /// </summary>
        void IAppX4NSManager.ShowPrinters(List<NotificationSystem.NetworkNotification> notifList) {
            // Fenster aktivieren
            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() {
                if (this.TryToSwitchToMainView(true) == false) return;

                this.SwitchToMainView();

                // am Ende wollen wir an die Page wechseln
                VMLPageMngCMDParameter parm = new VMLPageMngCMDParameter();
                parm.TargetPage = (int)PageIDApp.Shares;
                MVShared.View.Helper.NavigationCMDs.VMLPageMngCMD.Execute(parm, null);

                // wenn wir die Page wechseln, müssen die Ids getriggert werden
                if (notifList != null) {
                    List<NotifyParamNetworkShareHighlight> ls = new List<NotifyParamNetworkShareHighlight>();

                    foreach (var i in notifList) {
                        if (i == null) continue;
                        ls.Add(new NotifyParamNetworkShareHighlight(i.CMIOBBaseGuid, i.Name));
                    }

                    VMLPageMngCMDNotifyPageParameter parmFLT = new VMLPageMngCMDNotifyPageParameter();
                    parmFLT.Payload = ls;
                    parmFLT.TargetPage = (int)PageIDApp.Shares;
                    MVShared.View.Helper.NavigationCMDs.VMLPageMngCMDNotifyPage.Execute(parmFLT, null);
                }
            });

        }
        void IAppX4NSManager.StartInetClicked() {
            // Fenster aktivieren
            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() {
                if (this.TryToSwitchToMainView(true)) {
                    BrowserStartCodes res = ((ITAHMAppModelMain)this).BrowserStarterWithDialing(LORRAVEXStaticConstants.NM_DEFAULT_INET_CONNECTINFO_SITE, null);
                }
            });
        }
        /// <summary>
        /// Every CommandString value leads to the same browser call.
        /// </summary>
        void IAppX4NSManager.SELROLIAApollo_Volume_NotificationClicked(NotificationSystem.SELROLIAApollo_VolumeNotification noti) {
            // Fenster aktivieren
            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() {
                if (this.TryToSwitchToMainView(true)) {

                    if (((NotificationSystem.Notification)noti).CommandString == "SKIPTOMAXSPEEDSHOWSTATISTICS") {
                        bool res = ((ITAHMAppModelMain)this).BrowserStarter("https://selfcare.hotsplots.de/index.htm?site=hotline/login", null);
                    }
                    else if (((NotificationSystem.Notification)noti).CommandString == "SKIPTOMAXSPEEDFROMRESETDAYSHOWSTATISTICS") {
                        bool res = ((ITAHMAppModelMain)this).BrowserStarter("https://selfcare.hotsplots.de/index.htm?site=hotline/login", null);
                    }
                    else {
                        bool res = ((ITAHMAppModelMain)this).BrowserStarter("https://selfcare.hotsplots.de/index.htm?site=hotline/login", null);
                    }
                }
            });
        }


        /// <summary>
        /// The time shown to the user is stored only when the wizard was actually opened.
        /// </summary>
        void IAppX4NSManager.SELROLIAServicesNotificationClicked() {
            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal,
                new DispatcherOperationCallback((object a) => {
                if (this.TryToSwitchToMainView(true)) {
                    this.SwitchToMainView();
                    WizConnectionNS.Shared.MView.WizConnectionResult res = CallWizConn.CallCnfSELROLIAServices();
                    this._userConfig.WhenWasSELROLIAServicesShownToUser = DateTime.Now;
                    }
                    return null;
                }), null);
        }

        void IAppX4NSManager.NotificationOptionsClicked() {
            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() {
                if (TryToSwitchToMainView(true)) {
                    // Benachrichtigungseinstellungen anzeigen
                    SwitchToMainView();
                    VMLPageMngCMDParameter parm = new VMLPageMngCMDParameter();
                    parm.TargetPage = (int)PageIDApp.Settings;
                    parm.KillStack = true;
                    MVShared.View.Helper.NavigationCMDs.VMLPageMngCMD.Execute(parm, null);
                    VMLPageMngCMDNotifyPageParameter parmFLT = new VMLPageMngCMDNotifyPageParameter();
                    parmFLT.Payload = BELVOLIA.Pages.PageSettings.SettingsExpander.General;
                    parmFLT.TargetPage = (int)PageIDApp.Settings;
                    MVShared.View.Helper.NavigationCMDs.VMLPageMngCMDNotifyPage.Execute(parmFLT, null);
                }
            });
        }
        void IAppX4NSManager.SELROLIAServiceAuthenticationFailedNotificationClicked(int wizConnectionStartMode) {

            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() {
                if (this.TryToSwitchToMainView(true)) {
                    ShowPageSettingsPage(BELVOLIA.Pages.PageSettings.SettingsExpander.SELROLIAServices);
                }
            });
        }

        void IAppX4NSManager.SELROLIAServicesBAndwidthLoginFailedNotificationClicked() {
            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() {
                if (this.TryToSwitchToMainView(true)) {
                    ShowPageSettingsPage(BELVOLIA.Pages.PageSettings.SettingsExpander.BandwidthTest);
                }
            });
        }

        /// <summary>
        /// Two commands: first navigate to Settings with the stack cleared, then notify that page
        /// with the expander to open; the notify follows the navigation so it reaches the page just
        /// opened.
        /// </summary>
        private void ShowPageSettingsPage(SettingsExpander settingsExpander) {
            VMLPageMngCMDParameter parm = new VMLPageMngCMDParameter();
            parm.TargetPage = (int)PageIDApp.Settings;
            parm.KillStack = true;
            MVShared.View.Helper.NavigationCMDs.VMLPageMngCMD.Execute(parm, null);
            VMLPageMngCMDNotifyPageParameter parmFLT = new VMLPageMngCMDNotifyPageParameter();
            parmFLT.Payload = settingsExpander;
            parmFLT.TargetPage = (int)PageIDApp.Settings;
            MVShared.View.Helper.NavigationCMDs.VMLPageMngCMDNotifyPage.Execute(parmFLT, null);
        }

        /// <summary>
        /// An external link opens directly on the calling thread; an internal link is mapped to a
        /// page and navigated on the dispatcher, and a link mapping to nothing does nothing.
        /// </summary>
        void IAppX4NSManager.PushNotificationClicked(NotificationSystem.PushNotification pushNotif) {

            if (pushNotif != null) {

                if (null != pushNotif.CommandLink) {
                    bool dummy = true;
                    Welvetro.MSystemHlp.OS.Browser.StartDefaultBrowser(pushNotif.CommandLink.ToString(), dummy);
                }
                else if (!String.IsNullOrEmpty(pushNotif.CommandLinkInternal)) {
                    // handle some internal links within app

                    var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() {
                        if (TryToSwitchToMainView(true) == false) return;

                        PageIDApp pageid = BELVOLIA.Shared.View.Helper.PushInfoCommandLinkInternal2PageIDApp.GetPageIDForNotificationCommandLinkInternal(pushNotif.CommandLinkInternal);

                        if (pageid == PageIDApp.nothing) return;

                        VMLPageMngCMDParameter parm = new VMLPageMngCMDParameter();
                        parm.TargetPage = (int)pageid;
                        parm.KillStack = true;
                        MVShared.View.Helper.NavigationCMDs.VMLPageMngCMD.Execute(parm, null);
                    });
                }
            }
        }

        /// <summary>
        /// This method shows a notification to select the Hotspot. The notification depends on existing saved credentials
        /// </summary>
        private bool ShowHotSpotNotificationWithOrWithoutCredentials() {
             // Credentials count as present only when both user and password are non-empty; a null
             // configuration takes the with-credentials variant.
             if (this._notificationSystemManager == null) { return false; }

            if (this._userConfig != null) {
                if ( string.IsNullOrEmpty(_userConfig.EMailKennwort) || string.IsNullOrEmpty(_userConfig.EMailUser)){
                    NotificationSystem.Notification mynotif4 = NotificationCreator.CreateHotSpotWithoutCredentialsNotification();
                    // wenn gar keine Credentials da sind
                    return this.ShowSystemNotification(mynotif4);
                }
            }

            // bei Credentials vorhanden
            NotificationSystem.Notification mynotif = NotificationCreator.CreateHotSpotWithCredentialsNotification();
            return this.ShowSystemNotification(mynotif);
        }

        /// <summary>
        /// This method shows a notification that hotspot speed has been reduced
        /// </summary>
        private bool ShowApolloReducedSpeedNotification() {            
            if (this._notificationSystemManager == null) { return false; }

            NotificationSystem.Notification denotif = NotificationCreator.CreateSELROLIAApollo_Volume_StepDownNotification();
            return this.ShowSystemNotification(denotif);                
        }


        /// <summary>
        /// This method shows a notification that hotspot volume limit has been reached (only for Volumes) 
        /// </summary>
        private bool ShowApolloVolumeLimitNotification(VolumeLimitNotificationEventArgs e) {
             // The used percentage from the event goes into the warning notification.
             if (this._notificationSystemManager == null) { return false; }

            NotificationSystem.Notification mynotif5 = NotificationCreator.CreateSELROLIAApollo_Volume_SpeedWarningNotification(e.UsedPerc);
            return this.ShowSystemNotification(mynotif5);
        }
        /// <summary>
        /// This method shows a notification of failed authentication at SELROLIA Portals
        /// </summary>
        public void ShowSELROLIAServiceAuthFailedUnauthorizedLoginDataNotification() {
            // The four public variants differ only in the hint text, the settings section and the
            // wizard mode they pass on.
            SELROLIAServiceAuthenticationFailed(AppString.GetString("MEDIENCENTERDIENSTENAUTHENTIFIZIERUNGWARING_AUTHENTIFIZIERUNGSFEHLER") +
                System.Environment.NewLine + System.Environment.NewLine + AppString.GetString("MEDIENCENTERDIENSTENAUTHENTIFIZIERUNGSHINWEIS"),
                BELVOLIA.Pages.PageSettings.SettingsExpander.SELROLIAServices, 
                WizConnectionStartMode.JustSELROLIAServices);
        }
        public void ShowSELROLIAServiceAuthFailedUnauthorizedMeineDiensteNotification() {
            SELROLIAServiceAuthenticationFailed(AppString.GetString("MEDIENCENTERDIENSTENAUTHENTIFIZIERUNGWARING_AUTHENTIFIZIERUNGSFEHLER") +
                System.Environment.NewLine + System.Environment.NewLine + AppString.GetString("MEDIENCENTERDIENSTEN_MEINEDIENSTEN_AUTHENTIFIZIERUNGSHINWEIS"),
                BELVOLIA.Pages.PageSettings.SettingsExpander.SELROLIAServices, 
                WizConnectionStartMode.MeineDiensteOnly);
        }
        public void ShowSELROLIAServiceAuthFailedUnauthorizedMedienCenterNotification() {
            SELROLIAServiceAuthenticationFailed(AppString.GetString("MEDIENCENTERDIENSTENAUTHENTIFIZIERUNGWARING_AUTHENTIFIZIERUNGSFEHLER") +
                System.Environment.NewLine + System.Environment.NewLine + AppString.GetString("MEDIENCENTERDIENSTEN_MEDIENCENTER_AUTHENTIFIZIERUNGSHINWEIS"),
                BELVOLIA.Pages.PageSettings.SettingsExpander.SELROLIAServices, 
                WizConnectionStartMode.MedienCenterOnly);
        }
        public void ShowSELROLIAServiceAuthFailedUnauthorizedBandbreitenDatenNotification() {
            SELROLIAServiceAuthenticationFailed(AppString.GetString("MEDIENCENTERDIENSTENAUTHENTIFIZIERUNGWARING_AUTHENTIFIZIERUNGSFEHLER") +
                System.Environment.NewLine + System.Environment.NewLine + AppString.GetString("MEDIENCENTERDIENSTEN_BANDBREITENANALYSEDATEN_AUTHENTIFIZIERUNGSHINWEIS"),
                BELVOLIA.Pages.PageSettings.SettingsExpander.BandwidthTest, 
                WizConnectionStartMode.BandwidthOnly);
        }

        /// <summary>
        /// Meldet eine fehlgeschlagene Anmeldung und bietet an, die Einstellungen zu öffnen
        /// </summary>
        private void SELROLIAServiceAuthenticationFailed(string Message, BELVOLIA.Pages.PageSettings.SettingsExpander settingsExpander, WizConnectionNS.Shared.MView.WizConnectionStartMode mode) {
            // Fenster aktivieren
            var op = _dispatcher.BeginInvoke(DispatcherPriority.Normal,
                new DispatcherOperationCallback((object a) => {
                    // With a child window open only an OK warning is shown. Otherwise a Yes/No
                    // question: Yes opens the settings section and, for the three …Only modes, the
                    // services wizard in that mode; JustSELROLIAServices only opens the settings
                    // page.
                    if (this.HasCurrentWndOwnedWindows()) {
                        DlgManagerNS.MessageBox.Show(this.GetCurrentActiveMainWindow(), AppString.GetString("appname"), Message + System.Environment.NewLine + System.Environment.NewLine + AppString.GetString("MESSAGE_DTAGSERVICEAUTHENTIFZIERUNGSFEHLER_WINDOWFEHLER"), MessageBoxButton.OK, MessageBoxImage.Warning);
                        return null;
                    }

                    MessageBoxResult mbr = DlgManagerNS.MessageBox.Show(this.GetCurrentActiveMainWindow(), AppString.GetString("appname"), Message + System.Environment.NewLine + System.Environment.NewLine + AppString.GetString("MESSAGE_DTAGSERVICEAUTHENTIFIZIERUNGSFEHLER_WELCHESFENSTERZEIGEN"), MessageBoxButton.YesNo, MessageBoxImage.Warning);


                    if (MessageBoxResult.Yes == mbr) {
                        // es wird zunächst auf die Mainview gewechselt, danach auf die eigentliche Seite
                        SwitchToMainView();
                        ShowPageSettingsPage(settingsExpander);


                        if (mode == WizConnectionNS.Shared.MView.WizConnectionStartMode.MedienCenterOnly ||
                            mode == WizConnectionNS.Shared.MView.WizConnectionStartMode.MeineDiensteOnly ||
                            mode == WizConnectionNS.Shared.MView.WizConnectionStartMode.BandwidthOnly) {

                            WizConnectionNS.Shared.MView.WizConnectionResult res = CallWizConn.CallCnfSELROLIAServices(mode);
                        }
                    }
                    return null;
                }), null);
        }
 
        /// <summary>
        /// Visualisiert eine Popup-Meldung
        /// </summary>
        private bool ShowSystemNotification(NotificationSystem.Notification notification) {
            // An InvalidOperationException from the manager is reported as false; other exceptions
            // propagate.
            if (this._notificationSystemManager == null) { return false; }

            try {
                this._notificationSystemManager.AddSystemNotification(notification);
                return true;
            }
            catch (InvalidOperationException) { return false; }
        }
        private bool ShowHotSpotSessionAliveErrNotification() {
             if (this._notificationSystemManager == null) { return false; }

             NotificationSystem.Notification mynotif6 = NotificationCreator.CreateHotSpotSessionAliveErrNotification();
            return this.ShowSystemNotification(mynotif6);
        }
        #endregion

        #region IAppX4PushinfoData
        /// <summary>
        /// False when there is no page app yet.
        /// </summary>
        bool IAppX4PushinfoData.IsFirstSession() {
            if (this.tahmapp != null) {
                return this.tahmapp.IsFirstSession;
            }
            return false;
        }
        #endregion
        #region IApp
        /// <summary>
        /// False only when the notification system is not running; otherwise the update is handed
        /// on.
        /// </summary>
        bool ITAHMAppModelMain.StartPushNotificationUpdate(string newPushNotifVersion, string newIconsVersion) {
            if (this._notificationSystemManager == null) { return false; }
            this._notificationSystemManager.StartPushNotificationUpdate(newPushNotifVersion, newIconsVersion);
            return true;
        }
        #endregion

        /// <summary>
        /// Conditional attribute: calls to this method, and the evaluation of their arguments, are
        /// compiled only where DEBUGOUT is defined, as at the top of this file.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUGOUT")]
        void Debugout(string str) {
            OutputHelper.WriteLine("AppX: " + str);
        }
        #region IAppXWindowHandling

        /// <summary>
        /// With MinimizeOnClose the compact view just closes and the app keeps running, since
        /// shutdown is explicit; otherwise the same two shutdown gates as the tray Exit apply.
        /// </summary>
        void IAppXWindowHandling.MiniNMCloseClicked() {
            Debugout("MiniNMCloseClicked");
            if (this._userConfig.MinimizeOnClose) {
                this.CloseKompaktansichtSafe();
                return;
            }

            Debugout("Stage2 MiniNMDlgClosesClicked");
            if (((ITAHMAppModelMain)this).DisconnectEstablishedConnectionsOnShutdown()) {
                if (this.CallFinishHSDBUdpateOnShutdown()) {
                    Debugout("Stage3 ShutdownAPP MiniNMDlgClosesClicked due to close DlgMiniNM");
                    ((ITAHMAppModelMain)this).ShutdownApp(EXITCODE_SUCCESS);
                }
            }
        }
        bool IAppXWindowHandling.TryToSwitchToMainView(bool showErrorMessageAsBalloon) {
            return this.TryToSwitchToMainView(showErrorMessageAsBalloon);
        }

        bool IAppXWindowHandling.TryToSwitchToKompaktansicht(bool showErrorMessageAsBalloon) {
            return this.TryToSwitchToKompaktAnsicht(showErrorMessageAsBalloon);
        }

        Window IAppXWindowHandling.GetCurrentActiveMainWindow() {
            return this.GetCurrentActiveMainWindow();
        }
        bool IAppXWindowHandling.HasCurrentWndOwnedWindows() {
            return this.HasCurrentWndOwnedWindows();
        }

        /// <summary>
        /// The guard used across the class: an open owned window blocks switching and navigation.
        /// </summary>
        private bool HasCurrentWndOwnedWindows() {
            Window ownedWnd = GetCurrentActiveMainWindow();
            if (ownedWnd != null && ownedWnd.OwnedWindows != null && ownedWnd.OwnedWindows.Count > 0) {
                return true;
            }
            return false;
        }


        /// <summary>
        /// The active main window is simply MainWindow, either the page window or the compact view.
        /// </summary>
        private Window GetCurrentActiveMainWindow() {
            return this.MainWindow;
        }

        /// <summary>
        /// zeigt das aktuelle Hauptfenster an
        /// </summary>
        private void ShowCurrentWindow() {
            // MainWindow is null after HideViewAfterSuccessfulDial closed the compact view; the
            // window kind is then rebuilt from ActiveMainWindow.
            if (this.MainWindow == null) {
                // kein Hauptfenster vorhanden: passende Ansicht neu aufbauen
                if (this.ActiveMainWindow == MainWindowType.DlgMiniNM) {
                    this.SwitchToKompaktansicht();
                    return;
                }
                if (this.ActiveMainWindow == MainWindowType.VMLPages) {
                    this.SwitchToMainView();
                }
                return;
            }

            // zeigen und aktivieren
            this.MainWindow.Show();
            // da wir mit Owner-Beziehung arbeiten und die nicht im TaskBar haben wollen, reicht Activate nicht aus
            if (this.MainWindow.WindowState == WindowState.Minimized) {
                this.MainWindow.WindowState = System.Windows.WindowState.Normal;
            }
            this.MainWindow.Activate();
        }

        /// <summary>
        /// Closes the compact view, restores and adopts the page window, and records MaxSize as
        /// start state, so RestoreOld reopens the main view next time.
        /// </summary>
        private void SwitchToMainView() {
            this.CloseKompaktansichtSafe();
            this.tahmapp.RestoreMainbinIfMinimized();
            this.MainWindow = this.tahmapp.GetMainwin();
            TAHMVMStatic.ViewModelFactory.MainWnd = this.tahmapp.GetMainwin();
            this.ActiveMainWindow = MainWindowType.VMLPages;

            this._userConfig.StartAppState = StartAppState.MaxSize;
        }

        /// <summary>
        /// A window kind other than the two known ones only shows the current window, still
        /// refusing when owned windows are open.
        /// </summary>
        private bool TryToSwitchToWindow(MainWindowType windowToSwitchTo, bool showErrorMessageAsBalloon) {
            if (windowToSwitchTo == MainWindowType.DlgMiniNM) {
                return this.TryToSwitchToKompaktAnsicht(showErrorMessageAsBalloon);
            }
            if (windowToSwitchTo == MainWindowType.VMLPages) {
                return this.TryToSwitchToMainView(showErrorMessageAsBalloon);
            }

            if (this.HasCurrentWndOwnedWindows()) {
                if (showErrorMessageAsBalloon) {
                    this.ShowNotifyIconOwnerHasChildWindowMessage();
                }
                return false;
            }

            ShowCurrentWindow();
            return true;
        }

        /// <summary>
        /// Wechselt zur Hauptansicht, sofern keine anderen Fenster offen sind
        /// </summary>
        private bool TryToSwitchToMainView(bool showErrorMessageAsBalloon) {
            if (this.HasCurrentWndOwnedWindows()) {
                if (showErrorMessageAsBalloon) {
                    this.ShowNotifyIconOwnerHasChildWindowMessage();
                }
                return false;
            }

            this.SwitchToMainView();
            return true;
        }

        private bool TryToSwitchToKompaktAnsicht(bool showErrorMessageAsBalloon) {
            if (this.HasCurrentWndOwnedWindows()) {
                if (showErrorMessageAsBalloon) {
                    this.ShowNotifyIconOwnerHasChildWindowMessage();
                }
                return false;
            }

            this.SwitchToKompaktansicht();
            return true;
        }

        /// <summary>
        /// Hides the page window, replaces any existing compact view with a new one, adopts it as
        /// MainWindow and records MiniSize, so RestoreOld reopens the compact view next time.
        /// </summary>
        private void SwitchToKompaktansicht() {
            bool hideres = this.tahmapp.Hide();

            if (this._dlgMiniNM != null) {
                this.CloseKompaktansichtSafe();
            }
            this._dlgMiniNM = new DlgMiniNM();
            bool searchFor_res = this._dlgMiniNM.Init();
            this._dlgMiniNM.Show();

            // neues Hauptfenster setzen
            this.MainWindow = this._dlgMiniNM.GetWindow();
            TAHMVMStatic.ViewModelFactory.MainWnd = this._dlgMiniNM.GetWindow();
            this.ActiveMainWindow = MainWindowType.DlgMiniNM;

            this._userConfig.StartAppState = StartAppState.MiniSize;
        }

        /// <summary>
        /// The compact view is closed and MainWindow set to null, so a later ShowCurrentWindow
        /// rebuilds it; the page window is only hidden.
        /// </summary>
        private void HideViewAfterSuccessfulDial() {
            // wenn die KompaktAnsicht aktiv ist, diese schließen
            if (this.ActiveMainWindow == MainWindowType.DlgMiniNM) {
                this.CloseKompaktansichtSafe();
                this.MainWindow = null;
            }
            else if (this.ActiveMainWindow == MainWindowType.VMLPages) {
                bool hideres = this.tahmapp.Hide();
            }

        }

        /// <summary>
        /// Callable when no compact view exists: the NullReferenceException from a null _dlgMiniNM
        /// lands in the catch, and the field ends up null either way.
        /// </summary>
        private void CloseKompaktansichtSafe() {
            try {
                this._dlgMiniNM.CloseSyncAndCleanup();
            }
            catch (System.Exception) {
            }
            this._dlgMiniNM = null;
        }

        #endregion

        #region IDTaStatisticsInformationSource
        /// <summary>
        /// Null until InitializeTransferRateManagement has run.
        /// </summary>
        public Welvetro.Transferrate.IRegisterForTransferRate GetTransferRateInformationSource() {
            return _transferRateInformationSource;
        }

        public IStatisticsDatabase GetStatistics() {
            return this._connectionStatisticsDatabase;
        }
        #endregion

        /// <summary>
        /// These six members forward to the page app's service status checker and use tahmapp
        /// without a null check.
        /// </summary>
        void IDTAGServicesAccess.HookMedienCenterCheck() {
            this.tahmapp.GetSELROLIAServicesStatusChecker().HookMedienCenterCheck();
        }

        void IDTAGServicesAccess.UnHookMedienCenterCheck() {

            this.tahmapp.GetSELROLIAServicesStatusChecker().UnHookMedienCenterCheck();
        }

        void IDTAGServicesAccess.HookMeineDiensteCheck() {

            this.tahmapp.GetSELROLIAServicesStatusChecker().HookMeineDiensteCheck();
        }

        void IDTAGServicesAccess.UnHookMeineDiensteCheck() {

            this.tahmapp.GetSELROLIAServicesStatusChecker().UnHookMeineDiensteCheck();
        }
        void IDTAGServicesAccess.HookBandbreitenAnalyseDatenCheck() {

            this.tahmapp.GetSELROLIAServicesStatusChecker().HookBandbreitenAnalyseDatenCheck();
        }

        void IDTAGServicesAccess.UnHookBandbreitenAnalyseDatenCheck() {

            this.tahmapp.GetSELROLIAServicesStatusChecker().UnHookBandbreitenAnalyseDatenCheck();
        }
        #region IServiceScanMode
        public MVShared.Model.IServiceScanMode GetServiceScanMode() {
            return this._serviceScanMode;
        }
        #endregion

        #region INMRemoteCommandWindowMessages
        /// <summary>
        /// wParam carries the command and lParam its argument. A conversion of wParam that
        /// overflows Int32 lands in the catch, and any unknown command or exception returns
        /// INTERNAL_ERROR; PING answers OK so the caller knows this instance is alive.
        /// </summary>
        public int ReceivedRemoteCommand(IntPtr wParam, IntPtr lParam) {
            try {
                MVShared.Model.NMRemoteCommand rcmd = (MVShared.Model.NMRemoteCommand)(Int32)wParam;
                if (rcmd == MVShared.Model.NMRemoteCommand.REMCMD_PAGECHANGE) {
                    return (int)RemoteCommandChangePage(lParam);
                }
                else if (rcmd == MVShared.Model.NMRemoteCommand.SWITCHMAINWINDOW) {
                    return (int)RemoteCommandTryToSwitchToMainWindow();
                }
                else if (rcmd == MVShared.Model.NMRemoteCommand.SWITCHKOMPAKTANSICHT) {
                    return (int)RemoteCommandTryToSwitchToKompaktAnsicht();
                }
                else if (rcmd == MVShared.Model.NMRemoteCommand.BROWSERSTARTWITHDIALING) {
                    return (int)RemoteCommandStartBrowserWithDialing();
                }
                else if (rcmd == MVShared.Model.NMRemoteCommand.PING) {
                    // der Service pingt an, um zu prüfen, ob die Instanz am Leben ist
                    return (int)MVShared.Model.NMRcPingErrorCode.OK;
                }
            }
            catch (Exception) { }

            return (int)MVShared.Model.NMRcErrorCode.INTERNAL_ERROR;
        }

        /// <summary>
        /// The page id arrives in lParam and is cast through the remote page-id enum to PageIDApp;
        /// a conversion failure leaves nothing and returns ERR_PAGE_NOT_FOUND.
        /// </summary>
        private MVShared.Model.NMRcPageChangeErrorCode RemoteCommandChangePage(IntPtr lParam) {
            PageIDApp pageid = PageIDApp.nothing;
            try {
                MVShared.Model.NMRemoteCommandPageID tmp = (MVShared.Model.NMRemoteCommandPageID)(Int32)lParam;
                pageid = (PageIDApp)tmp;
            }
            catch (Exception) { }
            if (pageid == PageIDApp.nothing) {
                return MVShared.Model.NMRcPageChangeErrorCode.ERR_PAGE_NOT_FOUND;
            }

            return this.TryToShowPage(pageid);
        }

        private MVShared.Model.NMRcTryToSwitchToMainWindowErrorCode RemoteCommandTryToSwitchToMainWindow() {
            if (this.TryToSwitchToMainView(false)) {
                return MVShared.Model.NMRcTryToSwitchToMainWindowErrorCode.OK;
            }
            else {
                return MVShared.Model.NMRcTryToSwitchToMainWindowErrorCode.ERR_CANNOT_SWITCHTO_MAIN_WIN;
            }
        }

        private MVShared.Model.NMRcTryToSwitchToKompaktAnsichtErrorCode RemoteCommandTryToSwitchToKompaktAnsicht() {
            if (this.TryToSwitchToKompaktAnsicht(false)) {
                return MVShared.Model.NMRcTryToSwitchToKompaktAnsichtErrorCode.OK;
            }
            else {
                return MVShared.Model.NMRcTryToSwitchToKompaktAnsichtErrorCode.ERR_CANNOT_SWITCHTO_KOMPAKTANSICHT;
            }
        }

        /// <summary>
        /// Refuses with ERR_CANNOT_SWITCHTO_MAIN_WIN while owned windows are open; otherwise maps
        /// each browser start code to the remote error code, with unknown codes also mapped to
        /// ERR_CANNOT_SWITCHTO_MAIN_WIN.
        /// </summary>
        private MVShared.Model.NMRcStartBrowserWithDialingErrorCode RemoteCommandStartBrowserWithDialing() {
            if (this.HasCurrentWndOwnedWindows()) {
                return MVShared.Model.NMRcStartBrowserWithDialingErrorCode.ERR_CANNOT_SWITCHTO_MAIN_WIN;
            }

            BrowserStartCodes res = ((ITAHMAppModelMain)this).BrowserStarterWithDialing(LORRAVEX.Model.LORRAVEXStaticConstants.NM_DEFAULT_INET_KONNTAKTIERT_SITE, this.MainWindow);

            switch (res) {
                case BrowserStartCodes.CANCEL:
                    return MVShared.Model.NMRcStartBrowserWithDialingErrorCode.ERR_DIALDIALOG_ABORTED;
                case BrowserStartCodes.STANDARD_BROWSER_STARTED_SUCCESS:
                    return MVShared.Model.NMRcStartBrowserWithDialingErrorCode.OK;
                case BrowserStartCodes.STANDARD_BROWSER_STARTED_FAILED:
                    return MVShared.Model.NMRcStartBrowserWithDialingErrorCode.OK_BROWSER_NOT_FOUND;
                case BrowserStartCodes.HSDB_NOT_PRESENT:
                    return MVShared.Model.NMRcStartBrowserWithDialingErrorCode.ERR_HOTSPOTDB_NOTPRESENT;
                case BrowserStartCodes.HSDB_UPDATE_ONGOING:
                    return MVShared.Model.NMRcStartBrowserWithDialingErrorCode.ERR_HOTSPOTDB_UPDATEONGOING;
                case BrowserStartCodes.NOT_IN_HSDB:
                    return MVShared.Model.NMRcStartBrowserWithDialingErrorCode.ERR_HOTSPOTDB_NOTINLIST;
                case BrowserStartCodes.DOMAIN_NOT_IN_HSDB:
                    return MVShared.Model.NMRcStartBrowserWithDialingErrorCode.ERR_HOTSPOTDB_DOMAINNOTINLIST;
                case BrowserStartCodes.DIAL_FAILED:
                    return MVShared.Model.NMRcStartBrowserWithDialingErrorCode.ERR_DIAL_FAILED;
                default:
                    return MVShared.Model.NMRcStartBrowserWithDialingErrorCode.ERR_CANNOT_SWITCHTO_MAIN_WIN;
            }
        }


        /// <summary>
        /// Navigation with the stack cleared happens only after the main view could be shown
        /// without a balloon.
        /// </summary>
        private MVShared.Model.NMRcPageChangeErrorCode TryToShowPage(PageIDApp pageid) {

            if (this.TryToSwitchToMainView(false)) {
                VMLPageMngCMDParameter parm = new VMLPageMngCMDParameter();
                parm.TargetPage = (int)pageid;
                parm.KillStack = true;
                MVShared.View.Helper.NavigationCMDs.VMLPageMngCMD.Execute(parm, null);

                return MVShared.Model.NMRcPageChangeErrorCode.OK;
            }

            return MVShared.Model.NMRcPageChangeErrorCode.ERR_CANNOT_SWITCHTO_MAIN_WIN;
        }

        #endregion INMRemoteCommandWindowMessages

        /// <summary>
        /// WPF needs an STA entry thread; InitializeComponent loads the XAML part of the class
        /// before Run starts the dispatcher loop, which raises Startup.
        /// </summary>
        [System.STAThreadAttribute()]
        public static void Main() {
            
            // Assembly-Binding - Umsetzung von 
            //           <assemblyIdentity name="..." publicKeyToken="fe692dcfc7057643" culture="" />
            //           <codeBase version="5.3.375.0" href="./MWindowsFormsHlp.dll"/>
            // auf 
            //           <assemblyIdentity name="..." publicKeyToken="fe692dcfc7057643" culture="" />
            //           <bindingRedirect oldVersion="5.3.375.0" newVersion="5.3.445.0"
            BELVOLIA.Position.NMAssemblyRedirect2.Init();
            
            AppX app = new AppX();
            app.InitializeComponent();
            app.Run();
        }

    }

}
