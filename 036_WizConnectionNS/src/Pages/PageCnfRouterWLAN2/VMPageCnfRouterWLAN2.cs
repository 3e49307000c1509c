using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;
using MVShared.View.Helper;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Shared.View.Helper;

namespace WizConnectionNS.Pages.PageCnfRouterWLAN2
{
    /// <summary>
    /// The notes the router WLAN settings page shows; each starts from NoError and sets the
    /// fields it marks.
    /// </summary>
    public class CnfRouterWLANDialogueNotifications
    {
        private static object GetRDEntry(string key)
        {
            return WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry((int)PageIDWizConnection.PageCnfRouterWLAN2, key);
        }

        public static NewErrorDescription NoError = new NewErrorDescription(null, "",
            new ErrorSetting("notification", null),
            new ErrorSetting("notification_image", null),
            new ErrorSetting("key_brush", false),
            new ErrorSetting("SSID_brush", false));

        public static NewErrorDescription NoSSID = new NewErrorDescription(NoError, "SSID",
            new ErrorSetting("notification", GetRDEntry("Error_NoSSID")),
            new ErrorSetting("SSID_brush", true),
            new ErrorSetting("notification_image", ImagesEnum.Attention48));

        public static NewErrorDescription WrongSSIDInput = new NewErrorDescription(NoError, "SSID",
            new ErrorSetting("notification", GetRDEntry("Error_WrongSSIDInput")),
            new ErrorSetting("notification_image", ImagesEnum.Information48));

        public static NewErrorDescription NoKey = new NewErrorDescription(NoError, "key",
            new ErrorSetting("notification", GetRDEntry("Error_NoKey")),
            new ErrorSetting("key_brush", true),
            new ErrorSetting("notification_image", ImagesEnum.Attention48));

        public static NewErrorDescription KeyTooShort = new NewErrorDescription(NoError, "key",
            new ErrorSetting("notification", GetRDEntry("Error_KeyTooShort")),
            new ErrorSetting("key_brush", true),
            new ErrorSetting("notification_image", ImagesEnum.Attention48));

        public static NewErrorDescription KeyTooLong = new NewErrorDescription(NoError, "key",
            new ErrorSetting("notification", GetRDEntry("Error_KeyTooLong")),
            new ErrorSetting("key_brush", true),
            new ErrorSetting("notification_image", ImagesEnum.Attention48));

        public static NewErrorDescription InvalidKey = new NewErrorDescription(NoError, "key",
            new ErrorSetting("notification", GetRDEntry("Error_InvalidKey")),
            new ErrorSetting("key_brush", true),
            new ErrorSetting("notification_image", ImagesEnum.Attention48));

        public static NewErrorDescription InvalidWEPKey = new NewErrorDescription(NoError, "key",
            new ErrorSetting("notification", GetRDEntry("Error_InvalidWEPKey")),
            new ErrorSetting("key_brush", true),
            new ErrorSetting("notification_image", ImagesEnum.Attention48));

        /// <summary>Clears only the note text.</summary>
        public static NewErrorDescription CleanupNotification = new NewErrorDescription(NoError, "",
            new ErrorSetting("notification", null));
    }

    /// <summary>
    /// View model of the router WLAN settings page of the router WLAN start mode.
    /// </summary>
    public class VMPageCnfRouterWLAN2 : VMPageBaseEx<VMLPageCnfRouterWLAN2, WizConnectionParameter>
    {
        public MViewType<string> Title { get; set; }
        public MViewType<string> SubTitle { get; set; }
        public VMDPageCnfRouterWLAN VMDPageCnfRouterWLAN { get; set; }
        public ObservableCollection<VMDWlanEncType> EncTypeList { get; set; }
        public PasswordBoxPlainTextDatabinding PasswordBoxDB { get; set; }
        public MViewType<NewErrorDescription> Error { get; set; }
        /// <summary>The note on the characters allowed in the network name.</summary>
        public MViewType<Visibility> NotifacationSSIDVisibility { get; set; }

        public static readonly RoutedCommand CMDGenerateSsid = new RoutedCommand("GenerateSsid", typeof(VMPageCnfRouterWLAN2));
        public static readonly RoutedCommand CMDGenerateKey = new RoutedCommand("GenerateKey", typeof(VMPageCnfRouterWLAN2));
        public static readonly RoutedCommand CMDCnfWLANImport = new RoutedCommand("CnfWLANImport", typeof(VMPageCnfRouterWLAN2));

        public CommandBinding BindingCMDGenerateSsid { get; private set; }
        public CommandBinding BindingCMDGenerateKey { get; private set; }
        public CommandBinding BindingCMDCnfWLANImport { get; private set; }

        public VMPageCnfRouterWLAN2()
        {
            Title = new MViewType<string>("");
            SubTitle = new MViewType<string>("");
            EncTypeList = new ObservableCollection<VMDWlanEncType>();
            Error = new MViewType<NewErrorDescription>(CnfRouterWLANDialogueNotifications.NoError);
            NotifacationSSIDVisibility = new MViewType<Visibility>(Visibility.Collapsed);
            BindingCMDGenerateSsid = new CommandBinding(CMDGenerateSsid, (s, e) => vml.OnCMDGenerateSsid());
            BindingCMDGenerateKey = new CommandBinding(CMDGenerateKey, (s, e) => vml.OnCMDGenerateKey());
            BindingCMDCnfWLANImport = new CommandBinding(CMDCnfWLANImport, (s, e) => vml.OnCMDCnfWLANImport());
        }

        /// <summary>
        /// Called by the page logic once the page data is set: a new run starts without a note.
        /// </summary>
        public void DelayedInit()
        {
            Error.Value = CnfRouterWLANDialogueNotifications.NoError;
            NotifacationSSIDVisibility.Value = Visibility.Collapsed;
        }

        /// <summary>A character not allowed in a network name was typed.</summary>
        public void SSIDBox_WrongTextInputEventHandler()
        {
            Error.Value = CnfRouterWLANDialogueNotifications.WrongSSIDInput;
            Error.ForcePropertyUpdate();
            NotifacationSSIDVisibility.Value = Visibility.Visible;
        }

        public void SSIDBox_MatchingTextInputEventHandler()
        {
            if (vml != null && VMDPageCnfRouterWLAN != null)
            {
                vml.SSIDMatchingTextInput(VMDPageCnfRouterWLAN.Ssid.Value);
            }
        }
    }
}
