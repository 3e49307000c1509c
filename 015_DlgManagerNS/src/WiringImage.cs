/*
 * Wiring image kinds with None as 0; the three WLAN variants follow the three plain ones in the
 * same order.
 */
namespace DlgManagerNS
{
    public enum WiringImage
    {
        None = 0,
        Standard,
        Universal,
        IP,
        StandardWLAN,
        UniversalWLAN,
        IPWLAN
    }
}
