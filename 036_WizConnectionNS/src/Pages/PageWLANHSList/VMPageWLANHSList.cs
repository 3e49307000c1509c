using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageWLANHSList
{
    /// <summary>
    /// View model of the WLAN list: the networks in reach, the chosen one, and the commands for
    /// entering a network by hand or importing a router WLAN profile file.
    /// </summary>
    public class VMPageWLANHSList : VMPageBaseEx<VMLPageWLANHSList, WizConnectionParameter>
    {
        public ObservableCollection<VMDWLanBssid> WLANList { get; set; }
        public MViewType<VMDWLanBssid> SelectedWLAN { get; set; }
        /// <summary>Set up the chosen network by WPS push button (offered when it supports WPS).</summary>
        public MViewType<bool> UseWPS { get; set; }
        public MViewType<Visibility> UseWPSVisibility { get; set; }

        public static readonly RoutedCommand CMDConnWLANManual = new RoutedCommand("ConnWLANManual", typeof(VMPageWLANHSList));
        public static readonly RoutedCommand CMDConnWLANImport = new RoutedCommand("ConnWLANImport", typeof(VMPageWLANHSList));

        public CommandBinding BindingCMDConnWLANManual { get; private set; }
        public CommandBinding BindingCMDConnWLANImport { get; private set; }

        public VMPageWLANHSList()
        {
            WLANList = new ObservableCollection<VMDWLanBssid>();
            SelectedWLAN = new MViewType<VMDWLanBssid>(null);
            SelectedWLAN.PropertyChanged += SelectedWLAN_PropertyChanged;
            UseWPS = new MViewType<bool>(false);
            UseWPSVisibility = new MViewType<Visibility>(Visibility.Collapsed);
            BindingCMDConnWLANManual = new CommandBinding(CMDConnWLANManual, (s, e) => vml.OnCMDConnWLANManual());
            BindingCMDConnWLANImport = new CommandBinding(CMDConnWLANImport, (s, e) => vml.OnCMDConnWLANImport());
        }

        private void SelectedWLAN_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UseWPS.Value = false;
            UseWPSVisibility.Value = (vml != null && vml.WPSOffered(SelectedWLAN.Value)) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// A double click on a network goes on with it.
        /// </summary>
        public void SelectedElementDoubleClicked()
        {
            if (vml != null && vml._PM != null && vml.TakeSelection())
            {
                vml._PM.OnRealizePageCMDDirectNavig(vml);
            }
        }
    }
}
