/*
 * View model for the MiniNM page. It exposes bindable connection values and two bandwidth control
 * managers, and routes user actions to the page logic returned by vml. Each command pairs a static
 * RoutedCommand with a per-instance CommandBinding whose handler calls a single vml method. Clicks
 * on either bandwidth control end in vml.ShowStatistics.
 */
using System;
using System.Windows.Input;
using DlgManagerNS.Shared.MView;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.BaseClasses;
using System.Windows;
using MVShared.MView.Helper;
using MVShared.View.Controls;
using Welvetro.CommonUtils;
using MVShared.View.Helper;
using System.Windows.Media;

namespace DlgManagerNS.Pages.PageDlgMiniNM
{

    public class VMPageDlgMiniNM : VMPageBase
    {
        #region properties

        /// <summary>
        /// Resolved through the base class on each access rather than stored in a field. param is
        /// in turn read through vml.
        /// </summary>
        public VMLPageDlgMiniNM vml { get { return base.GetVML<VMLPageDlgMiniNM>(); } }

        public DlgMiniNMParameter param { get { return vml.GetParam<DlgMiniNMParameter>(); } }

        #endregion


        #region Commands

        /// <summary>
        /// The RoutedCommand objects are static and shared by every instance. Only the
        /// CommandBinding created in the constructor ties a command to this instance's handler.
        /// </summary>
        public static readonly RoutedCommand CMDStartInet = new RoutedCommand("CMDStartInet", typeof(VMPageDlgMiniNM));

        public CommandBinding BindingCMDStartInet { get; private set; }

        private void BindingCMDStartInet_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.StartInet();
        }

        public static readonly RoutedCommand CMDDisconnectInet = new RoutedCommand("CMDDisconnectInet", typeof(VMPageDlgMiniNM));

        public CommandBinding BindingCMDDisconnectInet { get; private set; }

