/*
 * Runs one wizard page that collects a user name and password for the Meine Dienste login and
 * stores them in the shared configuration. OnSetActive fetches the configuration object and resets
 * the cached user and password, so the lazy accessors re-read them; it must run before OnNext or
 * OnBack, which depend on _config. OnNext checks the input locally first. When the internet is
 * reachable, it then verifies the input against the server on a background worker behind a
 * progress dialog. If the internet is unreachable, it saves the data and defers the check until a
 * later connection. The verification result travels from the worker thread back to the page
 * through _MeineDiensteLoginValidity.
 */
using System;
using System.ComponentModel;
using System.Windows;
using MVShared.Model;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;

using Welvetro.CommonUtils;

using DlgManagerNS;
using DlgMisc;

using LORRAVEX.Model;

using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageCnfBandbreitenAnalyseLogin;


namespace WizConnectionNS.Pages.PageCnfSELROLIAServiceMeineDiensteLogin
{
  /// <summary>
  /// Logic behind the Dialogue for queriing the MeineDienste login data.
  /// </summary>
  public class VMLPageCnfSELROLIAServiceMeineDiensteLogin : VMLPageBaseEx<VMPageCnfSELROLIAServiceMeineDiensteLogin, WizConnectionParameter> 
  {
    #region members
    MVShared.Model.ITAHMAppModelMain _lorravexAppModelMain = Application.Current as MVShared.Model.ITAHMAppModelMain;
    
    /// <summary>
    /// Like the line above, this is a cast of the running application. It stays null if the
    /// application does not implement the interface.
    /// </summary>
    LORRAVEX.Model.IDTAGServicesAccess _selroliaServicesAccess = Application.Current as IDTAGServicesAccess;

    /// <summary>
    /// Assigned in OnSetActive. The accessors fall back to empty strings while it is null.
    /// </summary>
    MVShared.Model.IConfiguration _config;
    
    /// <summary>
    /// Caches read from _config, where null means "not loaded yet". OnSetActive sets them back to
    /// null.
    /// </summary>
    private string _MeineDiensteLoginUser;
    private string _MeineDiensteLoginPassword;    
    /// <summary>
    /// Written by the background worker and read after the progress dialog returns. save_login_data
    /// copies it into the configuration.
    /// </summary>
    private SELROLIAServicesLoginVerificationStatus _MeineDiensteLoginValidity = SELROLIAServicesLoginVerificationStatus.UnVerifiedError;
    public bool passwdChangedInUi = false;
    private bool _is_inet_available;
    #endregion members

    #region accessors

    private string MeineDiensteLoginUser
    {
      // Loads the value from the configuration only once per activation; without a configuration
      // it returns "".
      get { if (_MeineDiensteLoginUser == null) _MeineDiensteLoginUser = (_config != null) ? _config.MeineDiensteUser : ""; return _MeineDiensteLoginUser; }
      // Writes to the configuration and the view model only. The cached field keeps its old value
      // until OnSetActive clears it.
      set { if (_config != null) { _config.MeineDiensteUser = value; vm.MeineDiensteLoginUser.Value=value; } }
    }
 
    private string MeineDiensteLoginPassword
    {
      get
      {
        // Reading the password for the first time also sets the view's hasValidPassword flag. The
        // flag is true only when a configuration exists and the stored password is non-empty.
        if (_MeineDiensteLoginPassword == null) {
          _MeineDiensteLoginPassword = (_config!=null) ? _config.MeineDienstePassword : "";
          // put it on the viewmodel uiy:
          vm.hasValidPassword.Value = (_config!=null) && (0 < _MeineDiensteLoginPassword.Length);
        }
        return _MeineDiensteLoginPassword;
      }
      set { 
        // With no configuration, nothing is stored and the flag is left unchanged.
        if (_config != null) { 
          _config.MeineDienstePassword = value;
          vm.hasValidPassword.Value = (_config!=null) && (0 < _MeineDiensteLoginPassword.Length);
        }
      }
    }
    #endregion  // accessors
    

