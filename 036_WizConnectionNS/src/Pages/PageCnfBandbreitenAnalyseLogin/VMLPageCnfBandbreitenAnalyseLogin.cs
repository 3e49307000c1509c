/*
 * Drives a wizard page that collects the login for the bandwidth analysis account, checks it and
 * stores it in the application configuration. Each activation fetches the configuration again and
 * refills the view model from it. On Next the entries are first checked for form. If the internet
 * is reachable, they are then verified through a progress dialog whose background worker writes
 * the server answer into a shared status field. A valid login is saved, an invalid one keeps the
 * page with an error, and without a connection the data are saved and the check is deferred.
 * Moving forward clears the back stack and can close the whole wizard.
 */
using System;
using System.Windows;
using System.ComponentModel;

using MVShared;
using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;            // VMLPageBase
using MVShared.Model;
using WizConnectionNS.Shared.MView;
using MVShared.View.Helper;
using LORRAVEX.Model;
using DlgMisc;
using DlgManagerNS;
using Welvetro.CommonUtils;

namespace WizConnectionNS.Pages.PageCnfBandbreitenAnalyseLogin
{   
    public class VMLPageCnfBandbreitenAnalyseLogin : VMLPageBaseEx<VMPageCnfBandbreitenAnalyseLogin, WizConnectionParameter>
    {

        #region access

        /// <summary>
        /// Both fields are null when the running application doesn't implement the interface;
        /// OnSetActive then catches the resulting NullReferenceException and refuses activation.
        /// </summary>
        ITAHMAppModelMain _lorravexAppModelMain = Application.Current as ITAHMAppModelMain;
        IDTAGServicesAccess _selroliaServicesAccess = Application.Current as IDTAGServicesAccess;

        #endregion
        #region internet availability

        /// <summary>
        /// Holds the last connection test result; is_inet_available resets and refreshes it on
        /// every call.
        /// </summary>
        bool _is_inet_available = false;

        #endregion

        #region login handling
        /// <summary>
        /// While false, verify_login_data_syntax reports every non-empty login as EMailNonMatching,
        /// so set_matched_terminally(true) must be called before Next can pass.
        /// </summary>
        bool _is_matched_terminally = false;
        /// <summary>
        /// When true, _hasLoginDataChanged also compares the typed password with the stored one.
        /// </summary>
        public bool passwdChangedInUi = false;

        IConfiguration _config;

        string _BandbreitenAnalyseLoginUser;
        /// <summary>
        /// Read lazily from the configuration and cached until OnSetActive resets the field to
        /// null; it yields an empty string when no configuration is loaded. The setter writes to
        /// the configuration and mirrors the value into the view model, and it does nothing without
        /// a configuration.
        /// </summary>
        string BandbreitenAnalyseLoginUser 
        { 
            get
            {
                if (_BandbreitenAnalyseLoginUser == null)
                {
                    _BandbreitenAnalyseLoginUser = (_config != null) ? _config.BandbreitenAnalyseUser : "";
                }
                return _BandbreitenAnalyseLoginUser;
            }
            set 
            { 
                if (_config != null)
                {
                    _config.BandbreitenAnalyseUser = value;
                    vm.BandbreitenAnalyseLoginUser.Value = value;
                }
            }
        }

        string _BandbreitenAnalyseLoginPassword;
        /// <summary>
        /// Cached like the user name. The first read after a reset also sets hasValidPassword,
        /// which is true only when a configuration exists and the stored password is non-empty.
        /// </summary>
        string BandbreitenAnalyseLoginPassword
        {
            get
            {
                if (_BandbreitenAnalyseLoginPassword == null)
                {
                    _BandbreitenAnalyseLoginPassword = (_config != null) ? _config.BandbreitenAnalysePassword : "";
                    vm.hasValidPassword.Value = (_config != null) ? ( (0 < _BandbreitenAnalyseLoginPassword.Length) ? true : false) : false;
                }
                return _BandbreitenAnalyseLoginPassword;
            }
            set
            {
                if (_config != null)
                {
                    _config.BandbreitenAnalysePassword = value;
                    vm.hasValidPassword.Value = (_config != null) ? ((0 < _BandbreitenAnalyseLoginPassword.Length) ? true : false) : false; ;
                }
            }
        }

