using System;

namespace NotificationSystem
{
    /// <summary>
    /// A notification from the downloaded push list; a click opens CommandLink in the browser or
    /// CommandLinkInternal inside the program.
    /// </summary>
    [Serializable]
    public class PushNotification : Notification
    {
        public PushNotification(string id)
            : base(NotificationType.PushNotification)
        {
            Id = id;
            QueuePrio = 20;
            // A more urgent notification sends a shown push notification back into the queue.
            ReenqueuePrioThreshold = 19;
        }

        public string Id { get; private set; }
        public Uri CommandLink { get; set; }
        public string CommandLinkInternal { get; set; }
    }
}
