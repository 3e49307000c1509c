using System;

namespace NotificationSystem
{
    /// <summary>
    /// Identifiers to indicated missing SystemState notification fields.
    /// </summary>
    [Flags]
    public enum SystemStateMissingData : uint
    {
        /// <summary>
        /// No fields missing in SystemState instance. Used to determine questionnaire items connected to notification.
        /// </summary>
        None = 0,
        /// <summary>
        /// Backend version.
        /// </summary>
        NMVersion = (1 << 0),
        /// <summary>
        /// Type of operation system.
        /// </summary>
        CurrentOS = (1 << 1),
        /// <summary>
        /// Date of first system usage.
        /// </summary>
        UsageFirst = (1 << 2),
        /// <summary>
        /// Amount of days system has been used with respect to number of days elapsed since first use.
        /// </summary>
        UsageCnt = (1 << 3),
        /// <summary>
        /// Installed costly services.
        /// </summary>
        ServiceMC = (1 << 4),
        /// <summary>
        /// Install date of first costly service.
        /// </summary>
        ServiceMD = (1 << 5),
        /// <summary>
        /// Number of hotspots.
        /// </summary>
        ServiceHS = (1 << 6),
        /// <summary>
        /// Percentage of duration use of WLAN.
        /// </summary>
        ConTypWlan = (1 << 7),
        /// <summary>
        /// Percentage of duration use of HS.
        /// </summary>
        ConTypHS = (1 << 8),
        /// <summary>
        /// Percentage of duration use of LAN.
        /// </summary>
        ConTypLAN = (1 << 9),
        /// <summary>
        /// Network sharing activated.
        /// </summary>
        ShareNW = (1 << 10),
        /// <summary>
        /// Local folder sharing activated.
        /// </summary>
        ShareLO = (1 << 11),
        /// <summary>
        /// Application sharing activated.
        /// </summary>
        ShareLOA = (1 << 12),
        /// <summary>
        /// Booking of centrally managed bandwidth.
        /// </summary>
        BookedBW = (1 << 13),
        /// <summary>
        /// Types of hardware devices available.
        /// </summary>
        HWRouter = (1 << 14),
        /// <summary>
        /// Bit 15 (32768). Each hardware device keeps its own bit, so several can be marked missing
        /// at once, e.g. HWRouter | HWBridge = 16384 + 32768 = 49152.
        /// </summary>
        HWBridge = (1 << 15),
        /// <summary>
        /// Bit 16 (65536), the first value above 16 bits, which still fits because the underlying
        /// type is uint.
        /// </summary>
        HWPowerl = (1 << 16),
        /// <summary>
        /// Bit 17 (131072) is the highest flag defined. A new flag must take an unused bit; sharing
        /// a bit would make two missing fields indistinguishable.
        /// </summary>
        HWPrint = (1 << 17),
    }
    /// <summary>
    /// Description of operation systems for SystemState.
    /// </summary>
    public enum SystemStateOS : uint
    {
        /// <summary>
        /// Windows XP.
        /// </summary>
        WinXP = 0,
        /// <summary>
        /// Windows Vista.
        /// </summary>
        WinVista = 1,
        /// <summary>
        /// Windows 7.
        /// </summary>
        Win7 = 2,
        /// <summary>
        /// 10 years from now.
        /// </summary>
        WinFut = UInt32.MaxValue,
        WindowsXP = WinXP,
        WindowsVista = WinVista,
        Windows7 = Win7,
        Unknown = 3
    }
}
