/*
 * Defines the error notices and the view model of the router password page. Each notice is a
 * static description built on the no-error description; it sets a text from the page's language
 * resources, a warning image and whether the password field is highlighted. The view model clears
 * any notice as soon as the password changes. It shows the hint image about the router password
 * only while no notice is active. A separate mode switches the headers to the wording for changing
 * the WLAN channel.
 */
using MVShared;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.MView.DatabindingHelper;
using WizConnectionNS.Shared.MView;
using MVShared.View.Helper;
using MVShared.View.Controls;
using DlgManagerNS;

using System.Windows;
using Microsoft.Win32;

namespace WizConnectionNS.Pages.PageCnfRouterPwd
{
    public class CnfRouterPwdDialogueNotifications
    {
        /// <summary>
        /// Looks up localized text for this page's id and the given key.
        /// </summary>
        static object GetRDEntry(string key)
        {
            return WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry(_pageID, key);
        }

        /// <summary>
        /// Static initializers run in textual order, so this id must stay above the descriptions
        /// that call GetRDEntry; otherwise those lookups would receive null.
        /// </summary>
        static int? _pageID = 24; // don't forget to adapt 'WizConnectionVMStatic.xaml'
        
        /// <summary>
        /// Base description: it clears text and image and turns the password highlight off. Every
        /// other notice names it as parent and targets the PwdBox element.
        /// </summary>
        public static NewErrorDescription _NoError = new NewErrorDescription(null, "", new ErrorSetting[] {
            new ErrorSetting("notification", null),
            new ErrorSetting("notification_image", null),
            new ErrorSetting("PwdBrush", false)                  
            });

        /// <summary>
        /// Only this notice and WrongCharacterInput turn the password highlight on; the
        /// configuration and router notices leave it off.
        /// </summary>
        public static NewErrorDescription _WrongPassword = new NewErrorDescription(_NoError, "PwdBox", new ErrorSetting[] {
            new ErrorSetting("notification", GetRDEntry("WrongPassword")),
            new ErrorSetting("notification_image", ImageLoaderExt.GetImageFromEnum(ImagesEnum.SIGVIS_ICON_216_EXCLAMATION_RED)),
            new ErrorSetting("PwdBrush", true)
        });

        public static NewErrorDescription _WrongCharacterInput = new NewErrorDescription(_NoError, "PwdBox", new ErrorSetting[] {
            new ErrorSetting("notification", GetRDEntry("WrongCharacterInput")),
            new ErrorSetting("notification_image", ImageLoaderExt.GetImageFromEnum(ImagesEnum.SIGVIS_ICON_216_EXCLAMATION_RED)),
            new ErrorSetting("PwdBrush", true)
        });

        public static NewErrorDescription _OtherWebConfigurationActive = new NewErrorDescription(_NoError, "PwdBox", new ErrorSetting[] {
            new ErrorSetting("notification", GetRDEntry("OtherWebConfigurationActive")),
            new ErrorSetting("notification_image", ImageLoaderExt.GetImageFromEnum(ImagesEnum.SIGVIS_ICON_216_EXCLAMATION_RED)),
            new ErrorSetting("PwdBrush", false)
        });

        public static NewErrorDescription _AAKConfigurationActive = new NewErrorDescription(_NoError, "PwdBox", new ErrorSetting[] {
            new ErrorSetting("notification", GetRDEntry("AAKConfigurationActive")),
            new ErrorSetting("notification_image", ImageLoaderExt.GetImageFromEnum(ImagesEnum.SIGVIS_ICON_216_EXCLAMATION_RED)),
            new ErrorSetting("PwdBrush", false)
        });

        public static NewErrorDescription _OtherTR64ConfigurationActive = new NewErrorDescription(_NoError, "PwdBox", new ErrorSetting[] {
            new ErrorSetting("notification", GetRDEntry("OtherTR64ConfigurationActive")),
            new ErrorSetting("notification_image", ImageLoaderExt.GetImageFromEnum(ImagesEnum.SIGVIS_ICON_216_EXCLAMATION_RED)),
            new ErrorSetting("PwdBrush", false)
        });

