/*
 * Wraps a device's WAN DSL connection management service. Each action method builds parallel
 * collections of SOAP argument names and values, then passes them to InvokeSOAPMessage on the
 * inherited httpsoapproxy, together with the control URL and service type stored by the
 * constructor. On success it copies the returned strings into a newly created response object.
 * Values are matched to names by position, so entry i of the out-values collection is read as the
 * argument named at index i of the out-names collection. No action throws: an exception while
 * building, sending or parsing is returned as an ACTIONRESULT_CLIENTEXCEPTION result whose fault
 * string holds the exception text. A ref response argument is replaced only inside the
 * ACTIONRESULT_OK branch, so any other result leaves the caller's object as it was passed in.
 */
namespace FENLENOR.WANDevice.WANDSLConnectionManagement
{
	using System;
	using System.Collections.Specialized;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Class CWANDSLConnectionManagement.
	/// </summary>
	public sealed class CWANDSLConnectionManagement : CDeviceService
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CWANDSLConnectionManagement"/> class.
		/// </summary>
		/// <param name="pstrServiceType">Service type to be used within CWANDSLConnectionManagement.</param>
		/// <param name="pstrControlURL">Control URL to be used within CWANDSLConnectionManagement.</param>
		/// <param name="phttpsoapproxy">HTTP/SOAP web proxy.</param>
		public CWANDSLConnectionManagement(string pstrServiceType, string pstrControlURL, CHTTPSOAPWebProxy phttpsoapproxy):base(phttpsoapproxy)
		{
			// Stays false unless both assignments finish; if the try block is left by an
			// exception, the finally block sees false and disposes the base service before the
			// exception leaves the constructor.
			bool bConstructed = false;

			try
			{
				// Every action below sends these two values with its call, so they must be set
				// before any action is used.
				this.pstrServiceType = pstrServiceType;
				this.pstrControlURL = pstrControlURL;

				bConstructed = true;
			}
			finally
			{
				if (!bConstructed)
				{
					// Calls the base implementation directly rather than this class's Dispose
					// override, so only the CDeviceService part is torn down after a failed
					// construction.
					base.Dispose(true);
				}
			}
		}

		private void cleanup()
		{
		}

		#region Actions

		/// <summary>
		/// Method GetWANConnectionServiceNumberOfEntries.
		/// </summary>
		/// <param name="pGetWANConnectionServiceNumberOfEntriesResponse">GetWANConnectionServiceNumberOfEntries response.</param>
		public CTOTR64ActionResult GetWANConnectionServiceNumberOfEntries([In] [Out] ref GetWANConnectionServiceNumberOfEntriesResponse pGetWANConnectionServiceNumberOfEntriesResponse)
		{
			// Starts null; it is replaced either by the proxy's result or, if anything throws, by
			// the client-exception result built in the catch block.
			CTOTR64ActionResult ctotr64result = null;

			try
			{
				// The single out-argument name tells the proxy which response value to collect;
				// after the call this method reads index 0 of strcolOutArgumentValues as that
				// value.
				StringCollection strcolOutArgumentNames = new StringCollection();
				strcolOutArgumentNames.Insert(0, "NewWANConnectionServiceNumberOfEntries");
				// This action takes no in-arguments, so both in-collections are sent empty.
				StringCollection strcolInArgumentNames = new StringCollection();
				StringCollection strcolInArgumentValues = new StringCollection();
				StringCollection strcolOutArgumentValues = new StringCollection();

				// strcolOutArgumentValues starts empty and only this proxy call can fill it; the
				// method reads from it after the call returns.
				ctotr64result = httpsoapproxy.InvokeSOAPMessage(this.pstrControlURL, this.pstrServiceType, "GetWANConnectionServiceNumberOfEntries", strcolInArgumentNames, strcolInArgumentValues, strcolOutArgumentNames, strcolOutArgumentValues);
				// Any result other than ACTIONRESULT_OK is returned as the proxy gave it, and the
				// caller's response object is left untouched.
				if (ctotr64result.eResult == CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK)
				{
					// The caller's reference is replaced before parsing, so if the conversion
					// below throws, the caller already holds this new object with its count still
					// at the default.
					pGetWANConnectionServiceNumberOfEntriesResponse = new GetWANConnectionServiceNumberOfEntriesResponse();
					// ToUInt16 limits the count to 0 through 65535: text such as "70000" or "-1"
					// throws OverflowException, "abc" throws FormatException, and an empty values
					// collection throws from the indexer; each of these ends in the catch block.
					pGetWANConnectionServiceNumberOfEntriesResponse.NewWANConnectionServiceNumberOfEntries = System.Convert.ToUInt16(strcolOutArgumentValues[0]);
				}
			}
			catch (Exception e)
			{
				// Exceptions are reported through the return value and never rethrown;
				// e.ToString() puts the exception type, message and stack trace into
				// strSOAPFaultstring.
				ctotr64result = new CTOTR64ActionResult();
				ctotr64result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				ctotr64result.strSOAPFaultstring = e.ToString();
			}

			return ctotr64result;
		}

