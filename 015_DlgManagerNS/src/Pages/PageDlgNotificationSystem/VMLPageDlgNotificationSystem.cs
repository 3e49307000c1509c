/*
 * Page logic for the notification page. It subscribes to the NotificationSystemManager taken from
 * the dialog parameter and copies each changed notification set into the view model's collections
 * and display values. It passes the user's clicks and closes back to that manager. The page
 * lifecycle overrides each forward to the matching PageCalledOn method, passing this page.
 */
using System.Collections.Generic;
using System.Windows;
using MCommon;
using MVShared.MView.BaseClasses;
using MVShared.Model;
using NotificationSystem;

namespace DlgManagerNS.Pages.PageDlgNotificationSystem
{
    public class VMLPageDlgNotificationSystem : VMLPageBase
    {
        #region Properties

        public DlgNotificationSystemParameter param { get { return base.GetParam<DlgNotificationSystemParameter>(); } }


        public VMPageDlgNotificationSystem vm { get { return base.GetVM<VMPageDlgNotificationSystem>(); } }

        #endregion

        ModelMain _modelMain;
        ITAHMAppModelMain _lorravexAppModelMain;

        #region Private Methods

        /// <summary>
        /// Runs on every NotifDataChanged and ignores null args. HandleEmptyMessagesAndNotification
        /// must run after both display steps, because it reads the counts they leave and overrides
        /// the collapsed expander that DisplayNetworkNotifications sets when there are no messages.
        /// </summary>
        private void notificationManager_NotifDataChanged(object sender, NotifDataChangedEventArgs e)
        {
            if( e == null) { return;};


            DisplayNotifications(e.VisibleNotification);
            DisplayNetworkNotifications(e.VisibleNetworkNotifications);

            HandleEmptyMessagesAndNotification();
        }

        /// <summary>
        /// Acts only when both collections are empty: the expander is shown but closed, with a
        /// fixed header. Example: a null notification plus an empty list first leave "0
        /// Netzwerkhinweise" and a collapsed expander, and this step then replaces both.
        /// </summary>
        private void HandleEmptyMessagesAndNotification()
        {
            if(vm.Messages.Count == 0 && vm.Notifications.Count == 0)
            {
                vm.MessagesExpanderHeaderString.Value = "Keine Netzwerkhinweise";
                vm.MessagesIsExpanded.Value = false;
                vm.MessagesExpanderVisibility.Value = Visibility.Visible;
            }
        }

        /// <summary>
        /// Rebuilds Messages from scratch and sums each entry's Count for the header, so the number
        /// can exceed the row count. Entries with Count 3 and 2 give two rows under "5
        /// Netzwerkhinweise", with the expander visible and opened. A null or empty list gives "0
        /// Netzwerkhinweise" and a collapsed expander.
        /// </summary>
        private void DisplayNetworkNotifications(List<VMDNetworkNotification> networkNotifs)
        {
            int count = 0;
            vm.Messages.Clear();

            if (networkNotifs != null)
            {
                foreach (var message in networkNotifs)
                {
                    count += message.Count;

                    vm.Messages.Add(message);
                }
            }

            vm.MessagesExpanderHeaderString.Value = count + " Netzwerkhinweise";

            if (vm.Messages == null || vm.Messages.Count == 0)
            {
                vm.MessagesExpanderVisibility.Value = Visibility.Collapsed;
            }
            else
            {
                vm.MessagesExpanderVisibility.Value = Visibility.Visible;
                vm.MessagesIsExpanded.Value = true;
            }
        }

        /// <summary>
        /// At most one notification is shown at a time. The do-not-show-again flag is cleared on
        /// every update, so a checkbox choice made for an earlier notification is not passed on
        /// when the next one is closed.
        /// </summary>
        private void DisplayNotifications(Notification notif)
        {
            vm.Notifications.Clear();
            vm.ResetDoNotShowAgainFlag();

            if (notif == null)
            {
                vm.NotificationsVisibility.Value = Visibility.Collapsed;
                return;
            }

            vm.Notifications.Add(notif);
            vm.NotificationsVisibility.Value = Visibility.Visible;
        }

        #endregion
        #region Interface

        /// <summary>
        /// Each of these methods reads the manager from param at call time and forwards one user
        /// action to it unchanged.
        /// </summary>
        internal void MessagesDeleted()
        {
            var provider = this.param.NotificationSystemManager;
            provider.NetworkNotifDeleted();
        }

        internal void OpenMessageConfig()
        {
            var provider = this.param.NotificationSystemManager;
            provider.NotificationOptionsClicked();
        }

        internal void MessageClicked(VMDNetworkNotification message)
        {
            var provider = this.param.NotificationSystemManager;
            provider.NetworkNotifClicked(message);
        }

        internal void NotifClicked(Notification notif)
        {
            var provider = this.param.NotificationSystemManager;
            provider.NotifClicked(notif);
        }

        internal void NotifClosed(Notification notif, bool doNotShowAgain)
        {
            var provider = this.param.NotificationSystemManager;
            provider.NotifClosed(notif, doNotShowAgain);
        }

        #endregion

        #region MVVM Members

        /// <summary>
        /// Fetches the application's model objects by casting Application.Current to
        /// ITAHMAppModelMain, before the base initialisation and PageCalledOnInitPage run.
        /// </summary>
        public override void OnInitPage()
        {
            _lorravexAppModelMain = System.Windows.Application.Current as ITAHMAppModelMain;
            _modelMain = _lorravexAppModelMain.GetModelMain();

            base.OnInitPage();

            PageCalledOnInitPage(this);
        }

        /// <summary>
        /// The manager's NotifDataChanged is subscribed here, when the page becomes active, not at
        /// initialisation. The return value comes from PageCalledOnSetActive.
        /// </summary>
        public override bool OnSetActive()
        {
            var provider = this.param.NotificationSystemManager;
            provider.NotifDataChanged += notificationManager_NotifDataChanged;

            return PageCalledOnSetActive(this);
        }

        public override void OnShowPage()
        {
            PageCalledOnShowPage(this);
        }

        public override bool OnKillActive()
        {
            return PageCalledOnKillActive(this);
        }

        public override void OnHidePage()
        {
            PageCalledOnHidePage(this);
        }

        public override void OnCleanupPage()
        {
            PageCalledOnCleanupPage(this);
        }

        public override bool OnQueryIsModified()
        {
            return PageCalledOnQueryIsModified(this);
        }

        public override bool OnQueryCancel()
        {
            return PageCalledOnQueryCancel(this);
        }

        public override void OnCancel()
        {
            PageCalledOnCancel(this);
        }

        public override bool OnApply()
        {
            return PageCalledOnApply(this);
        }

        public override void OnOK()
        {
            PageCalledOnOK(this);
        }

        public override bool OnNext()
        {
            return PageCalledOnNext(this);
        }

        public override bool OnBack()
        {
            return PageCalledOnBack(this);
        }

        public override bool OnFinish()
        {
            return PageCalledOnFinish(this);
        }
        #endregion
    }
}
