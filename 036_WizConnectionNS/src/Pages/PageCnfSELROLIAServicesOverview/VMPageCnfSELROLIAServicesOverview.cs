/*
 * View model for a wizard page that lists two stored service logins, Mediencenter and Meine
 * Dienste, each with a verification status and a comment line built from its login name, plus a
 * visibility value that starts collapsed. The constructor pairs seven routed commands with their
 * handlers. The two new-login handlers record which login is wanted and pass navigation to
 * vml._PM. The two delete handlers call into vml. The other three open a web page through the
 * application object and report a failure in a message box. Every handler does nothing unless vml
 * and vml._PM are both non-null.
 */
using System.Windows.Input;
using System.Windows;

using MVShared.Model;
using MVShared.MView.BaseClasses;
using LORRAVEX.Model;

using WizConnectionNS.Shared.MView;

using MVShared.MView.DatabindingHelper;

namespace WizConnectionNS.Pages.PageCnfSELROLIAServicesOverview

{
    /// <summary>
    /// vml and param are used below but not declared here, so they are inherited from VMPageBaseEx.
    /// </summary>
    public class VMPageCnfSELROLIAServicesOverview : VMPageBaseEx<VMLPageCnfSELROLIAServicesOverview, WizConnectionParameter>
    {
        /// <summary>
        /// Backing field written only by MedienCenterLoginName's setter, so the name and its
        /// comment line change together.
        /// </summary>
        private string _MedienCenterLoginName;
        /// <summary>
        /// Starts as Not_Verified, and nothing in this class changes it.
        /// </summary>
        public MViewType<SELROLIAServicesLoginVerificationStatus> MedienCenterLoginStatus { get; set; }
        public MViewType<string> MedienCenterLoginUserComment { get; set; }

        /// <summary>
        /// Starts as Collapsed, and nothing in this class changes it.
        /// </summary>
        public MViewType<Visibility> VisibleOnVistaWin7Visibility { get; set; }


        private string _MeineDiensteLoginName;
        public MViewType<SELROLIAServicesLoginVerificationStatus> MeineDiensteLoginStatus { get; set; }
        public MViewType<string> MeineDiensteLoginUserComment { get; set; }

        /// <summary>
        /// The setter also rebuilds the bound comment: setting "user1" makes
        /// MedienCenterLoginUserComment end in ": user1".
        /// </summary>
        public string MedienCenterLoginName
        {
            get { return _MedienCenterLoginName; }
            set
            {
                _MedienCenterLoginName = value;
                // string.Format turns a null name into an empty string, so the comment then ends
                // in ": ". This needs the MViewType created in the constructor.
                MedienCenterLoginUserComment.Value = string.Format("Ihr hinterlegtes „Mediencenter“ Login: {0}", value);

            }
        }
        /// <summary>
        /// Works the same way as MedienCenterLoginName but updates MeineDiensteLoginUserComment.
        /// </summary>
        public string MeineDiensteLoginName
        {
            get { return _MeineDiensteLoginName; }
            set
            {
                _MeineDiensteLoginName = value;

                MeineDiensteLoginUserComment.Value = string.Format("Ihr hinterlegtes „Meine Dienste“ Login: {0}", value);
            }
        }

        /// <summary>
        /// Creates every MViewType before any login name can be set, because both setters write to
        /// a comment object.
        /// </summary>
        public VMPageCnfSELROLIAServicesOverview()
        {
            MedienCenterLoginStatus = new MViewType<SELROLIAServicesLoginVerificationStatus>(SELROLIAServicesLoginVerificationStatus.SELROLIAServicesLoginVerificationStatus_Not_Verified);
            MedienCenterLoginUserComment = new MViewType<string>("");

            VisibleOnVistaWin7Visibility = new MViewType<Visibility>(Visibility.Collapsed);

            MeineDiensteLoginStatus = new MViewType<SELROLIAServicesLoginVerificationStatus>(SELROLIAServicesLoginVerificationStatus.SELROLIAServicesLoginVerificationStatus_Not_Verified);
            MeineDiensteLoginUserComment = new MViewType<string>("");

            // A routed command reaches its handler only through a CommandBinding that is added to
            // an element's CommandBindings, which is why the bindings are exposed as properties.
            BindingCMDNewMediencenterLogin = new CommandBinding(CMDNewMediencenterLogin, HandleExecutedNewMediencenterLogin);
            BindingCMDDeleteMedienCenterLogin = new CommandBinding(CMDDeleteMedienCenterLogin, HandleExecutedCMDDeleteMedienCenterLogin);

            BindingCMDNewMeineDiensteLogin = new CommandBinding(CMDNewMeineDiensteLogin, HandleExecutedCMDNewMeineDiensteLogin);
            BindingCMDDeleteMeineDiensteLogin = new CommandBinding(CMDDeleteMeineDiensteLogin, HandleExecutedCMDDeleteMeineDiensteLogin);

            BindingCMDWhatIsMedienCenter = new CommandBinding(CMDWhatIsMedienCenter, HandleExecutedCMDWhatIsMedienCenter);
            BindingCMDWhatIsMeineDienste = new CommandBinding(CMDWhatIsMeineDienste, HandleExecutedCMDWhatIsMeineDienste);
            BindingCMDHyperLinkClicked = new CommandBinding(CMDHyperLinkClicked, HandleExecutedCMDHyperLinkClicked);

        }


