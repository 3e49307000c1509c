using System;
using System.Net;

namespace Welvetro.RtrAgent
{
    /// <summary>
    /// Base of the web-interface status readers: each reader fetches the status pages of one router
    /// family through the WebUIHost and fills the firmware, line and address fields below.
    /// InitialCheck and OnlineCheck return 0 on success or an error code.
    /// </summary>
    public abstract class CSpeedPortDial
    {
        public WebUIHost m_WebUIHost;
        public string m_strFirmware = String.Empty;
        public string m_strWANIpAddr;
        public bool m_bIsWANConnected;
        public bool m_bIsTOnlineProvider;
        public bool m_bWanIPDetectable = true;
        public EINETSTATE m_eInetStatus = EINETSTATE.UNKNOWN;
        public int m_lUpstreamBitRate;
        public int m_lDownstreamBitRate;

        protected CSpeedPortDial(WebUIHost host)
        {
            m_WebUIHost = host;
        }

        public abstract int InitialCheck(string strRouterAddr);

        public abstract int OnlineCheck(string strRouterAddr);

        /// <summary>
        /// Logs the exception and turns it into an error code: CDial.INET_TIMEOUT for a timed-out
        /// page, 110 for any other web error, 0x6D for a null reference and 0xCD otherwise.
        /// </summary>
        protected int errorHandler(Exception e)
        {
            Ouput.WriteLine(String.Format("TRtrW: {0}", e));
            WebException webEx = e as WebException;
            if (null != webEx)
            {
                return (WebExceptionStatus.Timeout == webEx.Status) ? CDial.INET_TIMEOUT : 110;
            }
            return (e is NullReferenceException) ? 0x6D : 0xCD;
        }
    }
}
