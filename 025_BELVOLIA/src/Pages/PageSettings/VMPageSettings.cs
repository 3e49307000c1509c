/*
 * Holds the values and commands behind a settings page and passes each change on to the object
 * returned by vml. Most settings are MViewType wrappers whose PropertyChanged handlers, hooked in
 * the constructor, forward the new value to vml, and some also set a companion "IsEnabled" wrapper
 * that dependent controls can bind to. The three start-mode flags and the five expander flags are
 * kept mutually exclusive: choosing one clears the others. Login commands either run the
 * configuration wizard and then reset what vml shows, or delete a stored login through vml; the
 * three info commands open a web page through the application object and may show an error box.
 * The constructor must create every wrapper before any handler that reads it can run.
 */
using System;
using System.Windows;
using System.Windows.Input;

using MVShared.MView.DatabindingHelper;

using MVShared.Model;
using MVShared.MView.Helper;
using WizConnectionNS.Shared.MView;
using MWindowsFormsHlp;
using LORRAVEX.Model;


namespace BELVOLIA.Pages.PageSettings
{
    /// <summary>
    /// The RoutedCommand fields are static and shared by every instance; each instance exposes one
    /// CommandBinding property per command, built in the constructor, that ties the command to this
    /// instance's handler.
    /// </summary>
    class VMPageSettings : MVShared.MView.BaseClasses.VMPageBase
    {
        private const string _btnProgramUpdateCheckTextEnabled = "Jetzt prüfen";
        private const string _btnProgramUpdateCheckTextDisabled = "Prüfung gestartet...";

        /// <summary>
        /// For Command
        /// </summary>
        public static readonly RoutedCommand CMDConfSELROLIAServices = new RoutedCommand("CMDConfSELROLIAServices", typeof(VMPageSettings));

        /// <summary>
        /// For Command
        /// </summary>
        public static readonly RoutedCommand CMDProgramUpdateCheck = new RoutedCommand("CMDProgramUpdateCheck", typeof(VMPageSettings));

        /// <summary>
        /// Like the other commands below, this one has no effect in WPF until its CommandBinding
        /// (BindingCMDSearchProgram) is in an element's CommandBindings along the routing path.
        /// </summary>
        public static readonly RoutedCommand CMDSearchProgram = new RoutedCommand("CMDSearchProgram", typeof(VMPageSettings));

        /// <summary>
        /// Each login area (Bandbreiten, Mediencenter, MeineDienste) has a New command that runs
        /// the wizard and a Delete command that removes the stored login through vml.
        /// </summary>
        public static readonly RoutedCommand CMDNewBandbreitenAnalyseLogin = new RoutedCommand("CMDNewBandbreitenAnalyseLogin", typeof(VMPageSettings));
        public static readonly RoutedCommand CMDDeleteBandbreitenAnalyseLogin = new RoutedCommand("CMDDeleteBandbreitenAnalyseLogin", typeof(VMPageSettings));

        public static readonly RoutedCommand CMDNewMediencenterLogin = new RoutedCommand("CMDNewMediencenterLogin", typeof(VMPageSettings));
        public static readonly RoutedCommand CMDDeleteMedienCenterLogin = new RoutedCommand("CMDDeleteMedienCenterLogin", typeof(VMPageSettings));

        public static readonly RoutedCommand CMDNewMeineDiensteLogin = new RoutedCommand("CMDNewMeineDiensteLogin", typeof(VMPageSettings));
        public static readonly RoutedCommand CMDDeleteMeineDiensteLogin = new RoutedCommand("CMDDeleteMeineDiensteLogin", typeof(VMPageSettings));

        /// <summary>
        /// CMDWhatIsMedienCenter and CMDHyperLinkClicked are bound to handlers that open the same
        /// address with the same failure handling, so both have the same effect.
        /// </summary>
        public static readonly RoutedCommand CMDWhatIsMedienCenter = new RoutedCommand("CMDWhatIsMedienCenter", typeof(VMPageSettings));
        public static readonly RoutedCommand CMDHyperLinkClicked = new RoutedCommand("CMDHyperLinkClicked", typeof(VMPageSettings));

        public static readonly RoutedCommand CMDWhatIsMeineDienste = new RoutedCommand("CMDWhatIsMeineDienste", typeof(VMPageSettings));

        /// <summary>
        /// Obtained from GetVML on every read rather than cached in a field, so each handler sees
        /// whatever the base class returns at that moment; most command handlers test it for null
        /// before use.
        /// </summary>
        public VMLPageSettings vml
        {
            get { return GetVML<VMLPageSettings>(); }
        }

