/*
 * Decides which single notification and which grouped network notifications a notification dialog
 * shows, with the dialog running on its own STA thread. Calls from the application wait up to 200
 * ms for the queue to exist, then pass work to the queue manager. Queue events and view callbacks
 * pick the visible notification and whether the network panel is expanded. Three one-shot timers
 * handle the delay before the next notification, a notification's lifetime and the network panel's
 * lifetime; their callbacks run on pool threads, and all dialog updates go through
 * ShowHideOrSignalNotificationSystem onto the dialog's dispatcher. The DEBUG_OUT define keeps the
 * Debugout calls compiled in.
 */
#define DEBUG_OUT

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;

using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;

using System.Windows.Threading;

using NotificationSystem;
using DlgManagerNS;
using MVShared.Model;

namespace BELVOLIA
{
    /// <summary>
    /// Serves two sides: the application starts it, feeds it notifications and closes it, while the
    /// dialog reports clicks, closes and mouse hover back through the view interface.
    /// </summary>
    public class NotificationSystemManager : INSManager4AppX, INSManager4View
    {
        #region member variables
        // queue management
        private IAppX4NSManager         _appx                       = null;
        /// <summary>
        /// Created in InitializeNotificationQueue and set to null in CloseNotificationQueue. Other
        /// methods only touch it after _eventNotificationQueueInit is signalled, but the view
        /// callbacks and timer paths use it without that check.
        /// </summary>
        private INotificationQueueManager _notifQueueManager        = null;
        private object                  _lockQueueInitialization    = new object();

        // gui
        private DlgNotificationSystem   _dlgNotificationSystem      = null;
        /// <summary>
        /// Dedicated STA thread that owns the dialog and runs its dispatcher loop until the
        /// dispatcher shuts down.
        /// </summary>
        private Thread                  _wndThread                  = null;
        /// <summary>
        /// Dispatcher of _wndThread, captured when the dialog is created. Every call on
        /// _dlgNotificationSystem is marshalled through it, because the dialog may only be touched
        /// from its own thread.
        /// </summary>
        private Dispatcher              _dispatcher                 = null;    
        private object                  _lockGUIInitialization      = new object();
        
        // mouse over
        private bool                    _bMouseOver                 = false;
        
        // queue events
        private ManualResetEvent        _eventNotificationQueueInit = new ManualResetEvent(false);
        /// <summary>
        /// Set from inside the dispatcher once its loop processes work, so a true
        /// IsNotificationGUIInitialized means later BeginInvoke calls will actually run.
        /// </summary>
        private ManualResetEvent        _eventNotificationGUIInit   = new ManualResetEvent(false);
        /// <summary>
        /// Time when the last visible notification left the screen, measured from the start of the
        /// following notification's Delay. MinValue means none has been closed yet, so the first
        /// one shows without waiting.
        /// </summary>
        private DateTime                _dtLastShownNotifClosed     = DateTime.MinValue;
        
        // notification
        private Notification            _visibleNotif               = null;

        // timers
        private Timer                   _delayTimer                 = null;
        private object                  _lockDelayTimer             = new object();
        /// <summary>
        /// Remaining delays of 100 ms or less are treated as already elapsed, which avoids starting
        /// a timer for a near-zero wait.
        /// </summary>
        private TimeSpan                _delayTimerThreshold        = new TimeSpan(0, 0, 0, 0, 100);

        private Timer                   _notifCloseTimer            = null;
        private object                  _lockNotifCloseTimer        = new object();
        /// <summary>
        /// Set when a notification's lifetime ends while the mouse is over it and the notification
        /// extends its lifetime on hover. OnMouseLeave then closes it.
        /// </summary>
        private bool                    _notifCloseOnMouseLeave     = false;

        // network notification
        List<VMDNetworkNotification>    _networkNotif               = null;
        /// <summary>
        /// When true, the network panel is hidden and no network list is passed to the view. It
        /// starts out true when the queue is initialized.
        /// </summary>
        bool                            _bNetworkNotifCollapsed     = false;

        private Timer                   _networkNotifCloseTimer     = null;
        /// <summary>
        /// Each time the network panel expands, it stays for 10 seconds before collapsing, unless
        /// the mouse is over it then.
        /// </summary>
        private TimeSpan                _lifetimeNetworkNotif       = new TimeSpan(0, 0, 10); 
        private object                  _lockNetworkNotifCloseTimer = new object();
        /// <summary>
        /// Same deferral as _notifCloseOnMouseLeave, but for collapsing the network panel.
        /// </summary>
        private bool                    _networkNotifCloseOnMouseLeave = false;

        #endregion
        
        /// <summary>
        /// Does nothing; the object only becomes usable through InitializeQueue and then
        /// InitializeGUI.
        /// </summary>
        public NotificationSystemManager()
        {
        }

