/*
 * View model for the offline state of the mini network-manager page. Each routed command is static
 * and shared across instances. The constructor creates one CommandBinding per command for this
 * instance, and each handler forwards directly to the matching method on the logic object reached
 * through vml. The three MViewType properties carry the online-state text, the online-state image
 * and whether a warning popup is open. SetStateOffline and SetStateYellow overwrite the text and
 * the image together.
 */
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Helper;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace DlgManagerNS.Pages.PageDlgMiniNM
{
    public class VMPageDlgMiniNMOffline : VMPageBase
    {

        #region Public Properties
        /// <summary>
        /// Looked up through GetVML on every read; nothing is cached here.
        /// </summary>
        public VMLPageDlgMiniNMOffline vml
        {
            get
            {
                return GetVML<VMLPageDlgMiniNMOffline>();
            }
        }
        /// <summary>
        /// Reads through vml with no null check, so it throws if no logic object is attached.
        /// </summary>
        public DlgMiniNMParameter param
        {
            get
            {
                return vml.GetParam<DlgMiniNMParameter>();
            }
        }
        #region Commands
        /// <summary>
        /// let the user create a new connection
        /// </summary>
        public static readonly RoutedCommand CMDNewConnection = new RoutedCommand("CMDNewConnection", typeof(VMPageDlgMiniNMOffline));
        public CommandBinding BindingCMDNewConnection { get; private set; }



        private void BindingCMDNewConnection_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Unlike the edit page's handler, none of these handlers checks vml for null, so
            // executing any command before a logic object is attached throws
            // NullReferenceException.
            vml.NewConnection();
        }

        /// <summary>
        /// start the wizard to create or change the connection account.
        /// </summary>
        public static readonly RoutedCommand CMDStartWizAcc = new RoutedCommand("CMDStartWizAcc", typeof(VMPageDlgMiniNMOffline));
        public CommandBinding BindingCMDStartWizAcc { get; private set; }



        private void BindingCMDStartWizAcc_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.StartWizAcc();
        }

        /// <summary>
        /// opens the network manager
        /// </summary>
        public static readonly RoutedCommand CMDOpenNM = new RoutedCommand("CMDOpenNM", typeof(VMPageDlgMiniNMOffline));
        public CommandBinding BindingCMDOpenNM { get; private set; }

        private void BindingCMDOpenNM_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OpenNM();
        }

        /// <summary>
        /// opens the settings menue 
        /// </summary>
        public static readonly RoutedCommand CMDOpenSettings = new RoutedCommand("CMDOpenSettings", typeof(VMPageDlgMiniNMOffline));
        public CommandBinding BindingCMDOpenSettings { get; private set; }
        private void BindingCMDOpenSettings_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OpenSettings();
        }

        /// <summary>
        /// closes the MiniNM
        /// </summary>
        public static readonly RoutedCommand CMDCloseMiniNM = new RoutedCommand("CMDCloseMiniNM", typeof(VMPageDlgMiniNMOffline));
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

        public MViewType<string> OnlineStateText { get; set; }
        public MViewType<ImageSource> OnlineStateImage { get; set; }
        /// <summary>
        /// Starts false; nothing in this class changes it, so the view and the logic object drive
        /// it.
        /// </summary>
        public MViewType<bool> IsPopupDlgWarningOpen { get; set; }



        #endregion

        #endregion Public Properties
        #region Construction

        public VMPageDlgMiniNMOffline()
        {
            OnlineStateText = new MViewType<string>("");
            OnlineStateImage = new MViewType<ImageSource>(null);
            IsPopupDlgWarningOpen = new MViewType<bool>(false);


            // Each binding receives its Executed handler through the constructor. The bindings are
            // assigned here so they already exist when a view passes them to CommandBindings.Add;
            // a view that read them before construction finished would get null.
            BindingCMDNewConnection = new CommandBinding(CMDNewConnection, BindingCMDNewConnection_Executed);
            BindingCMDStartWizAcc = new CommandBinding(CMDStartWizAcc, BindingCMDStartWizAcc_Executed);
            BindingCMDOpenNM = new CommandBinding(CMDOpenNM, BindingCMDOpenNM_Executed);
            BindingCMDCloseMiniNM = new CommandBinding(CMDCloseMiniNM, BindingCMDCloseMiniNM_Executed);
            BindingCMDOpenSettings = new CommandBinding(CMDOpenSettings, BindingCMDOpenSettings_Executed);
            BindingCMDSwitchToMainView = new CommandBinding(CMDSwitchToMainView, BindingCMDSwitchToMainView_Executed);

            bool IsDesignTime = MVShared.MView.Helper.HelperDesignTime.IsInDesignTime;


        }
        /// <summary>
        /// makes changes to view elements when offline status was detected
        /// </summary>
        /// 
        public void SetStateOffline()
        {
            // Image and text are always set as a pair, so the icon and the message shown cannot
            // disagree; the image comes from the static GetImageFromEnum rather than a loader
            // instance.
            OnlineStateImage.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.CANCEL_SMALL);
            OnlineStateText.Value = "Keine Internetverbindung hergestellt!";
        }
        public void SetStateYellow()
        {
            // The intermediate state while the online status is still being detected, set the same
            // way as the offline pair.
            OnlineStateImage.Value = ImageLoaderExt.GetImageFromEnum(ImagesEnum.BALL_YELLOW_SMALL);
            OnlineStateText.Value = "Onlinestatus in Erkennung...";

        }

        #endregion Construction

    }
}
