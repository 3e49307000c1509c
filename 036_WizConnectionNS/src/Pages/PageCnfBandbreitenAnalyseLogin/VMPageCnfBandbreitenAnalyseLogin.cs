using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using MVShared.MView.Helper;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using WizConnectionNS.Shared.MView;
using MVShared.View.Helper;
using MVShared.Model;

namespace WizConnectionNS.Pages.PageCnfBandbreitenAnalyseLogin
{
  /// <summary>
  /// This class containes all generic notification texts as well as special notification 
  /// messages and known attribute settings
  /// </summary>
  public class LoginDataDialogueNotifications
  {
    /// <summary>
    /// The page ID selects which language resources GetRDEntry reads the notification texts from.
    /// </summary>
    private static int? _pageID = 32;

    /// <summary>
    /// Used for General pattern what setting should be done to enable a certain error message.
    /// </summary>
    public static NewErrorDescription Nothing = new NewErrorDescription( null,
                                            string.Empty,
                                            new ErrorSetting( "notification", null ),
                                            new ErrorSetting( "notification_image", null ),
                                            new ErrorSetting( "password_brush", false ),
                                            new ErrorSetting( "email_address_brush", false )
                                            );
    /// <summary>
    /// When no error occurs all notification elements should be cleared.
    /// </summary>
    public static NewErrorDescription NoError = new NewErrorDescription( Nothing,
                                            string.Empty,
                                            new ErrorSetting( "notification", GetRDEntry( "NoError" ) ),
                                            new ErrorSetting( "notification_image", ImagesEnum.dubbelklick_wlan_panel )
                                            );
    /// <summary>
    /// Error message in the cae the e-mail contains invalid chracters.
    /// </summary>
    public static NewErrorDescription EMailWrongInputCharacter = new NewErrorDescription( Nothing,
                                            string.Empty,
                                            new ErrorSetting( "email_address_brush", false ),
                                            new ErrorSetting( "password_brush", false ),
                                            new ErrorSetting( "notification_image", ImagesEnum.error_login ),
                                            new ErrorSetting( "notification", GetRDEntry( "EMailWrongCharacterInput" ) )
                                            );
    /// <summary>
    /// Error message in the case the e-Mail is wrong.
    /// </summary>
    public static NewErrorDescription EMailNonMatching = new NewErrorDescription( Nothing,
                                            "email_address",
                                            new ErrorSetting( "email_address_brush", true ),
                                            new ErrorSetting( "notification_image", ImagesEnum.error_search ),
                                            new ErrorSetting( "notification", GetRDEntry( "EMailNonMatching" ) )
                                            );
    /// <summary>
    /// When the user aborts the verification notification clean up should be done.
    /// </summary>
    public static NewErrorDescription VerificationCanceled = new NewErrorDescription( Nothing,
                                            string.Empty,
                                            new ErrorSetting( "email_address_brush", false ),
                                            new ErrorSetting( "password_brush", false ),
                                            new ErrorSetting( "notification_image", ImagesEnum.error_login ),
                                            new ErrorSetting( "notification", GetRDEntry( "VerificationCanceled" ) )
                                            );
    /// <summary>
    /// The invalid login can have different reasons so there shouldn't be a 
    /// hint but only a message.
    /// </summary>
    public static NewErrorDescription InvalidLogin = new NewErrorDescription( Nothing,
                                            "email_address",
                                            new ErrorSetting( "email_address_brush", true ),
                                            new ErrorSetting( "password_brush", true ),
                                            new ErrorSetting( "notification_image", ImagesEnum.error_search ),
                                            new ErrorSetting( "notification", GetRDEntry( "InvalidLogin" ) )
                                            );
    /// <summary>
    /// Special message for an invalid login combination combined with the case
    /// that the user has not booked on analysis yet.
    /// </summary>
    public static NewErrorDescription InvalidLoginNotBooked = new NewErrorDescription( Nothing,
                                            "email_address",
                                            new ErrorSetting( "email_address_brush", true ),
                                            new ErrorSetting( "password_brush", true ),
                                            new ErrorSetting( "notification_image", ImagesEnum.error_search ),
                                            new ErrorSetting( "notification", GetRDEntry( "InvalidLoginNotBooked" ) )
                                            );
    /// <summary>
    /// Special message for the case that no password input is fond before OK 
    /// is pressed.
    /// </summary>
    public static NewErrorDescription InvalidEmptyPassword = new NewErrorDescription( Nothing,
                                            "password",
                                            new ErrorSetting( "password_brush", true ),
                                            new ErrorSetting( "notification_image", ImagesEnum.error_search ),
                                            new ErrorSetting( "notification", GetRDEntry( "InvalidLoginEmptyPassword" ) )
                                            );
    /// <summary>
    /// Special message for the case that no e-mail address input is found 
    /// before OK is pressed.
    /// </summary>
    public static NewErrorDescription InvalidEmptyLogin = new NewErrorDescription( Nothing,
                                            "email_address",
                                            new ErrorSetting( "email_address_brush", true ),
                                            new ErrorSetting( "notification_image", ImagesEnum.error_search ),
                                            new ErrorSetting( "notification", GetRDEntry( "InvalidEmptyLogin" ) )
                                            );
    /// <summary>
    /// Used for general clean up of previous notification messages.
    /// </summary>
    public static NewErrorDescription CleanupNotification = new NewErrorDescription( Nothing,
                                            string.Empty,
                                            new ErrorSetting( "notification", null )
                                            );
    /// <summary>
    /// On unknown errors there is a generic message.
    /// </summary>
    public static NewErrorDescription UnknownError = new NewErrorDescription( Nothing,
                                            string.Empty,
                                            new ErrorSetting( "notification_image", ImagesEnum.error_login ),
                                            new ErrorSetting( "notification", GetRDEntry( "UnknownError" ) )
                                            );

