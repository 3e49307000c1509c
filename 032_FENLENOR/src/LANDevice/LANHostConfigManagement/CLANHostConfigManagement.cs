/*
 * Exposes the actions of a SOAP device service as typed C# methods. Each method turns its
 * arguments into parallel lists of names and values, and passes them to
 * httpsoapproxy.InvokeSOAPMessage together with the control URL and service type held by the
 * object. It then maps the returned strings back into a response object. Every method returns a
 * CTOTR64ActionResult: on ACTIONRESULT_OK the getters assign a new response object to their ref
 * parameter, and otherwise that parameter keeps what the caller passed. Exceptions raised inside
 * each try block are not rethrown but reported as ACTIONRESULT_CLIENTEXCEPTION with the exception
 * text. Booleans travel as "1" and "0", and values are matched to names only by list position.
 */
using System;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace FENLENOR.LANDevice.LANHostConfigManagement
{
	/// <summary>
	/// Sealed wrapper whose working state is the service type and control URL set in the
	/// constructor, plus the SOAP proxy handed to the base class. Every action method reads these
	/// three values and writes none of them, so one object can issue any number of actions in any
	/// order between construction and disposal.
	/// </summary>
	public sealed class CLANHostConfigManagement : CDeviceService
	{
		/// <summary>
		/// Passes the proxy to the base constructor first, then stores the service type and control
		/// URL that every action sends. Neither string is checked here, so whatever is given
		/// reaches the proxy unchanged on each call.
		/// </summary>
		public CLANHostConfigManagement (
			[In] String pstrServiceType,
			[In] String pstrControlURL,
			[In] CHTTPSOAPWebProxy phttpsoapproxy) : base (phttpsoapproxy)
		{
			// Stays false only if an assignment below throws. The finally block then disposes the
			// base part before the exception leaves the constructor, because the caller never
			// receives an object it could dispose itself.
			bool fSuccessfullyConstructed = false;
			try
			{
				this.pstrServiceType = pstrServiceType;
				this.pstrControlURL = pstrControlURL;
				fSuccessfullyConstructed = true;
			}
			finally 
			{
				if (!fSuccessfullyConstructed)
					base.Dispose (true);
			}
		}

		private void pm ()
		{

		}

		/// <summary>
		/// Reads all ten settings in one action. The output names at positions 0 through 9 decide
		/// where each value is read from in the mapping block, so adding or reordering a name here
		/// must be matched there.
		/// </summary>
		public CTOTR64ActionResult GetInfo (									[In, Out] ref CInfo cinfoLANHostConfigManagement)
		{
			// Stays null until either the proxy call returns or the catch builds a
			// client-exception result; one of the two replaces it before the return.
			CTOTR64ActionResult			actionresult = null;

			try
			{
				// This action takes no input, so both input lists stay empty. They are still
				// created because the proxy call takes all four lists.
				StringCollection argumentlistIn = new StringCollection ();
				StringCollection argumentvaluesIn = new StringCollection ();

				StringCollection argumentlistOut = new StringCollection ();
				// Insert at the current count appends, so inserting 0, 1, 2 … in order builds the
				// list in sequence. Inserting index 5 into a list of count 3 would throw
				// ArgumentOutOfRangeException, and the catch would report it as a client
				// exception.
				argumentlistOut.Insert (0, "NewDHCPServerConfigurable");
				argumentlistOut.Insert (1, "NewDHCPRelay");
				argumentlistOut.Insert (2, "NewDNSServers");
				argumentlistOut.Insert (3, "NewDomainName");
				argumentlistOut.Insert (4, "NewMinAddress");
				argumentlistOut.Insert (5, "NewMaxAddress");
				argumentlistOut.Insert (6, "NewIPRouters");
				argumentlistOut.Insert (7, "NewReservedAddresses");
				argumentlistOut.Insert (8, "NewDHCPServerEnable");
				argumentlistOut.Insert (9, "NewSubnetMask");
				StringCollection		argumentvaluesOut;
				// Passed in empty. The mapping below reads it by index after the call, so it
				// relies on the proxy filling it in the same order as argumentlistOut.
				argumentvaluesOut = new StringCollection ();

				// The action name string goes to the device exactly as written and must match the
				// service's action name.
				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetInfo", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				// Only an OK result replaces the caller's object. On any other result the ref
				// parameter is left as passed in, so callers must check eResult before using it.
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					// Assigned to the caller's variable at once through the ref. If a later index
					// read throws, the caller is left holding this partly filled object while the
					// result reports a client exception.
					cinfoLANHostConfigManagement = new CInfo ();

					// A flag is false only for the exact string "0"; "1", "2" or "true" all read
					// as true. If fewer than ten values came back, the indexer throws
					// ArgumentOutOfRangeException. A null entry makes Equals throw
					// NullReferenceException. Both end in the catch below.
					cinfoLANHostConfigManagement.NewDHCPServerConfigurable = (false == ((String) argumentvaluesOut[0]).Equals ("0"));
					cinfoLANHostConfigManagement.NewDHCPRelay = (false == ((String) argumentvaluesOut[1]).Equals ("0"));
					// String values are copied as returned; addresses and lists are not parsed or
					// checked.
					cinfoLANHostConfigManagement.NewDNSServers = (String) argumentvaluesOut[2];
					cinfoLANHostConfigManagement.NewDomainName = (String) argumentvaluesOut[3];
					cinfoLANHostConfigManagement.NewMinAddress = (String) argumentvaluesOut[4];
					cinfoLANHostConfigManagement.NewMaxAddress = (String) argumentvaluesOut[5];
					cinfoLANHostConfigManagement.NewIPRouters = (String) argumentvaluesOut[6];
					cinfoLANHostConfigManagement.NewReservedAddresses = (String) argumentvaluesOut[7];
					// Position 8, not 2, holds this enable flag, following the order of
					// argumentlistOut above.
					cinfoLANHostConfigManagement.NewDHCPServerEnable = (false == ((String) argumentvaluesOut[8]).Equals ("0"));
					cinfoLANHostConfigManagement.NewSubnetMask = (String) argumentvaluesOut[9];
				}
			}
			catch (Exception e)
			{
				// Replaces any result already obtained, including an OK one, when the mapping
				// above throws. The caller then sees a client exception even though the device
				// answered. e.ToString() puts the exception type, message and stack trace into the
				// fault string.
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Sends one flag and expects no outputs, so both output lists stay empty and the returned
		/// result is the only answer. MarshalAs U1 affects only interop marshaling as a one-byte
		/// value; managed callers pass an ordinary bool.
		/// </summary>
		public CTOTR64ActionResult SetDHCPServerConfigurable (
			[In, MarshalAs(UnmanagedType.U1)] bool bNewDHCPServerConfigurable)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewDHCPServerConfigurable");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();

				// Booleans go out as the strings "1" and "0", the same encoding the getters in
				// this class read back.
				if (true == bNewDHCPServerConfigurable)
					argumentvaluesIn.Insert(0, "1");
				else
					argumentvaluesIn.Insert(0, "0");

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				// With no output names requested, the result object is all a caller can inspect
				// after a set.
				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "SetDHCPServerConfigurable", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Single-value form of the flag that GetInfo reads at position 0, using the same rule that
		/// only "0" means false.
		/// </summary>
		public CTOTR64ActionResult GetDHCPServerConfigurable (
			[In, Out] ref GetDHCPServerConfigurableResponse pGetDHCPServerConfigurableResponse)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				StringCollection argumentvaluesIn = new StringCollection ();

				StringCollection argumentlistOut = new StringCollection ();
				argumentlistOut.Insert (0, "NewDHCPServerConfigurable");
				StringCollection		argumentvaluesOut;
				argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetDHCPServerConfigurable", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					// Created before the value is parsed, so a failed read at index 0 leaves the
					// caller holding this new object without its flag set by this call.
					pGetDHCPServerConfigurableResponse = new GetDHCPServerConfigurableResponse ();

					if (false == ((String) argumentvaluesOut[0]).Equals ("0"))
						pGetDHCPServerConfigurableResponse.NewDHCPServerConfigurable = true;
					else
						pGetDHCPServerConfigurableResponse.NewDHCPServerConfigurable = false;
				}
			}
			catch (Exception e)
			{
				// Same conversion as in every method here: the exception becomes a result instead
				// of propagating.
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Reads the relay flag alone; same pattern as GetDHCPServerConfigurable, and GetInfo
		/// returns the same flag at position 1.
		/// </summary>
		public CTOTR64ActionResult GetDHCPRelay (
			[In, Out] ref GetDHCPRelayResponse pGetDHCPRelayResponse)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				StringCollection argumentvaluesIn = new StringCollection ();

				StringCollection argumentlistOut = new StringCollection ();
				argumentlistOut.Insert (0, "NewDHCPRelay");
				StringCollection		argumentvaluesOut;
				argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetDHCPRelay", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetDHCPRelayResponse = new GetDHCPRelayResponse ();

					if (false == ((String) argumentvaluesOut[0]).Equals ("0"))
						pGetDHCPRelayResponse.NewDHCPRelay = true;
					else
						pGetDHCPRelayResponse.NewDHCPRelay = false;
				}
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Passes the mask string through unchanged. No format check is made here; whatever text is
		/// given is sent.
		/// </summary>
		public CTOTR64ActionResult SetSubnetMask (
			[In] String	strNewSubnetMask)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewSubnetMask");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();
				// Value position 0 pairs with name position 0. The two input lists must keep the
				// same length and order.
				argumentvaluesIn.Insert (0, strNewSubnetMask);

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "SetSubnetMask", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Returns the mask as the raw string at output position 0.
		/// </summary>
		public CTOTR64ActionResult GetSubnetMask (
			[In, Out] ref GetSubnetMaskResponse pGetSubnetMaskResponse)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				StringCollection argumentvaluesIn = new StringCollection ();

				StringCollection argumentlistOut = new StringCollection ();
				argumentlistOut.Insert (0, "NewSubnetMask");
				StringCollection		argumentvaluesOut;
				argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetSubnetMask", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetSubnetMaskResponse = new GetSubnetMaskResponse ();
					// An empty output list would make this index throw and turn the call into a
					// client exception.
					pGetSubnetMaskResponse.NewSubnetMask = (String) argumentvaluesOut[0];
				}
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// The action name is singular while the argument name is NewIPRouters, the same name
		/// GetIPRoutersList reads back. Both strings go to the device as written.
		/// </summary>
		public CTOTR64ActionResult SetIPRouter (
			[In] String	strNewIPRouters)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewIPRouters");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();
				argumentvaluesIn.Insert (0, strNewIPRouters);

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				// Returns only the result, so whether the device accepted the router value is
				// known from eResult alone.
				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "SetIPRouter", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Reads back the value sent by SetIPRouter under the same argument name.
		/// </summary>
		public CTOTR64ActionResult GetIPRoutersList (
			[In, Out] ref GetIPRoutersListResponse pGetIPRoutersListResponse)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				StringCollection argumentvaluesIn = new StringCollection ();

				StringCollection argumentlistOut = new StringCollection ();
				argumentlistOut.Insert (0, "NewIPRouters");
				StringCollection		argumentvaluesOut;
				argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetIPRoutersList", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetIPRoutersListResponse = new GetIPRoutersListResponse ();
					// Copied without splitting, so a value holding several routers stays one
					// string.
					pGetIPRoutersListResponse.NewIPRouters = (String) argumentvaluesOut[0];
				}
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Sends the domain name under the same argument name that GetDomainName and GetInfo read.
		/// </summary>
		public CTOTR64ActionResult SetDomainName (
			[In] String	strNewDomainName)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewDomainName");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();
				argumentvaluesIn.Insert (0, strNewDomainName);

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "SetDomainName", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Reads the domain name as the raw string at output position 0.
		/// </summary>
		public CTOTR64ActionResult GetDomainName (
			[In, Out] ref GetDomainNameResponse pGetDomainNameResponse)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				StringCollection argumentvaluesIn = new StringCollection ();

				StringCollection argumentlistOut = new StringCollection ();
				argumentlistOut.Insert (0, "NewDomainName");
				StringCollection		argumentvaluesOut;
				argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetDomainName", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetDomainNameResponse = new GetDomainNameResponse ();
					pGetDomainNameResponse.NewDomainName = (String) argumentvaluesOut[0];
				}
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Sends both ends of the range in one action, so the device receives them together rather
		/// than through two calls. The minimum goes at position 0 and the maximum at position 1 in
		/// both input lists. The strings are not parsed or compared, so a minimum above the maximum
		/// is sent as given.
		/// </summary>
		public CTOTR64ActionResult SetAddressRange (
			[In] String	strNewMinAddress,
			[In] String	strNewMaxAddress)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewMinAddress");
				argumentlistIn.Insert(1, "NewMaxAddress");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();
				// Value order must follow the name order above: swapping these two inserts would
				// send the maximum under the minimum's name.
				argumentvaluesIn.Insert (0, strNewMinAddress);
				argumentvaluesIn.Insert (1, strNewMaxAddress);

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "SetAddressRange", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}


		/// <summary>
		/// Reads both ends of the range in one action, by position.
		/// </summary>
		public CTOTR64ActionResult GetAddressRange (
			[In, Out] ref GetAddressRangeResponse pGetAddressRangeResponse)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				StringCollection argumentvaluesIn = new StringCollection ();

				StringCollection argumentlistOut = new StringCollection ();
				argumentlistOut.Insert (0, "NewMinAddress");
				argumentlistOut.Insert (1, "NewMaxAddress");
				StringCollection		argumentvaluesOut;
				argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetAddressRange", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetAddressRangeResponse = new GetAddressRangeResponse ();
					// Index 0 is the minimum and index 1 the maximum, matching the order of the
					// output names.
					pGetAddressRangeResponse.NewMinAddress = (String) argumentvaluesOut[0];
					pGetAddressRangeResponse.NewMaxAddress = (String) argumentvaluesOut[1];
				}
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Sends the whole reserved-address string as one argument, under the same name the getter
		/// returns. Any list format inside it is left to the caller.
		/// </summary>
		public CTOTR64ActionResult SetReservedAddress (
			[In] String	strNewReservedAddresses)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewReservedAddresses");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();
				argumentvaluesIn.Insert (0, strNewReservedAddresses);

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "SetReservedAddress", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Uses the same argument name as SetReservedAddress; only the action name differs, and the
		/// parameter tells the device which entry to remove.
		/// </summary>
		public CTOTR64ActionResult DeleteReservedAddress (
			[In] String	strNewReservedAddresses)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewReservedAddresses");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();
				argumentvaluesIn.Insert (0, strNewReservedAddresses);

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "DeleteReservedAddress", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Reads the reserved addresses as one raw string, the same value GetInfo returns at
		/// position 7.
		/// </summary>
		public CTOTR64ActionResult GetReservedAddresses (
			[In, Out] ref GetReservedAddressesResponse pGetReservedAddressesResponse)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				StringCollection argumentvaluesIn = new StringCollection ();

				StringCollection argumentlistOut = new StringCollection ();
				argumentlistOut.Insert (0, "NewReservedAddresses");
				StringCollection		argumentvaluesOut;
				argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetReservedAddresses", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetReservedAddressesResponse = new GetReservedAddressesResponse ();
					// Copied as returned, so any separator inside the string is kept.
					pGetReservedAddressesResponse.NewReservedAddresses = (String) argumentvaluesOut[0];
				}
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Sends the DNS server string under NewDNSServers, the name also used by DeleteDNSServer
		/// and the getter.
		/// </summary>
		public CTOTR64ActionResult SetDNSServer (
			[In] String	strNewDNSServers)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewDNSServers");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();
				argumentvaluesIn.Insert (0, strNewDNSServers);

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "SetDNSServer", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Same argument name and shape as SetDNSServer; only the action name sent to the device
		/// differs.
		/// </summary>
		public CTOTR64ActionResult DeleteDNSServer (
			[In] String	strNewDNSServers)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewDNSServers");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();
				argumentvaluesIn.Insert (0, strNewDNSServers);

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "DeleteDNSServer", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Reads the DNS server string, the same value GetInfo returns at position 2.
		/// </summary>
		public CTOTR64ActionResult GetDNSServers (
			[In, Out] ref GetDNSServersResponse pGetDNSServersResponse)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				StringCollection argumentvaluesIn = new StringCollection ();

				StringCollection argumentlistOut = new StringCollection ();
				argumentlistOut.Insert (0, "NewDNSServers");
				StringCollection		argumentvaluesOut;
				argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetDNSServers", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetDNSServersResponse = new GetDNSServersResponse ();
					pGetDNSServersResponse.NewDNSServers = (String) argumentvaluesOut[0];
				}
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Same "1"/"0" encoding as the other boolean setters. GetInfo reads this flag back at
		/// position 8.
		/// </summary>
		public CTOTR64ActionResult SetDHCPServerEnable (
			[In, MarshalAs(UnmanagedType.U1)] 	bool		bNewDHCPServerEnable)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewDHCPServerEnable");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();

				if (true == bNewDHCPServerEnable)
					argumentvaluesIn.Insert(0, "1");
				else
					argumentvaluesIn.Insert(0, "0");

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "SetDHCPServerEnable", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// The count arrives as text and is parsed with Convert.ToUInt16. "3" gives 3, while
		/// "65536" throws OverflowException and "abc" throws FormatException; the catch turns each
		/// into a client-exception result. A null entry converts to 0 instead of throwing.
		/// </summary>
		public CTOTR64ActionResult GetIPInterfaceNumberOfEntries (
			[In, Out] ref GetIPInterfaceNumberOfEntriesResponse pGetIPInterfaceNumberOfEntries)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				StringCollection argumentvaluesIn = new StringCollection ();

				StringCollection argumentlistOut = new StringCollection ();
				argumentlistOut.Insert (0, "NewIPInterfaceNumberOfEntries");
				StringCollection		argumentvaluesOut;
				argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetIPInterfaceNumberOfEntries", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetIPInterfaceNumberOfEntries = new GetIPInterfaceNumberOfEntriesResponse ();
					// The response object is already assigned, so a parse failure here leaves it
					// in the caller's variable with its count not set by this call.
					pGetIPInterfaceNumberOfEntries.NewIPInterfaceNumberOfEntries = Convert.ToUInt16 ((String) argumentvaluesOut[0]);
				}
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Sends four settings of one interface, taken from a CIPInterface. A null argument throws
		/// NullReferenceException at the first property read and comes back as a client-exception
		/// result.
		/// </summary>
		public CTOTR64ActionResult SetIPInterface (
			[In] CIPInterface	pLanConfCIPInterface)
		{
			CTOTR64ActionResult			actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewEnable");
				argumentlistIn.Insert(1, "NewIPAddress");
				argumentlistIn.Insert(2, "NewSubnetMask");
				argumentlistIn.Insert(3, "NewIPAddressingType");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();

				// The ternary maps the flag to 1 or 0, and the comparison with 1 selects "1" for
				// true, giving the same encoding as the other setters.
				if (1 == (pLanConfCIPInterface.NewEnable ? 1 : 0))
					argumentvaluesIn.Insert(0, "1");
				else
					argumentvaluesIn.Insert(0, "0");

				// Positions 1 to 3 must line up with NewIPAddress, NewSubnetMask and
				// NewIPAddressingType in argumentlistIn. The strings are passed unchecked.
				argumentvaluesIn.Insert(1, pLanConfCIPInterface.NewIPAddress);
				argumentvaluesIn.Insert(2, pLanConfCIPInterface.NewSubnetMask);
				argumentvaluesIn.Insert(3, pLanConfCIPInterface.NewIPAddressingType);

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "SetIPInterface", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Looks up one interface by the address and mask sent as inputs. It returns only the two
		/// values not given: the enable flag at output 0 and the addressing type at output 1.
		/// </summary>
		public CTOTR64ActionResult GetIPInterfaceSpecificEntry (
			[In] String	strNewIPAddress,
			[In] String strNewSubnetMask,
			[In, Out] ref GetIPInterfaceSpecificEntryResponse	pGetIPInterfaceSpecificEntryResponse)
		{
			CTOTR64ActionResult			actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewIPAddress");
				argumentlistIn.Insert(1, "NewSubnetMask");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();
				argumentvaluesIn.Insert (0, strNewIPAddress);
				argumentvaluesIn.Insert (1, strNewSubnetMask);

				StringCollection argumentlistOut = new StringCollection ();
				argumentlistOut.Insert (0, "NewEnable");
				argumentlistOut.Insert (1, "NewIPAddressingType");
				StringCollection		argumentvaluesOut;
				argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetIPInterfaceSpecificEntry", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetIPInterfaceSpecificEntryResponse = new GetIPInterfaceSpecificEntryResponse ();

					// Same rule as the other flags: only the exact string "0" is false.
					if (false == ((String) argumentvaluesOut[0]).Equals("0"))
						pGetIPInterfaceSpecificEntryResponse.NewEnable = true;
					else
						pGetIPInterfaceSpecificEntryResponse.NewEnable = false;

					pGetIPInterfaceSpecificEntryResponse.NewIPAddressingType = (String) argumentvaluesOut[1];
				}
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Looks up an interface by numeric index instead of address. It returns the four interface
		/// settings plus the entry count, so one call also tells the caller how many entries exist.
		/// </summary>
		public CTOTR64ActionResult GetIPInterfaceGenericEntry (
			[In] UInt32	uiNewIPInterfaceIndex,
			[In, Out] ref GetIPInterfaceGenericEntryResponse pGetIPInterfaceGenericEntryResponse)
		{
			CTOTR64ActionResult			actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewIPInterfaceIndex");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();
				// Convert.ToString writes the unsigned index as plain digits, so 2 is sent as "2".
				argumentvaluesIn.Insert (0, Convert.ToString (uiNewIPInterfaceIndex));

				StringCollection argumentlistOut = new StringCollection ();
				argumentlistOut.Insert (0, "NewEnable");
				argumentlistOut.Insert (1, "NewIPAddress");
				argumentlistOut.Insert (2, "NewSubnetMask");
				argumentlistOut.Insert (3, "NewIPAddressingType");
				argumentlistOut.Insert (4, "NewIPInterfaceNumberOfEntries");
				StringCollection		argumentvaluesOut;
				argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetIPInterfaceGenericEntry", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetIPInterfaceGenericEntryResponse = new GetIPInterfaceGenericEntryResponse ();
					// Fields are filled in output order, so a failure at a later index leaves the
					// earlier fields set in the caller's object.
					if (false == ((String) argumentvaluesOut[0]).Equals ("0"))
						pGetIPInterfaceGenericEntryResponse.NewEnable = true;
					else
						pGetIPInterfaceGenericEntryResponse.NewEnable = false;

					pGetIPInterfaceGenericEntryResponse.NewIPAddress = (String) argumentvaluesOut[1];
					pGetIPInterfaceGenericEntryResponse.NewSubnetMask = (String) argumentvaluesOut[2];
					pGetIPInterfaceGenericEntryResponse.NewIPAddressingType = (String) argumentvaluesOut[3];
					// Same UInt16 parse as GetIPInterfaceNumberOfEntries. A count above 65535 or
					// non-numeric text throws, and the result becomes a client exception after
					// fields 0 to 3 were already set.
					pGetIPInterfaceGenericEntryResponse.NewIPInterfaceNumberOfEntries = Convert.ToUInt16 ((String) argumentvaluesOut[4]);
				}
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Sends the allowed MAC address string as one argument, in whatever format the caller
		/// supplies.
		/// </summary>
		public CTOTR64ActionResult SetAllowedMACAddresses (
			[In] String	NewAllowedMACAddresses)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewAllowedMACAddresses");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();
				argumentvaluesIn.Insert (0, NewAllowedMACAddresses);

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "SetAllowedMACAddresses", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Reads the allowed MAC address string back as returned, without splitting it.
		/// </summary>
		public CTOTR64ActionResult GetAllowedMACAddresses (
			[In, Out] ref GetAllowedMACAddressesResponse pGetAllowedMACAddressesResponse)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				StringCollection argumentvaluesIn = new StringCollection ();

				StringCollection argumentlistOut = new StringCollection ();
				argumentlistOut.Insert (0, "NewAllowedMACAddresses");
				StringCollection		argumentvaluesOut;
				argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetAllowedMACAddresses", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetAllowedMACAddressesResponse = new GetAllowedMACAddressesResponse ();
					pGetAllowedMACAddressesResponse.NewAllowedMACAddresses = (String) argumentvaluesOut[0];
				}
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Sends its value under NewAllowedMACAddress, a different name from the
		/// NewAllowedMACAddresses used by the setter and getter. The name goes to the device as
		/// written.
		/// </summary>
		public CTOTR64ActionResult DeleteAllowedMACAddress (
			[In] String	NewAllowedMACAddress)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewAllowedMACAddress");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();
				argumentvaluesIn.Insert (0, NewAllowedMACAddress);

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "DeleteAllowedMACAddress", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Same "1"/"0" encoding as the other boolean setters.
		/// </summary>
		public CTOTR64ActionResult SetPPPoEPassthroughState (
			[In, MarshalAs (UnmanagedType.U1)] bool	NewPPPoEPassthroughState)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				argumentlistIn.Insert(0, "NewPPPoEPassthroughState");
				StringCollection		argumentvaluesIn;
				argumentvaluesIn = new StringCollection ();

				if (true == NewPPPoEPassthroughState)
					argumentvaluesIn.Insert(0, "1");
				else
					argumentvaluesIn.Insert(0, "0");

				StringCollection argumentlistOut = new StringCollection ();
				StringCollection argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "SetPPPoEPassthroughState", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}

		/// <summary>
		/// Reads the passthrough flag; only the exact string "0" gives false.
		/// </summary>
		public CTOTR64ActionResult GetPPPoEPassthroughState (
			[In, Out] ref GetPPPoEPassthroughStateResponse pGetPPPoEPassthroughStateResponse)
		{
			CTOTR64ActionResult		actionresult = null;

			try
			{
				StringCollection argumentlistIn = new StringCollection ();
				StringCollection argumentvaluesIn = new StringCollection ();

				StringCollection argumentlistOut = new StringCollection ();
				argumentlistOut.Insert (0, "NewPPPoEPassthroughState");
				StringCollection		argumentvaluesOut;
				argumentvaluesOut = new StringCollection ();

				actionresult = httpsoapproxy.InvokeSOAPMessage (pstrControlURL, pstrServiceType, "GetPPPoEPassthroughState", argumentlistIn, argumentvaluesIn, argumentlistOut, argumentvaluesOut);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult)
				{
					pGetPPPoEPassthroughStateResponse = new GetPPPoEPassthroughStateResponse ();

					// A missing value throws at the index read and becomes a client exception,
					// with the new response object already in the caller's variable.
					if (false == ((String) argumentvaluesOut[0]).Equals ("0"))
						pGetPPPoEPassthroughStateResponse.NewPPPoEPassthroughState = true;
					else
						pGetPPPoEPassthroughStateResponse.NewPPPoEPassthroughState = false;
				}
			}
			catch (Exception e)
			{
				actionresult = new CTOTR64ActionResult ();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = e.ToString ();
			}

			return actionresult;
		}
		#region IDisposable Members

		/// <summary>
		/// An explicit call runs pm first, then base.Dispose(true) in a finally, so the base part
		/// is released even if pm throws. A call with false skips pm and goes straight to
		/// base.Dispose(false), as in the usual Dispose(bool) pattern where false means no managed
		/// cleanup.
		/// </summary>
		protected override void Dispose ([MarshalAs (UnmanagedType.U1)] bool explicitCall)
		{
			if (true == explicitCall)
			{
				try
				{
					pm ();
				}
				finally 
				{
					base.Dispose (true);
				}
			}
			else
				base.Dispose (false);
		}
		#endregion
	}
}
