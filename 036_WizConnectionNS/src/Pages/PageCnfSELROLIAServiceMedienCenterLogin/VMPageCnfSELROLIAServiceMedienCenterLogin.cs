/*
 * View model for a wizard page that collects a MedienCenter login, holding password, user, info
 * text, image, brushes and error state as bindable MViewType values. Editing the password marks
 * the change on the paired logic object (vml) and clears any shown error. The hyperlink handler
 * tries a single-sign-on browse when the user is already logged in and falls back to a plain
 * browser start, while the routed command opens an e-mail setup page and reports a failed start in
 * a message box.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Windows;
using System.Windows.Input;
using WizConnectionNS.Shared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Helper;
using MVShared.Model;
using System.Windows.Media;
using System.Windows.Controls;
using System.Net;
using LORRAVEX.Model;
using WizConnectionNS.Pages.PageCnfBandbreitenAnalyseLogin;


namespace WizConnectionNS.Pages.PageCnfSELROLIAServiceMedienCenterLogin
{
    #region ---PUBLIC CLASSES==============================

    public class VMPageCnfSELROLIAServiceMedienCenterLogin : VMPageBaseEx<VMLPageCnfSELROLIAServiceMedienCenterLogin, WizConnectionParameter>
    {
        /// <summary>
        /// Eine Laufzeit-Resource holen.
        /// </summary>
        public static new object GetRDEntry(String key)
        {
            // Looks up the key in the shared view-model factory's language resources with the
            // fixed index 21; static and marked new, so it hides the base lookup instead of
            // overriding it.
            return WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(21, key);
        }
        
        public VMPageCnfSELROLIAServiceMedienCenterLogin(): base()
        {
            InfoText = new MViewType<string>("");
            InfoImage = new MViewType<Image>(null);
            hasValidPassword = new MViewType<bool?>(false);
            MedienCenterPassword = new MViewType<string>("");
            // Subscribed right away, so every later password change runs the handler below, which
            // uses vml and needs it set by then.
            MedienCenterPassword.PropertyChanged += new PropertyChangedEventHandler(MedienCenterPassword_PropertyChanged);
            MedienCenterLoginUser = new MViewType<string>("");
            existingPasswordHasChanged = new MViewType<bool>(false);
            EmailBackgroundBrush = new MViewType<Brush>(Brushes.White);
            PasswordBackgroundBrush = new MViewType<Brush>(Brushes.White);
            // Starts at NoError so no message shows until input has been judged.
            Error = new MViewType<NewErrorDescription>(LoginDataDialogueNotifications.NoError);
            // Ties the static routed command to this instance's handler; the view has to add this
            // binding to its CommandBindings for the command to arrive.
            BindingCMDOpenNewEMailHomepage = new CommandBinding(CMDOpenNewEMailHomepage, this.HandleExecutedCMDOpenNewEMailHomepage);

        }
        #region ---PUBLIC FIELDS---------------------------
        public MViewType<string> InfoText { get; set; }
        public MViewType<Image> InfoImage { get; set; }
        public MViewType<NewErrorDescription> Error { get; set; }
        public MViewType<string> MedienCenterPassword { get; set; }
        public MViewType<bool?> hasValidPassword { get; set; }
        public MViewType<bool> existingPasswordHasChanged { get; set; }
        public MViewType<string> MedienCenterLoginUser { get; set; }
        public MViewType<Brush> EmailBackgroundBrush { get; set; }
        public MViewType<Brush> PasswordBackgroundBrush { get; set; }
        public MViewType<string> DialogTitle { get; set; }

        #endregion

        #region"---EventHandling---"
        public void WrongTextInputEventHandler()
        {
            // Sets the invalid-character error for the e-mail field; MatchingTextInputEventHandler
            // resets it once the input matches again.
            Error.Value = LoginDataDialogueNotifications.EMailWrongInputCharacter;
        }
        public void MatchingTextInputEventHandler()
        {
            Error.Value = LoginDataDialogueNotifications.NoError;
        }

        void MedienCenterPassword_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Flags on the logic object that the password was edited in the UI; the error is only
            // written back when one is currently shown.
            vml.passwdChangedInUi = true;
            if (LoginDataDialogueNotifications.NoError != Error.Value)
                Error.Value = LoginDataDialogueNotifications.NoError;
        }

		public void HyperLinkClicked(string tag)
		{
			// Any other tag is ignored; tag must not be null, because Equals is called on it.
			if (tag.Equals("book_mediencenter"))
			{
				bool openSTSPageSuccessful = false;
				// The single-sign-on path is tried only when the configuration reports a
				// successful login; otherwise the flag stays false and the fallback below runs at
				// once.
				if (vml._lorravexAppModelMain.GetIConfiguration().MeineDiensteLoginStatus == SELROLIAServicesLoginVerificationStatus.SuccessfulLoggedIn)
					try
					{
						BrowserStartCodes result = vml._lorravexAppModelMain.LoginSTSandBrowseViaSSO(
							"http://media.portal.example",
							"http://sso.portal.example/service/redir/netzmanager/mc_login.htm",
							vml.SafeOwner(), true);
						// GeneralNavigationError and any code not listed leave the flag false; the
						// three listed codes count as handled and skip the fallback. Every
						// exception caught below also leaves the flag false.
						if (result == BrowserStartCodes.GeneralNavigationError)
							openSTSPageSuccessful = false;
						else if (result == BrowserStartCodes.NoDefaultBrowserFound || result == BrowserStartCodes.NoError || result == BrowserStartCodes.CouldNotOpenUrl)
							openSTSPageSuccessful = true; // wenn Standardbrowser nicht richtig installiert ist oder der STS-URL als Browser-Startparameter unzu:assig ist, TOSW-Url unter Hinzuziehung des Browserdialogs aufrufen.
					}
					catch (ArgumentException)
					{ }
					catch (TimeoutException)
					{ 
					}
					catch (WebException)
					{ }
					catch (Exception)
					{ }
				// Wenn das Öffnen der STS-Url nicht erfolgreich war z.B. wegen einer Fehlermeldung vom STS, die STS-ServiceSeite unter Hinzuziehung des Browserdialogs aufrufen.
				if (!openSTSPageSuccessful)
					vml._lorravexAppModelMain.BrowserStarterWithDialing("http://media.portal.example", vml.SafeOwner(), true);			
			}
		}

        public CommandBinding BindingCMDOpenNewEMailHomepage { get; set; }


        /// <summary>
        /// Dieser Command sollte nur dann eingesetzt werden, wenn im Link verschiedene Inhalte liegen können.
        /// </summary>
        public static readonly RoutedCommand CMDOpenNewEMailHomepage = new RoutedCommand("CMDOpenNewEMailHomepage", typeof(VMPageCnfSELROLIAServiceMedienCenterLogin));

        /// <summary>
        /// Does nothing when the logic object, its page manager or the application model is
        /// missing.
        /// </summary>
        public void HandleExecutedCMDOpenNewEMailHomepage(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml == null || vml._PM == null)
                return;

            ITAHMAppModelMain appModel = System.Windows.Application.Current as ITAHMAppModelMain;
            if (appModel == null)
                return;

            string uri = "http://www.portal.example/service/redir/netzmanager_email_einrichten.htm";
            BrowserStartCodes startCode = appModel.BrowserStarterWithDialing(uri, vml.SafeOwner(), true);

            // The same three codes that HyperLinkClicked treats as handled count as success here;
            // any other start code shows an error box.
            if (startCode != BrowserStartCodes.NoDefaultBrowserFound && startCode != BrowserStartCodes.NoError && startCode != BrowserStartCodes.CouldNotOpenUrl)
            {
                appModel.MessageBox(vml.SafeOwner(), "Netzmanager", "Fehler: Zur Zeit kann keine Verbindung zum Internet hergestellt werden.", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        #endregion EventHandling"

    }
    #endregion
}