        /// <summary>
        /// Shared between the background worker, which stores the server answer, and the UI thread,
        /// which translates and saves it. It starts as not yet initiated, so a check that never ran
        /// maps to UnknownError.
        /// </summary>
        SELROLIAServicesLoginVerificationStatus _BandbreitenAnalyseLoginValidity = SELROLIAServicesLoginVerificationStatus.verification_not_yet_initiated;

        #region verification

        /// <summary>
        /// Runs as the progress dialog's worker: it reports 50 percent with a status text, then
        /// puts the verification result into the shared field rather than into e.Result.
        /// </summary>
        void LoginDataDialogueBackgroundWorker(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker) sender;
            LoginAndPassword lap = (LoginAndPassword) e.Argument;

            worker.ReportProgress(50, "Verifiziere Bandbreitenanalyse Login Daten.");
            _BandbreitenAnalyseLoginValidity = _selroliaServicesAccess.verifyBandbreitenAnalyseDaten(lap.Login, lap.Password);
        }

        public void set_matched_terminally( bool b)
        {
            _is_matched_terminally = b;
        }

        /// <summary>
        /// Carries both credentials through the single DoWorkEventArgs.Argument slot.
        /// </summary>
        class LoginAndPassword
        {
            public string Login;
            public string Password;
            public LoginAndPassword(string l, string p)
            {
                Login = l;
                Password = p;
            }
            private LoginAndPassword() { }
        }

        // verify user entered data syntax
        NewErrorDescription verify_login_data_syntax(string username, string password)
        {
            // Checks run in order: empty login, then the match flag and e-mail form, then empty
            // password. The first failure wins, so an empty login together with an empty password
            // reports only the login.
            if (0 == username.Length) { return LoginDataDialogueNotifications.InvalidEmptyLogin; }
            if (!_is_matched_terminally || !DataValidation.IsValidEMailAddress(username)) { return LoginDataDialogueNotifications.EMailNonMatching; }
            if (0 == password.Length) { return LoginDataDialogueNotifications.InvalidEmptyPassword; }
            return LoginDataDialogueNotifications.NoError;
        }

        // verify user entered data against MediencCenter using Bandbreitenanalyse account
        NewErrorDescription verify_login_data_against_mc(string username, string password)
        {
            // The wizard window owns the dialog during the check and is unlinked from it
            // afterwards; the outcome comes from the dialog's cancel flag and from the status
            // field the worker set.
            Window popup_window = new DlgTProgress();
            popup_window.Owner = _PM.wndOwnable;
            ((DlgTProgress)popup_window).DialogText = "Zugangsdaten werden überprüft.";
            LoginAndPassword _login_and_password = new LoginAndPassword(username, password);
            ((DlgTProgress)popup_window).RunWorkerThread(_login_and_password, new DoWorkEventHandler(LoginDataDialogueBackgroundWorker));
            popup_window.Owner = null;

            if (((DlgTProgress)popup_window).Cancelled) { return LoginDataDialogueNotifications.VerificationCanceled; }

            return TranslateErrorEnums(_BandbreitenAnalyseLoginValidity);
        }

        // translate login verification state to login data verification error code
        NewErrorDescription TranslateErrorEnums(SELROLIAServicesLoginVerificationStatus err)
        {
            // loginisvalid maps to NoError and loginisinvalid to InvalidLogin; every other status,
            // including tempordie and not yet initiated, becomes UnknownError, which OnNext treats
            // as a possible connection problem.
            switch (err)
            {
                case SELROLIAServicesLoginVerificationStatus.loginisvalid:
                    return LoginDataDialogueNotifications.NoError;
                case SELROLIAServicesLoginVerificationStatus.loginisinvalid:
                    return LoginDataDialogueNotifications.InvalidLogin;
                case SELROLIAServicesLoginVerificationStatus.unknownerror:
                case SELROLIAServicesLoginVerificationStatus.verification_not_yet_initiated:
                default:
                    return LoginDataDialogueNotifications.UnknownError;
            }
        }

