/*
 * Parses the router's ADSL status page into the same base-class state as CW502TADial, but with
 * different markers: internet status, WAN-connected and provider flags, firmware, WAN IP address
 * and bit rates. InitialCheck scans with the firmware and provider markers included; OnlineCheck
 * skips them. LoadInetStatus buffers the page, then sends each line to the first loader whose
 * marker it contains. Any exception from fetching or parsing goes to errorHandler, whose code is
 * returned.
 */
namespace Welvetro.RtrAgent
{
	using System;
	using System.IO;
	using System.Collections;

	using Welvetro.RtrAgent;

	public sealed class CW700Dial : CSpeedPortDial,IDisposable
	{
		/// <summary>
		/// Starts as NOACCESSDATA, though every scan resets the status to UNKNOWN before parsing.
		/// </summary>
		public CW700Dial(WebUIHost host) : base(host)
		{
			m_bIsTOnlineProvider     = false;
			m_bIsWANConnected        = false;
			m_eInetStatus            = EINETSTATE.NOACCESSDATA;
		}

		private void CleanUp()
		{
		}	

		public override int InitialCheck(string strRouterAddr)
		{
			int nRet = LoadInetStatus(strRouterAddr,true);

			return nRet;
		}

		public override int OnlineCheck(string strRouterAddr)
		{
			int nRet = LoadInetStatus(strRouterAddr,false);

			return nRet;
		}

		/// <summary>
		/// Returns 0 after a full scan, or errorHandler's code on any exception; the exit log is
		/// written only on success.
		/// </summary>
		private int LoadInetStatus(string strRouterAddr,bool bIncludeInitialData)
		{
			int nFind;
			string strLine;

			int nErr = 0;

			string[] strParam = new string[0];
			Ouput.WriteLine(System.String.Format("LoadInetStatus", strParam));

			try 
			{
				string strPath = strRouterAddr + "/html/status/status_adsl.htm";

				TextReader tr = m_WebUIHost.getWebPage(strPath);

				ArrayList aryReadLines = new ArrayList(100);
				while(null != (strLine = tr.ReadLine()))
				{
					int nIndex = aryReadLines.Add(strLine);
				}

				// Firmware is cleared only on an initial check, so an online check keeps the
				// version found earlier.
				m_eInetStatus      = EINETSTATE.UNKNOWN;
				if(bIncludeInitialData)
				{
					m_strFirmware  = "";
				}

				for(int nIdxLine=0; nIdxLine < aryReadLines.Count;)
				{
					// Advanced before parsing so that the continue statements below move straight
					// on to the next line.
					int nLine = nIdxLine++;
					string vartemp = aryReadLines[nLine] as string;

					if(null == vartemp)
					{
						break;
					}
					else if(2 <= vartemp.Length)
					{
						if('/' != vartemp[0])
						{
							if('/' != vartemp[1])
							{
								if(	bIncludeInitialData)
								{
									// During the initial check, a line containing "Firmware"
									// (case-sensitive) is passed over without trying the later
									// markers.
									nFind = vartemp.IndexOf("Firmware");
									if(-1 != nFind)
									{
										if(-1 == vartemp.IndexOf("Firmware"))
										{
											return 304;
										}
										continue;
									}

									// The provider and firmware markers are looked for only during
									// the initial check.
									nFind = vartemp.IndexOf("Interface Down");
									if(-1 != nFind)
									{
										GetWANStatus(vartemp,nFind);
										continue;
									}

									nFind = vartemp.IndexOf("hf_fw_iface_ext-firmware");
									if(-1 != nFind)
									{
										LoadVersion(vartemp,nFind);
										continue;
									}
								}

								// Each match ends with continue, so a line feeds at most one
								// loader and the test order is a priority: a line holding both
								// "WANDslStatus" and "IPAdd" only updates the connection flag.
								nFind = vartemp.IndexOf("WANDslStatus");
								if(-1 != nFind)
								{
									LoadInetConnectionStatus(vartemp,nFind);
									continue;
								}

								nFind = vartemp.IndexOf("DSLDiagStatus");
								if(-1 != nFind)
								{
									LoadPortIP(vartemp,nFind);
									continue;
								}

								nFind = vartemp.IndexOf("dwMaxBitRate Upstream",0);
								if(-1 != nFind)
								{
									LoadMaxUpBitRate(vartemp,nFind);
									continue;
								}

								nFind = vartemp.IndexOf("dwMaxBitRate Downstream",0);
								if(-1 != nFind)
								{
									LoadMaxDownBitRate(vartemp,nFind);
									continue;
								}

								nFind = vartemp.IndexOf("IPAdd",0);
								if(-1 != nFind)
								{
									LoadWANIPAddr(vartemp,nFind);
									continue;
								}
							}
						}	
					}
				}
 			} 
				
			catch(Exception ex)
			{
				nErr = errorHandler(ex);
				return nErr;
			}			

			string[] varTemp = new string[0];
			Ouput.WriteLine(System.String.Format("Exit LoadInetStatus", varTemp));
			return 0;
		}