        private void BindingCMDDisconnectInet_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.DisconnectInet();
        }

        public static readonly RoutedCommand CMDOpenNM = new RoutedCommand("CMDOpenNM", typeof(VMPageDlgMiniNM));

        public CommandBinding BindingCMDOpenNM { get; private set; }

        private void BindingCMDOpenNM_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OpenNM();
        }

        public static readonly RoutedCommand CMDOpenSettings = new RoutedCommand("CMDOpenSettings", typeof(VMPageDlgMiniNM));

        public CommandBinding BindingCMDOpenSettings { get; private set; }

        private void BindingCMDOpenSettings_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OpenSettings();
        }

        public static readonly RoutedCommand CMDCloseMiniNM = new RoutedCommand("CMDCloseMiniNM", typeof(VMPageDlgMiniNM));

        public CommandBinding BindingCMDCloseMiniNM { get; private set; }

        private void BindingCMDCloseMiniNM_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.CloseMiniNM();
        }

        public static readonly RoutedCommand CMDSwitchToMainView = new RoutedCommand("CMDSwitchToMainView", typeof(VMPageDlgMiniNM));

        public CommandBinding BindingCMDSwitchToMainView { get; private set; }

        private void BindingCMDSwitchToMainView_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.CMDSwitchToMainView();
        }

        #endregion
        #region viewmodel properties

        /// <summary>
        /// Each value is wrapped in MViewType and initialised in the constructor. Apart from
        /// OnlineDuration, nothing in this class changes them afterwards.
        /// </summary>
        public MViewType<ImageSource> CurrentInetConnImage { get; set; }
        public MViewType<string> CurrentInetConnName { get; set; }
        public MViewType<string> OnlineDuration { get; set; }

        /// <summary>
        /// The percentages are uint and start at 0, and the bit-value strings start as "0 kBit/s",
        /// so the view shows a zero rate until real values are written.
        /// </summary>
        public MViewType<uint> CurrentInetConnDownloadPercentage { get; set; }
        public MViewType<uint> CurrentInetConnUploadPercentage { get; set; }
        public MViewType<string> CurrentInetConnDownloadBitValue { get; set; }
        public MViewType<string> CurrentInetConnUploadBitValue { get; set; }

        public MViewType<bool> IsPopupDlgWarningOpen { get; set; }

        /// <summary>
        /// One manager per direction. Both raise ControlClicked, which the constructor routes to
        /// ShowStatistics.
        /// </summary>
        public BandwidthControlManager BwCtrlManagerDownload { get; set; }
        public BandwidthControlManager BwCtrlManagerUpload { get; set; }

        #endregion

        public VMPageDlgMiniNM()
        {
            this.CurrentInetConnImage = new MViewType<ImageSource>(null);
            this.CurrentInetConnName = new MViewType<string>(null);
            this.CurrentInetConnDownloadBitValue = new MViewType<string>("0 kBit/s");
            this.CurrentInetConnUploadBitValue = new MViewType<string>("0 kBit/s");
            this.CurrentInetConnDownloadPercentage = new MViewType<uint>(0);
            this.CurrentInetConnUploadPercentage = new MViewType<uint>(0);
            this.OnlineDuration = new MViewType<string>(null);

            this.IsPopupDlgWarningOpen = new MViewType<bool>(false);


            // A tracer built from a delegate with an empty body, shared by both bandwidth
            // managers.
            ITrace dbgTracer = TraceFactory.Create(delegate(String str, object[] args) { }).GetDebugTracer();


            // Dispatcher.CurrentDispatcher belongs to the thread running this constructor, and WPF
            // creates one if that thread has none. Both managers are therefore tied to whichever
            // thread builds the view model.
            BwCtrlManagerDownload = new BandwidthControlManager(System.Windows.Threading.Dispatcher.CurrentDispatcher, dbgTracer);
            BwCtrlManagerUpload = new BandwidthControlManager(System.Windows.Threading.Dispatcher.CurrentDispatcher, dbgTracer);

            BwCtrlManagerDownload.ControlClicked += BwCtrlManagerDownload_ControlClicked;
            BwCtrlManagerUpload.ControlClicked += BwCtrlManagerUpload_ControlClicked;

            // Each binding links a static command to this instance's handler. The bindings take
            // effect only once the view adds them to an element's CommandBindings.
            this.BindingCMDStartInet = new System.Windows.Input.CommandBinding(CMDStartInet, BindingCMDStartInet_Executed);
            this.BindingCMDDisconnectInet = new System.Windows.Input.CommandBinding(CMDDisconnectInet, BindingCMDDisconnectInet_Executed);
            this.BindingCMDOpenNM = new System.Windows.Input.CommandBinding(CMDOpenNM, BindingCMDOpenNM_Executed);
            this.BindingCMDCloseMiniNM = new System.Windows.Input.CommandBinding(CMDCloseMiniNM, BindingCMDCloseMiniNM_Executed);
            this.BindingCMDOpenSettings = new System.Windows.Input.CommandBinding(CMDOpenSettings, BindingCMDOpenSettings_Executed);
            this.BindingCMDSwitchToMainView = new System.Windows.Input.CommandBinding(CMDSwitchToMainView, BindingCMDSwitchToMainView_Executed);

            // In the designer only, a sample connection name and one bandwidth entry of 200 are
            // filled in so the layout has content.
            if (HelperDesignTime.IsInDesignTime)
            {
                this.CurrentInetConnName.Value = "Design Time Connection";
                this.BwCtrlManagerDownload.AddEntry(200);
            }
        }

        /// <summary>
        /// Formats the time since onlineSince through DateTimeHelper and embeds it in a fixed text
        /// ending in " h". For example, helper text X gives "verbunden seit X h". When the helper
        /// returns null or empty, OnlineDuration keeps its previous value rather than being
        /// cleared.
        /// </summary>
        internal void UpdateOnlineDuration(DateTime? onlineSince)
        {
            string daysSinceOnline = DateTimeHelper.GetDatespanToNowAsString(onlineSince);

            if (!string.IsNullOrEmpty(daysSinceOnline))
            {
                OnlineDuration.Value = $"verbunden seit {daysSinceOnline} h";
            }
        }

        /// <summary>
        /// Upload and download clicks are handled identically: both open the statistics through
        /// vml.
        /// </summary>
        private void BwCtrlManagerUpload_ControlClicked(object sender, EventArgs e)
        {
            ShowStatistics();
        }

        private void BwCtrlManagerDownload_ControlClicked(object sender, EventArgs e)
        {
            ShowStatistics();
        }

        private void ShowStatistics()
        {
            vml.ShowStatistics();
        }

    }
}
