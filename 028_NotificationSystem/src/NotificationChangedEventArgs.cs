using System;

namespace NotificationSystem
{
    public delegate void NotificationChangedEventHandler(object sender, NotificationChangedEventArgs args);

    /// <summary>
    /// Notif is the notification now at the head of the queue.
    /// </summary>
    public class NotificationChangedEventArgs : EventArgs
    {
        public NotificationChangedEventArgs(Notification notif)
        {
            Notif = notif;
        }

        public Notification Notif { get; private set; }
    }
}
