namespace DlgManagerNS
{
    public enum DlgDialConnectionType
    {
        None,
        WLAN,
        RASPPPoE,
        RASISDNMODEM,
        UMTS
    }
}
