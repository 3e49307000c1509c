using System.Windows;
using System.Windows.Input;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;

namespace WizAccessErrorNS.PageResult
{
    /// <summary>
    /// View model of the result page: the diagnosis of the LAN and of the WLAN adapter, each with
    /// the command that opens its solution (parameter "LAN" or "WLAN").
    /// </summary>
    public class VMPageResult : VMPageBase
    {
        public VMLPageResult vml { get { return GetVML<VMLPageResult>(); } }

        public static readonly RoutedCommand CMDSolveProblem = new RoutedCommand("CMDSolveProblem", typeof(VMPageResult));
        public CommandBinding BindingCMDSolveProblem { get; private set; }

        public MViewType<string> ResultText { get; set; }
        public MViewType<string> LANErrorCode { get; set; }
        public MViewType<string> LANErrorMessage { get; set; }
        public MViewType<Visibility> LANVisibility { get; set; }
        public MViewType<bool> LANSolveEnabled { get; set; }
        public MViewType<string> WLANErrorCode { get; set; }
        public MViewType<string> WLANErrorMessage { get; set; }
        public MViewType<Visibility> WLANVisibility { get; set; }
        public MViewType<bool> WLANSolveEnabled { get; set; }

        public VMPageResult()
        {
            ResultText = new MViewType<string>();
            LANErrorCode = new MViewType<string>();
            LANErrorMessage = new MViewType<string>();
            LANVisibility = new MViewType<Visibility>(Visibility.Collapsed);
            LANSolveEnabled = new MViewType<bool>(false);
            WLANErrorCode = new MViewType<string>();
            WLANErrorMessage = new MViewType<string>();
            WLANVisibility = new MViewType<Visibility>(Visibility.Collapsed);
            WLANSolveEnabled = new MViewType<bool>(false);
            BindingCMDSolveProblem = new CommandBinding(CMDSolveProblem);
            BindingCMDSolveProblem.Executed += new ExecutedRoutedEventHandler(BindingCMDSolveProblem_Executed);
        }

        private void BindingCMDSolveProblem_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
            {
                vml.SolveProblem("WLAN".Equals(e.Parameter));
            }
        }
    }
}
