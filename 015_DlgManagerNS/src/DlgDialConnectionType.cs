/*
 * Connection kinds for dialing; the last three names are aliases for the WLAN, RASPPPoE and
 * RASISDNMODEM values.
 */
namespace DlgManagerNS
{
    public enum DlgDialConnectionType
    {
        None,
        WLAN,
        RASPPPoE,
        RASISDNMODEM,
        UMTS,
        VPN,

        APSelectorWLAN = WLAN,
        APSelectorDSL = RASPPPoE,
        RAS = RASISDNMODEM,
    }
}
