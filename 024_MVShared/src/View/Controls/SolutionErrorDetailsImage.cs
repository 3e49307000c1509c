/*
 * Thirteen images for the error details view, numbered Nothing = 0 to Weltkugel = 12, with no
 * aliases.
 */
namespace MVShared.View.Controls
{
    public enum SolutionErrorDetailsImage
    {
        Nothing,
        X,
        XMiddle,
        Attention,
        KachelHoriLine,
        KachelHoriWLANLine,
        LANRouter,
        WLANRouter,
        OwnPC,
        LAN,
        WLAN,
        RAS_Verbindung,
        Weltkugel
    }
}