        public static NewErrorDescription _TR64RouterNotAvailable = new NewErrorDescription(_NoError, "PwdBox", new ErrorSetting[] {
            new ErrorSetting("notification", GetRDEntry("TR64RouterNotAvailable")),
            new ErrorSetting("notification_image", ImageLoaderExt.GetImageFromEnum(ImagesEnum.SIGVIS_ICON_216_EXCLAMATION_RED)),
            new ErrorSetting("PwdBrush", false)
        });

        public static NewErrorDescription _TR64RouterUnknownError = new NewErrorDescription(_NoError, "PwdBox", new ErrorSetting[] { 
            new ErrorSetting("notification", GetRDEntry("TR64RouterUnknownError")),
            new ErrorSetting("notification_image", ImageLoaderExt.GetImageFromEnum(ImagesEnum.SIGVIS_ICON_216_EXCLAMATION_RED)),
            new ErrorSetting("PwdBrush", false)
        });
    }

    /// <summary>
    /// Exposes the page state as MViewType wrappers and a password binding helper that the view
    /// binds to.
    /// </summary>
    public class VMPageCnfRouterPwd : VMPageBaseEx<VMLPageCnfRouterPwd, WizConnectionParameter>
    {
        public MVShared.View.Controls.PasswordBoxPlainTextDatabinding PasswordBoxDB { get; set; }
        public MVShared.MView.DatabindingHelper.MViewType<NewErrorDescription> Error { get; set; }
        public MVShared.MView.DatabindingHelper.MViewType<string> HeaderTxtMVT { get; set; }
        public MVShared.MView.DatabindingHelper.MViewType<Visibility> HeaderDescriptionPwdVisibility { get; set; }
        public MVShared.MView.DatabindingHelper.MViewType<Visibility> HeaderDescriptionCnfWLANVisibility {get;set;}
        public MVShared.MView.DatabindingHelper.MViewType<Visibility> RouterPwdLocationImageVisibility { get; set; }

        public VMPageCnfRouterPwd()
        {
            // show router password location image
            RouterPwdLocationImageVisibility = new MViewType<Visibility>(Visibility.Visible);

            // initialize headertxt
            HeaderTxtMVT = new MViewType<string>("Funknetzwerk (WLAN)-Einstellungen ändern");

            // instantiate PasswordDB class
            PasswordBoxDB = new PasswordBoxPlainTextDatabinding();
            // Any edit of the password resets the notice to no error.
            PasswordBoxDB.Passwd.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Passwd_PropertyChanged);

            // initiallize authorization description text block visibility
            HeaderDescriptionPwdVisibility = new MViewType<Visibility>(Visibility.Visible);
            // Starts in password mode; SetCnfWlanChannelMode swaps the visibility of the two
            // descriptions.
            HeaderDescriptionCnfWLANVisibility = new MViewType<Visibility>(Visibility.Collapsed);

            // handle 'warning' hotspot
            Error = new MViewType<NewErrorDescription>(CnfRouterPwdDialogueNotifications._NoError);
            // The handler is attached only after Error is created, so the initial no-error value
            // doesn't fire it; the image already starts visible from the first line of the
            // constructor.
            Error.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Error_PropertyChanged);
        }

        void Error_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The hint image stays visible only while the no-error description is set; any other
            // notice hides it.
            if (Error.Value == CnfRouterPwdDialogueNotifications._NoError)
            {
                RouterPwdLocationImageVisibility.Value = Visibility.Visible;
            }
            else
            {
                RouterPwdLocationImageVisibility.Value = Visibility.Collapsed;
            }
        }

        void Passwd_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Error.Value = CnfRouterPwdDialogueNotifications._NoError;
        }

        /// <summary>
        /// Switches header text and descriptions to the channel-change wording; nothing in this
        /// class switches back.
        /// </summary>
        public void SetCnfWlanChannelMode()
        {
            HeaderTxtMVT.Value = "Funknetzwerk-(WLAN)-Kanal ändern";
            HeaderDescriptionPwdVisibility.Value = Visibility.Collapsed;
            HeaderDescriptionCnfWLANVisibility.Value = Visibility.Visible;
        }
    }
}
