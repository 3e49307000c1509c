namespace FENLENOR.WANDevice.WANCommonInterfaceConfig
{
	using System;
	using System.Runtime.InteropServices;
	using System.Collections.Specialized;

	/// <summary>
	/// Implementation of the WANCommonInterfaceConfig-Service.<br></br>
	/// This service is employed by a UPnP control point to discover physical link characteristics.
	/// </summary>
	public sealed class CWANCommonInterfaceConfig : CDeviceService
	{
		/// <summary>
		/// Constructor of the CWANCommonInterfaceConfig class.
		/// </summary>
		public CWANCommonInterfaceConfig(string pstrServiceType, string pstrControlURL,
			CHTTPSOAPWebProxy phttpsoapproxy) : 
			base(phttpsoapproxy)
		{
			// Stays false until every initialization step has finished, so the finally block can
			// tell a failed construction from a successful one.
			bool	bSuccess = false;

			try
			{
				// Store the initialization parameters
				this.pstrServiceType = pstrServiceType;
				this.pstrControlURL = pstrControlURL;
				bSuccess = true;
			}
			finally
			{   // Clean-up if failed
				// A constructor that throws never hands the object to its caller, so nothing else
				// could dispose it. The base is released here instead. Any step added to the try
				// must come before the flag is set.
				if (!bSuccess)
					base.Dispose(true);
			}
		}


		#region CWANCommonInterfaceConfig Resource cleanup

		/// <summary>
		/// Cleanup method to release remaining referenced objects.
		/// </summary>
		private void Cleanup()
		{
		}

		#endregion
	
	
		#region CWANCommonInterfaceConfig Public Method GetCommonLinkProperties

		/// <summary>
		/// WAN Common Interface Configuration service. 
		/// Get common link properties of the UPnP Device.
		/// Returns information about the WAN access type, maximum upstream and downstream bit rates, 
		/// and the physical link status.
		/// </summary>
		/// <param name="pGetCommonLinkPropertiesResponse">"Out" response parameters of the GetCommonLinkProperties
		/// invocation.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult GetCommonLinkProperties(
			[In, Out] ref GetCommonLinkPropertiesResponse pGetCommonLinkPropertiesResponse)
		{
			CTOTR64ActionResult		httpsoapactionresult = null;
			StringCollection		astrOutput;
			StringCollection		astrInput;
			
			try
			{
				///////////////////////////////////////////////////////
				// Define absolutely required and protocol in-variant arguments
				///////////////////////////////////////////////////////

				// Prepare the names of the requested arguments
				astrInput = new StringCollection();
				// Values are read back by the same position the names are added here: 0 access
				// type, 1 upstream, 2 downstream, 3 status. Reordering one list without the other
				// swaps fields silently.
				astrInput.Add("NewWANAccessType");
				astrInput.Add("NewLayer1UpstreamMaxBitRate");
				astrInput.Add("NewLayer1DownstreamMaxBitRate");
				astrInput.Add("NewPhysicalLinkStatus");

				// Prepare OUTPUT fields
				astrOutput = new StringCollection();

				/////////////////////////////
				// Invoke the SOAP GetCommonLinkProperties action
				/////////////////////////////
				httpsoapactionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType,
					"GetCommonLinkProperties",
					new StringCollection(),
					new StringCollection(),
					astrInput,
					astrOutput);

				// Return the output arguments
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == httpsoapactionresult.eResult)
				{
					// GetCommonLinkProperties
					pGetCommonLinkPropertiesResponse = new GetCommonLinkPropertiesResponse();
					// The new response is assigned to the caller's reference before its fields are
					// set. If a later index or conversion throws, the caller keeps this partly
					// filled object while the result reports a client exception.
					pGetCommonLinkPropertiesResponse.NewWANAccessType = astrOutput[0];
					// Convert.ToUInt32 gives 0 for a null string. It throws FormatException for
					// non-numeric text and OverflowException below 0 or above 4294967295. All of
					// these end in the catch block.
					pGetCommonLinkPropertiesResponse.NewLayer1UpstreamMaxBitRate = Convert.ToUInt32(astrOutput[1]);
					pGetCommonLinkPropertiesResponse.NewLayer1DownstreamMaxBitRate = Convert.ToUInt32(astrOutput[2]);
					pGetCommonLinkPropertiesResponse.NewPhysicalLinkStatus = astrOutput[3];
				}
			}
			catch (Exception e)
			{
				// No exception leaves this method. A failed conversion, a missing value or a
				// transport error all become ACTIONRESULT_CLIENTEXCEPTION, with the full exception
				// text, stack trace included, in the fault string. Callers must check eResult
				// rather than catch.
				httpsoapactionresult = new CTOTR64ActionResult();
				httpsoapactionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				httpsoapactionresult.strSOAPFaultstring = e.ToString();
			}
			// Never null. A null from the proxy fails on the eResult check and is replaced in the
			// catch block.
			return httpsoapactionresult;
		}

		#endregion


		#region CWANCommonInterfaceConfig Public Method GetTotalBytesSent

		/// <summary>
		/// WAN Common Interface Configuration service. 
		/// The number of bytes that have been transmitted on this WAN interface (starting from the last reset).
		/// </summary>
		/// <param name="pGetTotalBytesSentResponse">"Out" response parameters of the GetTotalBytesSent
		/// invocation.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult GetTotalBytesSent(
			[In, Out] ref GetTotalBytesSentResponse pGetTotalBytesSentResponse)
		{
			CTOTR64ActionResult		httpsoapactionresult = null;
			StringCollection		astrOutput;
			StringCollection		astrInput;
			
			try
			{
				///////////////////////////////////////////////////////
				// Define absolutely required and protocol in-variant arguments
				///////////////////////////////////////////////////////

				// Prepare the names of the requested arguments
				astrInput = new StringCollection();
				astrInput.Add("NewTotalBytesSent");

				// Prepare OUTPUT fields
				astrOutput = new StringCollection();

				/////////////////////////////
				// Invoke the SOAP GetTotalBytesSent action
				/////////////////////////////
				httpsoapactionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType,
					"GetTotalBytesSent",
					new StringCollection(),
					new StringCollection(),
					astrInput,
					astrOutput);

				// Return the output arguments
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == httpsoapactionresult.eResult)
				{
					// GetTotalBytesSent
					pGetTotalBytesSentResponse = new GetTotalBytesSentResponse();
					// The counter is parsed as 32 bits, so the largest accepted count is
					// 4294967295 bytes, about 4 GiB. A larger reported value throws
					// OverflowException. The caller's reference then already holds a new response
					// whose count was never set.
					pGetTotalBytesSentResponse.NewTotalBytesSent = Convert.ToUInt32(astrOutput[0]);
				}
			}
			catch (Exception e)
			{
				httpsoapactionresult = new CTOTR64ActionResult();
				httpsoapactionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				httpsoapactionresult.strSOAPFaultstring = e.ToString();
			}
			return httpsoapactionresult;
		}

		#endregion


		#region CWANCommonInterfaceConfig Public Method GetTotalBytesReceived

		/// <summary>
		/// WAN Common Interface Configuration service. 
		/// Get total bytes received on this connection.
		/// </summary>
		/// <param name="pGetTotalBytesReceived">"Out" response parameters of the GetTotalBytesReceived
		/// invocation.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult GetTotalBytesReceived(
			[In, Out]ref GetTotalBytesReceivedResponse pGetTotalBytesReceived)
		{
			CTOTR64ActionResult		httpsoapactionresult = null;
			StringCollection		astrOutput;
			StringCollection		astrInput;
			
			try
			{
				///////////////////////////////////////////////////////
				// Define absolutely required and protocol in-variant arguments
				///////////////////////////////////////////////////////

				// Prepare the names of the requested arguments
				astrInput = new StringCollection();
				// Spelled with a lower-case r, like the response property it fills. The string is
				// sent exactly as written.
				astrInput.Add("NewTotalBytesReceived");

				// Prepare OUTPUT fields
				astrOutput = new StringCollection();

				/////////////////////////////
				// Invoke the SOAP GetTotalBytesReceived action
				/////////////////////////////
				httpsoapactionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType,
					"GetTotalBytesReceived",
					new StringCollection(),
					new StringCollection(),
					astrInput,
					astrOutput);

				// Return the output arguments
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == httpsoapactionresult.eResult)
				{
					// GetTotalBytesReceived
					pGetTotalBytesReceived = new GetTotalBytesReceivedResponse();
					// Same 32-bit limit as the sent counter: a reported value above 4294967295
					// ends in the catch block.
					pGetTotalBytesReceived.NewTotalBytesreceived = Convert.ToUInt32(astrOutput[0]);
				}
			}
			catch (Exception e)
			{
				httpsoapactionresult = new CTOTR64ActionResult();
				httpsoapactionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				httpsoapactionresult.strSOAPFaultstring = e.ToString();
			}
			return httpsoapactionresult;
		}

		#endregion


		#region CWANCommonInterfaceConfig Public Method GetTotalPacketsSent

		/// <summary>
		/// WAN Common Interface Configuration service. 
		/// Get total packets sent on this connection.
		/// </summary>
		/// <param name="pGetTotalPacketsSentResponse">"Out" response paramers of the GetTotalPacketsSent
		/// invocation.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult GetTotalPacketsSent(
			[In, Out] ref GetTotalPacketsSentResponse pGetTotalPacketsSentResponse)
		{
			CTOTR64ActionResult		httpsoapactionresult = null;
			StringCollection		astrOutput;
			StringCollection		astrInput;
			
			try
			{
				///////////////////////////////////////////////////////
				// Define absolutely required and protocol in-variant arguments
				///////////////////////////////////////////////////////

				// Prepare the names of the requested arguments
				astrInput = new StringCollection();
				astrInput.Add("NewTotalPacketsSent");

				// Prepare OUTPUT fields
				astrOutput = new StringCollection();

				/////////////////////////////
				// Invoke the SOAP GetTotalPacketsSent action
				/////////////////////////////
				httpsoapactionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType,
					"GetTotalPacketsSent",
					new StringCollection(),
					new StringCollection(),
					astrInput,
					astrOutput);

				// Return the output arguments
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == httpsoapactionresult.eResult)
				{
					pGetTotalPacketsSentResponse = new GetTotalPacketsSentResponse();
					// Packet counts share the 32-bit limit; 4294967296 or more throws
					// OverflowException.
					pGetTotalPacketsSentResponse.NewTotalPacketsSent = Convert.ToUInt32(astrOutput[0]);
				}
			}
			catch (Exception e)
			{
				httpsoapactionresult = new CTOTR64ActionResult();
				httpsoapactionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				httpsoapactionresult.strSOAPFaultstring = e.ToString();
			}
			return httpsoapactionresult;
		}

		#endregion


		#region CWANCommonInterfaceConfig Public Method GetTotalPacketsReceived

		/// <summary>
		/// WAN Common Interface Configuration service. 
		/// Get total packets received on this connection.
		/// </summary>
		/// <param name="pGetTotalPacketsReceivedResponse">"Out" response paramers of the GetTotalPacketsReceived
		/// invocation.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult GetTotalPacketsReceived(
			[In, Out]ref GetTotalPacketsReceivedResponse pGetTotalPacketsReceivedResponse)
		{
			CTOTR64ActionResult		httpsoapactionresult = null;
			StringCollection		astrOutput;
			StringCollection		astrInput;
			
			try
			{
				///////////////////////////////////////////////////////
				// Define absolutely required and protocol in-variant arguments
				///////////////////////////////////////////////////////

				// Prepare the names of the requested arguments
				astrInput = new StringCollection();
				astrInput.Add("NewTotalPacketsReceived");

				// Prepare OUTPUT fields
				astrOutput = new StringCollection();

				/////////////////////////////
				// Invoke the SOAP GetTotalPacketsReceived action
				/////////////////////////////
				httpsoapactionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType,
					"GetTotalPacketsReceived",
					new StringCollection(),
					new StringCollection(),
					astrInput,
					astrOutput);

				// Return the output arguments
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == httpsoapactionresult.eResult)
				{
					// GetTotalPacketsReceived
					pGetTotalPacketsReceivedResponse = new GetTotalPacketsReceivedResponse();
					pGetTotalPacketsReceivedResponse.NewTotalPacketsReceived = Convert.ToUInt32(astrOutput[0]);
				}
			}
			catch (Exception e)
			{
				httpsoapactionresult = new CTOTR64ActionResult();
				httpsoapactionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				httpsoapactionresult.strSOAPFaultstring = e.ToString();
			}
			return httpsoapactionresult;
		}

		#endregion


		#region CWANCommonInterfaceConfig Public Method SetEnabledForInternet
		
		/// <summary>
		/// WAN Common Interface Configuration service. 
		/// Configure the SetEnabledForInternet setting for this UPnP Control Point.
		/// </summary>
		/// <param name="NewEnabledForInternet">New state of the SetEnabledForInternet variable.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult SetEnabledForInternet(
			[In, MarshalAs(UnmanagedType.U1)] bool NewEnabledForInternet)
		{
			const bool								bENABLED = true;
			CTOTR64ActionResult						httpsoapactionresult = null;
			StringCollection						astrInput;
			StringCollection						astrOutput;

			try
			{
				// Build input
				astrInput = new StringCollection();
				// For a set action the names go in the third argument and their values in the
				// fourth, one value per name at the same index. The two result lists stay empty.
				astrInput.Add("NewEnabledForInternet");
				
				// Build output data
				astrOutput = new StringCollection();
				// The flag travels as the text "1" or "0", never as "true" or "false".
				if (bENABLED == NewEnabledForInternet)
				{
					// "TRUE"
					astrOutput.Insert(0, "1");
				}
				else
				{
					// "FALSE"
					astrOutput.Insert(0, "0");
				}

				httpsoapactionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType,
					"SetEnabledForInternet",
					astrInput,
					astrOutput,
					new StringCollection(),
					new StringCollection());
			}
			catch (Exception e)
			{
				httpsoapactionresult = new CTOTR64ActionResult();
				httpsoapactionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				httpsoapactionresult.strSOAPFaultstring = e.ToString();
			}
			return httpsoapactionresult;
		}

		#endregion


		#region CWANCommonInterfaceConfig Public Method GetEnabledForInternet
		/// <summary>
		/// WAN Common Interface Configuration service. 
		/// Get the SetEnabledForInternet setting of the UPnP Control Point.<br></br>
		/// </summary>
		/// <param name="pGetEnabledForInternetResponse">Out. See structure definition.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult GetEnabledForInternet(
			[In, Out] ref GetEnabledForInternetResponse pGetEnabledForInternetResponse)
		{
			CTOTR64ActionResult						httpsoapactionresult = null;
			StringCollection						astrInput;
			StringCollection						astrOutput;
			
			try
			{
				// Names of the requested arguments
				astrInput = new StringCollection();
				// Read back as the same "1"/"0" text that SetEnabledForInternet sends.
				astrInput.Add("NewEnabledForInternet");

				// Build output data
				astrOutput = new StringCollection();

				httpsoapactionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType,
					"GetEnabledForInternet",
					new StringCollection(),
					new StringCollection(),
					astrInput,
					astrOutput);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == httpsoapactionresult.eResult)
				{
					pGetEnabledForInternetResponse = new GetEnabledForInternetResponse();
					// Only the exact string "0" reads as disabled. "1", "false", an empty string
					// or any other text reads as enabled. A null value throws here and ends in the
					// catch block.
					if (false == astrOutput[0].Equals("0"))
					{
						pGetEnabledForInternetResponse.NewEnabledForInternet = true;
					}
					else
					{
						pGetEnabledForInternetResponse.NewEnabledForInternet = false;
					}
				}
			}
			catch (Exception e)
			{
				httpsoapactionresult = new CTOTR64ActionResult();
				httpsoapactionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				httpsoapactionresult.strSOAPFaultstring = e.ToString();
			}
			return httpsoapactionresult;
		}

		#endregion
	
	
		#region CDeviceService Public Method Dispose

		/// <summary>
		/// Microsoft .NET cleanup attribute method.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			/////////////////////////////
			// Any custom level cleanup
			/////////////////////////////

			if (disposing)
			{
				try
				{
					Cleanup();
				}
				finally
				{
					// The finally makes sure the base class is disposed even if Cleanup throws.
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
		#endregion
	}
}