    /// <summary>
    /// This runs during static field setup, so the view model factory and its resource manager must
    /// already be there when this class is first used.
    /// </summary>
    private static object GetRDEntry( string key )
    {
      return WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry( _pageID, key );
    }
  
  }


  /// <summary>
	/// This class handles the ViewModel of the presented page.
  /// And here displays and local conditions are evaluated and worked with.
	/// </summary>
  public class VMPageCnfBandbreitenAnalyseLogin : VMPageBaseEx<VMLPageCnfBandbreitenAnalyseLogin, WizConnectionParameter>
  {

    #region Ctor
    //LCOV_EXCL_STAR
    /// <summary>
    /// Initialises all bindings.
    /// Here also the default (startup) values are set.
    /// </summary>
    public VMPageCnfBandbreitenAnalyseLogin()
    {
      InfoText = new MViewType< string >( string.Empty );
      InfoImage = new MViewType< Image >( null );
      hasValidPassword = new MViewType<bool?>( false );

      BandbreitenAnalysePassword = new MViewType< string >( string.Empty );
      BandbreitenAnalysePassword.PropertyChanged += new PropertyChangedEventHandler( BandbreitenAnalysePassword_PropertyChanged );

      BandbreitenAnalyseLoginUser = new MViewType< string >( string.Empty );

      existingPasswordHasChanged = new MViewType<bool>( false );

      EmailBackgroundBrush = new MViewType<Brush>( Brushes.White );
      PasswordBackgroundBrush = new MViewType<Brush>( Brushes.White );

      // Starting from NoError means the page first shows the no-error text and image instead of an
      // empty notification.
      Error = new MViewType<NewErrorDescription>( LoginDataDialogueNotifications.NoError );

      BindingCMDOpenNewEMailHomepage = new CommandBinding( VMPageCnfBandbreitenAnalyseLogin.CMDOpenNewEMailHomepage,
        HandleExecutedCMDOpenNewEMailHomepage );
    }
    //LCOV_EXCL_STOP
    #endregion Ctor

    #region Properties
    //Type of type conversion is not supported within the MviewType

    /// <summary>
    /// The text variable which is visible to the user
    /// </summary>
    public MViewType<string> InfoText { get; set; }


