/*
 * Reads the router's ADSL status page and turns its lines into the dialer's state: internet
 * status, WAN-connected and provider flags, firmware string and up/down bit rates. InitialCheck
 * and OnlineCheck both run LoadInetStatus, and only the former also collects firmware.
 * LoadInetStatus downloads the page through the host and buffers every line. It then matches each
 * line against fixed markers and hands it to a small parser that writes base-class fields. Any
 * exception in fetching or parsing goes to errorHandler, and its code is returned.
 */
namespace Welvetro.RtrAgent
{
	using System;
	using System.IO;
	using System.Collections;

	using Welvetro.RtrAgent;

	public sealed class CW502TADial : CSpeedPortDial,IDisposable
	{
		/// <summary>
		/// Starts with status UNKNOWN and both flags false until a check has run.
		/// </summary>
		public CW502TADial(WebUIHost host) : base(host)
		{
			m_bIsTOnlineProvider  = false;
			m_bIsWANConnected	   = false;
			m_eInetStatus         = EINETSTATE.UNKNOWN;
		}

		private void CleanUp()
		{
		}	

		public override int InitialCheck(string strRouterAddr)
		{
			int nRet = LoadInetStatus(strRouterAddr,true);
			return nRet;
		}

		public override	int OnlineCheck(string strRouterAddr)
		{
			int nRet = LoadInetStatus(strRouterAddr,false);
			return nRet;
		}

