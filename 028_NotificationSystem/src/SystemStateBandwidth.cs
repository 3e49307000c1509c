using System;

namespace NotificationSystem
{
    /// <summary>
    /// Booked bandwidth class of the system, one of the SystemState fields a push notification can
    /// ask for.
    /// </summary>
    public enum SystemStateBandwidth : uint
    {
        Unknown = 0,
        Bandwidth0,
        Bandwidth1,
        Bandwidth2,
        Bandwidth3,
        Bandwidth4,
        Others
    }
}
