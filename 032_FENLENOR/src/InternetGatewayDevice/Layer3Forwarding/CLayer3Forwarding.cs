using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using FENLENOR.InternetGatewayDevice.Layer3Forwarding;

namespace FENLENOR.InternetGatewayDevice.Layer3Forwarding
{
	/// <summary>
	/// Exposes standard FENLENOR control point methods. SOAP protocol for contacting and receiving replies from Layer3Forwarding.
	/// </summary>
	/// <seealso cref="CDeviceService" />
	public sealed class CLayer3Forwarding : CDeviceService
	{
		/// <summary>
		/// The constructor initializes all variables.
		/// </summary>
		/// <param name="pstrServiceType">Service type for Layer3Forwarding.</param>
		/// <param name="pstrControlURL">Control URL for Layer3Forwarding.</param>
		/// <param name="phttpsoapproxy">Communication channel to the device.</param>
		public CLayer3Forwarding(string pstrServiceType, string pstrControlURL, CHTTPSOAPWebProxy phttpsoapproxy) : base(phttpsoapproxy)
		{
			// This is the same construction guard as in the other services: the object is disposed
			// if setup throws, and the flag is set last.
			bool bInitializationCompleted = false;
			try
			{
				this.pstrServiceType = pstrServiceType;
				this.pstrControlURL = pstrControlURL;
				bInitializationCompleted = true;
			}
			finally
			{
				if(false==bInitializationCompleted)
				{
					Dispose(true);
				}
			}
		}

		#region Dispose
		private void ReleaseManagedResources()
		{
		}

