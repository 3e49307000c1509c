/*
 * Builds the main window and its two view models, links them through one shared view-model
 * factory, and then runs application start-up. Init runs the base initialisation, takes the
 * application model and configuration from the current WPF Application, initialises the
 * network-availability wrapper with this object as its signal receiver, starts reporting and
 * counts the start. The wrapper calls back through the signal interfaces implemented here to read
 * install flags and to hand over update-check results. UpdateIniData moves that work onto the UI
 * dispatcher and picks one of three user-interaction strategies. MainWindowLoaded must run before
 * an update result arrives for that result to get the full dialog treatment.
 */
#define INETACTION_DEBUG

using System;
using System.Windows;
using System.Security.Permissions;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Windows.Threading;
using Welvetro.CommonUtils;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.NMUpdate;
using MVShared.Model;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using LORRAVEX.Model;
using LORRAVEX.Model.INetAvailManager;

using BELVOLIA.Shared;
using BELVOLIA.Shared.Model;
using BELVOLIA.Shared.MView;
using BELVOLIA.Shared.View.Helper;
using BELVOLIA.Shared.View;
using BELVOLIA.Shared.Settings;
using BELVOLIA.Shared.SELROLIA;

using MCommon;
using MCommon.Container;
using MVShared.MView.Helper.BaseClasses;
using MVShared;

namespace BELVOLIA.Main
{
    /// <summary>
    /// Entry object of the main application; most window helpers below guard on the inherited
    /// _vMain being null and then do nothing or return false/null.
    /// </summary>
    internal class MainStarter : MainStarterBase, ISelroliaUserLoginSignal, IINetAvailManagerSignal, IPushInfoUpdateSignal
    {
        #region Fields
        /// <summary>
        /// One factory instance is handed to the window and both view models, and it also keeps the
        /// main window (MainWnd) and the start parameter.
        /// </summary>
        private readonly TAHMVMFactory _vmFactory;
        /// <summary>
        /// Dispatcher of the thread that constructed this object; UpdateIniData and the
        /// login-failure notifications are marshalled onto it.
        /// </summary>
        private Dispatcher _appDispatcher;

        ///////////////////////////////////////////////////
        /// Necessary Application Model Objekts
        private ITAHMAppModelMain _theAppModelMain;
        /// <summary>
        /// Assigned only in a successful Init; UpdateIniData reads ShowProgramUpdateInfo from it,
        /// so it relies on Init having succeeded.
        /// </summary>
        private IConfiguration _theAppConfiguration;
        /// End of Application Members
        ///////////////////////////////////////////////////

        ////////////////////////////////////////////////////
        /// WMI Notification Handling
        private readonly InPixReporting _inPixReporting;

        /// IHSDBSignalInternal
        private INetAvailManagWrapper _theNetAvailManag;

        /// <summary>
        /// to suppress unnecessary calls of asking media access err diag
        /// to run update procedure for the first session
        /// after an application start
        /// </summary>
        internal bool m_theFirstCall = false;

        /// <summary>
        /// Backing field for IsFirstSession; the wrapper writes it through the explicit
        /// IINetAvailManagerSignal.IsFirstSession setter.
        /// </summary>
        bool _isFirstSession = false;
        #endregion // Fields

        ///////////////////////////////////////////////////
        /// Constructor / Methods
        public MainStarter()
            : base()
        {
            // Program start
            _appDispatcher = Dispatcher.CurrentDispatcher; ;

            // Created before the wrapper because INetAvailManagWrapper.Create receives it.
            _inPixReporting = new InPixReporting();
            _vmFactory = new TAHMVMFactory();

            // The wrapper receives this object as its signal sink and the UI dispatcher; it is
            // configured later in Init.
            _theNetAvailManag = INetAvailManagWrapper.Create(this, _appDispatcher, _inPixReporting);

            VMain wvmain = new VMain();
            _vmFactory.MainWnd = wvmain;

            VMMain vmmain = new VMMain();
            VMLMain vlmain = new VMLMain();

            IVMFactory ivmFac = _vmFactory;

            // All three views receive the same factory, so objects they create through it come
            // from one instance.
            wvmain.SetVMFactory(ivmFac);
            vmmain.SetVMFactory(ivmFac);
            vlmain.SetVMFactory(ivmFac);
            // The window gets vmmain as its main view model, and vmmain and vlmain hold references
            // to each other.
            wvmain.SetVMMainBase(vmmain);
            vmmain.SetVMLMainBase(vlmain);
            vlmain.SetVMMainBase(vmmain);

            // vmmain ist switched sub-vm of Window _vMain
            // vlmain is first subpage and switched by vmmain
            _vMain = wvmain;

            IsFirstSession = false;
        }

