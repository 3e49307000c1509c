/*
 * Holds the channel choice for the WLAN channel page and keeps it mutually exclusive with the
 * option to reset the router to defaults. Picking a channel while the reset option is on asks the
 * user which of the two to keep, and both change handlers switch the Next button on the logic
 * object.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using WizConnectionNS.Shared.MView;
using MVShared.View.Helper;
using MVShared.View.Controls;
using MVShared.MView.BaseClasses;
using MVShared.MView;
using System.Threading;
using System.Windows.Threading;
using MVShared.MView.DatabindingHelper;
using DlgManagerNS;

namespace WizConnectionNS.Pages.PageCnfWLANChannel
{
    #region ---PUBLIC CLASSES==============================

    public class VMPageCnfWLANChannel : VMPageBaseEx<VMLPageCnfWLANChannel, WizConnectionParameter>
    {
        /// <summary>
        /// An empty string means no channel is chosen, and the change handler treats it as neutral.
        /// </summary>
        public MViewType<string> SelectedWlanChannel { get; set; }
        public CustomCommandTarget CCTWlanChannelChanged { get; private set; }
        public MViewType<VMDGHzMode?> GHzMode { get; set; }
        public CustomObservableCollection<int> ConnectedWlanChannels { get; set; }
        public CustomObservableCollection<MVShared.View.Controls.VMDChannelCoverageItem> ChannelCoverageItems { get; set; }
        public MViewType<bool> ResetRouter { get; set; }
        public MViewType<string> ConnectedWlanChannels4TextBlock { get; set; }


        public VMPageCnfWLANChannel()
        {
            GHzMode = new MViewType<VMDGHzMode?>((VMDGHzMode?)null);
            ConnectedWlanChannels = new CustomObservableCollection<int>();
            ChannelCoverageItems = new CustomObservableCollection<MVShared.View.Controls.VMDChannelCoverageItem>();
            ConnectedWlanChannels4TextBlock = new MViewType<string>("");

            SelectedWlanChannel = new MViewType<string>("");
            SelectedWlanChannel.PropertyChanged += new PropertyChangedEventHandler(SelectedWlanChannel_PropertyChanged);

            CCTWlanChannelChanged = new CustomCommandTarget();
            CCTWlanChannelChanged.Executed += new CustomMenuItemEventHandler(CCTWlanChannelChanged_Executed);
            ResetRouter = new MViewType<bool>(false);
            ResetRouter.PropertyChanged += new PropertyChangedEventHandler(ResetRouter_PropertyChanged);
        }

        private void SelectedWlanChannel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Empty values come from clearing the selection, including the deferred clear below,
            // so they end the handler without touching the buttons.
            if (string.IsNullOrEmpty(SelectedWlanChannel.Value))
                return;

            if (ResetRouter.Value)
            {
                // Yes turns the reset option off and keeps the channel; No keeps the reset option
                // and discards the channel.
                if (ShowInputWhileResetMessage() == true)
                {
                    System.Windows.Threading.Dispatcher dispatch = System.Windows.Threading.Dispatcher.CurrentDispatcher;
                    // Posted to the dispatcher at Render priority so the value changes after the
                    // current change notification has finished, not inside it; Next is activated
                    // after the reset is cleared, so it stays on even if that change deactivates
                    // it.
                    dispatch.BeginInvoke((ThreadStart)delegate()
                    {
                        ResetRouter.Value = false;
                        vml.ActivateNextButton();
                    }, DispatcherPriority.Render);
                }
                else
                {   // "Den Router auf Standard zurückstellen" soll weiterhin an bleiben.
                    System.Windows.Threading.Dispatcher dispatch = System.Windows.Threading.Dispatcher.CurrentDispatcher;
                    dispatch.BeginInvoke((ThreadStart)delegate()
                    {                      
                        SelectedWlanChannel.Value = "";
                    }, DispatcherPriority.Render);
                }

            }
            else
                vml.ActivateNextButton();
        }

        private void ResetRouter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Turning the reset option on clears the channel and enables Next; turning it off
            // disables Next until a channel is picked.
            if (ResetRouter.Value)
            {
                SelectedWlanChannel.Value = "";
                vml.ActivateNextButton();
            }
            else
                vml.DeactivateNextButton();
        }

        private void CCTWlanChannelChanged_Executed(object sender, object parameter)
        {
            // Concatenating with an empty string turns any parameter into text, so a boxed 11
            // becomes "11"; a null parameter becomes "", which the change handler ignores.
            SelectedWlanChannel.Value = parameter + "";
        }
        
        private bool ShowInputWhileResetMessage()
        {
            // Owned by the page manager's window; Yes maps to true and No to false.
            MessageBoxResult result = DlgManagerNS.MessageBox.Show(base.vml._PM.wndOwnable,
                "Netzmanager", "Um den Kanal manuell festzulegen, muss die Option \"Den Router auf Standard zurückstellen\" deaktiviert werden.\n Soll diese Option jetzt deaktiviert werden?",
                MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
                return true;
            else
                return false;
        }
    }
    #endregion
}