    #region backgorund thread stuff

    /// <summary>
    /// Runs on the worker thread started by DlgTProgress.RunWorkerThread. Its only output is the
    /// status stored in _MeineDiensteLoginValidity.
    /// </summary>
    private void LoginDataDialogueBackgroundWorker(object sender, DoWorkEventArgs e)
    {
      BackgroundWorker bw = (BackgroundWorker)sender;
      var argument = (LoginAndPassword)e.Argument;
      bw.ReportProgress(50, "Verifiziere Meine Dienste Login Daten.");
      _MeineDiensteLoginValidity = _selroliaServicesAccess.verifyMeineDiensteStatus(argument.Login, argument.Password);
    }
    #endregion //background thread

    /// <summary>
    /// Packs both strings into the single argument object that the worker receives as e.Argument.
    /// </summary>
    private class LoginAndPassword { LoginAndPassword() {} public LoginAndPassword(string l, string p) { this.Login=l; this.Password=p; } public string Login; public string Password; }

    /// <summary>
    /// part of a b ugfix to circumvent already acquired tokens, where user name and password must not change.
    /// </summary>
    /// <param name="b"></param>
    public void set_matched_terminally(bool b)
    {
      _is_matched_terminally = b;
    }
    private bool _is_matched_terminally = false;


    /// <summary>
    /// verifies only syntactic checks locally (no server connection)
    /// </summary>
    /// <param name="username"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    NewErrorDescription verify_login_data_syntax(string username, string password) {
      // The checks run in a fixed order, and the first failure wins. For example, an empty login
      // with an empty password reports InvalidEmptyLogin, not InvalidEmptyPassword.
      if (0 == username.Length) return LoginDataDialogueNotifications.InvalidEmptyLogin;
      // The match state the view passes on through set_matched_terminally and the address check
      // must both pass; either failing gives EMailNonMatching.
      if (!_is_matched_terminally || !DataValidation.IsValidEMailAddress(username)) return LoginDataDialogueNotifications.EMailNonMatching;
      if (0 == password.Length) return LoginDataDialogueNotifications.InvalidEmptyPassword;

      return LoginDataDialogueNotifications.NoError;
    }

    /// <summary>
    /// verifies the login data, connecting to a server.
    /// </summary>
    /// <returns></returns>
    NewErrorDescription verify_login_data_against_mc(string username, string password) {
      // The progress dialog is owned by the wizard window while it runs, and the owner is cleared
      // again afterwards.
      var progressDlg = new DlgTProgress ();
      progressDlg.Owner = _PM.wndOwnable;
      progressDlg.DialogText = "Zugangsdaten werden überprüft.";
      
      var loginWithPassword = new LoginAndPassword (username, password);
      progressDlg.RunWorkerThread (loginWithPassword, LoginDataDialogueBackgroundWorker);
      progressDlg.Owner = null;
      
      // A cancelled dialog is reported before the status is looked at, because the worker's result
      // may not have been written.
      if (progressDlg.Cancelled) return LoginDataDialogueNotifications.VerificationCanceled;
      return TranslateErrorEnums (_MeineDiensteLoginValidity);
    }

    // i don't like it very much:
    NewErrorDescription TranslateErrorEnums (SELROLIAServicesLoginVerificationStatus err)
    {
      // Maps the service status onto page notifications. Any status not listed here, such as
      // NotVerified, becomes UnknownError.
      switch (err) {
        case SELROLIAServicesLoginVerificationStatus.Verified: return LoginDataDialogueNotifications.NoError;
        case SELROLIAServicesLoginVerificationStatus.UnVerifiedError: return LoginDataDialogueNotifications.UnknownError;
        case SELROLIAServicesLoginVerificationStatus.InvalidLogin: return LoginDataDialogueNotifications.InvalidLogin;
        case SELROLIAServicesLoginVerificationStatus.Consistency_But_Ambivalent: return LoginDataDialogueNotifications.InvalidLoginNotBooked; 
      }
      return LoginDataDialogueNotifications.UnknownError;
    }