        #region CMDNewMediencenterLogin

        /// <summary>
        /// Static and owned by this type, so all instances share one command object. Each instance
        /// supplies its own binding.
        /// </summary>
        public static readonly RoutedCommand CMDNewMediencenterLogin = new RoutedCommand("CMDNewMediencenterLogin", typeof(VMPageCnfSELROLIAServicesOverview));
        public CommandBinding BindingCMDNewMediencenterLogin { get; set; }

        /// <summary>
        /// Records a request for a new Mediencenter login and hands control to vml._PM for
        /// navigation.
        /// </summary>
        public void HandleExecutedNewMediencenterLogin(object sender, ExecutedRoutedEventArgs e)
        {
            if ((vml != null) && (vml._PM != null))
            {
                // Both values are written before OnRealizePageCMDDirectNavig runs, so they are
                // already set when that call receives vml.
                param.pageSELROLIAServicesCMDType = PageSELROLIAServicesCMDType.NewMediencenterLogin;
                vml.param.VMDPageCnfSELROLIAServicesLogin.EntryPoint = VMDPageCnfSELROLIALoginServices.SELROLIALoginServicesEntryFrom.ServicesOverviewDialogue;
                vml._PM.OnRealizePageCMDDirectNavig(vml);
            }
            return;
        }

        #endregion


        #region CMDDeleteMedienCenterLogin

        public static readonly RoutedCommand CMDDeleteMedienCenterLogin = new RoutedCommand("CMDDeleteMedienCenterLogin", typeof(VMPageCnfSELROLIAServicesOverview));
        public CommandBinding BindingCMDDeleteMedienCenterLogin { get; set; }

        /// <summary>
        /// Only calls vml.deleteMedienCenterLogin. The guard also requires vml._PM, although this
        /// call does not use it.
        /// </summary>
        public void HandleExecutedCMDDeleteMedienCenterLogin(object sender, ExecutedRoutedEventArgs e)
        {
            if ((vml != null) && (vml._PM != null))
            {
                vml.deleteMedienCenterLogin();
            }
            return;
        }

        #endregion



        #region CMDNewMeineDiensteLogin

        public static readonly RoutedCommand CMDNewMeineDiensteLogin = new RoutedCommand("CMDNewMeineDiensteLogin", typeof(VMPageCnfSELROLIAServicesOverview));
        public CommandBinding BindingCMDNewMeineDiensteLogin { get; set; }

        /// <summary>
        /// Same steps as the Mediencenter handler, except that the command type is
        /// NewMeineDiensteLogin.
        /// </summary>
        public void HandleExecutedCMDNewMeineDiensteLogin(object sender, ExecutedRoutedEventArgs e)
        {
            if ((vml != null) && (vml._PM != null))
            {
                param.pageSELROLIAServicesCMDType = PageSELROLIAServicesCMDType.NewMeineDiensteLogin;
                vml.param.VMDPageCnfSELROLIAServicesLogin.EntryPoint = VMDPageCnfSELROLIALoginServices.SELROLIALoginServicesEntryFrom.ServicesOverviewDialogue;
                vml._PM.OnRealizePageCMDDirectNavig(vml);


            }
            return;
        }

        #endregion


        #region CMDDeleteMeineDiensteLogin

        public static readonly RoutedCommand CMDDeleteMeineDiensteLogin = new RoutedCommand("CMDDeleteMeineDiensteLogin", typeof(VMPageCnfSELROLIAServicesOverview));
        public CommandBinding BindingCMDDeleteMeineDiensteLogin { get; set; }

