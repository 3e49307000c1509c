/*
 * Contracts for a notification system, split by the side that calls them. INSManager4View is
 * called by the notification view and raises NotifDataChanged. IAppX4NSManager is how the manager
 * calls back into the application when notifications are clicked. INSManager4AppX lets the
 * application set up the queue and GUI, add notifications, show, hide or close the display, and
 * drive push notifications.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.TextFormatting;


namespace MVShared.Model
{
    #region Enums
    /// <summary>
    /// Selects which kind of network notification is meant: Device = 0, Share = 1 or Printer = 2.
    /// </summary>
    public enum VMDNetworkNotificationType
    {
        Device,
        Share,
        Printer
    }
    #endregion

    #region EventArgs
    /// <summary>
    /// Delegate for INSManager4View.NotifDataChanged, in the usual sender-plus-args event shape.
    /// </summary>
    public delegate void NotifDataChangedEventHandler(object sender, NotifDataChangedEventArgs args);
    #endregion

    #region Interfaces

    public interface INSManager4View
    {
        event NotifDataChangedEventHandler NotifDataChanged;

        void NetworkNotifDeleted();
        void NetworkNotifClicked(VMDNetworkNotification message);

        void NotifClicked(NotificationSystem.Notification notif);
        void NotifClosed(NotificationSystem.Notification notif, bool doNotShowAgain);
        void NotificationOptionsClicked();

        void DidHide();
        void MouseOver(bool bMouseOver);
    }

    public interface IAppX4NSManager
    {
        void InputHotSpotCredentialsClicked();
        void ConnectToHotSpotClicked();
        void ShowDevices(List<NotificationSystem.NetworkNotification> notifList);
        void ShowShares(List<NotificationSystem.NetworkNotification> notifList);
        void ShowPrinters(List<NotificationSystem.NetworkNotification> notifList);
        void StartInetClicked();
        void SELROLIAServicesNotificationClicked();
        void SELROLIAServiceAuthenticationFailedNotificationClicked(int wizConnectionStartMode);
        void SELROLIAServicesBAndwidthLoginFailedNotificationClicked();
        void NotificationOptionsClicked();
        void PushNotificationClicked(NotificationSystem.PushNotification pushNotif);
        void SELROLIAApollo_Volume_NotificationClicked(NotificationSystem.SELROLIAApollo_VolumeNotification noti);
    }

    public interface INSManager4AppX
    {
        /// <summary>
        /// This is where the manager receives its IAppX4NSManager target, through which click
        /// handling reaches the application.
        /// </summary>
        void InitializeQueue(IAppX4NSManager appx);
        void InitializeGUI();
        void AddNetworkNotification(NotificationSystem.NetworkNotification notif);
        void Hide();
        void Close();
        void ShowFromSystrayIcon();
        void AddSystemNotification(NotificationSystem.Notification notification);

        /// <summary>
        /// Start the Push system.
        /// </summary>
        /// <param name="cbPushinfoData">Needed if bStartPaused==false.</param>
        /// <param name="bStartPaused">Waits until next call of StartPushNotificationSystem().</param>
        void StartPushNotificationSystem(NotificationSystem.IPushinfoDataCallback cbPushinfoData, bool bStartPaused);

        /// <summary>
        /// Takes a plain bool, unlike IsINetAvailable, which returns bool?, so an unknown
        /// availability state cannot be passed here.
        /// </summary>
        void SignalINetAvailabilityChange(bool bOnline);

        /// <summary>
        /// ITAHMAppModelMain declares a method with the same name and parameters that returns bool;
        /// this one returns nothing.
        /// </summary>
        void StartPushNotificationUpdate(string newPushNotifVersion, string newIconsVersion);
    }

    #endregion
}