        // MARK: INSManager4AppX interface

        private static TimeSpan         _notificationQueueInitTimeout = new TimeSpan(0, 0, 0, 0, 200);
        /// <summary>
        /// Must run before InitializeGUI. GUI start-up immediately dequeues and reads network
        /// notifications from the queue manager, which does not exist until this call.
        /// </summary>
        public void InitializeQueue(IAppX4NSManager appx)
        {
            this._appx = appx;
            InitializeNotificationQueue();
        }

        public void InitializeGUI()
        {
            InitializeNotificationGUI();
        }

        /// <summary>
        /// Clears the application reference and stops every timer first, so no callback restarts a
        /// display while the queue and dialog are torn down. If the queue was never initialized,
        /// the queue close step blocks for up to 200 ms before giving up.
        /// </summary>
        public void Close()
        {
            this._appx = null;
            CloseAllTimers();
            CloseNotificationQueue();
            CloseNotificationGUI();
        }

        /// <summary>
        /// Forwards to the queue manager once the queue is ready. It gives up with only a debug
        /// message if the queue is not ready within the 200 ms wait.
        /// </summary>
        public void StartPushNotificationSystem(IPushinfoDataCallback cbPushinfoData, bool bStartPaused)
        {
            if (!WaitForNotificationQueueInitialized())
            {
                Debugout("Queue not initialized. Can't start the push notification system.");
                return;
            }
            _notifQueueManager.StartPushNotificationGenerator(cbPushinfoData, bStartPaused);
        }

        /// <summary>
        /// Can block the caller for up to 200 ms while the queue is missing. After that the
        /// notification is dropped, not kept for later.
        /// </summary>
        public void AddSystemNotification(Notification notification)
        {
            if (!WaitForNotificationQueueInitialized())
            {
                Debugout(string.Format("Can't add notification of type {0}, because the queue has not been initialized within the timeout interval! Discarding the notification.",
                                       notification.MessageType));
                return;
            }
            _notifQueueManager.EnqueueNotification(notification);
        }

        /// <summary>
        /// Same wait-or-drop rule as AddSystemNotification, but the item goes to the queue's
        /// separate network notification store.
        /// </summary>
        public void AddNetworkNotification(NetworkNotification notif)
        {
            if (!WaitForNotificationQueueInitialized())
            {
                Debugout(string.Format("Can't add network notification of type {0}, because the queue has not been initialized within the timeout interval! Discarding the notification.", 
                                       notif.MessageType));
                return;
            }
            _notifQueueManager.AddNetworkNotification(notif);
        }
        
        // MARK: INSManager4AppX interface
        
        public void Hide()
        {
            // The GUI check does not wait, so a Hide requested before the dispatcher loop runs is
            // ignored, not deferred.
            if (!IsNotificationGUIInitialized())
            {
                Debugout("GUI not initialized yet!");
                return;
            }

            // Marshalled because the dialog belongs to _wndThread; the call returns before the
            // dialog has hidden.
            DispatcherOperation op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate()
            {
                bool b = _dlgNotificationSystem.Hide();
            });
        }
        /// <summary>
        /// Expands the network panel and restarts its 10-second collapse timer even when there are
        /// no network notifications, then refreshes the dialog.
        /// </summary>
        public void ShowFromSystrayIcon()
        {
            if (!IsNotificationGUIInitialized())
            {
                Debugout("GUI not initialized yet!");
                return;
            }

            this._bNetworkNotifCollapsed    = false;
            StartNetwNotificationCloseTimer(_lifetimeNetworkNotif);

            ShowHideOrSignalNotificationSystem();
        }

        /// <summary>
        /// The queue is told about the change first. When going offline, a visible notification
        /// flagged HideOnOfflineTrans is then pulled back and the next one is shown, honouring the
        /// usual delay.
        /// </summary>
        public void SignalINetAvailabilityChange(bool bOnline)
        {
            if (!WaitForNotificationQueueInitialized())
            {
                Debugout("NS Queue not initialized yet.");
                return;
            }

            _notifQueueManager.SignalINetAvailabilityChange(bOnline);

            if (IsNotificationGUIInitialized() && !bOnline && null != _visibleNotif && _visibleNotif.HideOnOfflineTrans)
                HandleVisibleNotification(_visibleNotif, NotificationOperation.PullBack, false);
        }