		/// <summary>
		/// Method GetGenericConnectionServiceEntry.
		/// </summary>
		/// <param name="uiNewConnectionServiceIndex">NewConnectionServiceIndex to be used within GetGenericConnectionServiceEntry.</param>
		/// <param name="pGetGenericConnectionServiceEntryResponse">GetGenericConnectionServiceEntry response.</param>
		public CTOTR64ActionResult GetGenericConnectionServiceEntry([In] uint uiNewConnectionServiceIndex, [In] [Out] ref GetGenericConnectionServiceEntryResponse pGetGenericConnectionServiceEntryResponse)
		{
			CTOTR64ActionResult ctotr64result = null;

			try
			{
				// Three out-arguments; their insert order 0 to 2 decides which value index is
				// copied to which response property below, so a reordered name must be matched by
				// a reordered copy.
				StringCollection strcolOutArgumentNames = new StringCollection();
				strcolOutArgumentNames.Insert(0, "NewWANConnectionDevice");
				strcolOutArgumentNames.Insert(1, "NewWANConnectionService");
				strcolOutArgumentNames.Insert(2, "NewName");
				StringCollection strcolInArgumentNames = new StringCollection();
				strcolInArgumentNames.Insert(0, "NewConnectionServiceIndex");
				StringCollection strcolInArgumentValues = new StringCollection();
				// The index travels as decimal text, e.g. 2 is sent as "2".
				strcolInArgumentValues.Insert(0, System.Convert.ToString(uiNewConnectionServiceIndex));
				StringCollection strcolOutArgumentValues = new StringCollection();

				ctotr64result = httpsoapproxy.InvokeSOAPMessage(this.pstrControlURL, this.pstrServiceType, "GetGenericConnectionServiceEntry", strcolInArgumentNames, strcolInArgumentValues, strcolOutArgumentNames, strcolOutArgumentValues);
				if (ctotr64result.eResult == CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK)
				{
					// The three values are copied as plain strings without parsing, so only a
					// values collection shorter than three entries can make this block throw.
					pGetGenericConnectionServiceEntryResponse = new GetGenericConnectionServiceEntryResponse();
					pGetGenericConnectionServiceEntryResponse.NewWANConnectionDevice = strcolOutArgumentValues[0];
					pGetGenericConnectionServiceEntryResponse.NewWANConnectionService = strcolOutArgumentValues[1];
					pGetGenericConnectionServiceEntryResponse.NewName = strcolOutArgumentValues[2];
				}
			}
			catch (Exception e)
			{
				ctotr64result = new CTOTR64ActionResult();
				ctotr64result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				ctotr64result.strSOAPFaultstring = e.ToString();
			}

			return ctotr64result;
		}

