using System;

namespace NotificationSystem
{
    /// <summary>
    /// One message for the notification window. The queue orders by QueuePrio, a lower value
    /// first; a shown notification gives way to a newer one whose QueuePrio is at most its
    /// ReenqueuePrioThreshold (it goes back into the queue) or DeletePrioThreshold (it is dropped).
    /// </summary>
    [Serializable]
    public abstract class Notification
    {
        protected Notification(NotificationType messageType)
        {
            MessageType = messageType;
            QueuePrio = 10;
            ReenqueuePrioThreshold = 0;
            DeletePrioThreshold = 0;
            Delay = TimeSpan.FromSeconds(2);
            Lifetime = TimeSpan.FromSeconds(30);
            ExtendLifetimeOnMouseover = true;
        }

        public NotificationType MessageType { get; protected set; }

        public string HeaderString { get; set; }
        public string InfoString { get; set; }
        public NotificationIconType? InfoImage { get; set; }
        public string CommandString { get; set; }
        public NotificationIconType? CommandImage { get; set; }
        public string HintString { get; set; }
        public NotificationIconType? HintImage { get; set; }
        public string CheckBoxDoNotShowAgainText { get; set; }

        public int QueuePrio { get; set; }
        public int ReenqueuePrioThreshold { get; set; }
        public int DeletePrioThreshold { get; set; }

        /// <summary>
        /// Gap between closing the previous notification and showing this one.
        /// </summary>
        public TimeSpan Delay { get; set; }

        /// <summary>
        /// How long it stays on screen; TimeSpan.MaxValue keeps it until the user acts.
        /// </summary>
        public TimeSpan Lifetime { get; set; }

        public bool ExtendLifetimeOnMouseover { get; set; }
        public bool HideOnOfflineTrans { get; set; }
    }
}