    /// <summary>
    /// The image, which represents the current state
    /// </summary>
    public MViewType<Image> InfoImage { get; set; }


    /// <summary>
    /// The notification texts, image and field highlights follow the NewErrorDescription held here.
    /// </summary>
    public MViewType<NewErrorDescription> Error { get; set; }


    /// <summary>
    /// The password for the BandbreitenAnalyse.
    /// </summary>
    public MViewType<string> BandbreitenAnalysePassword { get; set; }

    public MViewType<bool?> hasValidPassword { get; set; }

    /// <summary>
    /// Gets an indicator if the existing password has already been changed.
    /// </summary>
    public MViewType<bool> existingPasswordHasChanged { get; set; }

    /// <summary>
    /// The username for the login
    /// </summary>
    public MViewType<string> BandbreitenAnalyseLoginUser { get; set; }

    /// <summary>
    /// Sets the brush of the e-Mail login for the dialog.
    /// This is evaluated by the pages code behind layer
    /// for changing the notification highlight.
    /// </summary>
    public MViewType<Brush> EmailBackgroundBrush { get; set; }
    /// <summary>
    /// Same as the property EmailBackgroundBrush, but for the
    /// password text input.
    /// </summary>
    public MViewType<Brush> PasswordBackgroundBrush { get; set; }

    #endregion Properties
    
    #region Handling of user input
    //To clarify: this handling is for the case when the user is enterung an e-mail with wrong characters in the masked textbox
    public void WrongTextInputEventHandler()
    {
      Error.Value = LoginDataDialogueNotifications.EMailWrongInputCharacter;
    }

    public void MatchingTextInputEventHandler()
    {
      Error.Value = LoginDataDialogueNotifications.NoError;
    }

    #region When the user input is modefied in the code behind layer then this value should be stored in the VM layer.
    /// <summary>
    /// Once the user types any input it is evalated by the code behind layer
    /// and the intput should be handed over to the VM layer, i.e. via databinding.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BandbreitenAnalysePassword_PropertyChanged( object sender, PropertyChangedEventArgs e )
    {
      // The code behind is told the password was edited, and any error shown so far is cleared as
      // soon as the user types again.
      vml.passwdChangedInUi = true;
      // Comparing references to the shared NoError instance avoids raising a change when nothing
      // differs.
      if ( LoginDataDialogueNotifications.NoError != Error.Value )
      {
        Error.Value = LoginDataDialogueNotifications.NoError; 
      }
    }

    public CommandBinding BindingCMDOpenNewEMailHomepage { get; set; }

    /// <summary>
    /// //Command handler for RoutedCommand
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void HandleExecutedCMDOpenNewEMailHomepage( object sender, ExecutedRoutedEventArgs e )
    {
      // Nothing happens until the page is fully connected to its logic layer and page manager.
      if ( vml != null && vml._PM != null )
      {
        var app = Application.Current as ITAHMAppModelMain;
        if ( app != null )
        {
          var result = app.BrowserStarterWithDialing( "http://www.provider.example/service/redir/netzmanager_email_einrichten.htm", vml.SafeOwner(), true );
          // A missing browser and one that was already running count as handled; only other
          // failures are taken as a missing internet connection.
          if ( result != BrowserStartCodes.StartSuccess
            && BrowserStartCodes.BrowserNotFound != result
            && BrowserStartCodes.BrowserWasAlreadyRunning != result
            )
          {
            app.MessageBox( vml.SafeOwner(), "Netzmanager",
              "Fehler: Zur Zeit kann keine Verbindung zum Internet hergestellt werden.",
              MessageBoxButton.OK, MessageBoxImage.Error );
          }

        }
      }
    }


    //Command handler for HyperlinkButton
    public static readonly RoutedCommand CMDOpenNewEMailHomepage =
      new RoutedCommand( "CMDOpenNewEMailHomepage", typeof( VMPageCnfBandbreitenAnalyseLogin ) );
    #endregion
    #endregion
  }
}
