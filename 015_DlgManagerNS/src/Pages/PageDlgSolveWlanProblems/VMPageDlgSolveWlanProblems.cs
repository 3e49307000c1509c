/*
 * Exposes three routed commands to the page view, each with its own CommandBinding and a
 * Visibility value that starts as Collapsed. When a command runs, its handler forwards to the
 * method of the same name on the page's view model layer, provided one is found. The vml and param
 * accessors look the layer up anew each time instead of caching it.
 */
#region Using
using System.Windows;
using System.Windows.Input;

using MVShared.MView.DatabindingHelper;
using DlgManagerNS.Shared.MView;
using MVShared.MView.BaseClasses;
#endregion //Using

namespace DlgManagerNS.Pages.PageDlgSolveWlanProblems
{
    public class VMPageDlgSolveWlanProblems : VMPageBase
    {
        #region ViewModel-Access
        public VMLPageDlgSolveWlanProblems vml { get { return base.GetVML<VMLPageDlgSolveWlanProblems>(); } }
        /// <summary>
        /// Goes through vml, so it throws when no view model layer is attached.
        /// </summary>
        public DlgSolveWlanProblemsParameter param { get { return vml.GetParam<DlgSolveWlanProblemsParameter>(); } }
        #endregion // ViewModel-Access

        #region Command-Prototyp
        public static readonly RoutedCommand CMDLinkWlanSuppKB918997 = new RoutedCommand("CMDLinkWlanSuppKB918997", typeof(VMPageDlgSolveWlanProblems));
        public CommandBinding BindingCMDLinkWlanSuppKB918997 { get; private set; }
        /// <summary>
        /// Does nothing when the view model layer cannot be found; the other two handlers follow
        /// the same check.
        /// </summary>
        private void BindingCMDLinkWlanSuppKB918997_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
            {
                vml.BindingCMDLinkWlanSuppKB918997_Executed();
            }
        }

        public static readonly RoutedCommand CMDLinkWPA2FixKB917021 = new RoutedCommand("CMDLinkWPA2FixKB917021", typeof(VMPageDlgSolveWlanProblems));
        public CommandBinding BindingCMDLinkWPA2FixKB917021 { get; private set; }
        private void BindingCMDLinkWPA2FixKB917021_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
            {
                vml.BindingCMDLinkWPA2FixKB917021_Executed();
            }
        }

        public static readonly RoutedCommand CMDStartWZCService = new RoutedCommand("CMDStartWZCService", typeof(VMPageDlgSolveWlanProblems));
        public CommandBinding BindingCMDStartWZCService { get; private set; }
        private void BindingCMDStartWZCService_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml != null)
            {
                vml.BindingCMDStartWZCService_Executed();
            }
        }
        #endregion // Command-Prototyp

        #region public fields with View-Bindings
        /// <summary>
        /// All three start as Collapsed, and this class never changes them, so any other value has
        /// to be set from outside through the public setters.
        /// </summary>
        public MViewType<Visibility> CMDLinkWlanSuppKB918997Visibility { get; set; }
        public MViewType<Visibility> CMDLinkWPA2FixKB917021Visibility { get; set; }
        public MViewType<Visibility> CMDStartWZCServiceVisibility { get; set; }
        #endregion // public fields

        #region constructor
        /// <summary>
        /// The bindings have private setters and are assigned only here, each one paired with its
        /// Executed handler and its Collapsed visibility value.
        /// </summary>
        public VMPageDlgSolveWlanProblems()
            : base()
        {
            CMDLinkWlanSuppKB918997Visibility = new MViewType<Visibility>(Visibility.Collapsed);
            BindingCMDLinkWlanSuppKB918997 = new CommandBinding(VMPageDlgSolveWlanProblems.CMDLinkWlanSuppKB918997);
            this.BindingCMDLinkWlanSuppKB918997.Executed += new ExecutedRoutedEventHandler(BindingCMDLinkWlanSuppKB918997_Executed);

            CMDLinkWPA2FixKB917021Visibility = new MViewType<Visibility>(Visibility.Collapsed);
            BindingCMDLinkWPA2FixKB917021 = new CommandBinding(VMPageDlgSolveWlanProblems.CMDLinkWPA2FixKB917021);
            this.BindingCMDLinkWPA2FixKB917021.Executed += new ExecutedRoutedEventHandler(BindingCMDLinkWPA2FixKB917021_Executed);

            CMDStartWZCServiceVisibility = new MViewType<Visibility>(Visibility.Collapsed);
            BindingCMDStartWZCService = new CommandBinding(VMPageDlgSolveWlanProblems.CMDStartWZCService);
            this.BindingCMDStartWZCService.Executed += new ExecutedRoutedEventHandler(BindingCMDStartWZCService_Executed);

            if (MVShared.MView.Helper.HelperDesignTime.IsInDesignTime)
            {
            }
        }
        #endregion // constructor
    }
}
