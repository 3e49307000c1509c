using System;
using System.ComponentModel;
using System.Windows;
using System.Threading;
using System.Windows.Controls;

using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Helper;
using MVShared.Model;

using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageCnfBandbreitenAnalyseLogin;
using OS = Welvetro.MSystemHlp.OS;

using DlgMisc;
using LORRAVEX.Model;

using Welvetro.CommonUtils;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;
using DlgManagerNS;


namespace WizConnectionNS.Pages.PageCnfSELROLIAServiceMedienCenterLogin
{
	/// <summary>
	/// Dialog VM class pertaining to the 'Configure SELROLIA services: Mediencenter login data' dialog.
	/// </summary>
	public class VMLPageCnfSELROLIAServiceMedienCenterLogin : VMLPageBaseEx<VMPageCnfSELROLIAServiceMedienCenterLogin, WizConnectionNS.Shared.MView.WizConnectionParameter>
	{
		#region Attributes
		private bool					_is_inet_available;
		public bool 					passwdChangedInUi;
		private IConfiguration			_config = null;
		private string					_MedienCenterLoginUser = null;
		private string 					_MedienCenterLoginPassword = null;
		private bool                    _is_matched_terminally = false;

		public ITAHMAppModelMain		_lorravexAppModelMain =  Application.Current as ITAHMAppModelMain;
		private IDTAGServicesAccess			_selroliaServicesAccess = Application.Current as IDTAGServicesAccess;
		private SELROLIAServicesLoginVerificationStatus		_MedienCenterLoginValidity = SELROLIAServicesLoginVerificationStatus.UnknownCurrentlyNoInetAvailable;

		private string MedienCenterLoginUser
		{
			get
			{
				if (null == _MedienCenterLoginUser)
				{
					_MedienCenterLoginUser = (null != _config) ? _config.MedienCenterUser : "";
				}

				return _MedienCenterLoginUser;
			}
			set
			{
				if (null != _config)
				{
					_config.MedienCenterUser = value;
					vm.MedienCenterLoginUser.Value = value;
				}
			}
		}
		private string MedienCenterLoginPassword
		{
			get
			{
				if (null == _MedienCenterLoginPassword)
				{
					_MedienCenterLoginPassword = ((null != _config) ? _config.MedienCenterPassword : "");
					vm.hasValidPassword.Value = (null != _config) ? (0 < _MedienCenterLoginPassword.Length) : false;
				}

				return _MedienCenterLoginPassword;
			}
			set
			{
				if (null != _config)
				{
					_config.MedienCenterPassword = value;
					vm.hasValidPassword.Value = (null != _config) ? (0 < _MedienCenterLoginPassword.Length) : false;
				}
			}
		}


		/// <summary>
		/// This helper class helps to realize a shallow copy of the login and password
		/// that the user enterd cause we have no good chance to break out safely from
		/// threading the MC login verification call that eventually results in an error
		/// if we need a second attempt caused by a retry at the same instance of the dialog
		/// or a reentry if we go 'back' in the wizard.
		/// </summary>
		private class LoginAndPassword
		{
			public LoginAndPassword(string l, string p) { Login = l; Password = p; }
			private LoginAndPassword() { }
			public string	Login;
			public string	Password;
		}


