using System.Windows;
using System.Windows.Input;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Helper;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Shared.View.Helper;

namespace WizConnectionNS.Pages.PageCnfWLANWPS
{
    /// <summary>
    /// View model of the WPS page: the title with the network name, the note on the state of the
    /// push-button run and the on-screen WPS button.
    /// </summary>
    public class VMPageCnfWLANWPS : VMPageBaseEx<VMLPageCnfWLANWPS, WizConnectionParameter>
    {
        /// <summary>
        /// The notes of the WPS page; each starts from NoError.
        /// </summary>
        public static class WPSDialogueNotifications
        {
            public static object GetRDEntry(string key)
            {
                return WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry((int)PageIDWizConnection.PageCnfWLANWPS, key);
            }

            public static NewErrorDescription NoError = new NewErrorDescription(null, "",
                new ErrorSetting("notification", null),
                new ErrorSetting("notification_image", null));

            public static NewErrorDescription CleanupNotification = new NewErrorDescription(NoError, "",
                new ErrorSetting("notification", null));

            public static NewErrorDescription Error_NotSupported = Note("Error_NotSupported");
            public static NewErrorDescription Error_WPSAPNotDiscovered = Note("Error_WPSAPNotDiscovered");
            public static NewErrorDescription Error_DeviceNotDiscovered = Note("Error_DeviceNotDiscovered");
            public static NewErrorDescription Error_DeviceRemoved = Note("Error_DeviceRemoved");
            public static NewErrorDescription Error_WlanApi = Note("Error_WlanApi");
            public static NewErrorDescription Error_TimeOut = Note("Error_TimeOut");
            public static NewErrorDescription Error_PushButtonNotPressed = Note("Error_PushButtonNotPressed");
            public static NewErrorDescription Error_ConfigFail = Note("Error_ConfigFail");
            public static NewErrorDescription ErrorUndef = Note("ErrorUndef");

            private static NewErrorDescription Note(string key)
            {
                return new NewErrorDescription(NoError, "",
                    new ErrorSetting("notification", GetRDEntry(key)),
                    new ErrorSetting("notification_image", ImagesEnum.Attention48));
            }
        }

        public MViewType<string> TitleWSSID { get; set; }
        public MViewType<NewErrorDescription> Error { get; set; }
        public MViewType<Visibility> WPSButtonVisibility { get; set; }

        public static readonly RoutedCommand CMDActivateWPS = new RoutedCommand("ActivateWPS", typeof(VMPageCnfWLANWPS));
        public CommandBinding BindingCMDActivateWPS { get; private set; }

        public VMPageCnfWLANWPS()
        {
            TitleWSSID = new MViewType<string>("");
            Error = new MViewType<NewErrorDescription>(WPSDialogueNotifications.NoError);
            WPSButtonVisibility = new MViewType<Visibility>(Visibility.Visible);
            BindingCMDActivateWPS = new CommandBinding(CMDActivateWPS, (s, e) => vml.ActivateByUIButton());
        }
    }
}
