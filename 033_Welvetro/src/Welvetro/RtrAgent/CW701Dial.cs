namespace Welvetro.RtrAgent
{
    /// <summary>
    /// Reader for the router family whose status is served as top_status.htm: the check succeeds
    /// when that page answers. The page's markers are not known here, so no firmware or line data is
    /// read and detection does not pick this reader (it needs a firmware text).
    /// </summary>
    public sealed class CW701Dial : CSpeedPortDial
    {
        public CW701Dial(WebUIHost host) : base(host)
        {
        }

        public override int InitialCheck(string strRouterAddr)
        {
            return OnlineCheck(strRouterAddr);
        }

        public override int OnlineCheck(string strRouterAddr)
        {
            try
            {
                m_WebUIHost.getWebPage(strRouterAddr + "/top_status.htm");
            }
            catch (System.Exception e)
            {
                return errorHandler(e);
            }
            return 0;
        }
    }
}
