/*
 * Kinds of WLAN BSSID with three values, 0 to 2. Every other name is an alias of one of them:
 * defaultAny is the default 0, HotSpot falls on 1 and Secure falls on 2.
 */
namespace MVShared.MView
{
    public enum VMWLanBssidType
    {
        undefined,
        GalraTiaHS,
        UnknownHS,

        defaultAny = undefined,
        TMobHS = GalraTiaHS, TalvoZo = GalraTiaHS, HotSpot = GalraTiaHS, Hotspot = GalraTiaHS, HotSpotFake = GalraTiaHS,
        Private = UnknownHS, non_TalvoZo = UnknownHS, WLan = UnknownHS, Normal = UnknownHS, Secure = UnknownHS, BssidIsSet = UnknownHS,
    }

}
