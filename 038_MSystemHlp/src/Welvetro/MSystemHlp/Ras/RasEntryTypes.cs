namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// RASET_* values of RASENTRY.dwType. A modem or ISDN entry is a phone entry; PPPoE is broadband.
    /// </summary>
    public enum RasEntryTypes : uint
    {
        Undefined = 0,
        RASET_Phone = 1,
        ISDNMODEM = RASET_Phone,
        RASET_VPN = 2,
        PPPoE = 5,
    }
}
