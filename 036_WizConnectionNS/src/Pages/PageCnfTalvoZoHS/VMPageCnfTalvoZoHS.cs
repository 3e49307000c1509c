/*
 * Defines the page's notification states and the view model the hotspot page binds to. Each
 * description in CnfTalvoZoHSNotifications passes NoError as its first argument, a key such as
 * email_address or password (or none), and settings for the notification text, the image and the
 * brushes of the password and e-mail boxes. Texts come from the language resource manager for page
 * ID 11. The view model holds the bindable values that the page logic fills on activation, swaps
 * Error between these descriptions as the view reports input, and routes the device-properties
 * command to the page logic.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

using MVShared.MView;


using MVShared.View.Helper;
using System.Windows.Input;
using WizConnectionNS.Shared.MView;
using MVShared.MView.BaseClasses;
using Visibility = System.Windows.Visibility;
using DatabindingHelper = MVShared.MView.DatabindingHelper;


namespace WizConnectionNS.Pages.PageCnfTalvoZoHS
{

    public class CnfTalvoZoHSNotifications
    {
        /// <summary>
        /// Looks up a localized entry by key for this page's ID; it runs while the static
        /// descriptions below are being initialised.
        /// </summary>
        private static Object GetRDEntry(string key)
        {
            return WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(_pageID, key);
        }

        /// <summary>
        /// Static initializers run in textual order, so this must stay above the descriptions;
        /// placed below them, GetRDEntry would run with a null page ID.
        /// </summary>
        private static System.Nullable<Int32>   _pageID = 11;

        /// <summary>
        /// The clean state: no text or image, and neither the password nor the e-mail brush is set.
        /// It is the initial Error value and the reference others are compared against.
        /// </summary>
        public static NewErrorDescription NoError = new NewErrorDescription(null, "", 
            new ErrorSetting("notification", null), 
            new ErrorSetting("notification_image", null), 
            new ErrorSetting("password_brush", false),
            new ErrorSetting("email_address_brush", false)
        );

        /// <summary>
        /// Set by the view when the user-name box reports wrong input; it shows a warning image
        /// without marking the e-mail field.
        /// </summary>
        public static NewErrorDescription EMailWrongInputCharacter = new NewErrorDescription(NoError, "",
            new ErrorSetting("email_address_brush", false),
            new ErrorSetting("notification_image", ImagesEnum.Image_warning),
            new ErrorSetting("notification", 
                GetRDEntry( "EMailWrongCharacterInput" ))
        );

        /// <summary>
        /// Used by ApplyChanges when the user name is not matched or not a valid address; it marks
        /// the e-mail field.
        /// </summary>
        public static NewErrorDescription EMailNonMatching = new NewErrorDescription(NoError, "email_address",
            new ErrorSetting("email_address_brush", true),
            new ErrorSetting("notification_image", ImagesEnum.Image_incorrect),
            new ErrorSetting("notification",
            GetRDEntry( "EMailNonMatching" ) )
        );

         public static NewErrorDescription VerificationCanceled = new NewErrorDescription(NoError, "",
            new ErrorSetting("email_address_brush", false),
            new ErrorSetting("password_brush", false ),
            new ErrorSetting("notification_image", ImagesEnum.Image_warning),
            new ErrorSetting("notification",
            GetRDEntry( "VerificationCanceled" ) )
        );

         /// <summary>
         /// Marks both fields; the design-time view shows this state.
         /// </summary>
         public static NewErrorDescription InvalidLogin = new NewErrorDescription(NoError, "email_address",
            new ErrorSetting("email_address_brush", true),
            new ErrorSetting("password_brush", true ),
            new ErrorSetting("notification_image", ImagesEnum.Image_incorrect),
            new ErrorSetting("notification",
            GetRDEntry( "InvalidLogin" ) )
        );

        /// <summary>
        /// Used by ApplyChanges for an empty password.
        /// </summary>
        public static NewErrorDescription InvalidEmptyPassword = new NewErrorDescription(NoError, "password", 
            new ErrorSetting("password_brush", true ),
            new ErrorSetting("notification_image", ImagesEnum.Image_incorrect),
            new ErrorSetting("notification", 
            GetRDEntry( "InvalidLoginEmptyPassword" ) )
        );

        /// <summary>
        /// Used by ApplyChanges for an empty user name.
        /// </summary>
        public static NewErrorDescription InvalidEmptyLogin = new NewErrorDescription(NoError, "email_address", 
            new ErrorSetting("email_address_brush", true ),
            new ErrorSetting("notification_image", ImagesEnum.Image_incorrect),
            new ErrorSetting("notification", 
            GetRDEntry( "InvalidEmptyLogin" ) )
        );

        /// <summary>
        /// Used by ApplyChanges when the password length is outside 1 to 32.
        /// </summary>
        public static NewErrorDescription InvalidPasswdWrongLength = new NewErrorDescription(NoError, "password",
            new ErrorSetting("password_brush", true),
            new ErrorSetting("notification_image", ImagesEnum.Image_incorrect),
            new ErrorSetting("notification", 
            GetRDEntry( "InvalidPassWrongLength" ) )
        );

        /// <summary>
        /// Only clears the notification text; OnCleanupPage sets it.
        /// </summary>
        public static NewErrorDescription CleanupNotification = new NewErrorDescription(NoError, "", 
            new ErrorSetting("notification", null )
        );

        public static NewErrorDescription UnknownError = new NewErrorDescription(NoError, "", 
            new ErrorSetting("notification_image", ImagesEnum.Image_warning),
            new ErrorSetting("notification", 
            GetRDEntry( "UnknownError" ) )
        );

    }

    
    /// <summary>
    /// View model for the hotspot page; the page logic sets VMDPageCnfTalvoZoHS and PasswordBoxDB
    /// on activation, not here.
    /// </summary>
    public class VMPageCnfTalvoZoHS : VMPageBaseEx<VMLPageCnfTalvoZoHS, WizConnectionParameter>
    {
        /// <summary>
        /// Null after construction except at design time; OnSetActive assigns the shared data
        /// object.
        /// </summary>
        public VMDPageCnfTalvoZoHS  VMDPageCnfTalvoZoHS { get; set; }

        public DatabindingHelper.MViewType<NewErrorDescription>     Error                   { get; set; }

        public DatabindingHelper.MViewType<VMDWlanEncType>          EncTypeSel              { get; set; }    
 
        public ObservableCollection<VMDWlanInterface>               WLanDevList             { get; set; }

        public DatabindingHelper.MViewType<String>                  Title                   { get; set; }

        /// <summary>
        /// Assigned from the data object's InOutSecret on activation, so the box and the stored
        /// secret share one binding.
        /// </summary>
        public MVShared.View.Controls.PasswordBoxPlainTextDatabinding PasswordBoxDB         { get; set; }

        public DatabindingHelper.MViewType<Visibility>              WLANDeviceVisibility    { get; set; }
        

        public VMPageCnfTalvoZoHS()
		{
            WLanDevList                 = new ObservableCollection<VMDWlanInterface>();
            Title                       = new DatabindingHelper.MViewType<String>("Placeholder");
            WLANDeviceVisibility        = new DatabindingHelper.MViewType<Visibility>(Visibility.Visible);

            // Built per instance so the view can add it to its CommandBindings; the static command
            // it wraps is shared by all instances.
            BindingCMDDeviceProperties = new CommandBinding( CMDDeviceProperties );
            BindingCMDDeviceProperties.Executed += new ExecutedRoutedEventHandler( BindingCMDDeviceProperties_Executed );

            EncTypeSel  = new DatabindingHelper.MViewType<VMDWlanEncType>( new VMDWlanEncType() );
            Error       = new DatabindingHelper.MViewType<NewErrorDescription>(CnfTalvoZoHSNotifications.NoError);  

            // Sample devices, login and an error state are filled in only for the designer; at run
            // time the lists start empty.
            if (MVShared.MView.Helper.HelperDesignTime.IsInDesignTime)
			{
                VMDWlanInterface vmdWifiDev = new VMDWlanInterface();
                vmdWifiDev.InterfaceDescription.Value = "T-Home WLAN USB Stick";
                vmdWifiDev.InterfaceGuid.Value = Guid.NewGuid();
                vmdWifiDev.WLanIfaceState.Value = VMWlanInterfaceState.wlan_interface_state_disconnected;
                this.WLanDevList.Add(vmdWifiDev);

                vmdWifiDev = new VMDWlanInterface();
                vmdWifiDev.InterfaceDescription.Value = "Intel Centrino WLAN";
                vmdWifiDev.InterfaceGuid.Value = Guid.NewGuid();
                vmdWifiDev.WLanIfaceState.Value = VMWlanInterfaceState.wlan_interface_state_disconnected;
                this.WLanDevList.Add(vmdWifiDev);

				VMDPageCnfTalvoZoHS = new VMDPageCnfTalvoZoHS();
				VMDPageCnfTalvoZoHS.EMailUser.Value = "jane.doe@mail.example";
				VMDPageCnfTalvoZoHS.EMailKennwort   = "123456789012";
                this.PasswordBoxDB                  = this.VMDPageCnfTalvoZoHS.InOutSecret;
                this.Error.Value                    = CnfTalvoZoHSNotifications.InvalidLogin;
            }
       }
         
        /// <summary>
        /// Called from the view when the user-name box reports wrong input.
        /// </summary>
        public void WrongTextInputEventHandler(){
            this.Error.Value = CnfTalvoZoHSNotifications.EMailWrongInputCharacter;
        }

        /// <summary>
        /// Called from the view when the input matches, which clears any notification.
        /// </summary>
        public void MatchingTextInputEventHandler(){
            this.Error.Value = CnfTalvoZoHSNotifications.NoError;
        }

        
        void MeineDienstePassword_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Compares by reference, so Error is reset only when it holds a description other than
            // the shared NoError instance.
            if (CnfTalvoZoHSNotifications.NoError != this.Error.Value)
            {
                Error.Value = CnfTalvoZoHSNotifications.NoError;
            }
        }
        public static readonly RoutedCommand CMDDeviceProperties = new RoutedCommand("CMDDeviceProperties", typeof(VMPageCnfTalvoZoHS) );

        public CommandBinding BindingCMDDeviceProperties { get; private set; }

        private void BindingCMDDeviceProperties_Executed(object sender, ExecutedRoutedEventArgs e){
             // Opens the properties of the device selected in the data object; this needs
             // VMDPageCnfTalvoZoHS to have been set by activation.
             vml.ShowDevicePropoerties( VMDPageCnfTalvoZoHS.WLanDevSel.Value );
        }
        
    }

}
