using System.Collections.ObjectModel;
using System.Windows.Input;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS.Pages.PageConnNew
{
    /// <summary>
    /// View model of the connection-suggestion page: the suggestions found by the analysis and the
    /// one the user picks. Next (or a double click) hands the pick to the page manager.
    /// </summary>
    public class VMPageConnNew : VMPageBaseEx<VMLPageConnNew, WizConnectionParameter>
    {
        public ObservableCollection<MViewType<VMDConnectionNew>> ConnectionNew { get; set; }

        private MViewType<VMDConnectionNew> _selectedConnectionNew;

        /// <summary>
        /// The chosen suggestion; choosing one stores the matching command in the wizard
        /// parameter, where the page manager reads it for the next page.
        /// </summary>
        public MViewType<VMDConnectionNew> SelectedConnectionNew
        {
            get { return _selectedConnectionNew; }
            set
            {
                _selectedConnectionNew = value;
                SetConnNewCMDType(value != null ? value.Value : null);
            }
        }

        public static readonly RoutedCommand CMDPCAnalyseAgain = new RoutedCommand("PCAnalyseAgain", typeof(VMPageConnNew));
        public static readonly RoutedCommand CMDConnNewManual = new RoutedCommand("ConnNewManual", typeof(VMPageConnNew));
        public static readonly RoutedCommand CMDConnNewSelected = new RoutedCommand("ConnNewSelected", typeof(VMPageConnNew));

        public CommandBinding BindingCMDPCAnalyseAgain { get; private set; }
        public CommandBinding BindingCMDConnNewManual { get; private set; }
        public CommandBinding BindingCMDConnNewSelected { get; private set; }

        public VMPageConnNew()
        {
            ConnectionNew = new ObservableCollection<MViewType<VMDConnectionNew>>();
            BindingCMDPCAnalyseAgain = new CommandBinding(CMDPCAnalyseAgain, HandleExecutedPCAnalyseAgain);
            BindingCMDConnNewManual = new CommandBinding(CMDConnNewManual, HandleExecutedConnNewManual);
            BindingCMDConnNewSelected = new CommandBinding(CMDConnNewSelected, HandleExecutedConnNewSelected);
        }

        private void SetConnNewCMDType(VMDConnectionNew item)
        {
            WizConnectionParameter p = param;
            if (p == null)
            {
                return;
            }
            PageConnNewCMDType cmd = PageConnNewCMDType.undefined;
            if (item != null)
            {
                switch (item.Type)
                {
                    case VMConnectionNewType.WLAN: cmd = PageConnNewCMDType.WLAN; break;
                    case VMConnectionNewType.WLANWithWPS:
                        cmd = PageConnNewCMDType.WWLANWithWPS;
                        p.pageConnNewWLANWPSCount = item.WlansWithWPSCount;
                        p.pageConnNewWLANWPSDeviceParameter = item.WlanWithWPS;
                        break;
                    case VMConnectionNewType.TalvoZoHS: cmd = PageConnNewCMDType.TalvoZoHS; break;
                    case VMConnectionNewType.ISDNModem: cmd = PageConnNewCMDType.ISDNModem; break;
                    case VMConnectionNewType.LANDSLPPPoE: cmd = PageConnNewCMDType.LANDSL; break;
                    case VMConnectionNewType.LANDSLRouter: cmd = PageConnNewCMDType.Router; break;
                    case VMConnectionNewType.AAKReadyRouter: cmd = PageConnNewCMDType.AAKReadyRouter; break;
                    case VMConnectionNewType.UnkownDefaultGW:
                        cmd = PageConnNewCMDType.UnknownDefaultGW;
                        p.pageConnNewUnknownDefaultGW = item.UnkownDefaultGWIP;
                        break;
                }
            }
            p.pageConnNewCMDType = cmd;
        }

        private void HandleExecutedPCAnalyseAgain(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
            {
                vml.OnCMDPCAnalyseAgain();
            }
        }

        private void HandleExecutedConnNewManual(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null && vml._PM != null)
            {
                param.pageConnNewCMDType = PageConnNewCMDType.AskConnNewManual;
                vml._PM.OnRealizePageCMDDirectNavig(vml);
            }
        }

        /// <summary>
        /// Goes on with the chosen suggestion (double click on the list).
        /// </summary>
        private void HandleExecutedConnNewSelected(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null && vml._PM != null && param.pageConnNewCMDType != PageConnNewCMDType.undefined)
            {
                vml._PM.OnRealizePageCMDDirectNavig(vml);
            }
        }
    }
}
