/*
 * A plain holder for three strings, named for services, IP with port and a received MAC address;
 * the parameterless constructor leaves all three null, and the other stores its arguments.
 */
namespace Welvetro.RtrAgent
{
	/// <summary>
	/// Summary description for SSDPDataCont.
	/// </summary>
	class SSDPDataCnt{
		public string m_pchServices;
		public string m_pchIPwPort;
		public string m_strReceivedMACAddress;

        public SSDPDataCnt()
        {
            m_pchServices = null;
            m_pchIPwPort = null;
            m_strReceivedMACAddress = null;
        }

		public SSDPDataCnt(string pchServices, string pchIPwPort, string strReceivedMACAddress)
		{
			m_pchServices = pchServices;
			m_pchIPwPort = pchIPwPort;
			m_strReceivedMACAddress = strReceivedMACAddress;
		}
	}
}