        /// <summary>
        /// Holds an information if the update of the user's modem routers
        /// are running after a start of the associated application
        /// </summary>
        public bool IsFirstSession
        {
            get { return _isFirstSession; }
            private set { _isFirstSession = value; }
        }

        /// <summary>
        /// Returns the base result; on failure it stops the wrapper and reporting, on success it
        /// starts them.
        /// </summary>
        public override bool Init()
        {
            bool rc = false;

            rc = base.Init();
            if (false == rc)
            {
                InitFails();
            }
            else
            {
                // Precondition: Application.Current must implement ITAHMAppModelMain, otherwise
                // the cast yields null and the next line throws a NullReferenceException.
                _theAppModelMain = (Application.Current as ITAHMAppModelMain);

                _theAppConfiguration = _theAppModelMain.GetIConfiguration();

                // This object is passed twice more as the wrapper's further signal receivers,
                // alongside the signal sink given in the constructor.
                _theNetAvailManag.Init(_theAppConfiguration, this, this);

                ///////////////////////////////////////////////
                // Annotation: Application is up and running
                // Init of pages has been done
                // Now we may start InPixReporting
                ///////////////////////////////////////////////

                // WMI Direct Notifications
                _inPixReporting.Start(_theAppConfiguration, _theAppModelMain);
                // Incremented once per successful Init, after reporting has started.
                _theAppConfiguration.NumberOfNetzmanagerStarts += 1;
            }

            return rc;
        }

        /// <summary>
        /// Stores the parameter on the factory first, so it is already set while Init runs.
        /// </summary>
        public bool InitWithParameter(ParameterBase param)
        {
            _vmFactory.SetParameter(param);
            return Init();
        }

        /// <summary>
        /// Cleanup of the wrapper and reporting; Init calls it when the base initialisation fails.
        /// </summary>
        public void InitFails()
        {
            _theNetAvailManag.Cleanup();

            if (null != _inPixReporting)
            {
                _inPixReporting.Stop();
            }
        }

        /// <summary>
        /// Returns true once Show has been called, false when there is no window.
        /// </summary>
        internal bool ActivateMainWindow()
        {
            bool rc = false;

            if (_vMain != null)
            {
                _vMain.Show();
                rc = true;
            }

            return rc;
        }

        /// <summary>
        /// Returns false only when no window exists; an already hidden window still yields true.
        /// </summary>
        public override bool Hide()
        {
            if (_vMain == null)
            {
                return false;
            }

            if (_vMain.IsVisible)
            {
                _vMain.Hide();
            }

            return true;
        }

        /// <summary>
        /// Shows the window if it is hidden, restores it if minimized and then brings it to the
        /// front.
        /// </summary>
        internal void ShowMainWindow()
        {
            if (_vMain == null)
            {
                return;
            }

            if (_vMain.IsVisible == false)
            {
                try
                {
                    // WPF Window.Show throws InvalidOperationException, for example after the
                    // window has been closed; that case is swallowed, and the restore and Activate
                    // steps still run.
                    _ = ActivateMainWindow();
                }
                catch (InvalidOperationException)
                { }

            }

            if (_vMain.WindowState == WindowState.Minimized)
            {
                _vMain.WindowState = WindowState.Normal;
            }
            _ = _vMain.Activate();
        }
        #region Temporary added Methods
        /// <summary>
        /// Returns true only if Close completed without throwing; every exception is swallowed.
        /// </summary>
        internal bool CloseMainWindow()
        {
            bool rc = false;

            if (null == _vMain)
            {
                return rc;
            }

            try
            {
                _vMain.Close();
                rc = true;
            }
            catch (Exception)
            {
                //do nothing
            }

            return rc;
        }

        /// <summary>
        /// Returns null when the window is missing or is not a VMain.
        /// </summary>
        public PageIDApp[] GetPageStackPageIDs()
        {
            VMain main = _vMain as VMain;
            if (null != main)
            {
                return main.GetPageStackPageIDs();
            }
            return null;
        }
        #endregion

        /// <summary>
        /// May return null when no window exists.
        /// </summary>
        public Window GetMainWindow()
        {
            Window rc = null;

            rc = _vMain;

            return rc;
        }

