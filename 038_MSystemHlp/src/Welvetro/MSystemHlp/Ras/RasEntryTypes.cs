namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// Type of a RAS phonebook entry (RASET_Phone, RASET_Vpn, RASET_Broadband).
    /// </summary>
    public enum RasEntryTypes
    {
        Undefined = 0,
        RASET_Phone = 1,
        ISDNMODEM = RASET_Phone,
        RASET_VPN = 2,
        PPPoE = 5,
    }
}
