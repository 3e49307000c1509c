using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.Model;
using MVShared.View.Helper;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageCnfBandbreitenAnalyseLogin;

namespace WizConnectionNS.Pages.PageCnfSELROLIAServiceMeineDiensteLogin
{
    /// <summary>
    /// View model of the "Meine Dienste" login page: login, password and the note on the input;
    /// it opens the portal page for setting up an e-mail address in the browser.
    /// </summary>
    public class VMPageCnfSELROLIAServiceMeineDiensteLogin : VMPageBaseEx<VMLPageCnfSELROLIAServiceMeineDiensteLogin, WizConnectionParameter>
    {
        public MViewType<NewErrorDescription> Error { get; set; }
        public MViewType<string> MeineDiensteLoginUser { get; set; }
        public MViewType<string> MeineDienstePassword { get; set; }
        public MViewType<bool?> hasValidPassword { get; set; }
        public MViewType<bool> existingPasswordHasChanged { get; set; }

        public static readonly RoutedCommand CMDOpenNewEMailHomepage = new RoutedCommand("CMDOpenNewEMailHomepage", typeof(VMPageCnfSELROLIAServiceMeineDiensteLogin));
        public CommandBinding BindingCMDOpenNewEMailHomepage { get; set; }

        public VMPageCnfSELROLIAServiceMeineDiensteLogin()
        {
            Error = new MViewType<NewErrorDescription>(LoginDataDialogueNotifications.NoError);
            MeineDiensteLoginUser = new MViewType<string>("");
            MeineDienstePassword = new MViewType<string>("");
            // An edit of the password marks it as changed and clears a shown note.
            MeineDienstePassword.PropertyChanged += MeineDienstePassword_PropertyChanged;
            hasValidPassword = new MViewType<bool?>(false);
            existingPasswordHasChanged = new MViewType<bool>(false);
            BindingCMDOpenNewEMailHomepage = new CommandBinding(CMDOpenNewEMailHomepage, HandleExecutedCMDOpenNewEMailHomepage);
        }

        public void WrongTextInputEventHandler()
        {
            Error.Value = LoginDataDialogueNotifications.EMailWrongInputCharacter;
        }

        public void MatchingTextInputEventHandler()
        {
            Error.Value = LoginDataDialogueNotifications.NoError;
        }

        private void MeineDienstePassword_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (vml != null)
                vml.passwdChangedInUi = true;
            if (LoginDataDialogueNotifications.NoError != Error.Value)
                Error.Value = LoginDataDialogueNotifications.NoError;
        }

        private void HandleExecutedCMDOpenNewEMailHomepage(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml == null || vml._PM == null)
                return;

            ITAHMAppModelMain appModel = Application.Current as ITAHMAppModelMain;
            if (appModel == null)
                return;

            BrowserStartCodes startCode = appModel.BrowserStarterWithDialing("http://www.portal.example/service/redir/netzmanager_email_einrichten.htm", vml.SafeOwner(), true);
            if (startCode != BrowserStartCodes.NoDefaultBrowserFound && startCode != BrowserStartCodes.NoError && startCode != BrowserStartCodes.CouldNotOpenUrl)
            {
                appModel.MessageBox(vml.SafeOwner(), "Netzmanager", "Fehler: Zur Zeit kann keine Verbindung zum Internet hergestellt werden.", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