        /// <summary>
        /// True only when the main window owns at least one other window, such as an open dialog,
        /// and not merely when the main window itself exists.
        /// </summary>
        public bool GetMainWindowAvailable()
        {
            bool rc = false;

            if (null != _vMain)
            {
                if (null != _vMain.OwnedWindows)
                {
                    if (_vMain.OwnedWindows.Count > 0)
                    {
                        rc = true;
                    }
                }
            }

            return rc;
        }

        /// <summary>
        /// Returns null instead of an empty collection when the window owns no windows.
        /// </summary>
        public WindowCollection GetMainWindowSubWindows()
        {
            if (null != _vMain)
            {
                if (null != _vMain.OwnedWindows)
                {
                    if (_vMain.OwnedWindows.Count > 0)
                    { return _vMain.OwnedWindows; }
                }
            }
            return null;
        }

        /// <summary>
        /// Null when the window is missing or hidden. A maximized window reports its actual
        /// on-screen bounds, while a normal or minimized window reports RestoreBounds. For example,
        /// a window minimized from 100,100 with size 800x600 yields that rectangle, not the taskbar
        /// position.
        /// </summary>
        internal Rect? GetMainWindowLocationRectangle()
        {
            if (null == _vMain)
            {
                return null;
            }

            if (false == _vMain.IsVisible)
            {
                return null;
            }

            if (WindowState.Maximized == _vMain.WindowState)
            {
                return new Rect(_vMain.Left, _vMain.Top, _vMain.ActualWidth, _vMain.ActualHeight);
            }

            return new Rect(_vMain.RestoreBounds.Left, _vMain.RestoreBounds.Top, _vMain.RestoreBounds.Width, _vMain.RestoreBounds.Height);
        }

        /// <summary>
        /// True only for an existing, visible and active window.
        /// </summary>
        internal bool IsMainWindowActivated()
        {
            if (null == _vMain)
            {
                return false;
            }

            if (_vMain.IsVisible == false)
            {
                return false;
            }

            return _vMain.IsActive;
        }

        /// <summary>
        /// Marks the next UpdateIniData call as the first one, so the dialog-showing strategy is
        /// used. It then activates the firmware, device-database and update-ini components on every
        /// load.
        /// </summary>
        internal void MainWindowLoaded(Window sender)
        {
            m_theFirstCall = true;

            // Annotation: (Bug 2455) Notwendig jedesmal, da auch für den 16-Bit Router aufgerufen werden soll
            _theNetAvailManag.ActivateFirmwareXmlComponent();
            _theNetAvailManag.ActivateHSDBUpdateComponent();
            _theNetAvailManag.ActivateUpdateIniComponent(false);

            TraceNetActionsOut("Main window loaded, update components activated");
        }

        /// <summary>
        /// Checks the device-database update, then re-checks up to 5 times, showing a blocking
        /// message for each still-unfinished check. For example, if the update finishes while the
        /// second box is open, the third check succeeds and the loop ends.
        /// </summary>
        public bool CheckHSDBUpdateFinished()
        {
            bool finished = true;
            finished = _theNetAvailManag.IsHSDBUpdateFinished();
            int retries = 5;

            while (false == finished && retries > 0)
            {
                finished = _theNetAvailManag.IsHSDBUpdateFinished();
                if (false == finished)
                {
                    DlgManagerNS.MessageBox.Show(
                        ((IAppXWindowHandling)_theAppModelMain).GetCurrentActiveMainWindow(),
                        "Netzmanager",
                        "Die Aktualisierung der Gerätedatenbank ist noch nicht abgeschlossen.",
                        MessageBoxButton.OK,
                        MessageBoxImage.Asterisk
                        );
                }
                retries--;
            }

            return true;
        }