        // save login data to configuration model
        void save_login_data(string username, string password)
        {
            // Password and user are written through the properties so configuration and view model
            // stay in step; the status copied here is whatever the last verification left.
            BandbreitenAnalyseLoginPassword = password;
            BandbreitenAnalyseLoginUser = username;
            _config.BandbreitenAnalyseLoginStatus = _BandbreitenAnalyseLoginValidity;
        }

        #endregion

        #region deferred check
        // is the internet availability check alive
        bool is_inet_available()
        {         
            _is_inet_available = false;
            // A null answer from the application model counts as no connection.
            _is_inet_available = _lorravexAppModelMain.IsINetAvailable() ?? false; 
            return _is_inet_available;
        }

        // prepare the deferred checking of login data
        void defer_check()  
        {
            // Saving has to come before the status line, because save_login_data copies the last
            // verification result into the status and the deferred marker must overwrite it.
            save_login_data(vm.BandbreitenAnalyseLoginUser.Value, _getCurrentPassword());
            _config.BandbreitenAnalyseLoginStatus = SELROLIAServicesLoginVerificationStatus.tempordie;  // codifies that the verification is deferred till next internet access
            DlgManagerNS.MessageBox.Show(SafeOwner(), "Keine Verbindung mit dem Internet gefunden", "Ihr Computer ist zur Zeit nicht mit dem Internet verbunden. "
                                                                                     + "Die Überprüfung der Zugangsdaten findet nach dem nächsten erfolgreichen Verbindungsaufbau statt.",
                                                                                       MessageBoxButton.OK, MessageBoxImage.Asterisk);
            // The later check is registered only after the user has confirmed the notice.
            _selroliaServicesAccess.HookBandbreitenAnalyseDatenCheck();
        }
        #endregion
     
        #endregion

        #region Page utilities

      #region constructor

        public VMLPageCnfBandbreitenAnalyseLogin()
           : base()
        {
        }
        #endregion

        public override void OnInitPage()  // 0. VM.Init
        {
            base.OnInitPage();

            PageCalledOnInitPage(this);
        }

        #endregion

        public override bool OnSetActive()                    // 1. VM.OnSetActive               
        {
            SetupButtons();
            
            // The final button set is Previous and Cancel, which replaces the set SetupButtons
            // applied just before.
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Previous | VMLPageManagBase.PageManagWizButtonsFlags.Cancel);
            _PM.OnRealizeBottomButton(NavigBottomBtnID.Cancel, new NavigBottomParameter("Abbrechen", Visibility.Visible, true, false, true));

            // A NullReferenceException, for example when Application.Current doesn't implement
            // ITAHMAppModelMain, is swallowed and the page refuses activation.
            try
            {
                _config = _lorravexAppModelMain.GetIConfiguration();
                // Clearing both caches makes the following property reads load from the freshly
                // fetched configuration.
                _BandbreitenAnalyseLoginUser = _BandbreitenAnalyseLoginPassword = null;
                vm.Error.Value = LoginDataDialogueNotifications.NoError;
                vm.BandbreitenAnalyseLoginUser.Value = BandbreitenAnalyseLoginUser;
                vm.existingPasswordHasChanged.Value = false;
                vm.hasValidPassword.Value = null;
                // Reading the password property here also fills its cache; hasValidPassword ends
                // up true exactly when the stored password is non-empty.
                vm.hasValidPassword.Value = (BandbreitenAnalyseLoginPassword != string.Empty) ? true : false;

                return PageCalledOnSetActive(this);
            }
            catch (NullReferenceException)
            {
            }