		/// <summary>
		/// Method GetSpecificConnectionServiceEntry.
		/// </summary>
		/// <param name="strNewWANConnectionService">NewWANConnectionService to be used within GetSpecificConnectionServiceEntry.</param>
		/// <param name="pGetSpecificConnectionServiceEntryResponse">GetSpecificConnectionServiceEntry response.</param>
		public CTOTR64ActionResult GetSpecificConnectionServiceEntry([In] string strNewWANConnectionService, [In] [Out] ref GetSpecificConnectionServiceEntryResponse pGetSpecificConnectionServiceEntryResponse)
		{
			CTOTR64ActionResult ctotr64result = null;

			try
			{
				// Two out-arguments: NewWANConnectionService is the input of this lookup, so it is
				// absent from the out-names and NewName sits at index 1 instead of 2.
				StringCollection strcolOutArgumentNames = new StringCollection();
				strcolOutArgumentNames.Insert(0, "NewWANConnectionDevice");
				strcolOutArgumentNames.Insert(1, "NewName");
				StringCollection strcolInArgumentNames = new StringCollection();
				strcolInArgumentNames.Insert(0, "NewWANConnectionService");
				StringCollection strcolInArgumentValues = new StringCollection();
				// The string is inserted unchanged; StringCollection also accepts null, so a null
				// argument reaches the proxy as a null element.
				strcolInArgumentValues.Insert(0, strNewWANConnectionService);
				StringCollection strcolOutArgumentValues = new StringCollection();

				ctotr64result = httpsoapproxy.InvokeSOAPMessage(this.pstrControlURL, this.pstrServiceType, "GetSpecificConnectionServiceEntry", strcolInArgumentNames, strcolInArgumentValues, strcolOutArgumentNames, strcolOutArgumentValues);
				if (ctotr64result.eResult == CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK)
				{
					pGetSpecificConnectionServiceEntryResponse = new GetSpecificConnectionServiceEntryResponse();
					pGetSpecificConnectionServiceEntryResponse.NewWANConnectionDevice = strcolOutArgumentValues[0];
					pGetSpecificConnectionServiceEntryResponse.NewName = strcolOutArgumentValues[1];
				}
			}
			catch (Exception e)
			{
				ctotr64result = new CTOTR64ActionResult();
				ctotr64result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				ctotr64result.strSOAPFaultstring = e.ToString();
			}

			return ctotr64result;
		}

		/// <summary>
		/// Method AddConnectionDeviceAndService.
		/// </summary>
		/// <param name="strNewDestinationAddress">NewDestinationAddress to be used within AddConnectionDeviceAndService.</param>
		/// <param name="strNewLinkType">NewLinkType to be used within AddConnectionDeviceAndService.</param>
		/// <param name="strNewConnectionType">NewConnectionType to be used within AddConnectionDeviceAndService.</param>
		/// <param name="strNewName">NewName to be used within AddConnectionDeviceAndService.</param>
		/// <param name="pAddConnectionDeviceAndServiceResponse">AddConnectionDeviceAndService response.</param>
		public CTOTR64ActionResult AddConnectionDeviceAndService([In] string strNewDestinationAddress, [In] string strNewLinkType, [In] string strNewConnectionType, [In] string strNewName, [In] [Out] ref AddConnectionDeviceAndServiceResponse pAddConnectionDeviceAndServiceResponse)
		{
			CTOTR64ActionResult ctotr64result = null;

			try
			{
				// The device and service identifiers come back at indices 0 and 1, matching the
				// reads in the OK branch.
				StringCollection strcolOutArgumentNames = new StringCollection();
				strcolOutArgumentNames.Insert(0, "NewWANConnectionDevice");
				strcolOutArgumentNames.Insert(1, "NewWANConnectionService");
				// Four in-argument names at indices 0 to 3 pair one to one with the four values
				// inserted next; the two lists must keep the same order for each value to reach
				// its name.
				StringCollection strcolInArgumentNames = new StringCollection();
				strcolInArgumentNames.Insert(0, "NewDestinationAddress");
				strcolInArgumentNames.Insert(1, "NewLinkType");
				strcolInArgumentNames.Insert(2, "NewConnectionType");
				strcolInArgumentNames.Insert(3, "NewName");
				StringCollection strcolInArgumentValues = new StringCollection();
				strcolInArgumentValues.Insert(0, strNewDestinationAddress);
				strcolInArgumentValues.Insert(1, strNewLinkType);
				strcolInArgumentValues.Insert(2, strNewConnectionType);
				strcolInArgumentValues.Insert(3, strNewName);
				StringCollection strcolOutArgumentValues = new StringCollection();

				ctotr64result = httpsoapproxy.InvokeSOAPMessage(this.pstrControlURL, this.pstrServiceType, "AddConnectionDeviceAndService", strcolInArgumentNames, strcolInArgumentValues, strcolOutArgumentNames, strcolOutArgumentValues);
				if (ctotr64result.eResult == CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK)
				{
					pAddConnectionDeviceAndServiceResponse = new AddConnectionDeviceAndServiceResponse();
					pAddConnectionDeviceAndServiceResponse.NewWANConnectionDevice = strcolOutArgumentValues[0];
					pAddConnectionDeviceAndServiceResponse.NewWANConnectionService = strcolOutArgumentValues[1];
				}
			}
			catch (Exception e)
			{
				ctotr64result = new CTOTR64ActionResult();
				ctotr64result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				ctotr64result.strSOAPFaultstring = e.ToString();
			}

			return ctotr64result;
		}

