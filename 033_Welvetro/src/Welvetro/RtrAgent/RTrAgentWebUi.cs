/*
 * Detects a router from its web pages and later reads its online status through the dialer object
 * chosen during detection. DoWebDetect has a WebUIHost fetch two status pages, then walks router
 * types downward from SP_WEBUI_MAX. For each type that maps to a dialer class it runs
 * InitialCheck, and the first dialer with usable firmware is kept in m_Dialer. GetWebStatus reuses
 * that m_Dialer, so it only yields data after a successful detect. Both methods pass their result
 * to the RtrManagment given to the constructor.
 */
using System;
using System.Threading;

using System.Collections;

using Microsoft.Win32;

using Welvetro.RtrAgent.SSDPx86Api;
using Welvetro.RtrAgent.SSDPx64Api;

namespace Welvetro.RtrAgent
{
	/// <summary>
	/// Summary description for RTrAgentWebUi.
	/// </summary>
	class RTRAgentWebUi
	{
		/// <summary>
		/// Dialer accepted by the last DoWebDetect and reused by GetWebStatus; each rejected
		/// candidate sets it back to null, while the 323 and break-event exits leave it untouched.
		/// </summary>
		protected CSpeedPortDial m_Dialer;
		/// <summary>
		/// Handed to WebUIHost and polled between candidates in DoWebDetect; Set_BreakEvent
		/// supplies it, so it has to be set before a detect runs.
		/// </summary>
		protected ManualResetEvent m_breakEvent;
		protected RtrManagment	m_RtrManagment;

		///<remarks>Sets the manager to be signalled whenever something 
		///will be detected</remarks>
		public RTRAgentWebUi(RtrManagment RtrManagment)
		{
			m_RtrManagment = 	RtrManagment;	
		}
		