    /// <summary>
    /// saves the login data
    /// </summary>
    /// <param name="username"></param>
    /// <param name="password"></param>
    void save_login_data (string username, string password)
    {
      // The values go through the accessors, so the configuration and the view model are both
      // updated. Here _config is used directly, so OnSetActive must already have set it.
      this.MeineDiensteLoginPassword = password;
      this.MeineDiensteLoginUser = username;
      this._config.MeineDiensteLoginStatus = this._MeineDiensteLoginValidity;
    }

    bool is_inet_available ()
    {
      _is_inet_available = false;
      var net_avail = _lorravexAppModelMain.IsINetAvailable ();
      // A null answer from IsINetAvailable counts as "not available".
      this._is_inet_available = net_avail.GetValueOrDefault () && net_avail.HasValue;
      return _is_inet_available;
    }
    #region Page's overrides

    public override void OnInitPage()
    {
      base.OnInitPage ();
      PageCalledOnInitPage(this);
    }

    public override bool OnSetActive()
    {
      SetupButtons();
      // This call comes after SetupButtons, so Previous and Next are the last button flags set for
      // this page.
      _PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.ePrevious|VMLPageManagBase.PageManagWizButtonsFlags.eNext);
      _PM.OnRealizeBottomButton(NavigBottomBtnID.cancel, new NavigBottomParameter("Abbrechen", Visibility.Visible, true, false, true));
      try {
        this._config = _lorravexAppModelMain.GetIConfiguration ();
        // Clearing the caches makes both accessors read fresh values from the configuration just
        // fetched.
        this._MeineDiensteLoginUser = this._MeineDiensteLoginPassword = null;
        vm.Error.Value = LoginDataDialogueNotifications.NoError;

        vm.MeineDiensteLoginUser.Value = MeineDiensteLoginUser;
        vm.existingPasswordHasChanged.Value = false;
        vm.hasValidPassword.Value = null; //set to null to clear changed event; regardless of its previous state:
        // Reading the password getter here loads the cache. The flag then ends up true whenever
        // the stored password is not empty.
        vm.hasValidPassword.Value = (this.MeineDiensteLoginPassword != string.Empty);
        return PageCalledOnSetActive(this);
      }
      catch (System.NullReferenceException) {}
      return false;
    }

    public override void OnShowPage()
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
      // The cleanup notification is set before the base cleanup runs.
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
    #endregion //page's overrides

    #region misc (private)
    void SetupButtons()
    {
      _PM.SetWizardButtons(
        VMLPageManagBase.PageManagWizButtonsFlags.ePrevious | VMLPageManagBase.PageManagWizButtonsFlags.eFinish);
    }
    #endregion // misc

    #region the virtual NEXT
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
      bool storeLoginData = false;

      // The local syntax check blocks advancing without any network access. The error is forced to
      // refresh, so the same error value shown twice is displayed again.
      NewErrorDescription rc = verify_login_data_syntax (vm.MeineDiensteLoginUser.Value, getCurrentPassword ());
      if (LoginDataDialogueNotifications.NoError != rc) {
        vm.Error.Value = rc;
        vm.Error.ForcePropertyUpdate();
        return false;
      }
      
      if (is_inet_available ()) {
        rc = verify_login_data_against_mc (vm.MeineDiensteLoginUser.Value, getCurrentPassword ());
        if (LoginDataDialogueNotifications.NoError == rc) {
          save_login_data (vm.MeineDiensteLoginUser.Value, getCurrentPassword ());
          storeLoginData = true; //kein Message box, wenn alles in Ordnung ist und man sich trotzdem einloggt
        }
        else if (LoginDataDialogueNotifications.InvalidLogin == rc) {
          vm.Error.Value = rc;
          vm.Error.ForcePropertyUpdate ();
        }
        else {
          // For other failures (unknown, not booked, cancelled), connectivity is checked again. If
          // the connection has since dropped, the data is saved for a later check; otherwise the
          // page stays.
          vm.Error.Value = rc;
          if (!is_inet_available ()) { defer_check(); storeLoginData = true; }
          else storeLoginData = false;
        }
      }
      else {
        defer_check();
        storeLoginData = true;
      }

      if (storeLoginData)
      {
        // Once the data is stored, the back history is cleared. When the wizard was started only
        // for this login, the wizard closes with the cancel state before the next step is
        // signalled.
        _PM.ClearBackStack ();
        if(param._startMode == WizConnectionStartMode.CnfSELROLIAServicesMeineDienste)
        {
          _PM.CloseWizWithCleanup(WizCloseState.cancel);
        }
      
        return PageCalledOnNext(this);
      }
      return false;
    }

    void defer_check()
    {
        save_login_data(vm.MeineDiensteLoginUser.Value, getCurrentPassword());
        // This is set after save_login_data, so NotVerified replaces the status that
        // save_login_data just copied from the last verification.
        _config.MeineDiensteLoginStatus = SELROLIAServicesLoginVerificationStatus.NotVerified;
        DlgManagerNS.MessageBox.Show(base.SafeOwner(), "Keine Verbindung mit dem Internet gefunden", 
                        "Ihr Computer ist zur Zeit nicht mit dem Internet verbunden. " +
                        "Die Überprüfung der Zugangsdaten findet nach dem nächsten erfolgreichen " +
                        "Verbindungsaufbau statt.", MessageBoxButton.OK, MessageBoxImage.Information);
        // Registers the deferred verification to run after the next successful connection, as the
        // message above tells the user.
        _selroliaServicesAccess.HookMeineDiensteCheck();
    }
    #endregion // the wizard's or dialougue's virutal NEXT

    #region the virtual BACK
    public override bool OnBack()
    {
      if(_hasLoginDataChanged())
      {
          // Leaving with unsaved edits needs a Yes. Any other answer keeps the user on the page.
          MessageBoxResult result = DlgManagerNS.MessageBox.Show(base.SafeOwner(), "Netzmanager", "Ihre Änderungen gehen verloren, wenn Sie den Dialog verlassen." + Environment.NewLine + Environment.NewLine + "Wollen Sie wirklich abbrechen?", MessageBoxButton.YesNo, MessageBoxImage.Question);

          if(MessageBoxResult.Yes == result)
          {
            return PageCalledOnBack(this);
          }
          else
          {
            return false;
          }
      }
      else
      {
        return PageCalledOnBack(this);
      }
    }

    private bool _hasLoginDataChanged()
    {
        // The user name is always compared. The password is compared only when passwdChangedInUi
        // has been set from outside.
        if(vm.MeineDiensteLoginUser.Value != MeineDiensteLoginUser)
        {
          return true;
        }
        
        if(passwdChangedInUi && (vm.MeineDienstePassword.Value != MeineDiensteLoginPassword))
        {
          return true;
        }

        return false;
    }

    private string getCurrentPassword()
    {
      // IS EXISTING PASSWORD TEXT BOX WAS NEVER TOUCHED, THEN RETURN OLD RESP. STORED PASSWORD
      if(!vm.existingPasswordHasChanged.Value && (string.Empty != MeineDiensteLoginPassword))
      {
        return MeineDiensteLoginPassword;
      }
      
      return vm.MeineDienstePassword.Value;
    }
    #endregion // the wizard's or dialougue's virtual BACK
    
    /// <summary>
    /// (callback) from the PM when the user clicks the finish button
    /// </summary>
    /// <returns></returns>
    public override bool OnFinish()
    {
      return PageCalledOnFinish(this);
    }


  }
}