		/// <summary>
		/// Runs on the progress dialog's worker thread; it writes _MedienCenterLoginValidity, which
		/// the UI thread reads after the dialog returns.
		/// </summary>
		private void LoginDataDialogueBackgroundWorker(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = (BackgroundWorker)sender;
			// The credentials arrive as a separate object, so edits in the UI during the check do
			// not reach this call.
			LoginAndPassword input = (LoginAndPassword)e.Argument;

			worker.ReportProgress(10, "Versuche Mediencenter-Zugriff zur Überprüfung der Zugangsdaten");
			try
				{
				  bool callIsFinished = false;
				  // The callback may run on another thread; callIsFinished and the validity field
				  // are plain fields shared without locking.
				  GetMedienCenterInfoAbortCall abort = _selroliaServicesAccess.GetMedienCenterInfo
				  (
				      input.Login,
					  input.Password,
					  delegate (SELROLIAServicesLoginVerificationStatus v,
					  Welvetro.MSystemHlp.WebDAVDriveInfo info)
		          {
						callIsFinished = true;
					    _MedienCenterLoginValidity = v;
					    return;
		          }
		         );

			    // Polls every millisecond until the callback fires or cancellation is requested;
			    // without the cancellation test a forced quit would wait on a call that may never
			    // return.
			    while(false == callIsFinished && false == worker.CancellationPending)
			    {
					Thread.Sleep(1);
				}
				// in case wizard was quit forced
				if (true == worker.CancellationPending && false == callIsFinished)
				{
					// Aborts only when cancelled before completion, so a finished call is never
					// aborted.
					abort();
				}

				worker.ReportProgress(70, "Versuche das Mediencenter als Laufwerk einzubinden");
				// Any status other than OKVerified, including a cancelled or aborted call, ends
				// the work without mapping a drive.
				if (SELROLIAServicesLoginVerificationStatus.OKVerified !=	_MedienCenterLoginValidity)
				{
					return;
				}

				DoMapDrive(input.Login, input.Password, OS.MapDrive.GetDefaultShellName(), worker);

			}
			catch(Exception ex)
			{
				// All exceptions are logged and swallowed, so the caller sees only the last
				// validity value.
				OutputHelper.WriteLine("Catched Exception: {0}", ex.Message);
			}
		}

		/// <summary>
		/// Maps a newly logged drive to the NetworkDrives hive
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="newName"></param>
		/// <param name="worker"></param>
		private void DoMapDrive(string username, string password, string newName, BackgroundWorker worker)
		{
			try // to map the network drive with what we got
			{
	     	    SystemErrorCodes status = OS.MapDrive.MountSELROLIAWebDAVShare
				(
					username,
					password,
					OS.MapDrive.GetDefaultSELROLIAWebDAVLocation(),
					newName,
					OS.MapDrive.GetDefaultWebDAVDriveLetterChoices(),
					OutputHelper.WriteLine
				);

				if (SystemErrorCodes.NO_ERROR != status)
				{
			    	OutputHelper.WriteLine("Error: Mapping WebDAV to drive, reason: {0} ",  status);
				}
			}
			catch(System.ArgumentException)
			{
               	OutputHelper.WriteLine("Catched Argument exception");
			}
		}

		public void set_matched_terminally(bool b) { _is_matched_terminally = b; }

		/// <returns>enum value depicting the error context</returns>
		private NewErrorDescription verify_login_data_syntax(string username, string password)
		{
			// Rules are checked in order: empty login, then e-mail form, then empty password, and
			// the first failure wins. A null username throws here.
			if (0 == username.Length)
			{
				return LoginDataDialogueNotifications.InvalidEmptyLogin;
			}

			// EMailNonMatching is also returned while set_matched_terminally has not been called
			// with true, even for a well-formed address.
			if ((false == _is_matched_terminally) || false == DataValidation.IsValidEMailAddress(username))
			{
				return LoginDataDialogueNotifications.EMailNonMatching;
			}

			if (0 == password.Length)
			{
				return LoginDataDialogueNotifications.InvalidEmptyPassword;
			}

			return LoginDataDialogueNotifications.NoError;
		}


		/// <summary>
		/// Blocks until the progress dialog finishes its worker, then maps the stored validity to a
		/// notification.
		/// </summary>
		private NewErrorDescription verify_login_data_against_mc(string username, string password)
		{
			DlgTProgress dlgProgress = new DlgTProgress();
			dlgProgress.Owner = _PM.wndOwnable;
			dlgProgress.DialogText = "Zugangsdaten werden überprüft.";

			LoginAndPassword input = new LoginAndPassword(username, password);

			// this call excutes the dialog until it is finished
			dlgProgress.RunWorkerThread(input, LoginDataDialogueBackgroundWorker);
			// The owner is cleared so the dialog does not keep a reference to the wizard window.
			dlgProgress.Owner = null;

			// one reason could be we canceled our async call
			if (dlgProgress.Cancelled)
			{
				return LoginDataDialogueNotifications.VerificationCanceled;
			}

			// A cancelled check returns VerificationCanceled above instead of reading this field.
			return TranslateErrorEnums(_MedienCenterLoginValidity);
		}

