using System.Linq;
using System.Windows.Input;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Controls;
using MVShared.View.Helper;
using WizConnectionNS.Shared.MView;




namespace WizConnectionNS.Pages.PageCnfEMail
{
    /// <summary>
    /// View model for the e-mail settings page; holds the user name, the password binding and the
    /// command for connecting a new address.
    /// </summary>
    public class VMPageCnfEMail: VMPageBaseEx<VMLPageCnfEMail, WizConnectionParameter>
    {
        #region WPF Commands

        public static readonly RoutedCommand CMDConnectedNewEMailAddr = 
            new RoutedCommand("ConnectedNewEMailAddr", typeof(VMPageCnfEMail));

        public CommandBinding BindingCMDConnectedNewEMailAddr { get; set; }

        public void HandleExecutedConnectedNewEMailAddr(object sender, ExecutedRoutedEventArgs e) {
            if (vml != null)
                (vml as VMLPageCnfEMail).OnCMDConnectedNewEMailAddr();
        }



        #endregion

        #region Mview defs
        
        /// <summary>
        /// MViewType for name visible in the EMail field
        /// </summary>
        public MViewType<string> EMailUser {get; set;}

	    /// <summary>
	    /// For the PW visible in the PW field
	    /// </summary>
	    public PasswordBoxPlainTextDatabinding PasswordBoxDB { get; set; }

	    /// <summary>
	    /// Defines the field in the inner of VM where it is stored
	    /// </summary>
	    public PasswordBoxPlainTextDatabinding InOutSecret { get; set; }

	    /// <summary>
	    /// Provides an abstacted interface for the passwort 
	    /// stored value. Very useful with ViewModel. 
	    /// 
	    /// This data was delivered from some other storages, encrypted. 
	    /// After sucessfull decoding we got the private result in such an plain Secret.
	    /// </summary>
	    public string Secret
	    {
		    // A non-empty value marks a stored password as present and resets the changed flag, so
		    // loading a saved secret does not count as a user edit; null or empty marks no
		    // password.
		    set 
		    { 
			    InOutSecret.Passwd.Value = value;
			    if (value != null   &&  value.Length > 0 )
			    {
				    InOutSecret.ResetPasswordExists(true);
				    InOutSecret.ExistingPasswdWasChanged.Value = false;
			    } else {
				    InOutSecret.ResetPasswordExists(false);
			    }
		    } 
		    get { return InOutSecret.Passwd.Value; }
	    }

	    /// <summary>
	    /// True if sometin changed in the MVType passwd (get actually from the dialog version).
	    /// Outer world may reset or view the notification that somethin changed since last 
	    /// time of inquire
	    /// </summary>
	    public bool SecretChanged
	    {
		    set { InOutSecret.ExistingPasswdWasChanged.Value = value; }
		    get { return InOutSecret.ExistingPasswdWasChanged.Value;}
	    }

	    /// <summary>
	    /// True if a secret exists.
	    /// </summary>
	    public bool SecretExists
	    {
		    // Throws if PasswordExists holds no value.
		    get 
		    { 
			    return InOutSecret.PasswordExists.Value.Value;
		    }
	    }

	    #endregion


	    #region Constructor

	    /// <summary>
	    /// Do all inits and assigments we need
	    /// </summary>
	    public VMPageCnfEMail():base()
	    {
		    #region Static MViewType definition

		    // ----- VM defaults for controll 'EMailUser' -----
		    EMailUser = new MViewType<string>(
			    value: string.Empty
		    );

		    #region Path Secret

		    // PasswordBoxDB is not created here and remains null unless it is set from outside.
		    InOutSecret = new PasswordBoxPlainTextDatabinding();

		    #endregion
		    #endregion

		    #region WPF Comands
		    BindingCMDConnectedNewEMailAddr = new CommandBinding(
			    CMDConnectedNewEMailAddr, HandleExecutedConnectedNewEMailAddr);

		    #endregion
			
	    }
	    #endregion
    }
}
