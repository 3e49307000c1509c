using System;
using System.Windows;
using System.Windows.Input;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;
using MVShared.View.Helper;
using BELVOLIA.Shared;

namespace BELVOLIA.Pages.PageConnOverview
{
    /// <summary>
    /// View model of the connection overview: the connection diagram (ConnectionsCtrl), the page
    /// title, the disconnect and error-assistant links, the mobile-volume texts and the search
    /// box. Every command is handed to the page logic.
    /// </summary>
    internal class VMPageConnOverview : VMPageBase
    {
        public static readonly RoutedCommand CMDStartBrowser = new RoutedCommand("CMDStartBrowser", typeof(VMPageConnOverview));
        public static readonly RoutedCommand CMDDisconnectRAS = new RoutedCommand("CMDDisconnectRAS", typeof(VMPageConnOverview));
        public static readonly RoutedCommand CMDDisconnectWLAN = new RoutedCommand("CMDDisconnectWLAN", typeof(VMPageConnOverview));
        /// <summary>Parameter: the search provider (SearchProvider as number); the text is SearchText.</summary>
        public static readonly RoutedCommand CMDSearchComboBoxStart = new RoutedCommand("CMDSearchComboBoxStart", typeof(VMPageConnOverview));
        public static readonly RoutedCommand CMDStartErrorAssi = new RoutedCommand("CMDStartErrorAssi", typeof(VMPageConnOverview));
        public static readonly RoutedCommand CMDOpenVolumeLink = new RoutedCommand("CMDOpenVolumeLink", typeof(VMPageConnOverview));

        public VMPageConnOverview()
        {
            Title = new MViewType<string>(string.Empty);
            DisconnectRASVisibility = new MViewType<Visibility>(Visibility.Collapsed);
            DisconnectWLANVisibility = new MViewType<Visibility>(Visibility.Collapsed);
            StartErrorAssiVisibility = new MViewType<Visibility>(Visibility.Collapsed);
            VisiApollo_VolumeText = new MViewType<Visibility>(Visibility.Collapsed);
            Apollo_VolumeText = new MViewType<string>(string.Empty);
            VisiReducedSpeed = new MViewType<Visibility>(Visibility.Collapsed);
            VisiSpeedWarning = new MViewType<Visibility>(Visibility.Collapsed);
            VolumeLinkText = new MViewType<string>(string.Empty);
            SearchText = new MViewType<string>(string.Empty);

            ConnCtrlVM = new VMConnectionCtrl();
            ConnCtrlApi = new ConnectionsCtrlAPI(ConnCtrlVM);

            BindingCMDStartBrowser = new CommandBinding(CMDStartBrowser, (s, e) => vml.OnCMDStartBrowser());
            BindingCMDDisconnectRAS = new CommandBinding(CMDDisconnectRAS, (s, e) => vml.DisconnectRAS());
            BindingCMDDisconnectWLAN = new CommandBinding(CMDDisconnectWLAN, (s, e) => vml.DisconnectWLAN());
            BindingCMDInternetClicked = new CommandBinding(ConnectionsCtrl.CMDInternetClicked, (s, e) => vml.ClickedInternet());
            BindingCMDLocalhostClicked = new CommandBinding(ConnectionsCtrl.CMDLocalhostClicked, (s, e) => vml.ClickedLocalhost());
            BindingCMDNetworkDeviceClicked = new CommandBinding(ConnectionsCtrl.CMDNetworkDeviceClicked, (s, e) => vml.ClickedNetworkDevice(Line(e.Parameter)));
            BindingCMDConnectionTypeDisconnectClicked = new CommandBinding(ConnectionsCtrl.CMDConnectionTypeDisconnectClicked, (s, e) => vml.ClickedConnectionTypeDisconnect(Line(e.Parameter)));
            BindingCMDInternetConnectionRedXClicked = new CommandBinding(ConnectionsCtrl.CMDInternetConnectionRedXClicked, (s, e) => CallWizAccErr.CallWizAccessError());
            BindingCMDSearchComboBoxStart = new CommandBinding(CMDSearchComboBoxStart, (s, e) => vml.ClickedSearchComboBoxStart(SearchText.Value, (SearchProvider)Line(e.Parameter)));
            BindingCMDStartErrorAssi = new CommandBinding(CMDStartErrorAssi, (s, e) => CallWizAccErr.CallWizAccessError());
            BindingCMDOpenVolumeLink = new CommandBinding(CMDOpenVolumeLink, (s, e) => vml.startBuyVolume());
        }

        public VMLPageConnOverview vml
        {
            get { return GetVML<VMLPageConnOverview>(); }
        }

        public MViewType<string> Title { get; set; }
        public MViewType<Visibility> DisconnectRASVisibility { get; set; }
        public MViewType<Visibility> DisconnectWLANVisibility { get; set; }
        public MViewType<Visibility> StartErrorAssiVisibility { get; set; }
        public MViewType<Visibility> VisiApollo_VolumeText { get; set; }
        public MViewType<string> Apollo_VolumeText { get; set; }
        public MViewType<Visibility> VisiReducedSpeed { get; set; }
        public MViewType<Visibility> VisiSpeedWarning { get; set; }
        public MViewType<string> VolumeLinkText { get; set; }
        public MViewType<string> SearchText { get; set; }

        /// <summary>Data of the connection diagram (data context of ConnectionsCtrl).</summary>
        public VMConnectionCtrl ConnCtrlVM { get; private set; }
        public ConnectionsCtrlAPI ConnCtrlApi { get; private set; }

        public CommandBinding BindingCMDStartBrowser { get; private set; }
        public CommandBinding BindingCMDDisconnectRAS { get; private set; }
        public CommandBinding BindingCMDDisconnectWLAN { get; private set; }
        public CommandBinding BindingCMDInternetClicked { get; private set; }
        public CommandBinding BindingCMDLocalhostClicked { get; private set; }
        public CommandBinding BindingCMDNetworkDeviceClicked { get; private set; }
        public CommandBinding BindingCMDConnectionTypeDisconnectClicked { get; private set; }
        public CommandBinding BindingCMDSearchComboBoxStart { get; private set; }
        public CommandBinding BindingCMDInternetConnectionRedXClicked { get; private set; }
        public CommandBinding BindingCMDStartErrorAssi { get; private set; }
        public CommandBinding BindingCMDOpenVolumeLink { get; private set; }

        /// <summary>The hotspot link: buying volume when hotspot credentials are stored, else entering them.</summary>
        public void UpdateHotSpotCommandLinkTexts(bool volumeConfiguration)
        {
            VolumeLinkText.Value = volumeConfiguration ? "Zusätzliches Datenvolumen buchen" : "HotSpot-Zugangsdaten eingeben";
        }

        private static int Line(object parameter)
        {
            int line;
            return parameter != null && int.TryParse(parameter.ToString(), out line) ? line : -1;
        }
    }
}