        /// <summary>
        /// The setter is private: it is assigned once in the constructor, where Executed is
        /// subscribed as an event rather than passed to the CommandBinding constructor as the other
        /// bindings do.
        /// </summary>
        public CommandBinding BindingCMDConfSELROLIAServices
        {
            get;
            private set;
        }
        /// <summary>
        /// With no vml the command does nothing.
        /// </summary>
        private void BindingCMDConfSELROLIAServices_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if ( vml != null ) vml.CMDConfSELROLIAServices();
        }

        /// <summary>
        /// Binding ICommand CMDProgramUpdateCheck
        /// </summary>
        public CommandBinding BindingCMDProgramUpdateCheck
        {
            get;
            set;
        }
        /// <summary>
        /// The button is disabled and its caption changed before vml is called, so a button bound
        /// to these values cannot be clicked again while the check runs; in this class only
        /// ResetBtnProgramUpdateCheck turns it back on.
        /// </summary>
        public void HandleExecutedProgramUpdateCheck(object sender, ExecutedRoutedEventArgs e)
        {
            ProgramUpdateCheckIsEnabled.Value = false;
            BtnProgramUpdateCheckText.Value = "Prüfung gestartet...";
            if ( vml != null ) vml.CMDExecutedProgramUpdateCheck();
        }

        // Variablen für das prüfen ob ein Checkbutton die Kommandosource ist
        public MVShared.View.Helper.CustomCommandTarget CCTStartAppWithMainView { get; set; }
        public MVShared.View.Helper.CustomCommandTarget CCTStartAppWithMiniNM { get; set; }
        public MVShared.View.Helper.CustomCommandTarget CCTStartAppWithLastState { get; set; }

        /// <summary>
        /// Its handler copies this value into StartAppOptionsIsEnabled, so the three start-mode
        /// options are enabled only while starting with Windows is on.
        /// </summary>
        public MViewType<bool> StartOnWindowsStart { get; set; }
        public MViewType<bool> ShowProgramUpdateInfo { get; set; }

        /// <summary>
        /// Set false by HandleExecutedProgramUpdateCheck and true by ResetBtnProgramUpdateCheck;
        /// both also set BtnProgramUpdateCheckText to the matching caption.
        /// </summary>
        public MViewType<bool> ProgramUpdateCheckIsEnabled { get; set; }

        /// <summary>
        /// 1-Zeiliger Text im Button Programmupdate prüfen
        /// </summary>
        public MViewType<string> BtnProgramUpdateCheckText { get; set; }

        public MViewType<Visibility> BtnProgramUpdateCheckVisibility { get; set; }

        // Neuer Block:
        public MViewType<bool> MinimizeOnClose { get; set; }
        /// <summary>
        /// Unlike its neighbours, ShowDeskband has no PropertyChanged handler; it is changed
        /// through ShowDeskbandChanged.
        /// </summary>
        public MViewType<bool> ShowDeskband { get; set; }
        public MViewType<bool> ShowInactiveNetworkDevices { get; set; }
        public MViewType<bool> ShowHotSpotAvailableNotification { get; set; }
        public MViewType<bool> ShowConnectInfoHint { get; set; }
        public MViewType<bool> ShowPushNotifications { get; set; }

        /// <summary>
        /// The CCT...Executed handlers keep at most one of these three true by setting one and
        /// clearing the other two; the constructor creates StartAppWithMiniNM as true.
        /// </summary>
        public MViewType<bool> StartAppWithMainView { get; set; }
        public MViewType<bool> StartAppWithMiniNM { get; set; }
        public MViewType<bool> StartAppWithLastState { get; set; }

        public MViewType<bool> StartAppOptionsIsEnabled { get; set; }

        // Neuer Block zu Aktionen nach einem Start der Applikation:
        public MViewType<bool> MinimizeAfterStart { get; set; }
        public MViewType<bool> OpenDefaultBrowserAfterStart { get; set; }
        public MViewType<bool> OpenDefaultWebsiteAfterStart { get; set; }
        public MViewType<bool> OpenMailProgramAfterStart { get; set; }
        public MViewType<bool> OpenCustomProgramAfterStart { get; set; }

        /// <summary>
        /// Created with an empty string, filled from the file dialog in
        /// HandleExecutedSearchProgram, and each change is passed to
        /// vml.CustomProgramExecutionPath.
        /// </summary>
        public MViewType<string> CustomProgramExecutionPath { get; set; }

        /// <summary>
        /// These two are written only by handlers: OpenDefaultWebsiteIsEnabled copies
        /// OpenDefaultBrowserAfterStart and OpenProgramIsEnabled copies
        /// OpenCustomProgramAfterStart.
        /// </summary>
        public MViewType<bool> OpenDefaultWebsiteIsEnabled { get; set; }
        public MViewType<bool> OpenProgramIsEnabled { get; set; }