		private int GetWANStatus(string varTemp, int nFind)
		{
			// Same rule as CW502TADial: a double quote right after "Interface Down" sets
			// m_bIsTOnlineProvider, and anything else clears it.
			nFind += "Interface Down".Length;

			string strTemp = varTemp.Substring(nFind,1);

			if(strTemp.Equals("\""))
			{
				m_bIsTOnlineProvider = true;
			}
			else
			{
				m_bIsTOnlineProvider = false;
			}

			return 1;
		}
	
		private int LoadVersion(string pszBuffer, int nFind)
		{
			// Copies the text up to the next double quote into m_strFirmware; with no closing
			// quote the version stays as reset above.
			nFind += "hf_fw_iface_ext-firmware".Length;

			int nEndFind;
			nEndFind = pszBuffer.IndexOf("\"",nFind);
			if(-1 != nEndFind)
			{
				m_strFirmware = pszBuffer.Substring(nFind,nEndFind - nFind);
			}

			return 1;
		}

		private int LoadInetConnectionStatus(string varTemp, int nFind)
		{		
			nFind += "WANDslStatus".Length;

			// Only the character right after the label matters: "C" sets m_bIsWANConnected and any
			// other clears it. A label at the very end of the line makes Substring throw.
			string strTemp = varTemp.Substring(nFind,1);
		    if(strTemp.Equals("C"))
			{
				m_bIsWANConnected = true;
			}
			else
			{
				m_bIsWANConnected = false;	    	    
			}
		    
			return 1;
		}
	
		private int LoadPortIP(string varTemp,int nFind)
		{
			nFind += "DSLDiagStatus".Length;

		    // Maps the digit after "DSLDiagStatus" with its own table, in which 2, 3, 8 and 9
		    // leave m_eInetStatus unchanged and a non-digit throws. Unlike CW502TADial, it never
		    // touches m_bIsWANConnected, which comes only from WANDslStatus.
		    string strTemp = varTemp.Substring(nFind,1);
		
		    switch(System.Convert.ToInt32(strTemp))	
	            {		   
		    case 0:
			    m_eInetStatus      = EINETSTATE.NOACCESSDATA;
			    break;
			    
		    case 1:
			    m_eInetStatus      = EINETSTATE.BROKENACCESSDATA;
			    break;

		    case 4:
			    m_eInetStatus      = EINETSTATE.NODSLACCESS;
			    break;

		    case 5:
			    m_eInetStatus      = EINETSTATE.INETBLOCKED;
			    break;

		    case 6:
			    m_eInetStatus      = EINETSTATE.INETOFFLINE;
			    break;

		    case 7:
			    m_eInetStatus      = EINETSTATE.INETCONNECTED;
			    break;

		    }

			return 1;
		}

		private int LoadWANIPAddr(string varTemp, int nFind)
		{
			// The address is the text between "IPAdd" and the next double quote. Without a quote,
			// IndexOf gives -1, the length goes negative, and Substring throws into
			// LoadInetStatus's catch.
			nFind += "IPAdd".Length;

			int nEndFind = varTemp.IndexOf("\"",nFind);
			m_strWANIpAddr = varTemp.Substring(nFind,nEndFind - nFind);

			return 1;
		}

		private int LoadMaxUpBitRate(string varTemp, int nFind)
		{
			// A line containing dwMaxBitRate Upstream1024 followed by a quote gives "1024", so
			// m_lUpstreamBitRate becomes 1024; non-numeric text makes Convert.ToInt32 throw.
			nFind += "dwMaxBitRate Upstream".Length;            	
			int nEndFind = varTemp.IndexOf("\"",nFind);	

		    string strTemp = varTemp.Substring(nFind,nEndFind - nFind);
			m_lUpstreamBitRate = System.Convert.ToInt32(strTemp);

			return 1;
		}

		private int LoadMaxDownBitRate(string varTemp, int nFind)
		{
			// Parsed the same way as LoadMaxUpBitRate, but stored in m_lDownstreamBitRate.
			nFind += "dwMaxBitRate Downstream".Length;
		    
			int nEndFind = varTemp.IndexOf("\"",nFind);		
			string strTemp = varTemp.Substring(nFind,nEndFind - nFind);

			m_lDownstreamBitRate = System.Convert.ToInt32(strTemp);

			return 1;
		}

		protected void Dispose(bool disposing)
		{			
			if(disposing)
			{
				CleanUp();
			}
		}

		/// <summary>
		/// Runs CleanUp through Dispose(true), then suppresses finalization.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