		/// <summary>
		/// Returns the first accepted router type with its firmware and WAN data, or a result whose
		/// success flag was never set true when no candidate is accepted; it is null only if an
		/// exception occurs before it is created. strIP goes to each dialer's InitialCheck and to
		/// the log, while the probed pages come from the fixed strURL.
		/// </summary>
		public TDetectResult DoWebDetect(string strIP, string strRouterSuggestion, int Refer)
		{
			CSpeedPortDial pDial = null;
			TDetectResult pTResult = null;
			
			try
			{
				string strURL = "http://192.168.2.1/";
				// Maps each page URL to the router types listed for it; TryToGetWebPages takes
				// this table, and the list it returns is later searched for router type values.
				Hashtable urlTable = new Hashtable();

				WebUIHost webUIHost = new WebUIHost(m_breakEvent);
				pDial = null;
				MTOCFG_ROUTERTYP Actual, Last;
				// Actual is decremented before its first use, so the first type tried is the one
				// just below SP_WEBUI_MAX and the last is UNKNOWN, which falls to default and ends
				// the loop.
				Actual = MTOCFG_ROUTERTYP.SP_WEBUI_MAX;
				Last = MTOCFG_ROUTERTYP.UNKNOWN;
				int iError = 0;

				MTOCFG_ROUTERTYP[] WebRouters;
				WebRouters = new MTOCFG_ROUTERTYP[4];
				WebRouters[0] = MTOCFG_ROUTERTYP.SPW701_V;
				WebRouters[1] = MTOCFG_ROUTERTYP.SPW900_V;
				WebRouters[2] = MTOCFG_ROUTERTYP.SPW501_V;
				WebRouters[3] = MTOCFG_ROUTERTYP.SPW901_V;


				urlTable.Add(strURL+"cgi-bin/webcm?getpage=../html/top_status.htm", WebRouters);

				MTOCFG_ROUTERTYP[] VARouters = new MTOCFG_ROUTERTYP[2];
				VARouters[0] = MTOCFG_ROUTERTYP.SPW700_V;
				VARouters[1] = MTOCFG_ROUTERTYP.SPW502_VTA;

				urlTable.Add(strURL+"top_status.htm", VARouters);

				ArrayList urlOpenList = webUIHost.TryToGetWebPages(urlTable);
				pTResult = new TDetectResult();
				Ouput.WriteLine(String.Format("Doing Web Detect with URL: {0}", strIP));
				
				do
				{
					Actual--;

					// Types above OCTRL_STATPAGE are tried only if urlOpenList contains them;
					// OCTRL_STATPAGE and every lower type always reach the switch. In a do-while,
					// continue jumps to the while test.
					if( (urlOpenList.Contains(Actual)== false )&& (MTOCFG_ROUTERTYP.OCTRL_STATPAGE < Actual) )
						continue;

					// Only cases that create a dialer reach the InitialCheck below; every other
					// case, including default, moves on to the next lower type.
					switch( Actual )
					{
						///////SpeedPort 500
						case  MTOCFG_ROUTERTYP.SP500_V:
							pDial = new COCtrlStatPageDial(webUIHost);
							break;
						///////SpeedPort W500
						case MTOCFG_ROUTERTYP.SPW500_V:
							pDial = new CW501Dial(webUIHost);
							break;
						////////TR064 500
						case MTOCFG_ROUTERTYP.TR64_W500_V:
							continue;
						////////SpeedPort W501
						case MTOCFG_ROUTERTYP.SPW501_V:
							pDial = new CW700Dial(webUIHost);
							break;
						////////TR064 W501
						case MTOCFG_ROUTERTYP.TR64_W501_V:
							continue;
						////////SpeedPort 700
						case MTOCFG_ROUTERTYP.SPW700_V:
							pDial = new CW701Dial(webUIHost);
							break;
						////////TR064 700
						case MTOCFG_ROUTERTYP.TR64_W700_V:
							continue;
						///////SpeedPort W701
						case MTOCFG_ROUTERTYP.SPW701_V:
							pDial = new CW900Dial(webUIHost);
							break;

						///////TR064 W701
						case MTOCFG_ROUTERTYP.TR64_W701_V:
						case MTOCFG_ROUTERTYP.TR64_W901_V:
							continue;
						case (MTOCFG_ROUTERTYP)99:
							pDial = new CW502TADial(webUIHost);
							break;
						////////SpeedPort W900
						case MTOCFG_ROUTERTYP.SPW900_V:
						////////TR064 W900
						case MTOCFG_ROUTERTYP.TR64_W900_V:
						////////TR064 W502V TA
						case MTOCFG_ROUTERTYP.TR64_W502_VTA:
						////////TR064 W502V TB
						case MTOCFG_ROUTERTYP.TR64_W502_VTB:
						///////TR064 W502V TC
						case MTOCFG_ROUTERTYP.TR64_W502_VTC:
						////////SpeedPort W502V TA
						case MTOCFG_ROUTERTYP.SPW502_VTA:
						////////SpeedPort W502V TB
						case MTOCFG_ROUTERTYP.SPW502_VTB:
						///////SpeedPort W502V TC
						case MTOCFG_ROUTERTYP.SPW502_VTC:
							continue;
						default:
							continue;
					}

					// A 1 ms poll of the break event between candidates. WaitAny returns 0 when
					// the event is set and WaitHandle.WaitTimeout otherwise.
					WaitHandle[] waitHandles = new WaitHandle[]{m_breakEvent};
					int nWaitResult1 = WaitHandle.WaitAny(waitHandles, 1, false);
					if ((WaitHandle.WaitTimeout != nWaitResult1) && (0 == nWaitResult1))
					{
						Ouput.WriteLine(String.Format("DoWebDetect: break event detected,"));
						// Leaving the loop here skips setting m_bLastDetectSuccessfull, but the
						// result is still signalled and returned.
						break;
					}

					if(null != pDial)
					{
						iError = pDial.InitialCheck(strIP);
						// A timeout is treated like success here, and the candidate is then judged
						// by its firmware string.
						if(0 == iError  || CDial.INET_TIMEOUT == iError)
						{
							// A null firmware rejects the candidate; an empty one is accepted only
							// when the dialer's ToString equals the COCtrlStatPageDial name.
							if(null != pDial.m_strFirmware && (!pDial.m_strFirmware.Equals("")|| 
								pDial.ToString() == "Welvetro.RtrAgent.COCtrlStatPageDial"))
							{
								Last = Actual;
								// Both SPW500_V and a COCtrlStatPageDial match are reported as
								// OCTRL_STATPAGE, so the reported type can differ from Actual.
								if(MTOCFG_ROUTERTYP.SPW500_V == Last || pDial.ToString() == "Welvetro.RtrAgent.COCtrlStatPageDial")
									Last = MTOCFG_ROUTERTYP.OCTRL_STATPAGE;
								
								m_Dialer = pDial;
								pTResult.m_bIsTR064 = false;
								pTResult.m_eRouterType = Last;
								pTResult.m_strFirmware = pDial.m_strFirmware;
								pTResult.m_strRouterAddress = strIP;
								pTResult.m_bWanIPDetectable = pDial.m_bWanIPDetectable;
								
								if(null != pDial.m_strWANIpAddr) 
								{
									pTResult.m_strWANIpAddr = pDial.m_strWANIpAddr;
								}
								else
								{
									pTResult.m_strWANIpAddr = "";
								}
								
								pTResult.m_bIsWANConnected = pDial.m_bIsWANConnected;
								pTResult.m_lDownstreamBitRate = pDial.m_lDownstreamBitRate;		//DOWNSTREAM BITRATE
								pTResult.m_lUpstreamBitRate = pDial.m_lUpstreamBitRate;		//UPSTREAM BITRATE
								
								Ouput.WriteLine(String.Format("Detect Successfull: {0}, Firmware: {1}, INETSTATUS: {2}, IpDetectable: {6}, WANIp: {3}, IsTOProvider: {4}, IsWANConnected: {5} ", 
								Enum.GetName(typeof(MTOCFG_ROUTERTYP),Last), pDial.m_strFirmware,(pDial.m_eInetStatus == EINETSTATE.NOACCESSDATA) ? "_NOACCESSDATA" : 
								(pDial.m_eInetStatus == EINETSTATE.BROKENACCESSDATA) ? "_BROKENACCESSDATA" :  (pDial.m_eInetStatus == EINETSTATE.NODSLACCESS) ? 
								"_NODSLACCESS" :  (pDial.m_eInetStatus == EINETSTATE.INETBLOCKED) ? "_INETBLOCKED" :  (pDial.m_eInetStatus == 
								EINETSTATE.INETOFFLINE) ? "_INETOFFLINE" :  (pDial.m_eInetStatus == EINETSTATE.INETCONNECTED) ? "_INETCONNECTED" :  
								(pDial.m_eInetStatus == EINETSTATE.UNKNOWN) ? "_UNKNOWN" : "invalid", pDial.m_strWANIpAddr, Convert.ToString(pDial.m_bIsTOnlineProvider),Convert.ToString(pDial.m_bIsWANConnected),
								Convert.ToString(pDial.m_bWanIPDetectable)));
						
								Ouput.WriteLine(String.Format("Detect lDownstreamBitRate: {0}, m_lUpstreamBitRate: {1}", Convert.ToString(pDial.m_lDownstreamBitRate), Convert.ToString(pDial.m_lUpstreamBitRate)));
								pTResult.m_bLastDetectSuccessfull = true;
								// The first accepted candidate ends the search, so a higher enum
								// value wins over any lower one that might also match.
								break;
							}
						}
						else if(323 == iError)
						{
							pTResult.m_bLastDetectSuccessfull = false;
							break;
						}
						// Any other outcome discards the candidate and clears m_Dialer before the
						// next type is tried.
						pDial = null;
						m_Dialer = pDial;
					}
				} while(MTOCFG_ROUTERTYP.UNKNOWN != Actual);
				Ouput.WriteLine(String.Format("Ended Web Detect with URL: {0} ", strIP));
				// Reached only when nothing throws; the catch path skips it.
				webUIHost.ClearPageTable();
			}
			catch(Exception ex)
			{
				
				Ouput.WriteLine(String.Format(ex.Message));
				// pTResult is null when the exception came before it was created, and in that case
				// null is signalled and returned.
				if(null != pTResult)
				{
					pTResult.m_lastLanError = (int)Status.EINTERNAL;
					pTResult.m_bLastDetectSuccessfull = false;	
				}
			}
			// The manager is signalled on every path, with Refer passed through unchanged.
			m_RtrManagment.SignalTRtrAgentDetectionEventHandler(this, new TRtrAgentDetectionEventArgs(pTResult, Refer));
			return pTResult;
		}