        /// <summary>
        /// The five expander flags act as an accordion: when any one becomes true,
        /// DisableExpansionExceptOnOne sets the other four to false.
        /// </summary>
        public MViewType<bool> IsExpandedExp1 { get; set; }
        public MViewType<bool> IsExpandedExp2 { get; set; }
        public MViewType<bool> IsExpandedExp3 { get; set; }
        public MViewType<bool> IsExpandedExp4 { get; set; }
        public MViewType<bool> IsExpandedExp5 { get; set; }

        // für den MedienCenter Block und den Meine Dienste Block:
        public MViewType<SELROLIAServicesLoginVerificationStatus> MedienCenterLoginStatus { get; set; }
        public MViewType<string> MedienCenterLoginUserComment { get; set; }
        public MViewType<Visibility> VisibleOnVistaWin7Visibility { get; set; }

        public MViewType<SELROLIAServicesLoginVerificationStatus> MeineDiensteLoginStatus { get; set; }
        public MViewType<string> MeineDiensteLoginUserComment { get; set; }

        private string _MedienCenterLoginName;
        /// <summary>
        /// Setting the name also rebuilds MedienCenterLoginUserComment with the name in the {0}
        /// slot; a null name leaves that slot empty, since string.Format writes a null argument as
        /// empty text.
        /// </summary>
        public string MedienCenterLoginName
        {
            get { return _MedienCenterLoginName; }
            set
            {
                _MedienCenterLoginName = value;
                MedienCenterLoginUserComment.Value = string.Format("Der Login ist für Anmeldung bei Sport und Shopping verfügbar. \r\n\r\nDie aktuelle Downloadgeschwindigkeit wird übernommen. \r\n\r\nDer aktuelle Login ist: {0}", value);
            }
        }

        private string _MeineDiensteLoginName;
        /// <summary>
        /// Same pattern as MedienCenterLoginName but writes MeineDiensteLoginUserComment; the text
        /// is rebuilt on every set, even when the name is unchanged.
        /// </summary>
        public string MeineDiensteLoginName
        {
            get { return _MeineDiensteLoginName; }
            set
            {
                _MeineDiensteLoginName = value;
                MeineDiensteLoginUserComment.Value = string.Format("Der Login ist für Anmeldung bei WEB.DE MAIL und MEHR verfügbar. \r\n\r\nDie aktuelle Downloadgeschwindigkeit wird übernommen. \r\n\r\nDer aktuelle Login ist: {0}", value);
            }
        }

        public MViewType<SELROLIAServicesLoginVerificationStatus> BandbreitenAnalyseLoginStatus { get; set; }
        public MViewType<string> BandbreitenAnalyseLoginUserComment { get; set; }

        private string _BandbreitenAnalyseLoginName;
        /// <summary>
        /// Same pattern, writing BandbreitenAnalyseLoginUserComment; its two text parts are joined
        /// with +, so the first break is two spaces instead of the blank lines the other two login
        /// texts use.
        /// </summary>
        public string BandbreitenAnalyseLoginName
        {
            get { return _BandbreitenAnalyseLoginName; }
            set
            {
                _BandbreitenAnalyseLoginName = value;
                
                BandbreitenAnalyseLoginUserComment.Value =
                  string.Format("Der Login ist für die Nutzung der Bandbreitenanalyse der CyteNo Multimedia Solutions GmbH verfügbar.  "
                  + "Die aktuelle Downloadgeschwindigkeit wird übernommen. \r\n\r\nDer aktuelle Login ist: {0}", value);
            }
        }

        /// <summary>
        /// Starts as ScanMode.SSIDScanMode; every later change goes to vml.ServiceScanMode.
        /// </summary>
        public MViewType<ScanMode> ServiceScanMode { get; set; }

        /// <summary>
        /// Binding ICommand CMDSearchProgram
        /// </summary>
        public CommandBinding BindingCMDSearchProgram
        {
            get;
            set;
        }
        public void HandleExecutedSearchProgram(object sender, ExecutedRoutedEventArgs e)
        {
            // Any exception, including a NullReferenceException when vml or vml._PM is null, is
            // caught and dropped, and the stored path then stays unchanged.
            try
            {
                // The dialog receives this path by ref: it starts as the current program path, or
                // stays empty when none is set, and holds the chosen file after a successful
                // selection.
                string initialPath = "";
                if ( !string.IsNullOrEmpty(CustomProgramExecutionPath.Value) ) initialPath = CustomProgramExecutionPath.Value;

                // The dialog opens in the folder Environment.GetFolderPath returns for
                // ProgramFiles and lists only .exe files.
                var startPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
                string filter = "Programme|*.exe";
                // The path is written back only when Show returns true; if the dialog is cancelled
                // CustomProgramExecutionPath keeps its old value.
                if ( OpenFileDialogWithOwner.Show(vml._PM.wndOwnable, filter, startPath, ref initialPath, "Programmoualog") )
                {
                    CustomProgramExecutionPath.Value = initialPath;
                    CustomProgramExecutionPath.ForcePropertyUpdate();
                }
                return;
            }
            catch ( Exception )
            {
                // ignored
            }
        }

