/*
 * Central application contract, with an enum of main window kinds and the result codes of browser
 * starts. ITAHMAppModelMain gives access to model objects and configuration and starts the
 * browser, with or without first dialling an internet connection. It also signs in and browses via
 * the LoginSTSandBrowseViaSSO overloads, dials and disconnects connections, opens connection
 * wizards, shows notifications and message boxes, and shuts the application down. Calls that may
 * dial return BrowserStartCodes, while the plain starters return only bool.
 */
using System;
using System.Windows;

using MCommon;

using Welvetro.MInfraIS2.Info;
using MVShared.Model.DoDialing;

using Welvetro.Statistics.ConnectionsDatabase;
using System.Windows.Threading;

using LORRAVEX.Model;

namespace MVShared.Model
{
    /// <summary>
    /// The values are None = 0, NM = 1 and MiniNM = 2, and every alias maps onto one of them.
    /// Invalid is None, so an uninitialised field reads as both None and Invalid.
    /// </summary>
    public enum MainWindowType { None, NM, MiniNM, Invalid = None, VMLPages = NM, MainWindowKV_Rep_Wl = NM, DlgMiniNM = MiniNM }

    /// <summary>
    /// Internal browser start results; Error_Unknown is pinned to 99 while the other values run
    /// from 0 to 12. The other spellings are the names the callers test.
    /// </summary>
    public enum BrowserStartCodes
    {
        /// <summary>
        /// Success is 0 here, while in NMRcStartBrowserWithDialingErrorCode it is 10 and
        /// Error_UserCancelled is -2 rather than 2. Values must therefore be mapped member by
        /// member, not cast.
        /// </summary>
        Success, Success_NowDialing,
        Error_UserCancelled, Error_ImplicitWizardNotAllowed, Error_CouldNotConnect,
        Error_STSFailure, Error_STSTimeOut,
        Error_BrowserStartFailed, Error_HSDBNotPresent, Error_HSDBUpdateOngoing, Error_NotInHSDB,
        Error_DomainNotInHSDB, Error_STSAuthentication,
        Error_Unknown = 99,

        /// <summary>
        /// Many aliases equal Success (0), including KeepDialing and BrowserWasAlreadyRunning. A
        /// test for Success also accepts them, and a switch can name only one of them.
        /// </summary>
        OK = Success, ok = Success, okWithoutSSO = Success, StartSuccess = Success, NoError = Success,
        STANDARD_BROWSER_STARTED_SUCCESS = Success, KeepDialing = Success, UseExtDialing = Success,
        BrowserWasAlreadyRunning = Success,
        NewDialing = Success_NowDialing,
        CANCEL = Error_UserCancelled, AbortedByUser = Error_UserCancelled, DialingAborted = Error_UserCancelled,
        DIAL_FAILED = Error_CouldNotConnect, DialingFailed = Error_CouldNotConnect,
        ErrorSomeIssueOccurred = Error_STSFailure, GeneralNavigationError = Error_STSFailure,
        TimeOut = Error_STSTimeOut,
        /// <summary>
        /// All five browser-start-failure names equal Error_BrowserStartFailed (7).
        /// </summary>
        STANDARD_BROWSER_STARTED_FAILED = Error_BrowserStartFailed, BrowserNotFound = Error_BrowserStartFailed,
        NoDefaultBrowserFound = Error_BrowserStartFailed, BrowserStartError = Error_BrowserStartFailed,
        CouldNotOpenUrl = Error_BrowserStartFailed,
        HSDB_NOT_PRESENT = Error_HSDBNotPresent, HSDB_UPDATE_ONGOING = Error_HSDBUpdateOngoing,
        NOT_IN_HSDB = Error_NotInHSDB, DOMAIN_NOT_IN_HSDB = Error_DomainNotInHSDB,
        authenticationErrorUserPassword = Error_STSAuthentication,
        ErrorUnknown = Error_Unknown,
    }


    public interface ITAHMAppModelMain
    {
        object GetINetAvailabilityIndicatorState();
        bool? IsINetAvailable();

        ModelMain GetModelMain();

        MInfraISClientInfoMain GetMInfraISClientInfoMain();
        MInfraISClientInfoCBImpl GetMInfraISClientInfoCBImpl();