        # region IINetAvailManagerSignal2
        /// <summary>
        /// True when Silent is set and, ignoring case, differs from the "no action" value; a null,
        /// empty or "no action" value gives false.
        /// </summary>
        bool IINetAvailManagerSignal.GetInstallSilentFlag()
        {
            if (true == String.IsNullOrEmpty(AppBaseData.Silent))
            {
                return false;
            }
            else
            {
                if (0 == String.Compare(AppBaseData.Silent, AppBaseData.LORRAVEX_INIT_VALUE_UPDATE_ACTION_NONE, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same rule as the silent flag, applied to AppBaseData.Upgrade.
        /// </summary>
        bool IINetAvailManagerSignal.GetInstallUpgradeFlag()
        {
            if (true == String.IsNullOrEmpty(AppBaseData.Upgrade))
            {
                return false;
            }
            else
            {
                if (0 == String.Compare(AppBaseData.Upgrade, AppBaseData.LORRAVEX_INIT_VALUE_UPDATE_ACTION_NONE, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True only when InitialSignal equals BORN_INITIAL, compared case-insensitively with the
        /// current culture; null, empty or any other value gives false.
        /// </summary>
        bool IINetAvailManagerSignal.GetInitialSignalFlag()
        {
            if (true == String.IsNullOrEmpty(AppInitState.InitialSignal))
            {
                return false;
            }
            else
            {
                if (0 != String.Compare(AppInitState.InitialSignal, AppInitStateValues.BORN_INITIAL, true))
                {
                    return false;
                }
            }
            return true;
        }

        void IINetAvailManagerSignal.ResetInitialSignal()
        {
            BELVOLIA.Shared.Settings.AppInitState.ResetInitialSignal();
        }

        string IINetAvailManagerSignal.GetInstallVersionString()
        {
            return AppBaseData.GetInstallVersionString();
        }

        /// <summary>
        /// Hands the model name and hardware revision to the model's MISClientMain.
        /// </summary>
        void IINetAvailManagerSignal.SetOnlineCheckParams(String ModelName, int HWRevision)
        {
            MCommon.ModelMain mdl_main = _theAppModelMain.GetModelMain();
            mdl_main.MISClientMain.SetOnlineCheckParams(ModelName, HWRevision);
        }

        /// <summary>
        /// Write-only from the wrapper's side; it updates the public IsFirstSession through its
        /// private setter.
        /// </summary>
        bool IINetAvailManagerSignal.IsFirstSession
        {
            set { IsFirstSession = value; }
        }

        string IINetAvailManagerSignal.GetNMProgramDataPath()
        {
            return _theAppModelMain.GetNMProgramDataPath();
        }

        /// <summary>
        /// Turns the wrapper's update-ini result into a decision. It returns false when the chosen
        /// strategy leads to UpdateManager.ActionResult.Update, meaning the application is to shut
        /// down, and true otherwise.
        /// </summary>
        bool IINetAvailManagerSignal.UpdateIniData(SystemErrorCodes err, UpdatesIni iniContainer, INetAvailManager.ActionUpdater_DoUpdate doUpdate)
        {
            bool updatePossible = true;
            //Werte aus der Ini Datei setzen

            UpdateManager.ActionResult res = 0;
            // Invoke is synchronous, so res is written by the delegate before the check below
            // reads it; called on the UI thread, the delegate runs directly.
            _appDispatcher.Invoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
            {
                NetAvailManager_Action netManAction = NetAvailManager_Action.Create(_theAppModelMain, doUpdate);
                ITraceFactory traceFactory = TraceFactory.Create(new DebugOutHandler(TraceOut));
                UpdateManager updateManager = UpdateManager.Create(traceFactory, netManAction);

                // The first call after MainWindowLoaded uses the strategy with full dialogs and
                // clears the flag. Later calls ask the user only if ShowProgramUpdateInfo is set,
                // and otherwise only write trace output.
                if (true == m_theFirstCall)
                {
                    NetAvailManager_UserInOutUpdateKnown logic1 = NetAvailManager_UserInOutUpdateKnown.Create(traceFactory.GetDebugTracer(),
                                                                                                        _theAppModelMain,
                                                                                                        (IAppXWindowHandling)_theAppModelMain);
                    res = updateManager.ProcessUpdateResult(err, iniContainer, logic1);
                    m_theFirstCall = false;
                }
                else if (_theAppConfiguration.ShowProgramUpdateInfo)
                {
                    NetAvailManager_UserInOutUpdateUnknown aLogic2 = NetAvailManager_UserInOutUpdateUnknown.Create(traceFactory.GetDebugTracer(),
                                                                                                              _theAppModelMain,
                                                                                                              (IAppXWindowHandling)_theAppModelMain);
                    res = updateManager.ProcessUpdateResult(err, iniContainer, aLogic2);
                }
                else
                {
                    NetAvailManager_UserNoInOutput logic3 = NetAvailManager_UserNoInOutput.Create(traceFactory.GetDebugTracer(),
                                                                                                              _theAppModelMain,
                                                                                                              (IAppXWindowHandling)_theAppModelMain);
                    res = updateManager.ProcessUpdateResult(err, iniContainer, logic3);
                }

                // The delegate must return an object; nothing is needed, because the result
                // travels through res.
                return null;
            }), null);

            if (UpdateManager.ActionResult.Update == res)
            {
                updatePossible = false; // Ganze Anwendung herunterfahren
            }

            return updatePossible;
        }

        /// <summary>
        /// Formats the message with its arguments before writing it, so format and arguments must
        /// match String.Format rules.
        /// </summary>
        private void TraceOut(string format, params object[] args)
        {
            OutputHelper.WriteLine(String.Format(format, args));
        }

        #endregion // IINetAvailManagISignal2

        #region IPushInfoUpdateSignal

        /// <summary>
        /// Does nothing before Init has set the application model; the start result is not used.
        /// </summary>
        void IPushInfoUpdateSignal.StartPushNotificationUpdate(string username, string reason)
        {
            if (null != _theAppModelMain)
            {
                bool ret = _theAppModelMain.StartPushNotificationUpdate(username, reason);
            }
        }

        #endregion //IPushInfoUpdateSignal

        /// <summary>
        /// Returns null if the wrapper does not implement this interface.
        /// </summary>
        public IHSDBUpdateSignalExternal GetHSDBUpdateExternal()
        {
            return _theNetAvailManag as IHSDBUpdateSignalExternal;
        }

        internal IDTAGServicesAccess GetSELROLIAServicesManagExt()
        {
            return (_theNetAvailManag as IDTAGServicesAccess);
        }

        #region IDTAGServicesLoginSignal

        /// <summary>
        /// BeginInvoke returns at once, and the notification later runs on the UI thread at normal
        /// priority; the same applies to the next three methods.
        /// </summary>
        void ISelroliaUserLoginSignal.ShowSELROLIAServiceAuthFailedUnauthorizedLoginDataNotification()
        {
            DispatcherOperation op = _appDispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(RunAuthFailedLoginDataNotification));
        }

        void ISelroliaUserLoginSignal.ShowSELROLIAServiceAuthFailedUnauthorizedMeineDiensteNotification()
        {
            DispatcherOperation op = _appDispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(RunAuthFailedMeineDiensteNotification));
        }

        void ISelroliaUserLoginSignal.ShowSELROLIAServiceAuthFailedUnauthorizedMedienCenterNotification()
        {
            DispatcherOperation op = _appDispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(RunAuthFailedMediaCenterNotification));
        }

        void ISelroliaUserLoginSignal.ShowSELROLIAServiceAuthFailedUnauthorizedBandbreitenDatenNotification()
        {
            DispatcherOperation op = _appDispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(RunAuthFailedBandbreitenDatenNotification));
        }

        /// <summary>
        /// Forwarded to the static service access class on the caller's thread, with no dispatcher
        /// involved.
        /// </summary>
        GetMedienCenterInfoAbortCall ISelroliaUserLoginSignal.GetMedienCenterInfo(string username, string password, GetMedienCenterInfoSuccessCall success)
        {
            return SELROLIAServicesAccess.GetMedienCenterInfo(username, password, success);
        }

        SELROLIAServicesLoginVerificationStatus ISelroliaUserLoginSignal.VerifyMeineDiensteStatus(string username, string password)
        {
            return SELROLIAServicesAccess.verifyMeineDiensteStatus(username, password);
        }

        SELROLIAServicesLoginVerificationStatus ISelroliaUserLoginSignal.verifyBandbreitenAnalyseDaten(string username, string password)
        {
            return SELROLIAServicesAccess.verifyBandbreitenAnalyseDaten(username, password);
        }

        #endregion //IDTAGServicesLoginSignal

        public IInPixReporting GetInPixReporting()
        {
            return _inPixReporting;
        }

        /// <summary>
        /// Writes a trace line with the new state and the components still pending, then forwards
        /// the state to the wrapper.
        /// </summary>
        public void SignalInetAvailState(bool InterNetAvail)
        {
            String cmp = "Enqueued components !!" + InterNetAvail.ToString() + "!! by InterNetAvail with pending: !!" + this._theNetAvailManag.GetPendingComponents();

            TraceNetActionsOut(cmp);
            _theNetAvailManag.SignalInetAvailState(InterNetAvail);
        }

        /// <summary>
        /// The Conditional attribute drops every call to this method unless DEBUG is defined.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugCallOut(String info)
        {
            OutputHelper.WriteLine("TEST debug call outs: " + info);
        }

        /// <summary>
        /// Calls are compiled in because INETACTION_DEBUG is defined at the top of the file.
        /// </summary>
        [Conditional("INETACTION_DEBUG")]
        private void TraceNetActionsOut(String msg)
        {
        }

        /// <summary>
        /// These four helpers are the ThreadStart targets run on the dispatcher.
        /// </summary>
        private void RunAuthFailedLoginDataNotification()
        {
            _theAppModelMain.ShowSELROLIAServiceAuthFailedUnauthorizedLoginDataNotification();
        }

        private void RunAuthFailedMeineDiensteNotification()
        {
            _theAppModelMain.ShowSELROLIAServiceAuthFailedUnauthorizedMeineDiensteNotification();
        }

        private void RunAuthFailedMediaCenterNotification()
        {
            _theAppModelMain.ShowSELROLIAServiceAuthFailedUnauthorizedMedienCenterNotification();
        }
        private void RunAuthFailedBandbreitenDatenNotification()
        {
            _theAppModelMain.ShowSELROLIAServiceAuthFailedUnauthorizedBandbreitenDatenNotification();
        }

        #region NetAvailManager Logic

        /// <summary>
        /// Does not ask the User, only writes trace output.
        /// </summary>
        private class NetAvailManager_UserNoInOutput : UpdateManager.IUserInteraction
        {
            /// <summary>
            /// Protected fields so that derived strategies can use the same trace, window handler
            /// and model.
            /// </summary>
            protected ITrace m_theOutputTrace;
            protected IAppXWindowHandling m_theMainWindowHandler;
            protected ITAHMAppModelMain m_ApplicationModel;

            /// <summary>
            /// All three arguments are checked with ParameterTester before they are stored.
            /// </summary>
            protected NetAvailManager_UserNoInOutput(ITrace traceOut, ITAHMAppModelMain appModel, IAppXWindowHandling mainWndHandler)
            {
                ParameterTester.TestObjectArgumentsOnNull(traceOut, appModel, mainWndHandler);

                m_theOutputTrace = traceOut;
                m_ApplicationModel = appModel;
                m_theMainWindowHandler = mainWndHandler;
            }

            public static NetAvailManager_UserNoInOutput Create(ITrace traceOut, ITAHMAppModelMain appModel, IAppXWindowHandling mainWndHandler)
            {
                return new NetAvailManager_UserNoInOutput(traceOut, appModel, mainWndHandler);
            }

            #region IUserInteraction
            public void ShowUpdateFailedMessageToUser(SystemErrorCodes ErrorCode)
            {
                m_theOutputTrace.Writeline("Update failed");
            }

            public void ShowNoUpdateMessageToUser()
            {
                m_theOutputTrace.Writeline("No Update is available");
            }

            /// <summary>
            /// Never starts an update: it always answers NoUpdate after writing the trace line.
            /// </summary>
            public UpdateManager.UserAnswer UpdateAvailAskUserWhatToDo(UpdatesIni iniContainer)
            {
                m_theOutputTrace.Writeline("Update is available");
                return UpdateManager.UserAnswer.NoUpdate;
            }

            #endregion // IUserInteraction
        }

        /// <summary>
        /// Asks the User what he likes to do.
        /// Use default Message box with default YesNo buttons.
        /// </summary>
        private class NetAvailManager_UserInOutUpdateUnknown : UpdateManager.IUserInteraction
        {
            protected ITrace m_theOutputTrace;
            protected IAppXWindowHandling m_theMainWindowHandler;
            protected ITAHMAppModelMain m_ApplicationModel;
            /// <summary>
            /// Captured once in the constructor, so dialogs use the window that was active when the
            /// strategy was created.
            /// </summary>
            protected Window m_theMainWindow;

            protected NetAvailManager_UserInOutUpdateUnknown(ITrace traceOut, ITAHMAppModelMain appModel, IAppXWindowHandling mainWndHandler)
            {
                ParameterTester.TestObjectArgumentsOnNull(traceOut, appModel, mainWndHandler);

                m_theOutputTrace = traceOut;
                m_ApplicationModel = appModel;
                m_theMainWindowHandler = mainWndHandler;

                m_theMainWindow = mainWndHandler.GetCurrentActiveMainWindow();
            }

            public static NetAvailManager_UserInOutUpdateUnknown Create(ITrace traceOut, ITAHMAppModelMain appModel, IAppXWindowHandling mainWndHandler)
            {
                return new NetAvailManager_UserInOutUpdateUnknown(traceOut, appModel, mainWndHandler);
            }

            /// <summary>
            /// Callers skip their dialog when switching to the main view fails.
            /// </summary>
            protected bool CheckAndSwitchToMainView()
            {
                return m_theMainWindowHandler.TryToSwitchToMainView(false);
            }

            #region IUserInteraction
            public virtual void ShowUpdateFailedMessageToUser(SystemErrorCodes ErrorCode)
            {
                m_theOutputTrace.Writeline("Update failed");
            }

            public virtual void ShowNoUpdateMessageToUser()
            {
                m_theOutputTrace.Writeline("No Update is available");
            }

            /// <summary>
            /// Returns UNKNOWN without a dialog when the main view cannot be shown. Otherwise it
            /// asks Yes/No, passing an empty second argument and the composed text as the third, in
            /// the same order as the box in CheckHSDBUpdateFinished. Yes maps to Update, No to
            /// NoUpdate and any other result to UNKNOWN.
            /// </summary>
            public virtual UpdateManager.UserAnswer UpdateAvailAskUserWhatToDo(UpdatesIni iniContainer)
            {
                if (false == CheckAndSwitchToMainView())
                {
                    return UpdateManager.UserAnswer.UNKNOWN;
                }
                string msg = String.Empty;

                string info = GetEnrichedInstallInfo(iniContainer);
                MessageBoxResult result = DlgManagerNS.MessageBox.Show(
                    this.m_theMainWindow,
                    msg,
                    info,
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question
                    );

                switch (result)
                {
                    case MessageBoxResult.Yes:
                        return UpdateManager.UserAnswer.Update;

                    case MessageBoxResult.No:
                        return UpdateManager.UserAnswer.NoUpdate;

                    default:
                        return UpdateManager.UserAnswer.UNKNOWN;
                }
            }

            /// <summary>
            /// For our convenience we need the number of disconnectables connections
            /// </summary>
            /// <returns></returns>
            private int GetEstablishedMConnectionsCntFromNM()
            {
                ModelMain mmodel = m_ApplicationModel.GetModelMain();

                if (null == mmodel)
                {
                    throw new ApplicationException("Bad devil activities of our App Engineer !!\nModelMain of Netzmanager does not exist any longer.");
                }

                // trick 17 - we are processing our own business so we do not need
                // for returning an IEstablished which must be returned in the event
                // handler
                MConnection[] connNM = mmodel.GetEstablishedConnectionsFromNM();
                MConnection aDummy = null;
                int correspCnt = mmodel.CountOfDisconnectableConnections(connNM, out aDummy);

                return correspCnt;
            }

            /// <summary>
            /// Text of the update question: it names the offered version, adds the description only
            /// when it is non-empty, and warns that active connections and the session will end. It
            /// adds an extra hint to finish data transfers first when at least one disconnectable
            /// connection exists. For example, with no description and 0 connections, only the
            /// version paragraph, the warning and the closing line appear.
            /// </summary>
            private string GetEnrichedInstallInfo(UpdatesIni iniContainer)
            {
                StringBuilder theBoxInfo = new StringBuilder();

                theBoxInfo.Append("Es steht die Verfügbarkeit einer neuen Version des Brirenix-Netzmanager für Ihren Router" + " Netzmanager-" + iniContainer.NetzmanagerUpdateVersion +
                    " zum Download zur Verfügung. Wenn Sie die neue Version jetzt herunterladen und installieren möchten, klicken Sie auf Ja.");
                theBoxInfo.Append(System.Environment.NewLine);
                theBoxInfo.Append(System.Environment.NewLine);

                if (false == String.IsNullOrEmpty(iniContainer.Description))
                {
                    theBoxInfo.Append("Neue Funktionen in dieser Version: " + iniContainer.Description);
                    theBoxInfo.Append(System.Environment.NewLine);
                    theBoxInfo.Append(System.Environment.NewLine);
                }

                theBoxInfo.AppendLine("Bei dem Update werden alle derzeit aktiven Internetverbindungen unterbrochen, die bestehende Netzmanager-Sitzung beendet und der Update-Assistent gestartet.");

                int aConnCnt = GetEstablishedMConnectionsCntFromNM();
                if (0 < aConnCnt)
                {
                    theBoxInfo.Append(System.Environment.NewLine);
                    theBoxInfo.Append("Setzen Sie das Update nach Beendigung der Datenübertragung fort!");
                    theBoxInfo.Append(System.Environment.NewLine);
                }

                theBoxInfo.Append(System.Environment.NewLine);
                theBoxInfo.Append("Um fortzufahren, klicken Sie auf die Schaltfläche \"OK\"");

                return theBoxInfo.ToString();
            }

            #endregion
        }


        /// <summary>
        /// Strategy for the first call after the main window loaded; it adds visible dialogs for
        /// failure and for no update, and inherits the Yes/No question.
        /// </summary>
        private class NetAvailManager_UserInOutUpdateKnown : NetAvailManager_UserInOutUpdateUnknown
        {
            private NetAvailManager_UserInOutUpdateKnown(ITrace traceOut, ITAHMAppModelMain appModel, IAppXWindowHandling mainWndHandler) : base(traceOut, appModel, mainWndHandler)
            { }
            public static NetAvailManager_UserInOutUpdateKnown Create(ITrace traceOut, ITAHMAppModelMain appModel, IAppXWindowHandling mainWndHandler)
            {
                return new NetAvailManager_UserInOutUpdateKnown(traceOut, appModel, mainWndHandler);
            }
            /// <summary>
            /// Shows nothing when the main view cannot be reached; otherwise the error text comes
            /// from Win32Error.GetErrorMsg for the passed code.
            /// </summary>
            public override void ShowUpdateFailedMessageToUser(SystemErrorCodes ErrorCode)
            {
                bool bTmp = CheckAndSwitchToMainView();
                if (false == bTmp)
                {
                    return;
                }
                MessageBoxResult result = DlgManagerNS.MessageBox.Show(
                    this.m_theMainWindow,
                    "",
                    "Die Update-Informationen konnten nicht abgerufen werden: " + Win32Error.GetErrorMsg(ErrorCode, true),
                    MessageBoxButton.OK,
                    MessageBoxImage.Error
                    );
            }

            /// <summary>
            /// Informs the user that no newer version exists, again only if the main view can be
            /// reached.
            /// </summary>
            public override void ShowNoUpdateMessageToUser()
            {
                bool bTmp = CheckAndSwitchToMainView();
                if (false == bTmp)
                {
                    return;
                }
                MessageBoxResult result = DlgManagerNS.MessageBox.Show(
                                                this.m_theMainWindow,
                                                "",
                                                "Es ist keine neuere Version des Netzmanager verfuegbar!",
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Warning
                                                );
            }
        }

        /// <summary>
        /// Runs the update and stores the online update check data
        /// in the configuration.
        /// </summary>
        private class NetAvailManager_Action : UpdateManager.ISystemInteraction
        {
            /// <summary>
            /// Delegate supplied by the wrapper that performs the actual update and reports a
            /// SystemErrorCodes result.
            /// </summary>
            private readonly INetAvailManager.ActionUpdater_DoUpdate _doUpdate;
            private readonly IConfiguration _netzmanagerConfiguration;
            private readonly ITAHMAppModelMain _theAppModelMain;

            private NetAvailManager_Action(ITAHMAppModelMain appModelMain, INetAvailManager.ActionUpdater_DoUpdate doUpdate)
            {
                ParameterTester.TestObjectArgumentsOnNull(appModelMain, doUpdate);

                _netzmanagerConfiguration = appModelMain.GetIConfiguration();
                _theAppModelMain = appModelMain;

                _doUpdate = doUpdate;
            }

            public static NetAvailManager_Action Create(ITAHMAppModelMain appModelMain, INetAvailManager.ActionUpdater_DoUpdate doUpdate)
            {
                return new NetAvailManager_Action(appModelMain, doUpdate);
            }

            #region IAction
            /// <summary>
            /// Shuts the application down, keeping connections, only when the update delegate
            /// reports Success; any other code leaves the application running.
            /// </summary>
            public void StartUpdate(UpdatesIni iniContainer)
            {
                SystemErrorCodes err = SystemErrorCodes.Success;

                err = _doUpdate();

                if (err == SystemErrorCodes.Success)
                {
                    _theAppModelMain.ShutdownAppWithoutDisconnectingEstablishedConnections(0);
                }
            }

            /// <summary>
            /// Stored in the configuration for later checks.
            /// </summary>
            public void SetLastOnlineUpdateCheck(System.DateTime dateTime)
            {
                _netzmanagerConfiguration.LastOnlineUpdateCheck = dateTime;
            }

            /// <summary>
            /// Accepts only 1 to 365; for example 30 is stored, while 0 or 400 leave the previous
            /// interval unchanged.
            /// </summary>
            public void SetNextLoadWaitInterval(UInt32 nextLoad)
            {
                if (0 < nextLoad && 366 > nextLoad)
                {
                    _netzmanagerConfiguration.UpdateNextLoadInterval = nextLoad;
                }
            }
            #endregion IAction
        }

        #endregion NetAvailManager Logic
    }
}
