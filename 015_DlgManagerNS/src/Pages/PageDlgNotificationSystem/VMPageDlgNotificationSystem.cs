/*
 * View model for the notification page. It holds the shown notification and the network
 * notification list as observable collections, plus visibility, expansion and header values that
 * the page logic writes. User actions arrive as routed commands whose handlers check their
 * parameter and pass it to vml. The do-not-show-again checkbox state is kept in a private flag,
 * read when an important notification is closed and cleared by ResetDoNotShowAgainFlag.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using DlgManagerNS.Shared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.Model;
using NotificationSystem;

namespace DlgManagerNS.Pages.PageDlgNotificationSystem
{
    public class VMPageDlgNotificationSystem : VMPageBase
    {
        #region PropertiesProperties


        /// <summary>
        /// Resolved through the base class on each access. param is read through vml in turn.
        /// </summary>
        public VMLPageDlgNotificationSystem vml { get { return base.GetVML<VMLPageDlgNotificationSystem>(); } }

        public DlgNotificationSystemParameter param { get { return vml.GetParam<DlgNotificationSystemParameter>(); } }

        #endregion

        /// <summary>
        /// The last state sent by CMDDoNotShowNotificationAgain. It is false after construction and
        /// after each ResetDoNotShowAgainFlag.
        /// </summary>
        bool _is_doNotCheckAgain_checked;

        #region ViewModel properties

        /// <summary>
        /// Created empty in the constructor and refilled by VMLPageDlgNotificationSystem on each
        /// data change.
        /// </summary>
        public ObservableCollection<Notification> Notifications { get; set; }
        public ObservableCollection<VMDNetworkNotification> Messages { get; set; }


        /// <summary>
        /// Initial values are a collapsed notification area and a visible, open expander with
        /// header "TBD" until the first data change.
        /// </summary>
        public MViewType<Visibility> NotificationsVisibility { get; set; }
        public MViewType<bool> MessagesIsExpanded { get; set; }
        public MViewType<string> MessagesExpanderHeaderString { get; set; }
        public MViewType<Visibility> MessagesExpanderVisibility { get; set; }


        #endregion

        #region commands

        public static readonly RoutedCommand CMDClickMessage = new RoutedCommand("CMDClickMessage", typeof(VMPageDlgNotificationSystem));

        public CommandBinding BindingCMDClickMessage { get; private set; }

        /// <summary>
        /// Ignores a null parameter and any parameter that is not a VMDNetworkNotification.
        /// </summary>
        private void BindingCMDClickMessage_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter == null) { return; }

            VMDNetworkNotification message = e.Parameter as VMDNetworkNotification;

            if (message == null) { return; }

            vml.MessageClicked(message);
        }

        public static readonly RoutedCommand CMDClickNotification = new RoutedCommand("CMDClickNotification", typeof(VMPageDlgNotificationSystem));

        public CommandBinding BindingCMDClickNotification { get; private set; }

        /// <summary>
        /// Same guard as CMDClickMessage, applied to a Notification parameter.
        /// </summary>
        private void BindingCMDClickNotification_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter == null) { return; }

            Notification notif = e.Parameter as Notification;

            if (notif == null) { return; }

            vml.NotifClicked(notif);
        }

        public static readonly RoutedCommand CMDCloseMessages = new RoutedCommand("CMDCloseMessages", typeof(VMPageDlgNotificationSystem));

        public CommandBinding BindingCMDCloseMessages { get; private set; }

        private void BindingCMDCloseMessages_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.MessagesDeleted();
        }

        public static readonly RoutedCommand CMDCloseNotification = new RoutedCommand("CMDCloseNotification", typeof(VMPageDlgNotificationSystem));

        public CommandBinding BindingCMDCloseNotification { get; private set; }

        /// <summary>
        /// Only an ImportantMessage passes on the checkbox state; every other type is closed with
        /// false. Example: with the flag true, an ImportantMessage gives NotifClosed(notif, true),
        /// while another type gives NotifClosed(notif, false).
        /// </summary>
        private void BindingCMDCloseNotification_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter == null) { return; }

            Notification notif = e.Parameter as Notification;

            if (notif == null) { return; }

            if(notif.MessageType == NotificationType.ImportantMessage)
            {
                vml.NotifClosed(notif, _is_doNotCheckAgain_checked);
            }
            else
            {
                vml.NotifClosed(notif, false);
            }
        }

        public static readonly RoutedCommand CMDOpenMessagesConfig = new RoutedCommand("CMDOpenMessagesConfig", typeof(VMPageDlgNotificationSystem));

        public CommandBinding BindingCMDOpenMessagesConfig { get; private set; }

        private void BindingCMDOpenMessagesConfig_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            vml.OpenMessageConfig();
        }

        public static readonly RoutedCommand CMDDoNotShowNotificationAgain = new RoutedCommand("CMDDoNotShowNotificationAgain", typeof(VMPageDlgNotificationSystem));

        public CommandBinding BindingCMDDoNotShowNotificationAgain { get; private set; }

        /// <summary>
        /// Expects a boxed bool, and a null parameter returns early. Any other type makes the cast
        /// throw InvalidCastException, which is swallowed, so the flag keeps its previous value.
        /// </summary>
        private void BindingCMDDoNotShowNotificationAgain_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter == null) { return; }

            try
            {
                bool on = (bool)e.Parameter;

                _is_doNotCheckAgain_checked = on;
            }
            catch (Exception)
            {
            }
        }

        #endregion

        /// <summary>
        /// Each CommandBinding links a static command to this instance's handler. It has to be
        /// added to the view's CommandBindings to take effect.
        /// </summary>
        public VMPageDlgNotificationSystem()
        {
            Notifications = new ObservableCollection<Notification>();
            Messages = new ObservableCollection<VMDNetworkNotification>();

            NotificationsVisibility = new MViewType<Visibility>(Visibility.Collapsed);
            MessagesIsExpanded = new MViewType<bool>(true);
            MessagesExpanderHeaderString = new MViewType<string>("TBD");
            MessagesExpanderVisibility = new MViewType<Visibility>(Visibility.Visible);


            BindingCMDClickMessage = new CommandBinding(CMDClickMessage, BindingCMDClickMessage_Executed);
            BindingCMDClickNotification = new CommandBinding(CMDClickNotification, BindingCMDClickNotification_Executed);
            BindingCMDCloseMessages = new CommandBinding(CMDCloseMessages, BindingCMDCloseMessages_Executed);
            BindingCMDCloseNotification = new CommandBinding(CMDCloseNotification, BindingCMDCloseNotification_Executed);
            BindingCMDOpenMessagesConfig = new CommandBinding(CMDOpenMessagesConfig, BindingCMDOpenMessagesConfig_Executed);
            BindingCMDDoNotShowNotificationAgain = new CommandBinding(CMDDoNotShowNotificationAgain, BindingCMDDoNotShowNotificationAgain_Executed);
        }

        /// <summary>
        /// Called by the page logic at the start of every notification update.
        /// </summary>
        internal void ResetDoNotShowAgainFlag()
        {
            _is_doNotCheckAgain_checked = false;
        }
    }
}
