/*
 * Wraps a device's WAN DSL diagnostics service with three actions: setting the loop diagnostics
 * state, reading that state and fetching the loop diagnostics results. Each action builds
 * positional collections of argument names and values, then calls InvokeSOAPMessage on the
 * inherited proxy with the control URL and service type stored by the constructor. On
 * ACTIONRESULT_OK it copies the returned strings into a new response object assigned to the
 * caller's ref argument. Any exception is returned as an ACTIONRESULT_CLIENTEXCEPTION result
 * carrying the exception text rather than thrown.
 */
namespace FENLENOR.WANDevice.WANDSLDiagnostics
{
	using System;
	using System.Collections.Specialized;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Class CWANDSLDiagnostics.
	/// </summary>
	public sealed class CWANDSLDiagnostics : CDeviceService
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CWANDSLDiagnostics"/> class.
		/// </summary>
		/// <param name="pstrServiceType">Service type to be used within CWANDSLDiagnostics.</param>
		/// <param name="pstrControlURL">Control URL to be used within CWANDSLDiagnostics.</param>
		/// <param name="phttpsoapproxy">HTTP/SOAP web proxy.</param>
		public CWANDSLDiagnostics(string pstrServiceType, string pstrControlURL, CHTTPSOAPWebProxy phttpsoapproxy):base(phttpsoapproxy)
		{
			// Stays false unless both fields are set; on an exception the finally block disposes
			// the base service through base.Dispose(true) before the exception leaves.
			bool bConstructed = false;

			try
			{
				this.pstrServiceType = pstrServiceType;
				this.pstrControlURL = pstrControlURL;

				bConstructed = true;
			}
			finally
			{
				if (!bConstructed)
				{
					base.Dispose(true);
				}
			}
		}

		private void cleanup()
		{
		}