		protected override void Dispose(bool bDisposing)
		{
			if(bDisposing)
			{
				// base.Dispose runs in the finally block so that base cleanup still happens if the
				// local release throws.
				try
				{
					ReleaseManagedResources();
				}
				finally
				{
					// Call Dispose on your base class.
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
		#endregion

		/// <summary>
		/// The SetDefaultConnectionService function is called to set the value of DefaultConnectionService.
		/// </summary>
		/// <param name="strNewDefaultConnectionService">The new value of DefaultConnectionService.</param>
		/// <returns>CTOTR64ActionResult object</returns>
		public CTOTR64ActionResult SetDefaultConnectionService([In] string strNewDefaultConnectionService)
		{
			CTOTR64ActionResult cActionResult = null;
			try
			{
				// No check is made here. A null or empty value reaches the proxy unchanged, and
				// any rejection by the device comes back in the result.
				StringCollection HeaderNames = new StringCollection();
				HeaderNames.Insert(0, Constants.g_strNewDefaultConnectionService);

				StringCollection HeaderValues = new StringCollection();
				HeaderValues.Insert(0, strNewDefaultConnectionService);

				// Call base method to send request and process response
				cActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, 
					pstrServiceType, Constants.g_strSetDefaultConnectionService,
					HeaderNames, HeaderValues, 
					new StringCollection(), new StringCollection());
			}
			catch(Exception ee)
			{
				cActionResult = new CTOTR64ActionResult();
				cActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				cActionResult.strSOAPFaultstring = ee.ToString();
			}
			return cActionResult;
		}

		
		/// <summary>
		/// The GetDefaultConnectionService function is called to retrieve value of DefaultConnectionService.
		/// </summary>
		/// <param name="pGetDefaultConnectionServiceResponse">Object to hold the return values.  DefaultConnectionService.</param>
		/// <returns>CTOTR64ActionResult object</returns>
		public CTOTR64ActionResult GetDefaultConnectionService([In][Out] ref GetDefaultConnectionServiceResponse pGetDefaultConnectionServiceResponse)
		{
			CTOTR64ActionResult cActionResult = null;

			try
			{
				// This name list describes the response, not the request. The request sends no
				// arguments.
				StringCollection HeaderNames = new StringCollection();
				HeaderNames.Insert(0, Constants.g_strNewDefaultConnectionService);

				StringCollection sDefaultConnectionService = new StringCollection(); 	

				// Call base method to send request and process response
				cActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, 
					pstrServiceType, Constants.g_strGetDefaultConnectionService,
					new StringCollection(), new StringCollection(), 
					HeaderNames, sDefaultConnectionService);
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == cActionResult.eResult)
				{
					// Only the first returned value is read, and the caller's object is replaced
					// only on success.
					pGetDefaultConnectionServiceResponse = new GetDefaultConnectionServiceResponse();
					pGetDefaultConnectionServiceResponse.NewDefaultConnectionService = sDefaultConnectionService[0];
				}
			}
			catch(Exception ee)
			{
				cActionResult = new CTOTR64ActionResult();
				cActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				cActionResult.strSOAPFaultstring = ee.ToString();
			}
			return cActionResult;
		}

		
		/// <summary>
		/// The GetForwardNumberOfEntries function is called to retrieve the number of persistent forwarding entries.
		/// </summary>
		/// <param name="pGetForwardNumberOfEntriesResponse">Object to hold the return values. NewForwardNumberOfEntries.</param>
		/// <returns>CTOTR64ActionResult object</returns>
		public CTOTR64ActionResult GetForwardNumberOfEntries([In][Out] ref GetForwardNumberOfEntriesResponse pGetForwardNumberOfEntriesResponse)
		{
			CTOTR64ActionResult cActionResult = null;

			try
			{
				StringCollection HeaderNames = new StringCollection();
				HeaderNames.Insert(0, Constants.g_strNewForwardNumberOfEntries);

				StringCollection sResponseValues = new StringCollection();				

				// Call base method to send request and process response
				cActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, 
					pstrServiceType, Constants.g_strGetForwardNumberOfEntries,
					new StringCollection(), new StringCollection(), 
					HeaderNames, sResponseValues);
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == cActionResult.eResult)
				{
					pGetForwardNumberOfEntriesResponse = new GetForwardNumberOfEntriesResponse();
					// Convert.ToUInt16 accepts 0 to 65535, and null gives 0. A value outside that
					// range, or non-numeric text, throws and is reported as a client exception.
					pGetForwardNumberOfEntriesResponse.NewForwardNumberOfEntries = Convert.ToUInt16(sResponseValues[0]);
				}
			}
			catch(Exception ee)
			{
				cActionResult = new CTOTR64ActionResult();
				cActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				cActionResult.strSOAPFaultstring = ee.ToString();
			}
			return cActionResult;
		}

		
		/// <summary>
		/// The AddForwardingEntry function is used to add a static route entry.  The CPE will append this entry to the end of the ForwardingTable.Forwarding table. The route is added regardless of whether or not a route with the same destination is already present in the table.Forwarding table. Duplicate entries are allowed.
		/// </summary>
		/// <param name="NewCForwardingEntry">The union object that contains NewCForwardingEntry.</param>
		/// <param name="strNewType">Value is one of Network, Host, or Default. If DestIPAddress/DestSubnetMask and SourceIPAddress/SourceSubnetMask values are both provided, then the Type parameter is ignored.</param>
		/// <param name="strNewGatewayIPAddress">The default IP Gateway in its "/Device/LAN/IPInterface/{i}/IPv4Address/{i}" "/Device/LAN/IPInterface/{i}/IPv6Address/{i} entry."</param>
		/// <param name="strNewInterface">The LAN interface as listed in its "/Device/LAN/IPInterface/{i}/IPv4Address/{i}" entry."</param>
		/// <param name="iNewForwardingMetric">The forwarding metric from "/Device/Routing/Router/{i}/Forwarding/{i}/ForwardingMetric." It indicates the cost associated with using this route compared to other entries in the [ForwardingTable.{i}.Forwarding)] Table. The entry with the lowest value is used.</param>
		/// <returns>CTOTR64ActionResult object</returns>
		public CTOTR64ActionResult AddForwardingEntry([In] CForwardingEntry NewCForwardingEntry, [In] string strNewType, 
			[In] string strNewGatewayIPAddress, [In] string strNewInterface, [In] int iNewForwardingMetric)
		{
			CTOTR64ActionResult cActionResult = null;
			try
			{
				// The eight names and values below are paired by index and must stay in the same
				// order. The four entry key fields come first, then type, gateway, interface and
				// metric.
				StringCollection HeaderNames = new StringCollection();
				HeaderNames.Insert(0, Constants.g_strNewDestIPAddress);
				HeaderNames.Insert(1, Constants.g_strNewDestSubnetMask);
				HeaderNames.Insert(2, Constants.g_strNewSourceIPAddress);
				HeaderNames.Insert(3, Constants.g_strNewSourceSubnetMask);
				HeaderNames.Insert(4, Constants.g_strNewType);
				HeaderNames.Insert(5, Constants.g_strNewGatewayIPAddress);
				HeaderNames.Insert(6, Constants.g_strNewInterface);
				HeaderNames.Insert(7, Constants.g_strNewForwardingMetric);

				StringCollection sValues = new StringCollection();
				// A null entry object throws here and is reported as a client exception rather
				// than a device fault.
				sValues.Insert(0, NewCForwardingEntry.NewDestIPAddress);
				sValues.Insert(1, NewCForwardingEntry.NewDestSubnetMask);
				sValues.Insert(2, NewCForwardingEntry.NewSourceIPAddress);
				sValues.Insert(3, NewCForwardingEntry.NewSourceSubnetMask);
				sValues.Insert(4, strNewType);
				sValues.Insert(5, strNewGatewayIPAddress);
				sValues.Insert(6, strNewInterface);
				// The metric is sent as decimal text; for example, 10 becomes "10".
				sValues.Insert(7, Convert.ToString(iNewForwardingMetric));

				// Call base method to send request and process response
				cActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, 
					pstrServiceType, Constants.g_strAddForwardingEntry,
					HeaderNames, sValues, 
					new StringCollection(), new StringCollection());
			}
			catch(Exception ee)
			{
				cActionResult = new CTOTR64ActionResult();
				cActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				cActionResult.strSOAPFaultstring = ee.ToString();
			}
			return cActionResult;
		}
		
		/// <summary>
		/// The DeleteForwardingEntry function is used to delete a specific static route entry.
		/// </summary>
		/// <param name="NewCForwardingEntry">The union object that contains NewCForwardingEntry.</param>
		/// <returns>CTOTR64ActionResult object</returns>
		public CTOTR64ActionResult DeleteForwardingEntry([In] CForwardingEntry NewCForwardingEntry)
		{
			CTOTR64ActionResult cActionResult = null;

			try
			{
				// An entry is identified only by these four fields: destination address and mask,
				// and source address and mask. Because duplicate entries can be added, this client
				// does not choose which of several matching entries the device removes.
				StringCollection HeaderNames = new StringCollection();
				HeaderNames.Insert(0, Constants.g_strNewDestIPAddress);
				HeaderNames.Insert(1, Constants.g_strNewDestSubnetMask);
				HeaderNames.Insert(2, Constants.g_strNewSourceIPAddress);
				HeaderNames.Insert(3, Constants.g_strNewSourceSubnetMask);

				StringCollection HeaderValues = new StringCollection();
				HeaderValues.Insert(0, NewCForwardingEntry.NewDestIPAddress);
				HeaderValues.Insert(1, NewCForwardingEntry.NewDestSubnetMask);
				HeaderValues.Insert(2, NewCForwardingEntry.NewSourceIPAddress);
				HeaderValues.Insert(3, NewCForwardingEntry.NewSourceSubnetMask);

				// Call base method to send request and process response
				cActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, 
					pstrServiceType, Constants.g_strDeleteForwardingEntry,
					HeaderNames, HeaderValues, 
					new StringCollection(), new StringCollection());
			}
			catch(Exception ee)
			{
				cActionResult = new CTOTR64ActionResult();
				cActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				cActionResult.strSOAPFaultstring = ee.ToString();
			}
			return cActionResult;
		}

		
		/// <summary>
		/// The GetSpecificForwardingEntry function is used to get information about a specific persistent forwarding entry.
		/// </summary>
		/// <param name="NewCForwardingEntry">The union object that contains NewCForwardingEntry.</param>
		/// <param name="pGetSpecificForwardingEntryResponse">Object to hold the return values.</param>
		/// <returns>CTOTR64ActionResult object</returns>
		public CTOTR64ActionResult GetSpecificForwardingEntry([In] CForwardingEntry NewCForwardingEntry,
			[In][Out] ref GetSpecificForwardingEntryResponse pGetSpecificForwardingEntryResponse)
		{
			CTOTR64ActionResult cActionResult = null;
			try
			{
				// The four key fields identify the entry, as in DeleteForwardingEntry.
				StringCollection HeaderNames = new StringCollection();
				HeaderNames.Insert(0, Constants.g_strNewDestIPAddress);
				HeaderNames.Insert(1, Constants.g_strNewDestSubnetMask);
				HeaderNames.Insert(2, Constants.g_strNewSourceIPAddress);
				HeaderNames.Insert(3, Constants.g_strNewSourceSubnetMask);

				StringCollection ObjectValues = new StringCollection();
				ObjectValues.Insert(0, NewCForwardingEntry.NewDestIPAddress);
				ObjectValues.Insert(1, NewCForwardingEntry.NewDestSubnetMask);
				ObjectValues.Insert(2, NewCForwardingEntry.NewSourceIPAddress);
				ObjectValues.Insert(3, NewCForwardingEntry.NewSourceSubnetMask);

				// These are the names of the output arguments, not input values. Their order sets
				// the index of each field read from ResponseValues below.
				StringCollection HeaderValues = new StringCollection();		
				HeaderValues.Insert(0, Constants.g_strNewType);
				HeaderValues.Insert(1, Constants.g_strNewGatewayIPAddress);
				HeaderValues.Insert(2, Constants.g_strNewInterface);
				HeaderValues.Insert(3, Constants.g_strNewForwardingMetric);
				HeaderValues.Insert(4, Constants.g_strNewStatus);
				HeaderValues.Insert(5, Constants.g_strNewEnable);

				StringCollection ResponseValues = new StringCollection();
				cActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, 
					pstrServiceType, Constants.g_strGetSpecificForwardingEntry,
					HeaderNames, ObjectValues, 
					HeaderValues, ResponseValues);
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == cActionResult.eResult)
				{
					pGetSpecificForwardingEntryResponse = new GetSpecificForwardingEntryResponse();
					pGetSpecificForwardingEntryResponse.NewType = ResponseValues[0];
					pGetSpecificForwardingEntryResponse.NewGatewayIPAddress = ResponseValues[1];
					pGetSpecificForwardingEntryResponse.NewInterface = ResponseValues[2];
					// Non-numeric text, or a value outside the int range, throws here. By then the
					// new object has already replaced the caller's, leaving only type, gateway and
					// interface set.
					pGetSpecificForwardingEntryResponse.NewForwardMetric = Convert.ToInt32(ResponseValues[3]);
					pGetSpecificForwardingEntryResponse.NewStatus = ResponseValues[4];
					// Any value other than g_strStatusNO reads as enabled.
					pGetSpecificForwardingEntryResponse.NewEnable = (ResponseValues[5].Equals(Constants.g_strStatusNO) == true) ? false : true;
				}
			}
			catch(Exception ee)
			{
				cActionResult = new CTOTR64ActionResult();
				cActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				cActionResult.strSOAPFaultstring = ee.ToString();
			}
			return cActionResult;
		}
		
		
		
		/// <summary>
		/// The GetGenericForwardingEntry function is used to get information about all the persistent forwarding entries. Call this function until it returns SpecifiedArrayIndexInvalid. The SpecifiedArrayIndex should be less than the value of ForwardNumberOfEntries.
		/// </summary>
		/// <param name="uiNewForwardNumberOfEntries">The array index of the forwarding entry.</param>
		/// <param name="pGetGenericForwardingEntry">Holds the latest values contained in the ForwardingTable.Forwarding table.</param>
		/// <returns>CTOTR64ActionResult object</returns>
		public CTOTR64ActionResult GetGenericForwardingEntry([In] uint uiNewForwardNumberOfEntries, [In][Out] ref GetGenericForwardingEntryResponse pGetGenericForwardingEntry)
		{
			CTOTR64ActionResult cActionResult = null;
			try
			{
				// The only input is an index, sent under g_strNewForwardingEntryIndex regardless
				// of the parameter's name. Valid indexes run from 0 to one less than the count
				// returned by GetForwardNumberOfEntries; with 3 entries they are 0, 1 and 2.
				StringCollection ObjectNames = new StringCollection();
				ObjectNames.Insert(0, Constants.g_strNewForwardingEntryIndex);

				StringCollection ObjectValues = new StringCollection();
				// The index is sent as decimal text; for example, 2 becomes "2".
				ObjectValues.Insert(0, Convert.ToString(uiNewForwardNumberOfEntries));

				// There are ten outputs in a fixed order: six status fields first, then the four
				// key fields at indexes 6 to 9.
				StringCollection ResponseNames = new StringCollection();		
				ResponseNames.Insert(0, Constants.g_strNewType);
				ResponseNames.Insert(1, Constants.g_strNewGatewayIPAddress);
				ResponseNames.Insert(2, Constants.g_strNewInterface);
				ResponseNames.Insert(3, Constants.g_strNewForwardingMetric);
				ResponseNames.Insert(4, Constants.g_strNewStatus);
				ResponseNames.Insert(5, Constants.g_strNewEnable);
				ResponseNames.Insert(6, Constants.g_strNewDestIPAddress);
				ResponseNames.Insert(7, Constants.g_strNewDestSubnetMask);
				ResponseNames.Insert(8, Constants.g_strNewSourceIPAddress);
				ResponseNames.Insert(9, Constants.g_strNewSourceSubnetMask);

				StringCollection ResponseValues = new StringCollection();
				cActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, 
					pstrServiceType, Constants.g_strGetGenericForwardingEntry,
					ObjectNames, ObjectValues, 
					ResponseNames, ResponseValues);
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == cActionResult.eResult)
				{
					// As in GetStatistics, the caller's object is replaced before parsing. A
					// failed metric conversion therefore leaves an object with only type, gateway
					// and interface filled.
					pGetGenericForwardingEntry = new GetGenericForwardingEntryResponse();
					pGetGenericForwardingEntry.NewType = ResponseValues[0];
					pGetGenericForwardingEntry.NewGatewayIPAddress = ResponseValues[1];
					pGetGenericForwardingEntry.NewInterface = ResponseValues[2];
					int iTemp = Convert.ToInt32(ResponseValues[3]);
					pGetGenericForwardingEntry.NewForwardingMetric = iTemp;
					pGetGenericForwardingEntry.NewStatus = ResponseValues[4];
					pGetGenericForwardingEntry.NewEnable = (ResponseValues[5].Equals(Constants.g_strStatusNO) == true) ? false : true;
					pGetGenericForwardingEntry.NewDestIPAddress = ResponseValues[6];
					pGetGenericForwardingEntry.NewDestSubnetMask = ResponseValues[7];
					pGetGenericForwardingEntry.NewSourceIPAddress = ResponseValues[8];
					pGetGenericForwardingEntry.NewSourceSubnetMask = ResponseValues[9];
				}
			}
			catch(Exception ee)
			{
				cActionResult = new CTOTR64ActionResult();
				cActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				cActionResult.strSOAPFaultstring = ee.ToString();
			}
			return cActionResult;
		}
		
	
		/// <summary>
		/// The SetForwardingEntryEnable function is used to enable or disable a specific forwarding entry. If an attempt is made to enable an entry that already contains a valid Status value(that isn't Disabled) the request will return ParameterDeleteFailed.
		/// </summary>
		/// <param name="NewCForwardingEntry">The union object that contains NewCForwardingEntry.</param>
		/// <param name="bEnable">Set Enable to 1 or true to make Status "Enabled" and 0 or false to make Status "Disabled".</param>
		/// <returns>CTOTR64ActionResult object</returns>
		public CTOTR64ActionResult SetForwardingEntryEnable([In] CForwardingEntry NewCForwardingEntry, [In] bool bEnable)
		{
			bool EnableCompOK = true;
			CTOTR64ActionResult cActionResult = null;

			try
			{
				// The enable flag goes fifth, after the four key fields, matching the order of the
				// values below.
				StringCollection HeaderNames = new StringCollection();
				HeaderNames.Insert(0, Constants.g_strNewDestIPAddress);
				HeaderNames.Insert(1, Constants.g_strNewDestSubnetMask);
				HeaderNames.Insert(2, Constants.g_strNewSourceIPAddress);
				HeaderNames.Insert(3, Constants.g_strNewSourceSubnetMask);
				HeaderNames.Insert(4, Constants.g_strNewEnable);

				StringCollection HeaderValues = new StringCollection();
				HeaderValues.Insert(0, NewCForwardingEntry.NewDestIPAddress);
				HeaderValues.Insert(1, NewCForwardingEntry.NewDestSubnetMask);
				HeaderValues.Insert(2, NewCForwardingEntry.NewSourceIPAddress);
				HeaderValues.Insert(3, NewCForwardingEntry.NewSourceSubnetMask);
				// True sends g_strStatusOK and false sends g_strStatusNO, as in SetEnable.
				if(EnableCompOK == bEnable)
				{
					HeaderValues.Insert(4, Constants.g_strStatusOK);
				}
				else
				{
					HeaderValues.Insert(4, Constants.g_strStatusNO);
				}
				// Call base method to send request and process response
				cActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, 
					pstrServiceType, Constants.g_strSetForwardingEntryEnable,
					HeaderNames, HeaderValues, 
					new StringCollection(), new StringCollection());
			}
			catch(Exception ee)
			{
				cActionResult = new CTOTR64ActionResult();
				cActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				cActionResult.strSOAPFaultstring = ee.ToString();
			}
			return cActionResult;
		}
	}
}
