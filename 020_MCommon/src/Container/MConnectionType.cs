/*
 * Lists the connection kinds: none, a RAS dial-up link, or a wireless LAN.
 */
namespace MCommon.Container
{
    public enum MConnectionType
    {
        None,
        RAS,
        WLAN
    }
}