		/// <summary>
		/// Refreshes status through the dialer kept from DoWebDetect. With no dialer, iError stays
		/// 0, the inner null check skips all copying, and the result is signalled without the
		/// success flag set.
		/// </summary>
		public TStatusResult GetWebStatus(string strIP, int Refer)
		{
			TStatusResult pTStatusResult = null;
			int iError = 0;
			
			try
			{	
				pTStatusResult = new TStatusResult();

				if(m_Dialer != null)
				{
					iError = m_Dialer.OnlineCheck(strIP);
				}
				
				if(0 == iError ||  CDial.INET_TIMEOUT == iError)
				{
					if(m_Dialer != null)
					{
					    pTStatusResult.m_bIsTOnlineProvider = m_Dialer.m_bIsTOnlineProvider;
					    pTStatusResult.m_bIsWANConnected = m_Dialer.m_bIsWANConnected;
						pTStatusResult.m_eInetStatus = m_Dialer.m_eInetStatus;
						pTStatusResult.m_bWanIPDetectable = m_Dialer.m_bWanIPDetectable;
						
						if(null != m_Dialer.m_strWANIpAddr) 
						{
								pTStatusResult.m_strWANIpAddr = m_Dialer.m_strWANIpAddr;
						}
						else
						{
								pTStatusResult.m_strWANIpAddr = "";
						}
						
						pTStatusResult.m_lDownstreamBitRate = m_Dialer.m_lDownstreamBitRate;		//DOWNSTREAM BITRATE
						pTStatusResult.m_lUpstreamBitRate = m_Dialer.m_lUpstreamBitRate;		//UPSTREAM BITRATE
						
						Ouput.WriteLine(String.Format("GetStatus Successfull: {0}, Firmware: {1}, INETSTATUS: {2}, IpDetectable: {6}, WANIp: {3}, IsTOProvider: {4}, IsWANConnected: {5} ", 
							m_Dialer.GetType().ToString(), m_Dialer.m_strFirmware,(m_Dialer.m_eInetStatus == EINETSTATE.NOACCESSDATA) ? "_NOACCESSDATA" : 
							(m_Dialer.m_eInetStatus == EINETSTATE.BROKENACCESSDATA) ? "_BROKENACCESSDATA" :  (m_Dialer.m_eInetStatus == EINETSTATE.NODSLACCESS) ? 
							"_NODSLACCESS" :  (m_Dialer.m_eInetStatus == EINETSTATE.INETBLOCKED) ? "_INETBLOCKED" :  (m_Dialer.m_eInetStatus == 
							EINETSTATE.INETOFFLINE) ? "_INETOFFLINE" :  (m_Dialer.m_eInetStatus == EINETSTATE.INETCONNECTED) ? "_INETCONNECTED" :  
							(m_Dialer.m_eInetStatus == EINETSTATE.UNKNOWN) ? "_UNKNOWN" : "invalid", m_Dialer.m_strWANIpAddr, Convert.ToString(m_Dialer.m_bIsTOnlineProvider),
							Convert.ToString(m_Dialer.m_bIsWANConnected),Convert.ToString(m_Dialer.m_bWanIPDetectable)));
						
						Ouput.WriteLine(String.Format("GetStatus lDownstreamBitRate: {0}, m_lUpstreamBitRate: {1}", Convert.ToString(m_Dialer.m_lDownstreamBitRate), Convert.ToString(m_Dialer.m_lUpstreamBitRate)));					
						pTStatusResult.m_bLastStatusSuccessfull = true;
					}
				}
			}
			catch(Exception ex)
			{
				Ouput.WriteLine(String.Format(ex.Message));
				if(null != pTStatusResult)
				{
					pTStatusResult.m_bLastStatusSuccessfull = false;	
				}
			}

			m_RtrManagment.SignalTRtrAgentCheckStateEventHandler(this, new TRtrAgentCheckStateEventArgs(pTStatusResult, Refer, new MacAddress("")));
			return pTStatusResult;

		}

		public void Set_BreakEvent(ManualResetEvent breakEvent)
		{
			m_breakEvent = breakEvent;
		}


		/// <summary>
		/// Does no work and always returns true.
		/// </summary>
		public bool Break()
		{
			return true;
		}

	}
}