        /// <summary>
        /// Queued push notifications and a visible one are pulled back before the update starts, so
        /// nothing left over from the previous push set stays on screen.
        /// </summary>
        public void StartPushNotificationUpdate(string newPushNotifVersion, string newIconsVersion)
        {
            if (!WaitForNotificationQueueInitialized())
            {
                Debugout("Queue not initialized. Can't start the push notification update.");
                return;
            }

            _notifQueueManager.PullBackAllPushNotifications();
            
            if (IsNotificationGUIInitialized() && null != _visibleNotif)
            {
                if (NotificationType.PushNotification == _visibleNotif.MessageType)
                    HandleVisibleNotification(_visibleNotif, NotificationOperation.PullBack, false);
            }
            
            _notifQueueManager.StartPushNotificationUpdate(newPushNotifVersion, newIconsVersion);
        }
        
        // MARK: INotificationQueueManager events

        private void _notifQueueManager_TopmostNotificationChanged(object sender, NotificationChangedEventArgs args)
        {
            // The queue may raise this event before the dispatcher loop runs; such changes are
            // picked up by the ShowNextNotification that GUI start-up performs.
            if (!IsNotificationGUIInitialized())
                return;

            if (null != args && null != args.Notif)
            {
                // change the notification only, if there is a new notification of higher prio
                if (null != _visibleNotif)
                {
                    // Reenqueue is checked first, so its threshold wins where both apply. Example:
                    // visible thresholds Reenqueue 3 and Delete 5; a new notification with
                    // QueuePrio 2 sends the visible one back into the queue, 4 closes it, and 6
                    // leaves it shown. In both cases the new top is shown at once, skipping the
                    // delay.
                    if (_visibleNotif.ReenqueuePrioThreshold >= args.Notif.QueuePrio)
                    { 
                        HandleVisibleNotification(_visibleNotif, NotificationOperation.Reenqueue, true);
                    }
                    else if (_visibleNotif.DeletePrioThreshold >= args.Notif.QueuePrio)
                    {
                        HandleVisibleNotification(_visibleNotif, NotificationOperation.Close, true);
                    }
                }
                else
                    ShowNextNotification(false);
            }
        }
        
        /// <summary>
        /// Rebuilds the network panel from the list in the event. A null args leaves the panel as
        /// it is.
        /// </summary>
        private void _notifQueueManager_NetworkNotificationChanged(object sender, NetworkNotificationChangedEventArgs args)
        {
            if (!IsNotificationGUIInitialized())
                return;

            if (null != args)
                ShowNetworkNotifications(args.NotifList);
        }

        // MARK: INSManager4View interface

        #region INSManager4View implementation
        public event NotifDataChangedEventHandler NotifDataChanged;

        /// <summary>
        /// Drops every network notification and collapses the panel, which hides the dialog if no
        /// notification is visible.
        /// </summary>
        void INSManager4View.NetworkNotifDeleted()
        {
            _notifQueueManager.RemoveAllNetworkNotifications();
            _bNetworkNotifCollapsed = true;
            ShowHideOrSignalNotificationSystem();
        }

        void INSManager4View.NotificationOptionsClicked()
        {
            _appx.NotificationOptionsClicked();
        }

        /// <summary>
        /// Removes only the clicked group from the queue and hands the removed entries to the
        /// application. The dialog is then refreshed from the current state. A type not listed in
        /// the switch removes nothing but still refreshes.
        /// </summary>
        void INSManager4View.NetworkNotifClicked(VMDNetworkNotification message)
        {
            if (null != message)
            {
                List<NetworkNotification> networkNotifs = null;
                switch (message.MessageType)
                {
                case VMDNetworkNotificationType.Device:
                    networkNotifs = _notifQueueManager.RemoveNetworkNotifications(NetworkNotificationType.Device);
                    _appx.ShowDevices(networkNotifs);
                    break;
                case VMDNetworkNotificationType.Share:
                    networkNotifs = _notifQueueManager.RemoveNetworkNotifications(NetworkNotificationType.Share);
                    _appx.ShowShares(networkNotifs);
                    break;
                case VMDNetworkNotificationType.Printer:
                    networkNotifs = _notifQueueManager.RemoveNetworkNotifications(NetworkNotificationType.Printer);
                    _appx.ShowPrinters(networkNotifs);
                    break;
                }
                ShowHideOrSignalNotificationSystem();
            }
        }

