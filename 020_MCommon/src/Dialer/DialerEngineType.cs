/*
 * Kinds of dialer engine; each alias after invalid equals one of the four real values, so for
 * example RasDialer == Ras and Config == invalid.
 */
namespace MCommon.Dialer
{
    public enum DialerEngineType
    {
        TalvoZoHS,
        WLanHS,
        Ras,
        invalid,

        // other spellings used by the callers
        TALVOZOHS = TalvoZoHS,
        WelcomeDialer = TalvoZoHS,
        NMInternal = TalvoZoHS,
        WLAN = WLanHS,
        WLanDialer = WLanHS,
        WLanEx = WLanHS,
        RAS = Ras,
        RasDialer = Ras,
        NoDialer = invalid,
        Config = invalid,
    }
}