		private NewErrorDescription TranslateErrorEnums(SELROLIAServicesLoginVerificationStatus err)
		{
			switch(err)
			{
				case SELROLIAServicesLoginVerificationStatus.OKVerified:
					return LoginDataDialogueNotifications.NoError;
				case SELROLIAServicesLoginVerificationStatus.IllegalLoginPasswordCombination:
					return LoginDataDialogueNotifications.InvalidLogin;
				case SELROLIAServicesLoginVerificationStatus.IllegalLoginPasswordCombinationNotBooked:
					return LoginDataDialogueNotifications.InvalidLoginNotBooked;
				case SELROLIAServicesLoginVerificationStatus.Unknown:
				case SELROLIAServicesLoginVerificationStatus.UnknownCurrentlyNoInetAvailable :
				// Unknown, no-internet and any unlisted status all become UnknownError.
				default:
					return LoginDataDialogueNotifications.UnknownError;
			}
		}


		/// <summary>
		/// Saves the entered login_data syntactically and semantically
		/// correct to _config, which is properly saved by MC<-IF<-MCONNECTION life cycle mgmt.
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		private void save_login_data(string username, string password)
		{
			// The password is set before the user; both setters write _config only when it is not
			// null, while the status line below dereferences _config regardless.
			MedienCenterLoginPassword = password;
			MedienCenterLoginUser = username;
			_config.MedienCenterLoginStatus = _MedienCenterLoginValidity;
		}

		private bool is_inet_available()
		{
			_is_inet_available = false;
			// The result is cached in _is_inet_available as well as returned.
			_is_inet_available = (_lorravexAppModelMain.IsINetAvailable() == true) ? true : false;
			return _is_inet_available;
		}


		/// <summary>
		/// Saves the syntactically correct login data, notifies the user
		/// about the necessary check, puts the MC as Observer and go on.
		/// If the user wants to start a mapdrive action we put him back and do
		/// not start the rest of the wizard.
		/// </summary>
		private void defer_check()
		{
			// store valid entries for future check if there is not already a user error
			save_login_data(vm.MedienCenterLoginUser.Value, _getCurrentPassword());
			// Overwrites the status set by save_login_data, marking the data for a later check
			// once a connection is made.
			_config.MedienCenterLoginStatus = SELROLIAServicesLoginVerificationStatus.ValidityCheckedWithNoInetAvailable;

			DlgManagerNS.MessageBox.Show
	   	    (
	   	 	    SafeOwner(),
	   	 	    "Keine Verbindung mit dem Internet gefunden",
	   	 	    "Ihr Computer ist zur Zeit nicht mit dem Internet verbunden. " +
	   	 	    "Die Überprüfung der Zugangsdaten findet nach dem nächsten erfolgreichen Verbindungsaufbau statt.",
	   	 	    MessageBoxButton.OK, MessageBoxImage.Asterisk
	   	    );

			// Hands the check to the services layer, to run after the next successful connection.
			_selroliaServicesAccess.HookMedienCenterCheck();
		}


		#endregion
		#region Public Methods & Eventhandlers

		/// <summary>
		/// Constructor
		/// </summary>
		public VMLPageCnfSELROLIAServiceMedienCenterLogin()
		{
		}


		/// <summary>
		/// Executes on a very first pagemanager init call.
		/// </summary>
		public override void OnInitPage()
		{
			base.OnInitPage();

			PageCalledOnInitPage(this);
		}


		/// <summary>
		/// Load stored data, update all viewmodels and prepare the pageManager.
		/// </summary>
		/// <returns>true if activated succesfully</returns>
		public override bool OnSetActive()
		{
			SetupButtons();

			// display the Window's layout
			_PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.All2);
			_PM.OnRealizeBottomButton(NavigBottomBtnID.Cancel, new NavigBottomParameter("Abbrechen", Visibility.Visible, true, false, true));