        /// <summary>
        /// Runs the application action that matches the notification type; Tip has none. Every
        /// clicked notification is then reported to the queue as clicked, and the next one is shown
        /// after the normal delay.
        /// </summary>
        void INSManager4View.NotifClicked(Notification notif)
        {
            if (null != notif)
            {
                switch (notif.MessageType)
                {
                case NotificationType.Pinfo:
                    SELROLIAApollo_VolumeNotification apolloNotif = notif as SELROLIAApollo_VolumeNotification;
                    _appx.SELROLIAApollo_Volume_NotificationClicked(apolloNotif);
                    break;
                case NotificationType.Tip:
                    break;
                case NotificationType.INetConnectWarning:
                    _appx.StartInetClicked();
                    break;
                case NotificationType.HotSpotConnectAvail:
                    _appx.ConnectToHotSpotClicked();
                    break;
                case NotificationType.HotSpotLoginFailed:
                    _appx.InputHotSpotCredentialsClicked();
                    break;
                case NotificationType.SELROLIAServicesAvailable:
                    _appx.SELROLIAServicesNotificationClicked();
                    break;
                case NotificationType.SELROLIAServicesAutoConfigFailed:
                    {
                        SELROLIAServiceAuthenticationFailedNotification selroliaAuthFailedNotif = notif as SELROLIAServiceAuthenticationFailedNotification;
                        // Calls WizConnectionStartMode on the result of an as-cast, so this case
                        // relies on notifications of this type being
                        // SELROLIAServiceAuthenticationFailedNotification instances.
                        _appx.SELROLIAServiceAuthenticationFailedNotificationClicked(selroliaAuthFailedNotif.WizConnectionStartMode);
                    }
                    break;
                case NotificationType.HotspotAuthDetected:
                    _appx.ConnectToHotSpotClicked();
                    break;
                case NotificationType.SELROLIAServiceBandwidthLoginFailed:
                    _appx.SELROLIAServicesBAndwidthLoginFailedNotificationClicked();
                    break;
                case NotificationType.PushNotification:
                    PushNotification pushNotif = notif as PushNotification;
                    _appx.PushNotificationClicked(pushNotif);
                    break;
                }

                HandleVisibleNotification(notif, NotificationOperation.Click, false);
            }
        }

        /// <summary>
        /// "Do not show again" is reported to the queue as a click. A plain close is reported as a
        /// close, and the queue decides what each means for later display.
        /// </summary>
        void INSManager4View.NotifClosed(Notification notif, bool doNotShowAgain)
        {
            if (null != notif)
            {
                if (doNotShowAgain)
                    HandleVisibleNotification(notif, NotificationOperation.Click, false);
                else
                    HandleVisibleNotification(notif, NotificationOperation.Close, false);
            }
        }

        void INSManager4View.DidHide()
        {
        }

        /// <summary>
        /// Only leaving the dialog has an immediate effect: it carries out any close that a
        /// lifetime timer deferred while the mouse was over it.
        /// </summary>
        void INSManager4View.MouseOver(bool bMouseOver)
        {
            this._bMouseOver = bMouseOver;

            if (!bMouseOver)
                OnMouseLeave();
        }
        #endregion

        // MARK: queue initialization and destruction

        private void InitializeNotificationQueue()
        {
            // begin of critical section
            lock (_lockQueueInitialization)
            {
                // Network display state is reset every time the queue is initialized: an empty
                // list with the panel collapsed.
                _networkNotif               = new List<VMDNetworkNotification>();
                _bNetworkNotifCollapsed     = true;

                _notifQueueManager = NotificationQueueManager.Create();
                _notifQueueManager.TopmostNotificationChanged += new NotificationChangedEventHandler(_notifQueueManager_TopmostNotificationChanged);
                _notifQueueManager.NetworkNotificationChanged += new NetworkNotificationChangedEventHandler(_notifQueueManager_NetworkNotificationChanged);
                // Signalled last, inside the lock, so callers waiting in
                // WaitForNotificationQueueInitialized only see a manager whose event handlers are
                // already attached.
                _eventNotificationQueueInit.Set();
            }
            // end of critical section
        }

        /// <summary>
        /// WPF needs an STA thread. Making it a background thread means the dispatcher loop does
        /// not keep the process alive on exit.
        /// </summary>
        private void InitializeNotificationGUI()
        {
            _wndThread = new Thread(new ThreadStart(InitializeNotificationGUIFromThread));
            _wndThread.SetApartmentState(ApartmentState.STA);
            _wndThread.IsBackground = true;
            _wndThread.Start();
        }

        private void InitializeNotificationGUIFromThread()
        {
            // begin of critical section
            lock (_lockGUIInitialization)
            {
                // The dialog is built on this thread, so this thread and its dispatcher own it.
                _dlgNotificationSystem = new DlgNotificationSystem(this);
                _dlgNotificationSystem.Init();
                _dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            }
            // end of critical section

            DispatcherOperation op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate()
            {
                // Queued before Dispatcher.Run and therefore executed only once the loop is
                // running. It marks the GUI ready and shows whatever was queued before the dialog
                // existed.
                _eventNotificationGUIInit.Set();

                // show error notifications that did happen before the dialog was initialized
                ShowNextNotification(false);
                // Reads all current network notifications from the queue and may expand the panel.
                ShowNetworkNotifications();
            });

