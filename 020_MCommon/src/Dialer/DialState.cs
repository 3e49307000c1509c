namespace  MCommon.Dialer
{
    // WARNING!!! there is a corespondent c++ code definition which must not be changed
    public enum DialState 
    { 
        UNDEF = 0,
		OFFLINE,
		PPP_START,
		PPP_OK,
		PPP_AUTHNAK,
		IP_ADDR_AVAIL,
		DNS_ADDR_AVAIL,
		ONLINE,
        WLANAUTH_START,
        WLANAUTH_OK,
        WLANAUTH_AUTHNAK,
        WLANAUTH_NAVIGATE,
		MAX
    }
	
	
}
