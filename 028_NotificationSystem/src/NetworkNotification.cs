using System;

namespace NotificationSystem
{
    /// <summary>
    /// A network object that needs the user's attention; the window groups them by MessageType
    /// and shows one line per group with the singular or plural name.
    /// </summary>
    [Serializable]
    public abstract class NetworkNotification
    {
        protected NetworkNotification(NetworkNotificationType messageType, Guid cMIOBBaseGuid, string name)
        {
            MessageType = messageType;
            CMIOBBaseGuid = cMIOBBaseGuid;
            Name = name;
        }

        public NetworkNotificationType MessageType { get; private set; }
        public Guid CMIOBBaseGuid { get; private set; }
        public string Name { get; private set; }
        public NotificationIconType? Image { get; set; }
        public string MessageTypeFriendlyNameSingular { get; set; }
        public string MessageTypeFriendlyNamePlural { get; set; }
    }
}
