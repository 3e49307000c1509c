using System;

namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// Device kinds for <see cref="RasHelper.RasEnumDevicesEx"/>, matched against the RAS device type
    /// text ("modem", "isdn", "PPPoE"). Several spellings of one kind are aliases.
    /// </summary>
    [Flags]
    public enum RasDeviceTypeMask
    {
        RDT_Modem = 0x1,
        RASDT_Modem = RDT_Modem,
        rdtmModem = RDT_Modem,
        RDT_Isdn = 0x2,
        rdtmIsdn = RDT_Isdn,
        RDT_PPPoE = 0x4,
        RASDT_PPPoE = RDT_PPPoE,
        mbPpoe = RDT_PPPoE,
    }
}
