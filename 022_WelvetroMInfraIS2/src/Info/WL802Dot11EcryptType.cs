namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Encryption a WLAN access point announces.
    /// </summary>
    public enum WL802Dot11EcryptType
    {
        Unknown = 0,
        none = 1,
        wep40 = 2,
        wep104 = 3,
        other_wep = 4,
        tkip = 5,
        aes_ccm = 6,
        other_personal = 7,
        cckm1 = 8,
        cckm2 = 9,
        cckm5 = 10,
        cckm11 = 11,
        other_akm = 12,
    }
}