        /// <summary>
        /// Delegates to vml.deleteMeineDiensteLogin under the same null guard as the other
        /// handlers.
        /// </summary>
        public void HandleExecutedCMDDeleteMeineDiensteLogin(object sender, ExecutedRoutedEventArgs e)
        {
            if ((vml != null) && (vml._PM != null))
            {
                vml.deleteMeineDiensteLogin();
            }
            return;
        }

        #endregion


        #region CMDWhatIsMedienCenter

        public static readonly RoutedCommand CMDWhatIsMedienCenter = new RoutedCommand("CMDWhatIsMedienCenter", typeof(VMPageCnfSELROLIAServicesOverview));
        public CommandBinding BindingCMDWhatIsMedienCenter { get; set; }

        /// <summary>
        /// Opens the Mediencenter info page through the application object. If Application.Current
        /// does not implement ITAHMAppModelMain, nothing happens and no message appears.
        /// </summary>
        public void HandleExecutedCMDWhatIsMedienCenter(object sender, ExecutedRoutedEventArgs e)
        {
            if ((vml != null) && (vml._PM != null))
            {
                var appMain = Application.Current as ITAHMAppModelMain;

                if (appMain != null)
                {
                    var res = appMain.BrowserStarterWithDialing(
                        "http://www.portal.example/service/redir/netzmanager_mediencenter.htm", vml.SafeOwner(), true);
                    // Only KeepDialing, NewDialing and UseExtDialing count as success. Any other
                    // code shows the connection error box, owned by vml.SafeOwner().
                    if (res != BrowserStartCodes.KeepDialing && res != BrowserStartCodes.NewDialing && res != BrowserStartCodes.UseExtDialing)
                    {
                        appMain.MessageBox(vml.SafeOwner(), "Netzmanager", "Fehler: Zur Zeit kann keine Verbindung zum Internet hergestellt werden.", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            return;
        }

        #endregion

        #region CMDHyperLinkClicked

        public static readonly RoutedCommand CMDHyperLinkClicked = new RoutedCommand("CMDHyperLinkClicked", typeof(VMPageCnfSELROLIAServicesOverview));
        public CommandBinding BindingCMDHyperLinkClicked { get; set; }

        /// <summary>
        /// Behaves like the Mediencenter info command and opens the same page, with the same error
        /// handling.
        /// </summary>
        public void HandleExecutedCMDHyperLinkClicked(object sender, ExecutedRoutedEventArgs e)
        {
            if ((vml != null) && (vml._PM != null))
            {
                var appMain = Application.Current as ITAHMAppModelMain;

                if (appMain != null)
                {
                    var res = appMain.BrowserStarterWithDialing(
                        "http://www.portal.example/service/redir/netzmanager_mediencenter.htm", vml.SafeOwner(), true);
                    if (res != BrowserStartCodes.KeepDialing && res != BrowserStartCodes.NewDialing && res != BrowserStartCodes.UseExtDialing)
                    {
                        appMain.MessageBox(vml.SafeOwner(), "Netzmanager", "Fehler: Zur Zeit kann keine Verbindung zum Internet hergestellt werden.", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            return;
        }

        #endregion

        #region CMDWhatIsMeineDienste

        public static readonly RoutedCommand CMDWhatIsMeineDienste = new RoutedCommand("CMDWhatIsMeineDienste", typeof(VMPageCnfSELROLIAServicesOverview));
        public CommandBinding BindingCMDWhatIsMeineDienste { get; set; }

        /// <summary>
        /// Opens the Meine Dienste info page. It uses the same result-code check and error message
        /// as the other browser commands.
        /// </summary>
        public void HandleExecutedCMDWhatIsMeineDienste(object sender, ExecutedRoutedEventArgs e)
        {
            if ((vml != null) && (vml._PM != null))
            {
                var appMain = Application.Current as ITAHMAppModelMain;

                if (appMain != null)
                {
                    var res = appMain.BrowserStarterWithDialing(
                        "http://www.portal.example/service/redir/netzmanager_meine_dienste_info.htm", vml.SafeOwner(), true);
                    if (res != BrowserStartCodes.KeepDialing && res != BrowserStartCodes.NewDialing && res != BrowserStartCodes.UseExtDialing)
                    {
                        appMain.MessageBox(vml.SafeOwner(), "Netzmanager", "Fehler: Zur Zeit kann keine Verbindung zum Internet hergestellt werden.", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            return;
        }

        #endregion

    }
}