		/// <summary>
		/// Returns 0 after a full scan, or errorHandler's code if anything throws; the exit log
		/// line is written only on success.
		/// </summary>
		private int LoadInetStatus(string strRouterAddr,bool bIncludeInitialData)
		{			
			int nFind;
			string strLine;

			int nErr = 0;

			// Cleared at the start of every scan; nothing in this method sets it back.
			m_bWanIPDetectable = false;

			string[] strParam = new string[0];
			Ouput.WriteLine(System.String.Format("LoadInetStatus", strParam));

			TextReader tr = null;

			try 
			{
				// Create a request for the URL. 
				
				string strPath = strRouterAddr + "/html/status/status_adsl.htm";

				tr = m_WebUIHost.getWebPage(strPath);

				ArrayList aryReadLines = new ArrayList(100);
				// Buffers the whole page so the loop below can index lines; the reader is closed
				// in finally whether or not parsing throws.
				while(null != (strLine = tr.ReadLine()))
				{
					int nIndex = aryReadLines.Add(strLine);
				}

				// Reset on each run, so a page without a DSLStatus line reports UNKNOWN rather
				// than an earlier result.
				m_eInetStatus      = EINETSTATE.UNKNOWN;

				for(int nIdxLine=0; nIdxLine < aryReadLines.Count;)
				{
					// The index advances here; the helpers take it by ref but leave it unchanged,
					// so each line is seen once.
					int nLine = nIdxLine++;
					string vartemp = aryReadLines[nLine] as string;

					if(null == vartemp)
					{
						break;
					}
					else if(2 <= vartemp.Length)
					{
						// Lines shorter than two characters, or with '/' in either of the first
						// two positions, are skipped.
						if('/' != vartemp[0])
						{
							if('/' != vartemp[1])
							{
								// During the initial check every line is also tried for firmware,
								// independently of the markers below.
								if(	bIncludeInitialData)
								{
									GetFirmware(aryReadLines,ref nIdxLine,vartemp);
								}
								
								// The markers form an else-if chain, so a DSLStatus line is never
								// checked for Interface Down or bit rates.
								nFind = vartemp.IndexOf("DSLStatus");
								if(-1 != nFind)
								{
									GetDSLStatus(aryReadLines,ref nIdxLine,vartemp);
								}
								else
								{
									nFind = vartemp.IndexOf("Interface Down");									
									if(-1 != nFind)
									{
										GetWANStatus(vartemp,nFind);
									}
									else
									{
										nFind = vartemp.IndexOf("Firmware");									
										if(-1 != nFind)
										{
											if(-1 == vartemp.IndexOf("Firmware"))
											{
												return 304;
											}
										}
										else
										{
											// Both bit-rate markers are tested on the same line.
											// The number is the text between the label and the
											// first "bps" in the line, so "dwMaxBitRate Downstream
											// 16000 bps" gives " 16000 ", which Convert.ToInt32
											// reads as 16000 since surrounding spaces are allowed.
											// Non-numeric text throws into the catch below.
											nFind = vartemp.IndexOf("dwMaxBitRate Downstream");
											if(-1 != nFind)
											{
												nFind += "dwMaxBitRate Downstream".Length;
												int EndPos = vartemp.IndexOf("bps");
												if(-1 != EndPos)
												{
													m_lDownstreamBitRate = System.Convert.ToInt32(vartemp.Substring(nFind,EndPos-nFind));
												}
											}

											nFind = vartemp.IndexOf("dwMaxBitRate Upstream");
											if(-1 != nFind)
											{
												nFind += "dwMaxBitRate Upstream".Length;
												int EndPos = vartemp.IndexOf("bps");
												if(-1 != EndPos)
												{
													m_lUpstreamBitRate = System.Convert.ToInt32(vartemp.Substring(nFind, EndPos - nFind));
												}
											}
										}
									}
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
			finally
			{
				// tr stays null if getWebPage throws, hence the check.
				if(null != tr)
				{
					tr.Close();
				}
			}

			string[] varTemp = new string[0];
			Ouput.WriteLine(System.String.Format("Exit LoadInetStatus", varTemp));
			return 0;
		}

		private int GetFirmware(ArrayList  aryReadLines, ref int nIdxLine,string varTemp)
		{
			// Takes the text between the marker and the next double quote, so the marker followed
			// by 1.23 and a quote gives "1.23"; with no quote, m_strFirmware keeps its previous
			// value.
			int nFind = varTemp.IndexOf("hf_fw_iface_ext-firmware",0);
			if(-1 != nFind)
			{
				nFind += "hf_fw_iface_ext-firmware".Length;

				int EndFind = varTemp.IndexOf("\"",nFind);		
				if(-1 != EndFind)
				{
					m_strFirmware = varTemp.Substring(nFind,EndFind - nFind);
				}
			}
			return 1;
		}

		private int GetDSLStatus(ArrayList  aryReadLines, ref int nIdxLine,string varTemp)
		{
		    // Cleared first so that only a status digit of 5 or 6 marks the WAN as connected.
		    m_bIsWANConnected = false;		    

		    int nFind = varTemp.IndexOf("DSLStatus",0);
			if(-1 != nFind)
			{
				nFind += "DSLStatus".Length;

			    int nEndFind = varTemp.IndexOf("\"",nFind);		
			    if(-1 != nEndFind)
			    {		    	

			        // Reads the single character right after the label as a digit, and only when a
			        // double quote follows somewhere after the label. A value outside 0 to 6
			        // leaves m_eInetStatus as it was, and a non-digit throws out to
			        // LoadInetStatus's catch.
			        string strTemp = varTemp.Substring(nFind,1);
				    switch(System.Convert.ToInt32(strTemp))	
				    {		   
				    case 0:
					    m_eInetStatus      = EINETSTATE.NOACCESSDATA;
					    break;
				    
				    case 1:
					    m_eInetStatus      = EINETSTATE.NODSLACCESS;
					    break;

				    case 2:
					    m_eInetStatus      = EINETSTATE.BROKENACCESSDATA;
					    break;

				    case 3:
					    m_eInetStatus      = EINETSTATE.INETBLOCKED;
					    break;

				    case 4:
					    m_eInetStatus      = EINETSTATE.INETOFFLINE;
					    break;

				    case 5:
					    m_eInetStatus      = EINETSTATE.INETCONNECTED;
					    m_bIsWANConnected    = true;
					    break;

				    case 6:
					    m_eInetStatus      = EINETSTATE.INETCONNECTED;
					    m_bIsWANConnected    = true;
					    break;
				    }
			    }
            }
			return 1;
		}




		private int GetWANStatus(string varTemp, int nFind) 
		{

		    // A double quote right after "Interface Down" sets m_bIsTOnlineProvider, and anything
		    // else clears it. If the label ends the line, Substring throws and LoadInetStatus
		    // returns errorHandler's code.
		    nFind += "Interface Down".Length;
			
		    string strTemp = varTemp.Substring(nFind,1);
		
		    if(true == strTemp.Equals("\""))		     
		    {
			    m_bIsTOnlineProvider = true;
		    }
		    else
		    {
			    m_bIsTOnlineProvider = false;	    	    
		    }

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
