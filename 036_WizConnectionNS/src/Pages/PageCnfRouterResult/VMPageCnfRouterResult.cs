using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageCnfRouterResult
{
    /// <summary>
    /// View model of the router result page: the outcome of the transfer, the new WLAN data and
    /// the commands to print or export them, or to try the transfer again.
    /// </summary>
    public class VMPageCnfRouterResult : VMPageBaseEx<VMLPageCnfRouterResult, WizConnectionParameter>
    {
        public string _ResultHeaderChange = "Funknetzwerk-Einstellungen ändern";
        public string _ResultHeaderON = "Funknetzwerk (WLAN) aktivieren";
        public string _ResultHeaderOFF = "Funknetzwerk (WLAN) abschalten";

        public MViewType<string> ResultHeaderMvT { get; set; }
        public MViewType<ImageSource> ResultOKMessage1ImageMvT { get; set; }
        public MViewType<string> ResultOKMessage1TextMvT { get; set; }
        public MViewType<ImageSource> ResultOKMessage2ImageMvT { get; set; }
        public MViewType<string> ResultOKMessage2TextMvT { get; set; }
        public MViewType<string> SSIDMvT { get; set; }
        public MViewType<string> EncryptiontypeMvT { get; set; }
        public MViewType<string> NetKeyMvT { get; set; }
        /// <summary>The new WLAN data with print and export.</summary>
        public MViewType<Visibility> VisibilityWLANData { get; set; }
        public MViewType<Visibility> VisibilityBtn_TryAgain { get; set; }

        public static readonly RoutedCommand CMDCnfWLANExport = new RoutedCommand("CnfWLANExport", typeof(VMPageCnfRouterResult));
        public static readonly RoutedCommand CMDCnfWLANPrint = new RoutedCommand("CnfWLANPrint", typeof(VMPageCnfRouterResult));
        public static readonly RoutedCommand CMD_TryAgainRouterTransfer = new RoutedCommand("TryAgainRouterTransfer", typeof(VMPageCnfRouterResult));

        public CommandBinding BindingCMDCnfWLANExport { get; private set; }
        public CommandBinding BindingCMDCnfWLANPrint { get; private set; }
        public CommandBinding BindingCMD_TryAgainRouterTransfer { get; private set; }

        public VMPageCnfRouterResult()
        {
            ResultHeaderMvT = new MViewType<string>(_ResultHeaderChange);
            ResultOKMessage1ImageMvT = new MViewType<ImageSource>(null);
            ResultOKMessage1TextMvT = new MViewType<string>("");
            ResultOKMessage2ImageMvT = new MViewType<ImageSource>(null);
            ResultOKMessage2TextMvT = new MViewType<string>("");
            SSIDMvT = new MViewType<string>("");
            EncryptiontypeMvT = new MViewType<string>("");
            NetKeyMvT = new MViewType<string>("");
            VisibilityWLANData = new MViewType<Visibility>(Visibility.Collapsed);
            VisibilityBtn_TryAgain = new MViewType<Visibility>(Visibility.Collapsed);
            BindingCMDCnfWLANExport = new CommandBinding(CMDCnfWLANExport, (s, e) => vml.OnCMDCnfWLANExport());
            BindingCMDCnfWLANPrint = new CommandBinding(CMDCnfWLANPrint, (s, e) => vml.OnCMDCnfWLANPrint());
            BindingCMD_TryAgainRouterTransfer = new CommandBinding(CMD_TryAgainRouterTransfer, (s, e) => vml.OnBtn_TryAgainRouterTransfer());
        }
    }
}
