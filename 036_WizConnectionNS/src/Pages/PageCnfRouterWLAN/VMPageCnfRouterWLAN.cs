using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageCnfRouterWLAN
{
    /// <summary>
    /// View model of the router WLAN page (WLAN on/off, network name, encryption and key of the
    /// router; the same settings become a WLAN profile on this computer).
    /// </summary>
    public class VMPageCnfRouterWLAN : VMPageBaseEx<VMLPageCnfRouterWLAN, WizConnectionParameter>
    {
        public MViewType<string> Title { get; set; }
        public MViewType<string> SubTitle { get; set; }
        public VMDPageCnfRouterWLAN VMDPageCnfRouterWLAN { get; set; }
        public ObservableCollection<VMDWlanEncType> EncTypeList { get; set; }
        public PasswordBoxPlainTextDatabinding PasswordBoxDB { get; set; }
        /// <summary>The WLAN settings are shown while WLAN is to be switched on.</summary>
        public MViewType<Visibility> WLANSettingsVisibility { get; set; }

        public static readonly RoutedCommand CMDGenerateSsid = new RoutedCommand("GenerateSsid", typeof(VMPageCnfRouterWLAN));
        public static readonly RoutedCommand CMDGenerateKey = new RoutedCommand("GenerateKey", typeof(VMPageCnfRouterWLAN));
        public static readonly RoutedCommand CMDCnfWLANImport = new RoutedCommand("CnfWLANImport", typeof(VMPageCnfRouterWLAN));

        public CommandBinding BindingCMDGenerateSsid { get; private set; }
        public CommandBinding BindingCMDGenerateKey { get; private set; }
        public CommandBinding BindingCMDCnfWLANImport { get; private set; }

        public VMPageCnfRouterWLAN()
        {
            Title = new MViewType<string>("");
            SubTitle = new MViewType<string>("");
            EncTypeList = new ObservableCollection<VMDWlanEncType>();
            WLANSettingsVisibility = new MViewType<Visibility>(Visibility.Visible);
            BindingCMDGenerateSsid = new CommandBinding(CMDGenerateSsid, (s, e) => vml.OnCMDGenerateSsid());
            BindingCMDGenerateKey = new CommandBinding(CMDGenerateKey, (s, e) => vml.OnCMDGenerateKey());
            BindingCMDCnfWLANImport = new CommandBinding(CMDCnfWLANImport, (s, e) => vml.OnCMDCnfWLANImport());
        }

        /// <summary>
        /// Called by the page logic once the page data is set.
        /// </summary>
        public void DelayedInit()
        {
            UpdateWLANSettingsVisibility();
        }

        public void EnableWLan_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateWLANSettingsVisibility();
        }

        private void UpdateWLANSettingsVisibility()
        {
            WLANSettingsVisibility.Value = (VMDPageCnfRouterWLAN != null && VMDPageCnfRouterWLAN.EnableWlan.Value) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