		/// <summary>
		/// Method AddConnectionService.
		/// </summary>
		/// <param name="strNewWANConnectionDevice">NewWANConnectionDevice to be used within AddConnectionService.</param>
		/// <param name="strNewConnectionType">NewConnectionType to be used within AddConnectionService.</param>
		/// <param name="strNewName">NewName to be used within AddConnectionService.</param>
		/// <param name="pAddConnectionServiceResponse">AddConnectionService response.</param>
		public CTOTR64ActionResult AddConnectionService([In] string strNewWANConnectionDevice, [In] string strNewConnectionType, [In] string strNewName, [In] [Out] ref AddConnectionServiceResponse pAddConnectionServiceResponse)
		{
			CTOTR64ActionResult ctotr64result = null;

			try
			{
				// Only the identifier of the added service is returned, so a single out-name at
				// index 0 is enough.
				StringCollection strcolOutArgumentNames = new StringCollection();
				strcolOutArgumentNames.Insert(0, "NewWANConnectionService");
				StringCollection strcolInArgumentNames = new StringCollection();
				// The device identifier, connection type and name are sent at indices 0 to 2, each
				// at the same index as its value in strcolInArgumentValues.
				strcolInArgumentNames.Insert(0, "NewWANConnectionDevice");
				strcolInArgumentNames.Insert(1, "NewConnectionType");
				strcolInArgumentNames.Insert(2, "NewName");
				StringCollection strcolInArgumentValues = new StringCollection();
				strcolInArgumentValues.Insert(0, strNewWANConnectionDevice);
				strcolInArgumentValues.Insert(1, strNewConnectionType);
				strcolInArgumentValues.Insert(2, strNewName);
				StringCollection strcolOutArgumentValues = new StringCollection();

				ctotr64result = httpsoapproxy.InvokeSOAPMessage(this.pstrControlURL, this.pstrServiceType, "AddConnectionService", strcolInArgumentNames, strcolInArgumentValues, strcolOutArgumentNames, strcolOutArgumentValues);
				if (ctotr64result.eResult == CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK)
				{
					pAddConnectionServiceResponse = new AddConnectionServiceResponse();
					pAddConnectionServiceResponse.NewWANConnectionService = strcolOutArgumentValues[0];
				}
			}
			catch (Exception e)
			{
				ctotr64result = new CTOTR64ActionResult();
				ctotr64result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				ctotr64result.strSOAPFaultstring = e.ToString();
			}

			return ctotr64result;
		}

		/// <summary>
		/// Method DeleteConnectionService.
		/// </summary>
		/// <param name="strNewWANConnectionService">NewWANConnectionService to be used within DeleteConnectionService.</param>
		public CTOTR64ActionResult DeleteConnectionService([In] string strNewWANConnectionService)
		{
			CTOTR64ActionResult ctotr64result = null;

			try
			{
				// No out-arguments are requested and strcolOutArgumentValues is never read
				// afterwards, so the outcome is carried only by the returned result.
				StringCollection strcolOutArgumentNames = new StringCollection();
				StringCollection strcolInArgumentNames = new StringCollection();
				strcolInArgumentNames.Insert(0, "NewWANConnectionService");
				StringCollection strcolInArgumentValues = new StringCollection();
				strcolInArgumentValues.Insert(0, strNewWANConnectionService);
				StringCollection strcolOutArgumentValues = new StringCollection();

				// eResult is not inspected here; the proxy's result is returned exactly as
				// received.
				ctotr64result = httpsoapproxy.InvokeSOAPMessage(this.pstrControlURL, this.pstrServiceType, "DeleteConnectionService", strcolInArgumentNames, strcolInArgumentValues, strcolOutArgumentNames, strcolOutArgumentValues);
			}
			catch (Exception e)
			{
				ctotr64result = new CTOTR64ActionResult();
				ctotr64result.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				ctotr64result.strSOAPFaultstring = e.ToString();
			}

			return ctotr64result;
		}
		#endregion

		#region IDisposable
		/// <summary>
		/// Method Dispose.
		/// </summary>
		/// <param name="bDisposing">bDisposing to be used within Dispose.</param>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			// With bDisposing true, cleanup runs and base.Dispose(true) follows in a finally
			// block, so the base part is disposed even if cleanup throws.
			if (bDisposing)
			{

				try
				{
					cleanup();
				}
				finally
				{
					base.Dispose(true);
				}

			}
			else
			{
				// When not disposing, cleanup is skipped and only the base receives false.
				base.Dispose(false);
			}
		}

		#endregion
	}
}