			try
			{
				vm.DialogTitle =
					new MViewType<string>
					(
						OSInfo.IsOSWinXP()
					    ? VMPageCnfSELROLIAServiceMedienCenterLogin.GetRDEntry("WindowsXPDialogTitle").ToString()
						: VMPageCnfSELROLIAServiceMedienCenterLogin.GetRDEntry("DialogTitle").ToString()
					);

				// _config is fetched anew on every activation, and the cached user and password
				// are reset so the getters reload from it.
				_config = _lorravexAppModelMain.GetIConfiguration();

				// clear our local shadow
				_MedienCenterLoginUser = _MedienCenterLoginPassword = null;

				vm.Error.Value = LoginDataDialogueNotifications.NoError;

				// connect view with credentials MC
				vm.MedienCenterLoginUser.Value = MedienCenterLoginUser;

				// the password has not been changed yet
				vm.existingPasswordHasChanged.Value = false;

				// Setting null first makes the following assignment a change even when the value
				// is the same.
				vm.hasValidPassword.Value = null;
				vm.hasValidPassword.Value = (MedienCenterLoginPassword != String.Empty);

				return PageCalledOnSetActive(this);

			}
			catch (NullReferenceException)
			{
				// PM not yet initialized
			}

			return false;
		}


		/// <summary>
		/// Executes after the VPageCnfSELROLIAServiceMedienCenterLogin user control
		/// is visible and active.
		/// </summary>
		public override void OnShowPage()
		{
			PageCalledOnShowPage(this);
		}


		/// <summary>
		/// This method returns true if the user leaves the page.
		/// </summary>
		/// <returns></returns>
		public override bool OnKillActive()
		{
			return PageCalledOnKillActive(this);
		}


		/// <summary>
		/// Executes if the VPageCnfSELROLIAServiceMedienCenterLogin user page is precisely hidden.
		/// </summary>
		public override void OnHidePage()
		{
			PageCalledOnHidePage(this);
		}


		/// <summary>
		/// Cleanup your resources in this hook method.
		/// </summary>
		public override void OnCleanupPage()
		{
			vm.Error.Value = LoginDataDialogueNotifications.CleanupNotification;
			PageCalledOnCleanupPage(this);
		}


		/// <summary>
		/// Information query operation used to determine whether the page contains
		/// unsaved - therefore modified - data that could to be saved.
		/// </summary>
		/// <returns>bool</returns>
		public override bool OnQueryIsModified()
		{
			return PageCalledOnQueryIsModified(this);
		}


		/// <summary>
		/// Information query operation used to determine whether the user is allowed
		/// to cancel the wizard job at this time.
		/// </summary>
		/// <returns></returns>
		public override bool OnQueryCancel()
		{
			return PageCalledOnQueryCancel(this);
		}


		/// <summary>
		/// Sets the wizard state at the pagemanager.
		/// </summary>
		private void SetupButtons()
		{
			_PM.SetWizardButtons(VMLPageManagBase.PageManagWizButtonsFlags.Back | VMLPageManagBase.PageManagWizButtonsFlags.Next);
		}
		/// <summary>
		/// Notifies the user that he has canceled the wizard job.
		/// Everyhting has to be cleaned up now.
		/// </summary>
		public override void OnCancel()
		{
			PageCalledOnCancel(this);
		}


		/// <summary>
		/// Notfies the user of a pressed APPLY button.
		/// Before OnApply() is called the OnQueryIsModified() and the OnQueryApply()
		/// method is called.
		/// </summary>
		/// <returns></returns>
		public override bool OnApply()
		{
			return PageCalledOnApply(this);
		}


		/// <summary>
		/// Notfies the user of a pressed OK button.
		/// </summary>
		public override void OnOK()
		{
			PageCalledOnOK(this);
		}


