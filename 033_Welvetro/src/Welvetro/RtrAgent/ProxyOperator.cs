/*
 * Holds the state kept for one router, keyed by the MAC address passed to the ThreadingParams
 * base: an RtRAgentTR64 agent, WLAN config and channel data, a password, two flags and device data
 * read back from the router. The constructor leaves the agent, the config and the password null,
 * both flags false and the router type UNKNOWN.
 */
using Welvetro.RtrAgent.SSDPx86Api;
using Welvetro.RtrAgent.SSDPx64Api;

namespace Welvetro.RtrAgent
{
	/// <summary>
	/// Summary description for ProxyOperator.
	/// </summary>
	class ProxyOperator: ThreadingParams
	{
		public RtRAgentTR64 _TRtAgentTr64;
		public TWLANTransferConfigData _pWLANConfigSet;
		public string		   _routerpwd;
		public bool	hasDetectProcessed;
		public bool notusable;
		public TSetWLANChannelData _pSetWLANChannel;

		//lese Daten
		public MTOCFG_ROUTERTYP m_eRouterType;
		public string m_strFirmware;
		public string m_strModelName;
		public string m_strSerialNumber;
		public string m_strProvisioningCode;
		public string m_strWANAccessMode;
		//lese Daten Ende

		public ProxyOperator(MacAddress mac): base(mac)
		{
			_TRtAgentTr64 = null;
			_pWLANConfigSet = null;
			_routerpwd		= null;
			hasDetectProcessed =false;
			notusable = false;
			m_eRouterType = MTOCFG_ROUTERTYP.UNKNOWN;
		}
  
	}
}