        /// <summary>
        /// These overloads report only true or false. The WithDialing, SSO and
        /// DoSomethingAfterDialing calls return BrowserStartCodes, which separate dialling, cancel
        /// and failure outcomes.
        /// </summary>
        bool BrowserStarter(string strURI);
        bool BrowserStarter(string strURI, Window parentWindow);
        BrowserStartCodes BrowserStarterWithDialing(string strURI, Window parentWindow);
        /// <summary>
        /// suppressImplicitDialogues applies to this call only.
        /// SuppressImplicitBrowserActionsAfterNextDial and
        /// EnableImplicitBrowserActionsAfterNextDial instead set behaviour for the next dial.
        /// </summary>
        BrowserStartCodes BrowserStarterWithDialing(string strURI, Window parentWindow, bool suppressImplicitDialogues);
        BrowserStartCodes LoginSTSandBrowseViaSSO(string strURI, Window parentWindow, bool suppressImplicitDialogues);
        BrowserStartCodes LoginSTSandBrowseViaSSO(string strURI, string InpixURI, Window parentWindow, bool suppressImplicitDialogues);
        BrowserStartCodes LoginSTSandBrowseViaSSO(string strURI, string userEmail, string password, string InpixURI, Window parentWindow, bool suppressImplicitDialogues);
        /// <summary>
        /// Takes the four DoDialing callbacks and returns BrowserStartCodes, so the same codes
        /// describe a dial that starts no browser.
        /// </summary>
        BrowserStartCodes DoSomethingAfterDialing(DoOnInetAvail onSuccess, DoOnIsDialing onDialing, DoOnInetNotAvail onError, DoBeforeDial onBeforeDial, Window parentWindow, bool suppressImplicitDialogues);

        bool BrowserOfflineStart(string strURI);

        void AddAfterOnlineStartDefaultBrowserJob(string strURI);

        void SuppressImplicitBrowserActionsAfterNextDial();
        void EnableImplicitBrowserActionsAfterNextDial();

        void DialAttemptFailed();

        IConfiguration GetIConfiguration();
        string GetErrorAssistentErrorLogPath();
        string GetNMProgramDataPath();

        IHSDBUpdateSignalExternal GetIHSDBUpdateSignalExternal();

        /// <summary>
        /// ShutdownApp takes a result code. ApplicationIsShuttingDown lets callers check whether
        /// shutdown is under way, and the variant below keeps established connections open.
        /// </summary>
        void ShutdownApp(int result);
        bool ApplicationIsShuttingDown { get; }
        
        void ShutdownAppWithoutDisconnectingEstablishedConnections(int result);

        /// <summary>
        /// These are two WLAN dial paths. One runs without GUI, takes a nullable adapter Guid and a
        /// referer number, and returns bool. DialWLan needs a Guid and a parent window and returns
        /// the dialler's DialResult.
        /// </summary>
        bool DialWLANWithoutGui(string profileName, Guid? wlanGuid, uint dialRequestReferer);
        MCommon.Dialer.DialResult DialWLan(string name, Guid guid, string deviceName, bool suppressConnectActions, Window parentWindow);

        AutostartLinkData GetLorravexAutostartLinkData();

        IInPixReporting GetIInPixReporting();

        void LORRAVEXPageCalledPostOnLoaded(int? pageID);

        bool DisconnectEstablishedConnectionsOnShutdown();

        void User4UpdateCheck(Window parent);

        bool FinishHSDBUdpateOnShutdown();

        /// <summary>
        /// Takes an owner window and the WPF message box options, and returns the button the user
        /// chose as a MessageBoxResult.
        /// </summary>
        MessageBoxResult MessageBox(Window owner, string title, string message, MessageBoxButton msgBoxButton, MessageBoxImage msgBoxImage);

        bool CloseAllTopWindowsBeneathActiveWindow();

        CMIOB_Connection GetDefaultInetConnection();

        CMIOB_Connection GetalvoZoDefaultConnection();

        /// <summary>
        /// Exposes the application's WPF Dispatcher, the usual route for moving calls from other
        /// threads onto the UI thread.
        /// </summary>
        System.Windows.Threading.Dispatcher GetLorravexAppDispatcher();

        /// <summary>
        /// This wizard method, its siblings and AAKBrowserCall each take the window type to switch
        /// to. MainWindowType.None (0) is also a value of that type.
        /// </summary>
        void WizConnCallCnfNew(MainWindowType prefferedWindowToSwitchTo);

        void WizConnCallCnfNewDSL(MainWindowType prefferedWindowToSwitchTo);

        void WizConnCallCnfNewWLANHS(MainWindowType prefferedWindowToSwitchTo);

        void AAKBrowserCall(string AAKRouterIP, MainWindowType prefferedWindowToSwitchTo);

        void WizAccCall(MainWindowType prefferedWindowToSwitchTo);

        void DisconnectConnection(CMIOB_Connection conn, bool allowGUI);
 
        string GetCurrentWANIPAddress();
        string GetCurrentConnectionName();

        void ShowSELROLIAServiceAuthFailedUnauthorizedLoginDataNotification();
        void ShowSELROLIAServiceAuthFailedUnauthorizedMeineDiensteNotification();
        void ShowSELROLIAServiceAuthFailedUnauthorizedMedienCenterNotification();
        void ShowSELROLIAServiceAuthFailedUnauthorizedBandbreitenDatenNotification();

        /// <summary>
        /// Returns bool, whereas INSManager4AppX.StartPushNotificationUpdate with the same
        /// parameters returns void.
        /// </summary>
        bool StartPushNotificationUpdate(string newPushNotifVersion, string newIconsVersion);

        IServiceScanMode GetServiceScanMode();

        Welvetro.Transferrate.IRegisterForTransferRate GetTransferRateInformationSource();

        IStatisticsDatabase GetStatistics();
    }
}