		/// <summary>
		/// React on the pressed NEXT button.
		/// </summary>
		/// <returns>bool if false we stay on the actual page else we roll on</returns>
		public override bool OnNext()
		{
			// Outcome: syntax error stays on the page; verified data is saved; InvalidLogin stays;
			// other errors defer only if the connection has since dropped; offline defers straight
			// away.
			bool next = false;

			NewErrorDescription err = verify_login_data_syntax
					                  (
					                  vm.MedienCenterLoginUser.Value,
					                  _getCurrentPassword()
					                  );
			if (LoginDataDialogueNotifications.NoError != err)
			{
				vm.Error.Value = err;
				vm.Error.ForcePropertyUpdate();

				return false;
			}

			if (is_inet_available())
			{
				err = verify_login_data_against_mc
					  (
					  	vm.MedienCenterLoginUser.Value,
					  	_getCurrentPassword()
				      );

				if (LoginDataDialogueNotifications.NoError == err)
				{
					save_login_data(vm.MedienCenterLoginUser.Value, _getCurrentPassword());
					next = true;
				}
				else if (LoginDataDialogueNotifications.InvalidLogin == err)
				{
					vm.Error.Value = err;
					vm.Error.ForcePropertyUpdate();
					// do not finish the wizard cause we would like to improve login data
				}
				else
				{
					vm.Error.Value = err;
					// Internet availability is queried again because the connection may have
					// dropped during verification.
					if (!is_inet_available())
					{
						defer_check();
						next = true;
					}
					else
					{
						next = false;
					}
				}
			}
			else
			{
				defer_check();
				next = true;
			}

			if (true == next)
			{
				// clean the wizard history
				_PM.ClearBackStack();

				// if the application should start with the CnfSELROLIAServicesMedienCenter then
				// we have to close the wizard here. Thats ugly because everything is wired
				// up automatically in PM Model/Page already just not for a clean router close
				if (WizConnectionStartMode.CnfSELROLIAServicesMedienCenter == param._startMode)
				{
					// In this start mode the wizard closes instead of going to the next page, and
					// OnNext returns false.
					_PM.CloseWizWithCleanup(WizCloseState.CloseWithFinish);
				}
				else
				{
					return PageCalledOnNext(this);
				}
			}

			return false;
		}


		/// <summary>
		/// React on the pressed BACK button
		/// </summary>
		/// <returns>bool</returns>
		public override bool OnBack()
		{
			if (_hasLoginDataChanged())
			{
				MessageBoxResult userDecision = DlgManagerNS.MessageBox.Show
				(
					SafeOwner(),
					"Netzmanager",
					"Ihre Änderungen gehen verloren, wenn Sie den Dialog verlassen." + Environment.NewLine + Environment.NewLine +
					"Wollen Sie wirklich abbrechen?",
					MessageBoxButton.YesNo, MessageBoxImage.Question
				);

				// Short-circuits, so navigation happens only after the user confirms with Yes.
				return (MessageBoxResult.Yes == userDecision) && PageCalledOnBack(this);
			}

			return PageCalledOnBack(this);
		}

		private bool _hasLoginDataChanged()
		{
			if (vm.MedienCenterLoginUser.Value != MedienCenterLoginUser)
			{
				return true;
			}
			else if (passwdChangedInUi && vm.MedienCenterPassword.Value != MedienCenterLoginPassword)
			{
				return true;
			}

			return false;
		}

		private string _getCurrentPassword()
		{
			// the password editor was not touched during cycle but we
			//have a stored password or the stored password is empty which
			// usually indicates that we clicked back in wiz and are reentering the same page
			if (!vm.existingPasswordHasChanged.Value && (String.Empty != MedienCenterLoginPassword))
			{
				// do not convert to plaintext use sensitive data editor
				return MedienCenterLoginPassword;
			}
			else
			{
				// before OnNext can be used we have to fetch the current passwd as readable string cause we use the plaintext
				// in the PM methods but not the sensitive databinder
				return vm.MedienCenterPassword.Value;
			}
		}

		/// <summary>
		/// React on the pressed FINISH button.
		/// </summary>
		/// <returns>bool</returns>
		public override bool OnFinish()
		{
			return PageCalledOnFinish(this);
		}
		#endregion

	} // class VMLPageCnfSELROLIAServiceMedienCenterLogin
} // namespace WizConnectionNS.Pages.PageCnfSELROLIAServiceMedienCenterLogin