		#region Actions
		/// <summary>
		/// Method SetLoopDiagnosticsState.
		/// </summary>
		/// <param name="strNewLoopDiagnosticsState">NewLoopDiagnosticsState to be used within SetLoopDiagnosticsState.</param>
		public CTOTR64ActionResult SetLoopDiagnosticsState([In] string strNewLoopDiagnosticsState)
		{
			CTOTR64ActionResult ctotr64result = null;

			try
			{
				StringCollection strcolOutArgumentNames = new StringCollection();
				StringCollection strcolInArgumentNames = new StringCollection();
				// The state text is inserted unchanged with no check here; whatever the proxy
				// reports about it is returned in the result.
				strcolInArgumentNames.Insert(0, "NewLoopDiagnosticsState");
				StringCollection strcolInArgumentValues = new StringCollection();
				strcolInArgumentValues.Insert(0, strNewLoopDiagnosticsState);
				StringCollection strcolOutArgumentValues = new StringCollection();

				// No out-arguments are requested, so the new state is not echoed back; reading it
				// is a separate GetLoopDiagnosticsState call.
				ctotr64result = httpsoapproxy.InvokeSOAPMessage(this.pstrControlURL, this.pstrServiceType, "SetLoopDiagnosticsState", strcolInArgumentNames, strcolInArgumentValues, strcolOutArgumentNames, strcolOutArgumentValues);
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
		/// Method GetLoopDiagnosticsState.
		/// </summary>
		/// <param name="pGetLoopDiagnosticsStateResponse">GetLoopDiagnosticsState response.</param>
		public CTOTR64ActionResult GetLoopDiagnosticsState([In] [Out] ref GetLoopDiagnosticsStateResponse pGetLoopDiagnosticsStateResponse)
		{
			CTOTR64ActionResult ctotr64result = null;

			try
			{
				StringCollection strcolOutArgumentNames = new StringCollection();
				strcolOutArgumentNames.Insert(0, "NewLoopDiagnosticsState");
				StringCollection strcolInArgumentNames = new StringCollection();
				StringCollection strcolInArgumentValues = new StringCollection();
				StringCollection strcolOutArgumentValues = new StringCollection();

				ctotr64result = httpsoapproxy.InvokeSOAPMessage(this.pstrControlURL, this.pstrServiceType, "GetLoopDiagnosticsState", strcolInArgumentNames, strcolInArgumentValues, strcolOutArgumentNames, strcolOutArgumentValues);
				if (ctotr64result.eResult == CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK)
				{
					pGetLoopDiagnosticsStateResponse = new GetLoopDiagnosticsStateResponse();
					// The state comes back as text and is stored without parsing, so only an empty
					// values collection can throw here.
					pGetLoopDiagnosticsStateResponse.NewLoopDiagnosticsState = strcolOutArgumentValues[0];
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
		/// Method GetLoopDiagnosticsResults.
		/// </summary>
		/// <param name="pcLoopDiagnosticsResults">GetLoopDiagnosticsResults results.</param>
		public CTOTR64ActionResult GetLoopDiagnosticsResults([In] [Out] ref CLoopDiagnosticsResults pcLoopDiagnosticsResults)
		{
			CTOTR64ActionResult ctotr64result = null;

			try
			{
				// Ten out-arguments; their insert order 0 to 9 is the index order used by the
				// copies below, so adding or moving a name needs the matching copy moved too.
				StringCollection strcolOutArgumentNames = new StringCollection();
				strcolOutArgumentNames.Insert(0, "NewACTPSDds");
				strcolOutArgumentNames.Insert(1, "NewACTPSDus");
				strcolOutArgumentNames.Insert(2, "NewACTATPds");
				strcolOutArgumentNames.Insert(3, "NewACTATPus");
				strcolOutArgumentNames.Insert(4, "NewHLINSCds");
				strcolOutArgumentNames.Insert(5, "NewHLINpsds");
				strcolOutArgumentNames.Insert(6, "NewQLNpsds");
				strcolOutArgumentNames.Insert(7, "NewSNRpsds");
				strcolOutArgumentNames.Insert(8, "NewBITSpsds");
				strcolOutArgumentNames.Insert(9, "NewGAINSpsds");
				StringCollection strcolInArgumentNames = new StringCollection();
				StringCollection strcolInArgumentValues = new StringCollection();
				StringCollection strcolOutArgumentValues = new StringCollection();

				ctotr64result = httpsoapproxy.InvokeSOAPMessage(this.pstrControlURL, this.pstrServiceType, "GetLoopDiagnosticsResults", strcolInArgumentNames, strcolInArgumentValues, strcolOutArgumentNames, strcolOutArgumentValues);

				if (ctotr64result.eResult == CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK)
				{

					pcLoopDiagnosticsResults = new CLoopDiagnosticsResults();

					// Indices 0 to 4 are parsed with ToInt32, which accepts negative text such as
					// "-12" but throws FormatException for "" or "n/a" and OverflowException
					// beyond the Int32 range; the catch block then reports the error while the
					// caller's reference already points at the partly filled results object.
					pcLoopDiagnosticsResults.NewACTPSDds = System.Convert.ToInt32(strcolOutArgumentValues[0]);
					pcLoopDiagnosticsResults.NewACTPSDus = System.Convert.ToInt32(strcolOutArgumentValues[1]);
					pcLoopDiagnosticsResults.NewACTATPds = System.Convert.ToInt32(strcolOutArgumentValues[2]);
					pcLoopDiagnosticsResults.NewACTATPus = System.Convert.ToInt32(strcolOutArgumentValues[3]);
					pcLoopDiagnosticsResults.NewHLINSCds = System.Convert.ToInt32(strcolOutArgumentValues[4]);
					// Indices 5 to 9 are stored as raw strings, so they cannot cause a parsing
					// error.
					pcLoopDiagnosticsResults.NewHLINpsds = strcolOutArgumentValues[5];
					pcLoopDiagnosticsResults.NewQLNpsds = strcolOutArgumentValues[6];
					pcLoopDiagnosticsResults.NewSNRpsds = strcolOutArgumentValues[7];
					pcLoopDiagnosticsResults.NewBITSpsds = strcolOutArgumentValues[8];
					pcLoopDiagnosticsResults.NewGAINSpsds = strcolOutArgumentValues[9];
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
		#endregion

		#region IDisposable
		/// <summary>
		/// Method Dispose.
		/// </summary>
		/// <param name="bDisposing">bDisposing to be used within Dispose.</param>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
		{
			// With bDisposing true, cleanup runs and base.Dispose(true) follows in a finally
			// block, so the base is disposed even if cleanup throws; with false only the base is
			// told.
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
				base.Dispose(false);
			}
		}

		#endregion
	}
}
