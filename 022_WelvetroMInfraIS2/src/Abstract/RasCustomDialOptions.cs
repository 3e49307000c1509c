namespace Welvetro.MInfraIS2.Abstract
{
    /// <summary>
    /// Which custom dialer a RAS phonebook entry uses (none, the own dialer, an unknown one, the provider software).
    /// </summary>
    public enum RasCustomDialOptions
    {
        NoCustomDial,
        CustomDialLORRAVEX,
        CustomDialUnknown,
        CustomDialTOSw,
        CustomDialTOSwAD,
    }
}