        public CommandBinding BindingCMDNewBandbreitenAnalyseLogin
        {
            get;
            set;
        }
        /// <summary>
        /// Runs the configuration wizard in ConnLoginBandbreitenAnalyse mode and, once that call
        /// returns, has vml reset the bandwidth-analysis information.
        /// </summary>
        public void HandleExecutedNewBandbreitenAnalyseLogin(object sender, ExecutedRoutedEventArgs e)
        {
            WizConnectionResult wcRes = BELVOLIA.Shared.CallWizConn.CallCnfSELROLIAServices(WizConnectionStartMode.ConnLoginBandbreitenAnalyse);
            vml.ResetBandbreitenAnalyseInformation();
        }

        public CommandBinding BindingCMDDeleteBandbreitenAnalyseLogin
        {
            get;
            set;
        }
        /// <summary>
        /// Deletes only when vml and its _PM member are both non-null; otherwise the command is
        /// ignored.
        /// </summary>
        public void HandleExecutedDeleteBandbreitenAnalyseLogin(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null && vml._PM != null)
            {
                vml.DeleteBandbreitenAnalyseLogin();
            }
        }

        public CommandBinding BindingCMDNewMediencenterLogin
        {
            get;
            set;
        }
        /// <summary>
        /// Same flow as the bandwidth login, in ConnLoginMediencenter mode, followed by
        /// ResetSELROLIAVisibleInformation, the reset the MeineDienste handler also uses.
        /// </summary>
        public void HandleExecutedNewMediencenterLogin(object sender, ExecutedRoutedEventArgs e)
        {
            WizConnectionResult wcRes = BELVOLIA.Shared.CallWizConn.CallCnfSELROLIAServices(WizConnectionStartMode.ConnLoginMediencenter);
            vml.ResetSELROLIAVisibleInformation();
        }

        public CommandBinding BindingCMDDeleteMedienCenterLogin
        {
            get;
            set;
        }
        /// <summary>
        /// Same guard as the bandwidth delete: vml and vml._PM must both be non-null.
        /// </summary>
        public void HandleExecutedCMDDeleteMedienCenterLogin(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null && vml._PM != null)
            {
                vml.DeleteMedienCenterLogin();
            }
        }

        public CommandBinding BindingCMDNewMeineDiensteLogin
        {
            get;
            set;
        }
        /// <summary>
        /// Runs the wizard in this login's own start mode, then calls the same
        /// ResetSELROLIAVisibleInformation as the Mediencenter handler.
        /// </summary>
        public void HandleExecutedCMDNewMeineDiensteLogin(object sender, ExecutedRoutedEventArgs e)
        {
            WizConnectionResult wcRes = BELVOLIA.Shared.CallWizConn.CallCnfSELROLIAServices(WizConnectionStartMode.ConnLoginWebDE);
            vml.ResetSELROLIAVisibleInformation();
        }

        public CommandBinding BindingCMDDeleteMeineDiensteLogin
        {
            get;
            set;
        }
        /// <summary>
        /// The nested checks apply the same vml and _PM guard as the other delete handlers.
        /// </summary>
        public void HandleExecutedCMDDeleteMeineDiensteLogin(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
            {
                if (vml._PM != null)
                {
                    vml.DeleteMeineDiensteLogin();
                }
            }
        }

        public CommandBinding BindingCMDWhatIsMedienCenter
        {
            get;
            set;
        }
        /// <summary>
        /// Needs vml, its _PM member and an Application.Current that implements ITAHMAppModelMain;
        /// if any is missing, the command does nothing.
        /// </summary>
        public void HandleExecutedCMDWhatIsMedienCenter(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
            {
                if (vml._PM != null)
                {
                    ITAHMAppModelMain model = (Application.Current as ITAHMAppModelMain);
                    if (model != null)
                    {
                        // The OK value is replaced at once by the result of the browser call.
                        BrowserStartCodes result = BrowserStartCodes.OK;
                        result = model.BrowserStarterWithDialing("http://www.medien-center.de", vml.SafeOwner(), true);
                        // DialingFailed, OK and BrowserStartError show nothing here; any other
                        // code returned brings up the error box, owned by vml.SafeOwner().
                        if (result != BrowserStartCodes.DialingFailed && result != BrowserStartCodes.OK && result != BrowserStartCodes.BrowserStartError)
                        {
                            MessageBoxResult mbRes = model.MessageBox(vml.SafeOwner(), "Der Browser konnte nicht aufgerufen werden.", "Browser konnte nicht aufgerufen werden", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
            }
        }

        public CommandBinding BindingCMDHyperLinkClicked
        {
            get;
            set;
        }
        /// <summary>
        /// Same guards, address and error handling as HandleExecutedCMDWhatIsMedienCenter.
        /// </summary>
        public void HandleExecutedCMDHyperLinkClicked(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
            {
                if (vml._PM != null)
                {
                    ITAHMAppModelMain model = (Application.Current as ITAHMAppModelMain);
                    if (model != null)
                    {
                        BrowserStartCodes result = model.BrowserStarterWithDialing("http://www.medien-center.de", vml.SafeOwner(), true);
                        if (result != BrowserStartCodes.DialingFailed && result != BrowserStartCodes.OK && result != BrowserStartCodes.BrowserStartError)
                        {
                            MessageBoxResult mbRes = model.MessageBox(vml.SafeOwner(), "Der Browser konnte nicht aufgerufen werden.", "Browser konnte nicht aufgerufen werden", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
            }
        }

        public CommandBinding BindingCMDWhatIsMeineDienste
        {
            get;
            set;
        }
        /// <summary>
        /// Same flow as the other two info handlers, but with a different address.
        /// </summary>
        public void HandleExecutedCMDWhatIsMeineDienste(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
            {
                if (vml._PM != null)
                {
                    ITAHMAppModelMain model = (Application.Current as ITAHMAppModelMain);
                    if (model != null)
                    {
                        BrowserStartCodes result = model.BrowserStarterWithDialing("http://www.web.de/portal/modul/metadata/00,metaDirId=1040101,pId=127,parentGroup=HTML_FACT_BOX,parentMetaDirId=907762093242848412.html", vml.SafeOwner(), true);
                        if (result != BrowserStartCodes.DialingFailed && result != BrowserStartCodes.OK && result != BrowserStartCodes.BrowserStartError)
                        {
                            MessageBoxResult mbRes = model.MessageBox(vml.SafeOwner(), "Der Browser konnte nicht aufgerufen werden.", "Browser konnte nicht aufgerufen werden", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The chosen flag is set first and the other two are then cleared; because the start-mode
        /// PropertyChanged handlers act only on true, choosing this option sends vml a single
        /// StartAppMode(LastState) call and the false writes send nothing.
        /// </summary>
        void CCTStartAppWithLastState_Executed(Object sender, Object parameter)
        {
            StartAppWithLastState.Value = true;
            StartAppWithMainView.Value = false;
            StartAppWithMiniNM.Value = false;
        }

        /// <summary>
        /// Same scheme for the mini view: StartAppWithMiniNM becomes true, the other two false, and
        /// only StartAppMode(ShowNM) reaches vml.
        /// </summary>
        void CCTStartAppWithMiniNM_Executed(Object sender, Object parameter)
        {
            StartAppWithMiniNM.Value = true;
            StartAppWithMainView.Value = false;
            StartAppWithLastState.Value = false;
        }

        /// <summary>
        /// Same scheme for the main view: only StartAppMode(ShowMain) reaches vml.
        /// </summary>
        void CCTStartAppWithMainView_Executed(Object sender, Object parameter)
        {
            StartAppWithMainView.Value = true;
            StartAppWithLastState.Value = false;
            StartAppWithMiniNM.Value = false;
        }

        /// <summary>
        /// Each wrapper gets its initial value through its constructor before its handler is
        /// attached, so these defaults are not forwarded to vml; handlers run only on later
        /// changes.
        /// </summary>
        public VMPageSettings()
        {
            MinimizeAfterStart = new MViewType<bool>();
            MinimizeAfterStart.PropertyChanged += MinimizeAfterStart_PropertyChanged;

            OpenDefaultBrowserAfterStart = new MViewType<bool>();
            OpenDefaultBrowserAfterStart.PropertyChanged += OpenDefaultBrowserAfterStart_PropertyChanged;

            OpenDefaultWebsiteAfterStart = new MViewType<bool>();
            OpenDefaultWebsiteAfterStart.PropertyChanged += OpenDefaultWebsiteAfterStart_PropertyChanged;

            OpenMailProgramAfterStart = new MViewType<bool>();
            OpenMailProgramAfterStart.PropertyChanged += OpenMailProgramAfterStart_PropertyChanged;

            OpenCustomProgramAfterStart = new MViewType<bool>();
            OpenCustomProgramAfterStart.PropertyChanged += OpenCustomProgramAfterStart_PropertyChanged;

            // Starting empty means the search dialog gets an empty initial path until a program
            // has been chosen.
            CustomProgramExecutionPath = new MViewType<string>("");
            CustomProgramExecutionPath.PropertyChanged += CustomProgramExecutionPath_PropertyChanged;

            BindingCMDSearchProgram = new CommandBinding(CMDSearchProgram, HandleExecutedSearchProgram);
            OpenDefaultWebsiteIsEnabled = new MViewType<bool>();

            OpenProgramIsEnabled = new MViewType<bool>();

            // für den MedienCenter Block
            MedienCenterLoginStatus = new MViewType<SELROLIAServicesLoginVerificationStatus>(SELROLIAServicesLoginVerificationStatus.DefaultValue);
            MedienCenterLoginUserComment = new MViewType<string>("");
            // Starts Collapsed; nothing in this class changes it.
            VisibleOnVistaWin7Visibility = new MViewType<Visibility>(System.Windows.Visibility.Collapsed);

            // für den Meine Dienste Block
            MeineDiensteLoginStatus = new MViewType<SELROLIAServicesLoginVerificationStatus>(SELROLIAServicesLoginVerificationStatus.DefaultValue);
            MeineDiensteLoginUserComment = new MViewType<string>("");

            BindingCMDNewMediencenterLogin = new CommandBinding(CMDNewMediencenterLogin, HandleExecutedNewMediencenterLogin);
            BindingCMDDeleteMedienCenterLogin = new CommandBinding(CMDDeleteMedienCenterLogin, HandleExecutedCMDDeleteMedienCenterLogin);

            BindingCMDNewMeineDiensteLogin = new CommandBinding(CMDNewMeineDiensteLogin, HandleExecutedCMDNewMeineDiensteLogin);
            BindingCMDDeleteMeineDiensteLogin = new CommandBinding(CMDDeleteMeineDiensteLogin, HandleExecutedCMDDeleteMeineDiensteLogin);

            BindingCMDWhatIsMedienCenter = new CommandBinding(CMDWhatIsMedienCenter, HandleExecutedCMDWhatIsMedienCenter);
            BindingCMDHyperLinkClicked = new CommandBinding(CMDHyperLinkClicked, HandleExecutedCMDHyperLinkClicked);
            BindingCMDWhatIsMeineDienste = new CommandBinding(CMDWhatIsMeineDienste, HandleExecutedCMDWhatIsMeineDienste);

            //Bandbreiten Block
            BandbreitenAnalyseLoginStatus = new MViewType<SELROLIAServicesLoginVerificationStatus>(SELROLIAServicesLoginVerificationStatus.DefaultValue);
            BandbreitenAnalyseLoginUserComment = new MViewType<string>("");

            BindingCMDNewBandbreitenAnalyseLogin = new CommandBinding(CMDNewBandbreitenAnalyseLogin, HandleExecutedNewBandbreitenAnalyseLogin);
            BindingCMDDeleteBandbreitenAnalyseLogin = new CommandBinding(CMDDeleteBandbreitenAnalyseLogin, HandleExecutedDeleteBandbreitenAnalyseLogin);

            IsExpandedExp1 = new MViewType<bool>();
            IsExpandedExp1.PropertyChanged += IsExpandedExp1_PropertyChanged;
            IsExpandedExp2 = new MViewType<bool>();
            IsExpandedExp2.PropertyChanged += IsExpandedExp2_PropertyChanged;
            IsExpandedExp3 = new MViewType<bool>();
            IsExpandedExp3.PropertyChanged += IsExpandedExp3_PropertyChanged;
            IsExpandedExp4 = new MViewType<bool>();
            IsExpandedExp4.PropertyChanged += IsExpandedExp4_PropertyChanged;
            IsExpandedExp5 = new MViewType<bool>();
            IsExpandedExp5.PropertyChanged += IsExpandedExp5_PropertyChanged;

            StartOnWindowsStart = new MViewType<bool>();
            StartOnWindowsStart.PropertyChanged += StartOnWindowsStart_PropertyChanged;

            ShowProgramUpdateInfo = new MViewType<bool>();
            ShowProgramUpdateInfo.PropertyChanged += ShowProgramUpdateInfo_PropertyChanged;

            BindingCMDProgramUpdateCheck = new CommandBinding(CMDProgramUpdateCheck, HandleExecutedProgramUpdateCheck);

            ProgramUpdateCheckIsEnabled = new MViewType<bool>(true);
            BtnProgramUpdateCheckText = new MViewType<string>("Jetzt prüfen");
            BtnProgramUpdateCheckVisibility = new MViewType<Visibility>(Visibility.Visible);
            // Must follow the creation of ProgramUpdateCheckIsEnabled and
            // BtnProgramUpdateCheckText, since it writes both; it sets the same values they were
            // created with.
            ResetBtnProgramUpdateCheck();

            MinimizeOnClose = new MViewType<bool>();
            MinimizeOnClose.PropertyChanged += MinimizeOnClose_PropertyChanged;

            ShowDeskband = new MViewType<bool>();

            ShowInactiveNetworkDevices = new MViewType<bool>();
            ShowInactiveNetworkDevices.PropertyChanged += ShowInactiveNetworkDevices_PropertyChanged;

            ShowHotSpotAvailableNotification = new MViewType<bool>();
            ShowHotSpotAvailableNotification.PropertyChanged += ShowHotSpotAvailableNotification_PropertyChanged;

            ShowConnectInfoHint = new MViewType<bool>();
            ShowConnectInfoHint.PropertyChanged += ShowConnectInfoHint_PropertyChanged;

            // Unlike the other show flags, this one starts true, and that default is not sent to
            // vml.
            ShowPushNotifications = new MViewType<bool>(true);
            ShowPushNotifications.PropertyChanged += ShowPushNotifications_PropertyChanged;

            // The Executed handler is attached on the next line instead of being passed here as
            // the other bindings' handlers are.
            BindingCMDConfSELROLIAServices = new CommandBinding(CMDConfSELROLIAServices);
            BindingCMDConfSELROLIAServices.Executed += BindingCMDConfSELROLIAServices_Executed;

            StartAppWithMainView = new MViewType<bool>();
            StartAppWithMainView.PropertyChanged += StartAppWithMainView_PropertyChanged;

            // The start mode defaults to the mini view; StartAppWithMainView and
            // StartAppWithLastState are created with the parameterless constructor.
            StartAppWithMiniNM = new MViewType<bool>(true);
            StartAppWithMiniNM.PropertyChanged += StartAppWithMiniNM_PropertyChanged;

            StartAppWithLastState = new MViewType<bool>();
            StartAppWithLastState.PropertyChanged += StartAppWithLastState_PropertyChanged;

            StartAppOptionsIsEnabled = new MViewType<bool>();

            ServiceScanMode = new MViewType<ScanMode>(ScanMode.SSIDScanMode);
            ServiceScanMode.PropertyChanged += ServiceScanMode_PropertyChanged;

            // Command Target Erzeugung
            CCTStartAppWithMainView = new MVShared.View.Helper.CustomCommandTarget();
            // These three targets carry the Executed handlers that keep the start-mode flags
            // mutually exclusive.
            CCTStartAppWithMainView.Executed += CCTStartAppWithMainView_Executed;

            CCTStartAppWithMiniNM = new MVShared.View.Helper.CustomCommandTarget();
            CCTStartAppWithMiniNM.Executed += CCTStartAppWithMiniNM_Executed;

            CCTStartAppWithLastState = new MVShared.View.Helper.CustomCommandTarget();
            CCTStartAppWithLastState.Executed += CCTStartAppWithLastState_Executed;



            // If setting Value raises PropertyChanged, StartOnWindowsStart_PropertyChanged runs
            // and writes StartAppOptionsIsEnabled, so this block must stay after that wrapper is
            // created.
            if ( HelperDesignTime.IsInDesignTime )
            {
                StartOnWindowsStart.Value = true;
            }
        }

        /// <summary>
        /// StartAppOptionsIsEnabled is updated before vml is told, so the start-mode options follow
        /// this checkbox whatever vml does.
        /// </summary>
        void StartOnWindowsStart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            StartAppOptionsIsEnabled.Value = StartOnWindowsStart.Value;

            //startup control
            vml.StartOnWindowsStartChanged(StartOnWindowsStart.Value);
        }

        void ShowProgramUpdateInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //startup control
            vml.ShowProgramUpdateInfoChanged(ShowProgramUpdateInfo.Value);
        }

        void ShowInactiveNetworkDevices_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            vml.ShowInactiveNetworkDevicesChanged(ShowInactiveNetworkDevices.Value);
        }

        void MinimizeOnClose_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            vml.MinimizeOnCloseChanged(MinimizeOnClose.Value);
        }

        public void ShowDeskbandChanged()
        {
            ShowDeskband.Value = !ShowDeskband.Value;

            vml.ShowDeskbandChanged(!ShowDeskband.Value);
        }

        void ShowHotSpotAvailableNotification_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            vml.ShowHotSpotAvailableNotificationChanged(ShowHotSpotAvailableNotification.Value);
        }

        void ShowConnectInfoHint_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            vml.ShowConnectInfoHint(ShowConnectInfoHint.Value);
        }

        void ShowPushNotifications_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            vml.ShowPushNotifications(ShowPushNotifications.Value);
        }

        /// <summary>
        /// Only a true value is forwarded; the false writes made when another start mode is chosen
        /// are ignored, so vml gets one StartAppMode call per selection.
        /// </summary>
        void StartAppWithMainView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if ( StartAppWithMainView.Value )
            {
                vml.StartAppMode(StartAppMode.ShowMain);
            }
        }

        void StartAppWithMiniNM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if ( StartAppWithMiniNM.Value )
            {
                vml.StartAppMode(StartAppMode.ShowNM);
            }
        }

        void StartAppWithLastState_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if ( StartAppWithLastState.Value )
            {
                vml.StartAppMode(StartAppMode.LastState);
            }
        }

        void CustomProgramExecutionPath_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            vml.CustomProgramExecutionPath(CustomProgramExecutionPath.Value);
        }

        /// <summary>
        /// OpenProgramIsEnabled is updated first, so the program-path controls follow this
        /// checkbox; then the value goes to vml.
        /// </summary>
        void OpenCustomProgramAfterStart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OpenProgramIsEnabled.Value = OpenCustomProgramAfterStart.Value;

            vml.OpenCustomProgramAfterStart(OpenCustomProgramAfterStart.Value);
        }

        void OpenMailProgramAfterStart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            vml.OpenMailProgramAfterStart(OpenMailProgramAfterStart.Value);
        }

        void OpenDefaultWebsiteAfterStart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            vml.OpenDefaultWebsiteAfterStart(OpenDefaultWebsiteAfterStart.Value);
        }

        /// <summary>
        /// OpenDefaultWebsiteIsEnabled is updated first, so the website option follows the browser
        /// checkbox; then the value goes to vml.
        /// </summary>
        void OpenDefaultBrowserAfterStart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OpenDefaultWebsiteIsEnabled.Value = OpenDefaultBrowserAfterStart.Value;

            vml.OpenDefaultBrowserAfterStart(OpenDefaultBrowserAfterStart.Value);
        }

        void MinimizeAfterStart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            vml.MinimizeAfterStart(MinimizeAfterStart.Value);
        }

        // hier den EventHandler zur propertyChange von ScanMode
        void ServiceScanMode_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            vml.ServiceScanMode(ServiceScanMode.Value);
        }

        void IsExpandedExp1_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DisableExpansionExceptOnOne(IsExpandedExp1);
        }

        void IsExpandedExp2_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DisableExpansionExceptOnOne(IsExpandedExp2);
        }

        void IsExpandedExp3_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DisableExpansionExceptOnOne(IsExpandedExp3);
        }

        void IsExpandedExp4_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DisableExpansionExceptOnOne(IsExpandedExp4);
        }

        void IsExpandedExp5_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            DisableExpansionExceptOnOne(IsExpandedExp5);
        }

        /// <summary>
        /// Called from all five expander handlers with the flag that changed. Example:
        /// IsExpandedExp3 becomes true, so Exp1, Exp2, Exp4 and Exp5 are set false while Exp3 stays
        /// open.
        /// </summary>
        public void DisableExpansionExceptOnOne(MViewType<bool> theOneExpandedProp)
        {
            // Collapsing an expander changes nothing else. The false writes below re-enter this
            // method through their handlers and stop here, so no chain of updates follows.
            if ( !theOneExpandedProp.Value ) return;

            CollapseExpander(theOneExpandedProp, IsExpandedExp1);
            CollapseExpander(theOneExpandedProp, IsExpandedExp2);
            CollapseExpander(theOneExpandedProp, IsExpandedExp3);
            CollapseExpander(theOneExpandedProp, IsExpandedExp4);
            CollapseExpander(theOneExpandedProp, IsExpandedExp5);
        }

        void CollapseExpander(MViewType<bool> theOneExpandedProp, MViewType<bool> expanderProp)
        {
            // Compares references, so only the wrapper passed in is skipped, whatever values the
            // others hold.
            if ( expanderProp != theOneExpandedProp )
            {
                expanderProp.Value = false;
                expanderProp.ForcePropertyUpdate();
            }
        }

        /// <summary>
        /// setzt den Status des Update Check Buttons auf default
        /// </summary>
        public void ResetBtnProgramUpdateCheck()
        {
            // The only call in this class is from the constructor, so after
            // HandleExecutedProgramUpdateCheck the button stays disabled until this method is
            // called again.
            ProgramUpdateCheckIsEnabled.Value = true;
            BtnProgramUpdateCheckText.Value = "Jetzt prüfen";
        }
    }
}