            // Blocks this thread and processes dialog messages until the dispatcher shuts down.
            System.Windows.Threading.Dispatcher.Run();
        }

        // MARK: queue and gui destruction

        private void CloseNotificationQueue()
        {
            // Waits up to 200 ms for the queue and does nothing if it never became ready.
            if (!WaitForNotificationQueueInitialized())
            {
                Debugout("Queue not initialized. Can't close.");
                return;
            }

            // begin of critical section
            lock (_lockQueueInitialization)
            {
                // Reset first, so later callers fail their initialization wait instead of reaching
                // a manager that is being destroyed.
                _eventNotificationQueueInit.Reset();

                // Removing with freshly created delegates works because delegate equality compares
                // target and method.
                _notifQueueManager.TopmostNotificationChanged -= new NotificationChangedEventHandler(_notifQueueManager_TopmostNotificationChanged);
                _notifQueueManager.NetworkNotificationChanged -= new NetworkNotificationChangedEventHandler(_notifQueueManager_NetworkNotificationChanged);
                NotificationQueueManager.Destroy();
                _notifQueueManager = null;
            }
            // end of critical section
        }
        
        /// <summary>
        /// Runs only if the GUI finished starting.
        /// </summary>
        private void CloseNotificationGUI()
        {   
            if (!IsNotificationGUIInitialized())
            {
                Debugout("GUI not initialized. Can't close.");
                return;
            }

            // begin of critical section
            lock (_lockGUIInitialization)
            {
                // Reset first, so later GUI checks fail. The cleanup itself runs asynchronously on
                // the dialog thread.
                _eventNotificationGUIInit.Reset();
                DispatcherOperation op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate()
                {
                    _dlgNotificationSystem.CloseAndCleanUp();
                });
            }
            // end of critical section
        }

        /// <summary>
        /// Each Stop call disposes its timer under that timer's own lock. This prevents a later
        /// elapse from touching state during shutdown, though a callback already running can still
        /// finish.
        /// </summary>
        private void CloseAllTimers()
        {
            StopNotificationDelayTimer();
            StopNotificationCloseTimer();
            StopNetwNotificationCloseTimer();
        }

        // MARK: queue and gui initialization

        private bool IsNotificationGUIInitialized()
        {
            // Non-blocking check: a zero timeout only reports whether the event is already set.
            bool bResult = false;
            if (null != _eventNotificationGUIInit)
                bResult = _eventNotificationGUIInit.WaitOne(0, false);
            return bResult;
        }

        private bool WaitForNotificationQueueInitialized()
        {
            // Blocks for up to 200 ms; returns false if the queue is still not ready after that.
            bool bResult = false;
            if (null != _eventNotificationQueueInit)
                bResult = _eventNotificationQueueInit.WaitOne(_notificationQueueInitTimeout, false);
            return bResult;
        }

        // MARK: queue management

        private enum NotificationOperation : uint
        {
            /// <summary>
            /// Maps to the queue manager call made for the visible notification: Click, Close,
            /// PullBack, or Reenqueue, which puts the notification back into the queue.
            /// </summary>
            Click       = 0,
            Close,
            PullBack,
            Reenqueue
        };

        /// <summary>
        /// Shared exit path for the visible notification. It cancels its lifetime timer, stamps the
        /// close time so the next notification's Delay counts from now, tells the queue what
        /// happened and moves on to the next one.
        /// </summary>
        private void HandleVisibleNotification(Notification notif, NotificationOperation op, bool bShowNextNotifImmediately)
        {
            StopNotificationCloseTimer();
            _dtLastShownNotifClosed = DateTime.Now;

            switch (op)
            {
                case NotificationOperation.Click:
                    _notifQueueManager.NotificationClicked(notif);
                    break;
                case NotificationOperation.Close:
                    _notifQueueManager.NotificationClosed(notif);
                    break;
                case NotificationOperation.PullBack:
                    _notifQueueManager.NotificationPulledBack(notif);
                    break;
                case NotificationOperation.Reenqueue:
                    _notifQueueManager.EnqueueNotification(notif);
                    break;
            }

            ShowNextNotification(bShowNextNotifImmediately);
        }

        /// <summary>
        /// Chooses the next visible notification, or schedules a retry, and always ends with a
        /// dialog refresh. Any delay timer already pending is cancelled first, so at most one is
        /// ever pending.
        /// </summary>
        private void ShowNextNotification(bool bShowImmediately)
        {
            StopNotificationDelayTimer();

            // Shows immediately when nothing was closed yet, when the clock is earlier than the
            // stored close time (for example after a clock change), or when the caller forces it.
            if (DateTime.MinValue        == _dtLastShownNotifClosed ||
                DateTime.Now             <  _dtLastShownNotifClosed ||
                true                     == bShowImmediately)
            {
                _visibleNotif = _notifQueueManager.DequeueNotification();
            }
            else
            {
                TimeSpan remTime = TimeSpan.Zero;
                // The queue is locked so that the peeked top and the dequeued item are the same
                // notification.
                _notifQueueManager.Lock();
                try
                {
                    Notification topNotif = _notifQueueManager.PeekNotification();
                    if (null == topNotif)
                        _visibleNotif = null;
                    else
                    {
                        // Example: the last notification closed at 12:00:00.000 and the top has a
                        // 2 s Delay. At 12:00:01.500 the remaining 500 ms is over the threshold,
                        // so nothing is shown and a 500 ms timer starts. At 12:00:01.950 the
                        // remaining 50 ms is dequeued at once.
                        remTime = _dtLastShownNotifClosed + topNotif.Delay - DateTime.Now;

                        if (remTime <= _delayTimerThreshold)
                            _visibleNotif = _notifQueueManager.DequeueNotification();
                    }
                }
                finally
                {
                    _notifQueueManager.Unlock();
                }

                // The timer is started after the queue is unlocked. remTime stays zero when the
                // queue is empty or the item was dequeued, so no timer starts then.
                if (remTime > _delayTimerThreshold)
                {
                    _visibleNotif = null;
                    StartNotificationDelayTimer(remTime);
                }
            }

            // A Lifetime of TimeSpan.MaxValue means no close timer; such a notification stays
            // until a click, close, priority change or pull-back removes it.
            if (null != _visibleNotif && TimeSpan.MaxValue != _visibleNotif.Lifetime)
                StartNotificationCloseTimer(_visibleNotif.Lifetime);

            ShowHideOrSignalNotificationSystem();
        }

        /// <summary>
        /// One-shot timer: a period of zero means the callback fires once after the delay. Any
        /// earlier timer is disposed first, so only the latest delay counts.
        /// </summary>
        private void StartNotificationDelayTimer(TimeSpan delay)
        {
            // begin of critical section
            lock (_lockDelayTimer)
            {
                TimerCallback callback = new TimerCallback(NotificationDelayTimerElapsed);
                if (null != _delayTimer)
                {
                    _delayTimer.Dispose();
                    _delayTimer = null;
                }
                _delayTimer = new Timer(callback, null, delay, TimeSpan.Zero);
            }
            // end of critical section
        }

        private void StopNotificationDelayTimer()
        {
            // begin of critical section
            lock (_lockDelayTimer)
            {
                if (null != _delayTimer)
                {
                    _delayTimer.Dispose();
                    _delayTimer = null;
                }
            }
            // end of critical section
        }

        /// <summary>
        /// Runs on a pool thread. It drops the spent timer and re-runs the delay check; the elapsed
        /// time now normally falls within the threshold, so the top notification is shown.
        /// </summary>
        private void NotificationDelayTimerElapsed(object state)
        {
            // begin of critical section
            lock (_lockDelayTimer)
            {
                if (null != _delayTimer)
                {
                    _delayTimer.Dispose();
                    _delayTimer = null;
                }
            }
            // end of critical section

            ShowNextNotification(false);
        }

        /// <summary>
        /// Used at GUI start-up to pick up network notifications that arrived before the dialog
        /// existed.
        /// </summary>
        private void ShowNetworkNotifications()
        {
            GroupedList<NetworkNotificationType, NetworkNotification> list = _notifQueueManager.GetAllNetworkNotifications();
            ShowNetworkNotifications(list);
        }

        /// <summary>
        /// A non-empty list expands the panel and restarts its 10-second timer. An empty list keeps
        /// the current collapse state, but the refresh still shows an empty list if the panel was
        /// expanded.
        /// </summary>
        private void ShowNetworkNotifications(GroupedList<NetworkNotificationType, NetworkNotification> notifList)
        {
            if (null != notifList)
            {
                _networkNotif = ConvertNetworkNotificationCollection(notifList);
                if (_networkNotif.Count > 0)
                {
                    _bNetworkNotifCollapsed = false;
                    StartNetwNotificationCloseTimer(_lifetimeNetworkNotif);
                }
                ShowHideOrSignalNotificationSystem();
            }
        }

        /// <summary>
        /// The dialog thread reads the shared state when the queued delegate runs, not when it is
        /// queued, so several quick calls all show the latest state. The dialog hides when there is
        /// neither a visible notification nor an expanded network panel.
        /// </summary>
        private void ShowHideOrSignalNotificationSystem()
        {
            DispatcherOperation op = _dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate()
            {
                if (null == _visibleNotif && true == _bNetworkNotifCollapsed)
                {
                    _dlgNotificationSystem.Hide();
                    return;
                }

                // A collapsed panel is sent as null so the view shows no network entries while a
                // notification may still be visible.
                List<VMDNetworkNotification> networkNotifs = (true == _bNetworkNotifCollapsed) ? null : _networkNotif;
                RaiseNotifDataChangedEvent(_visibleNotif, networkNotifs);

                _dlgNotificationSystem.Show();
            });
        }

        /// <summary>
        /// Called on the dialog thread from ShowHideOrSignalNotificationSystem, so handlers run
        /// there before Show.
        /// </summary>
        private void RaiseNotifDataChangedEvent(Notification notif, List<VMDNetworkNotification> networkNotifs)
        {
            if (null != NotifDataChanged)
            {
                NotifDataChanged(this, new NotifDataChangedEventArgs(notif, networkNotifs));
            }
        }

        /// <summary>
        /// Carries out the close steps that lifetime timers deferred while the mouse was over the
        /// dialog. Each flag is cleared before it is acted on.
        /// </summary>
        private void OnMouseLeave()
        {
            if (this._notifCloseOnMouseLeave)
            {
                this._notifCloseOnMouseLeave = false;
                if (null != _visibleNotif)
                {
                    HandleVisibleNotification(_visibleNotif, NotificationOperation.Close, false);
                }
            }
           
            if (this._networkNotifCloseOnMouseLeave)
            {
                this._networkNotifCloseOnMouseLeave = false;
                _bNetworkNotifCollapsed = true;
                ShowHideOrSignalNotificationSystem();
            }
        }

        /// <summary>
        /// One-shot lifetime timer for the visible notification. It replaces any earlier timer, so
        /// only the newest lifetime is in force.
        /// </summary>
        private void StartNotificationCloseTimer(TimeSpan period)
        {
            // begin of critical section
            lock (_lockNotifCloseTimer)
            {
                TimerCallback callback = new TimerCallback(NotificationCloseTimerElapsed);
                if (null != _notifCloseTimer)
                {
                    _notifCloseTimer.Dispose();
                    _notifCloseTimer = null;
                }
                _notifCloseTimer = new Timer(callback, null, period, TimeSpan.Zero);
            }
            // end of critical section
        }

        private void StopNotificationCloseTimer()
        {
            // begin of critical section
            lock (_lockNotifCloseTimer)
            {
                if (null != _notifCloseTimer)
                {
                    _notifCloseTimer.Dispose();
                    _notifCloseTimer = null;
                }
            }
            // end of critical section
        }

        /// <summary>
        /// When the mouse is over a notification that extends its lifetime on hover, closing is
        /// deferred to the next mouse leave instead of restarting the timer. Otherwise the
        /// notification is closed and the next one follows its normal delay.
        /// </summary>
        private void NotificationCloseTimerElapsed(object state)
        {
            // begin of critical section
            lock (_lockNotifCloseTimer)
            {
                if (null != _notifCloseTimer)
                {
                    _notifCloseTimer.Dispose();
                    _notifCloseTimer = null;
                }
            }
            // end of critical section

            if (null != _visibleNotif)
            {
                if (_bMouseOver && _visibleNotif.ExtendLifetimeOnMouseover)
                {
                    _notifCloseOnMouseLeave = true;
                    return;
                }
                _notifCloseOnMouseLeave = false;
                
                HandleVisibleNotification(_visibleNotif, NotificationOperation.Close, false);
            }
        }

        /// <summary>
        /// One-shot collapse timer for the network panel. A restart replaces the earlier timer, so
        /// the 10 seconds count from the latest expansion.
        /// </summary>
        private void StartNetwNotificationCloseTimer(TimeSpan period)
        {
            // begin of critical section
            lock (_lockNetworkNotifCloseTimer)
            {
                TimerCallback callback = new TimerCallback(NetwNotificationCloseTimerElapsed);
                if (null != _networkNotifCloseTimer)
                {
                    _networkNotifCloseTimer.Dispose();
                    _networkNotifCloseTimer = null;
                }
                _networkNotifCloseTimer = new Timer(callback, null, period, TimeSpan.Zero);
            }
            // end of critical section
        }

        private void StopNetwNotificationCloseTimer()
        {
            // begin of critical section
            lock (_lockNetworkNotifCloseTimer)
            {
                if (null != _networkNotifCloseTimer)
                {
                    _networkNotifCloseTimer.Dispose();
                    _networkNotifCloseTimer = null;
                }
            }
            // end of critical section
        }

        /// <summary>
        /// Collapses the panel unless the mouse is over the dialog. In that case collapsing waits
        /// for the next mouse leave, regardless of notification settings.
        /// </summary>
        private void NetwNotificationCloseTimerElapsed(object state)
        {
            // begin of critical section
            lock (_lockNetworkNotifCloseTimer)
            {
                if (null != _networkNotifCloseTimer)
                {
                    _networkNotifCloseTimer.Dispose();
                    _networkNotifCloseTimer = null;
                }
            }
            // end of critical section

            if (_bMouseOver)
            {
                _networkNotifCloseOnMouseLeave = true;
                return;
            }
            _networkNotifCloseOnMouseLeave = false;
            
            _bNetworkNotifCollapsed = true;
            ShowHideOrSignalNotificationSystem();
        }

        /// <summary>
        /// Produces one view entry per group in the grouped list. Empty groups and unsupported
        /// types give null and are skipped, so an empty or null input yields an empty list.
        /// </summary>
        private static List<VMDNetworkNotification> ConvertNetworkNotificationCollection(GroupedList<NetworkNotificationType, NetworkNotification> notifColl)
        {
            List<VMDNetworkNotification> returnColl = new List<VMDNetworkNotification>();

            if (null != notifColl)
            {
                List<NetworkNotificationType> indexColl = notifColl.GetGroups();
                if (null != indexColl)
                {
                    foreach (NetworkNotificationType idx in indexColl)
                    {
                        VMDNetworkNotification vmd = ConvertNetworkNotifications(idx, notifColl.GetList(idx));
                        if (null != vmd)
                            returnColl.Add(vmd);
                    }
                }
            }
            return returnColl;
        }

        /// <summary>
        /// The first entry of a group supplies the names and image, and the group size becomes
        /// Count. Example: three printer notifications give one printer entry with Count 3.
        /// </summary>
        private static VMDNetworkNotification ConvertNetworkNotifications(NetworkNotificationType type, List<NetworkNotification> notifList)
        {
            VMDNetworkNotification result = null;

            if (null != notifList && 0 != notifList.Count)
            {
                switch (type)
                {
                case NetworkNotificationType.Device:
                    DeviceNotification deviceNotif = notifList[0] as DeviceNotification;
                    result = ConvertDeviceNotification(deviceNotif, notifList.Count);
                    break;
                case NetworkNotificationType.Share:
                    ShareNotification shareNotif = notifList[0] as ShareNotification;
                    result = ConvertShareNotification(shareNotif, notifList.Count);
                    break;
                case NetworkNotificationType.Printer:
                    PrinterNotification printerNotif = notifList[0] as PrinterNotification;
                    result = ConvertPrinterNotification(printerNotif, notifList.Count);
                    break;
                }
            }

            return result;
        }
        
        /// <summary>
        /// The device, share and printer converters copy the same fields. Each one reads notif
        /// directly, so it relies on the first list entry matching the group's type.
        /// </summary>
        private static VMDDeviceNotification ConvertDeviceNotification(DeviceNotification notif, int count)
        {
            VMDDeviceNotification result = new VMDDeviceNotification();
            result.Count = count;
            result.MessageTypeFriendlyNameSingular = notif.MessageTypeFriendlyNameSingular;
            result.MessageTypeFriendlyNamePlural = notif.MessageTypeFriendlyNamePlural;
            result.Image = notif.Image;
            return result;
        }

        private static VMDShareNotification ConvertShareNotification(ShareNotification notif, int count)
        {
            VMDShareNotification result = new VMDShareNotification();
            result.Count = count;
            result.MessageTypeFriendlyNameSingular = notif.MessageTypeFriendlyNameSingular;
            result.MessageTypeFriendlyNamePlural = notif.MessageTypeFriendlyNamePlural;
            result.Image = notif.Image;
            return result;
        }

        private static VMDPrinterNotification ConvertPrinterNotification(PrinterNotification notif, int count)
        {
            VMDPrinterNotification result = new VMDPrinterNotification();
            result.Count = count;
            result.MessageTypeFriendlyNameSingular = notif.MessageTypeFriendlyNameSingular;
            result.MessageTypeFriendlyNamePlural = notif.MessageTypeFriendlyNamePlural;
            result.Image = notif.Image;
            return result;
        }

        /// <summary>
        /// Calls are compiled in only when DEBUG_OUT is defined, which the define at the top of
        /// this file does.
        /// </summary>
        [Conditional("DEBUG_OUT")]
        private static void Debugout(string str)
        {
            OutputHelper.WriteLine("NotificationSystemManager.:" + str);
        }

        /// <summary>
        /// Calls are compiled in only when EXT_DEBUG_OUT is defined for the build.
        /// </summary>
        [Conditional("EXT_DEBUG_OUT")]
        private static void ExtDebugout(string str)
        {
            OutputHelper.WriteLine("NotificationSystemManager.:" + str);
        }
    }
}
