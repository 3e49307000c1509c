namespace Welvetro.RtrAgent
{
    /// <summary>
    /// Reader for routers that offer only a plain status page at their address: the check succeeds
    /// when the page answers. No firmware or line data is read from it.
    /// </summary>
    public sealed class COCtrlStatPageDial : CSpeedPortDial
    {
        public COCtrlStatPageDial(WebUIHost host) : base(host)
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
                m_WebUIHost.getWebPage(strRouterAddr + "/");
            }
            catch (System.Exception e)
            {
                return errorHandler(e);
            }
            return 0;
        }
    }
}
