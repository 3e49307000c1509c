/*
 * Base model for a grouped network notification of one kind; the three subclasses only fix that
 * kind to device, printer or share. HeaderString combines Count with the singular or plural
 * friendly name, both of which callers must set beforehand.
 */
using System;

namespace MVShared.Model
{
    public abstract class VMDNetworkNotification
    {
        public string HeaderString
        {
            get
            {
                // Only a Count of exactly 1 picks the singular name. Count 3 gives "3 " plus the
                // plural name, and 0 or negative counts also use the plural; a null name leaves
                // just the number and a space.
                return Count + " " + (1 == Count ? MessageTypeFriendlyNameSingular : MessageTypeFriendlyNamePlural);
            }
        }
        public Nullable<NotificationSystem.NotificationIconType> Image { get; set; }
        public VMDNetworkNotificationType MessageType { get; set; }
        public string MessageTypeFriendlyNameSingular { get; set; }
        public string MessageTypeFriendlyNamePlural { get; set; }
        public int Count { get; set; }

        public VMDNetworkNotification(VMDNetworkNotificationType type)
        {
            MessageType = type;
        }
    }

    public class VMDDeviceNotification : VMDNetworkNotification
    {
        public VMDDeviceNotification() : base(VMDNetworkNotificationType.Device) { }
    }

    public class VMDPrinterNotification : VMDNetworkNotification
    {
        public VMDPrinterNotification() : base(VMDNetworkNotificationType.Printer) { }
    }

    public class VMDShareNotification : VMDNetworkNotification
    {
        public VMDShareNotification() : base(VMDNetworkNotificationType.Share) { }
    }
}
