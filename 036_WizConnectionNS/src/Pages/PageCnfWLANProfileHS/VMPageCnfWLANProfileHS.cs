using System.Collections.ObjectModel;
using System.Windows.Input;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;
using MVShared.View.Helper;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Shared.View.Helper;

namespace WizConnectionNS.Pages.PageCnfWLANProfileHS
{
    /// <summary>
    /// The notes of the WLAN profile page for a network chosen from the list.
    /// </summary>
    public class CnfWLANProfileHSNotifications
    {
        private static object GetRDEntry(string key)
        {
            return WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.GetRDEntry((int)PageIDWizConnection.PageCnfWLANProfileHS, key);
        }

        public static NewErrorDescription NoError = new NewErrorDescription(null, "",
            new ErrorSetting("notification", null),
            new ErrorSetting("notification_image", null),
            new ErrorSetting("key_brush", false));

        public static NewErrorDescription NoKey = new NewErrorDescription(NoError, "key",
            new ErrorSetting("notification", GetRDEntry("Error_NoKey")),
            new ErrorSetting("key_brush", true),
            new ErrorSetting("notification_image", ImagesEnum.Attention48));
    }

    /// <summary>
    /// View model of the WLAN profile page for a network chosen from the list (network name and
    /// encryption are known): adapter, key and the connection options.
    /// </summary>
    public class VMPageCnfWLANProfileHS : VMPageBaseEx<VMLPageCnfWLANProfileHS, WizConnectionParameter>
    {
        public VMDPageCnfWLANProfileHS VMDPageCnfWLANProfileHS { get; set; }
        public PasswordBoxPlainTextDatabinding PasswordBoxDB { get; set; }
        public ObservableCollection<VMDWlanInterface> WLanDevList { get; set; }
        public MViewType<string> Title { get; set; }
        /// <summary>The network's encryption as text.</summary>
        public MViewType<string> EncTypeText { get; set; }
        public MViewType<NewErrorDescription> Error { get; set; }

        public static readonly RoutedCommand CMDDeviceProperties = new RoutedCommand("CMDDeviceProperties", typeof(VMPageCnfWLANProfileHS));
        public CommandBinding BindingCMDDeviceProperties { get; private set; }

        public VMPageCnfWLANProfileHS()
        {
            WLanDevList = new ObservableCollection<VMDWlanInterface>();
            Title = new MViewType<string>("");
            EncTypeText = new MViewType<string>("");
            Error = new MViewType<NewErrorDescription>(CnfWLANProfileHSNotifications.NoError);
            BindingCMDDeviceProperties = new CommandBinding(CMDDeviceProperties,
                (s, e) => vml.ShowDevicePropoerties(VMDPageCnfWLANProfileHS.WLanDevSel.Value));
        }
    }
}