            return false;
        }

        public override void OnShowPage() // 2. VM.OnShowPage
        {
            PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            return PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            // Puts the view model's error into the cleanup state before the base cleanup runs.
            vm.Error.Value = LoginDataDialogueNotifications.CleanupNotification;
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

        void SetupButtons()
        {
            _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Next | VMLPageManagBase.PageManagWizButtonsFlags.Cancel);
        }

        public override void OnCancel()
        {
           PageCalledOnCancel(this);
        }

        public override bool OnApply()
        {
            return PageCalledOnApply(this);
        }

        public override void OnOK()
        {
            PageCalledOnOK(this);
        }

        public override bool OnNext()
        {
            bool should_return = false;

            // Form errors are shown at once and keep the page, without any network access.
            NewErrorDescription err = verify_login_data_syntax(vm.BandbreitenAnalyseLoginUser.Value, _getCurrentPassword());
            if (LoginDataDialogueNotifications.NoError != err)
            {
                vm.Error.Value = err;
                vm.Error.ForcePropertyUpdate();
                return false;
            }

            // Example: with a well-formed address and password and a connection up, a
            // loginisinvalid answer shows the error and keeps the page. An UnknownError answer
            // leads to a second connection test before deciding.
            if (is_inet_available())
            { // internet vorhanden -> prüfe Zugangsdaten
                err = verify_login_data_against_mc(vm.BandbreitenAnalyseLoginUser.Value, _getCurrentPassword());
                if (LoginDataDialogueNotifications.NoError == err)
                { // Zugangsdaten en ordnung -> save and switch page
                    save_login_data(vm.BandbreitenAnalyseLoginUser.Value, _getCurrentPassword());
                    should_return = true;
                }
                else
                { 
                    if (LoginDataDialogueNotifications.InvalidLogin == err)
                    { // invalide Zugangsdaten -> bis zu new_try dialoge liegen lassen
                        vm.Error.Value = err;
                        vm.Error.ForcePropertyUpdate();
                    }
                    else
                    { // kein internet -> überprüfung verschieben
                        vm.Error.Value = err;
                        // The second connection test separates the two cases. A dropped connection
                        // defers the check and moves on, while an unknown error with the
                        // connection still up keeps the page showing the error.
                        if (!is_inet_available())
                        {
                            defer_check();
                            should_return = true;
                        }
                        else
                            should_return = false;
                    }
                }
            }  
            else
            {  // internet nicht vorhanden    -> überprüfung verschieben
                defer_check();
                should_return = true;
            }

            if ( should_return )
            {
                // Clearing the back stack means the user can't return to this page. When the
                // wizard was started only for this setting, it is closed with an OK state before
                // the base Next handling runs.
                _PM.ClearBackStack();
                if (param._startMode == WizConnectionStartMode.CnfBandbreitenAnalyse)
                    _PM.CloseWizWithCleanup(WizCloseState.WCS_Ok);
                return PageCalledOnNext(this);
            }
            return false;
        }

        public override bool OnBack()
        {
            // Going back with unsaved changes asks for confirmation; No keeps the page, and Yes
            // still depends on the base handling.
            if (_hasLoginDataChanged())
            {
                MessageBoxResult res = DlgManagerNS.MessageBox.Show(SafeOwner(), "Netzmanager", "Ihre Änderungen gehen verloren, wenn Sie den Dialog verlassen." + Environment.NewLine + Environment.NewLine + "Wollen Sie wirklich abbrechen?", MessageBoxButton.YesNo, MessageBoxImage.Question);

                return ((MessageBoxResult.Yes == res) && PageCalledOnBack(this));
            }
            return PageCalledOnBack(this);
        }

        bool _hasLoginDataChanged()
        {
            // The password only counts when the user edited it in the UI, so an untouched password
            // box is never reported as a change.
            if (vm.BandbreitenAnalyseLoginUser.Value != BandbreitenAnalyseLoginUser) { return true; }
            if (passwdChangedInUi && vm.BandbreitenAnalysePassword.Value != BandbreitenAnalyseLoginPassword) { return true; }
            return false;
        }

        /// <summary>
        /// Flag existingPasswordHasChanged signals whether or not we have to use BandbreitenAnalyseLoginPassword as existing password (if set)
        /// </summary>
        string _getCurrentPassword()
        {
            // Example: a stored password exists and existingPasswordHasChanged is false, so the
            // stored one is returned even if the password box is empty. Once the flag is true, or
            // nothing is stored, the box value is used.
            if (!vm.existingPasswordHasChanged.Value
                && (string.Empty != BandbreitenAnalyseLoginPassword) )
            {
                return BandbreitenAnalyseLoginPassword;
            }

            return vm.BandbreitenAnalysePassword.Value;
        }


        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }
    }

}
