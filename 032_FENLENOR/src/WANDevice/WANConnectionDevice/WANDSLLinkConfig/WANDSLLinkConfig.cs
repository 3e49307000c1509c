namespace FENLENOR.WANDevice.WANConnectionDevice.WANDSLLinkConfig
{
	using System;
	using System.Runtime.InteropServices;
	using System.ComponentModel;
	using System.Collections.Specialized;

	#region Class CInfo

	/// <summary>
	/// Structure definition of the "WANDSLLinkInfo" state variable of the WANDSLLinkConfig service.
	/// </summary>
	public sealed class CInfo : IDisposable
	{
		// DSL link enabled
		private bool bNewEnable;
		// DSL link type
		private string strNewLinkType;
		// State of the DSL link
		private string strNewLinkStatus;
		// Auto-config mode
		private bool bNewAutoConfig;
		// DSL link target address
		private string strNewDestinationAddress;
	
		#region CInfo Constructor/ Destructor

		/// <summary>
		/// Fields start as false and null. GetInfo sets all five, and only after a successful call.
		/// </summary>
		public CInfo()
		{
		}

		#endregion
	
	
		#region CInfo Public Properties

		[DefaultValue("")]
		[Category("NewInfo")]
		public bool NewEnable
		{
			// U1 marshals the flag as a single byte for interop callers. NewAutoConfig uses the
			// same form.
			[return:MarshalAs(UnmanagedType.U1)] get { return bNewEnable; }
			[param:MarshalAs(UnmanagedType.U1)]	set { bNewEnable = value; }
		}

		[Category("NewInfo"),
		DefaultValue("")]
		public string NewLinkType
		{
			get { return strNewLinkType; }
			set { strNewLinkType = value; }
		}

		[Category("NewInfo"),
		DefaultValue("")]
		public string NewLinkStatus
		{
			get { return strNewLinkStatus; }
			set { strNewLinkStatus = value; }
		}

		[DefaultValue("")]
		[Category("NewInfo")]
		public bool NewAutoConfig
		{
			[return:MarshalAs(UnmanagedType.U1)] get { return bNewAutoConfig; }
			[param:MarshalAs(UnmanagedType.U1)] set { bNewAutoConfig = value; }
		}

		[DefaultValue("")]
		[Category("NewInfo")]
		public string NewDestinationAddress
		{
				get { return strNewDestinationAddress; }
				set { strNewDestinationAddress = value; }
		}

		#endregion

		#region CInfo Cleanup

		/// <summary>
		/// Cleanup method to release remaining referenced objects.
		/// </summary>
		private void Cleanup()
		{
		}

		#endregion


		#region CInfo IDisposable Members

		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// Cleanup resources
				Cleanup();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Dispose can be called any number of times; it only runs the empty Cleanup.
			GC.SuppressFinalize(this);
		}


		#endregion
	}

	#endregion


	#region Class CStatistics

	/// <summary>
	/// Structure definition of the "WANDSLLinkStatistics" state variable of the WANDSLLinkConfig service.
	/// </summary>
	public sealed class CStatistics : IDisposable
	{
		/// How many 4 bytes words have been transmitted since module initiated
		private uint unNewATMTransmittedBlocks;
		/// How many 4 bytes words have been received since module initiated
		private uint unNewATMReceivedBlocks;
		/// How many AAL type 5 cyclic redundancy check errors have been detected since module initiated
		private uint unNewAAL5CRCErrors;
		/// How many ATM cyclic redundancy check blocks have been detected since module initiated
		private uint unNewATMCRCErrors;

		#region CStatistics Constructor/ Destructor

		/// <summary>
		/// All four counters start at 0 and are set together by GetStatistics.
		/// </summary>
		public CStatistics()
		{
		}

		#endregion
		
		#region CStatistics Public Properties

		[DefaultValue("")]
		[Category("NewStatistics")]
		public uint NewATMTransmittedBlocks
		{
			// Counted in 4-byte words, so 1000 blocks stands for 4000 bytes.
			get { return unNewATMTransmittedBlocks; }
			set { unNewATMTransmittedBlocks = value; }
		}

		[Category("NewStatistics"),
		DefaultValue("")]
		public uint NewATMReceivedBlocks
		{
			get { return unNewATMReceivedBlocks; }
			set { unNewATMReceivedBlocks = value; }
		}

		[DefaultValue("")]
		[Category("NewStatistics")]
		public uint NewAAL5CRCErrors
		{
			get { return unNewAAL5CRCErrors; }
			set { unNewAAL5CRCErrors = value; }
		}

		[Category("NewStatistics"),
		DefaultValue("")]
		public uint NewATMCRCErrors
		{
			get { return unNewATMCRCErrors; }
			set { unNewATMCRCErrors = value; }
		}

		#endregion

		#region CStatistics Cleanup

		/// <summary>
		/// Cleanup method to release remaining referenced objects.
		/// </summary>
		private void Cleanup()
		{
		}

		#endregion


		#region CStatistics IDisposable Members

		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				// Cleanup resources
				Cleanup();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}


		#endregion
	}

	#endregion
	

	#region CWANDSLLinkConfig Class

	/// <summary>
	/// Implementation of the WANDSLLinkConfig version 1.0 service to get/ set status of the DSL link.
	/// </summary>
	public sealed class CWANDSLLinkConfig : CDeviceService
	{
		/// <summary>
		/// Constructor of the CWANDSLLinkConfig class.
		/// </summary>
		public CWANDSLLinkConfig(string pstrServiceType, string pstrControlURL,
			CHTTPSOAPWebProxy phttpsoapproxy) : 
			base(phttpsoapproxy)
		{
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
				// If construction fails, the base is released here, because the object never
				// reaches a caller who could dispose it. Steps added to the try must come before
				// the flag is set.
				if (!bSuccess)
					base.Dispose(true);
			}
		}
		

		#region CWANDSLLinkConfig Resource cleanup

		/// <summary>
		/// Cleanup method to release remaining referenced objects.
		/// </summary>
		private void Cleanup()
		{
			// None
		}

		#endregion
	

		#region CWANDSLLinkConfig Public Method SetEnable
		
		/// <summary>
		/// WAN DSL Link Configuration service. 
		/// Enables or disables the DSL link.
		/// </summary>
		/// <param name="bNewEnable">Enables or disables the DSL link.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult SetEnable(
			[In, MarshalAs(UnmanagedType.U1)] bool bNewEnable)
		{
			const bool								bENABLED = true;
			CTOTR64ActionResult						httpsoapactionresult = null;
			StringCollection						astrInput;
			StringCollection						astrOutput;

			try
			{
				// Build input
				astrInput = new StringCollection();
				// Insert at 0 on an empty collection acts as Add. The single name and its single
				// value must share index 0.
				astrInput.Insert(0, "NewEnable");
				
				// Build output data
				astrOutput = new StringCollection();
				// Sent as the text "1" or "0", matching what GetInfo reads back.
				if (bENABLED == bNewEnable)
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
					"SetEnable",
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
		

		#region CWANDSLLinkConfig Public Method GetInfo
		
		/// <summary>
		/// WAN DSL Link Configuration service. 
		/// Get general WAN interface state information.
		/// </summary>
		/// <param name="cinfoWANDSLLinkConfig">Reference to result structure.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult GetInfo(
			[In, Out] ref CInfo cinfoWANDSLLinkConfig)
		{
			StringCollection						astrOutput;
			StringCollection						astrInput;
			CTOTR64ActionResult						httpsoapactionresult = null;
			bool									bTemp;
			
			try
			{
				///////////////////////////////
				// Prepare the names of the requested arguments
				///////////////////////////////
				astrOutput = new StringCollection();
				// In this method astrOutput carries the requested names and astrInput receives the
				// values, the reverse of the other get methods. Positions 0 to 4 here must match
				// the reads below.
				astrOutput.Insert(0, "NewEnable");
				astrOutput.Insert(1, "NewLinkType");
				astrOutput.Insert(2, "NewLinkStatus");
				astrOutput.Insert(3, "NewAutoConfig");
				astrOutput.Insert(4, "NewDestinationAddress");

				///////////////////////////////
				// Prepare the list receiving the values
				///////////////////////////////
				astrInput = new StringCollection();

				// Invoke the action on the UPnP Device
				httpsoapactionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType,
					"GetInfo", new StringCollection(), new StringCollection(), astrOutput, astrInput);

				// Return the output arguments
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == httpsoapactionresult.eResult)
				{
					// WAN Info. The sequence of action arguments is important!
					cinfoWANDSLLinkConfig = new CInfo();
					// The new CInfo is already in the caller's reference, so a throw at this or
					// any later index leaves it partly filled. Only the exact text "0" means
					// disabled; any other string, including "false" or empty, reads as enabled. A
					// null value throws into the catch block.
					if (false == astrInput[0].Equals("0"))
						bTemp = true;
					else
						bTemp = false;
					cinfoWANDSLLinkConfig.NewEnable = bTemp;
					// Link type
					cinfoWANDSLLinkConfig.NewLinkType = astrInput[1];
					// Link status
					cinfoWANDSLLinkConfig.NewLinkStatus = astrInput[2];
					// Auto-config mode
					if (true != astrInput[3].Equals("0"))
						bTemp = true;
					else
						bTemp = false;
					// The test above is the same as for NewEnable, written with true != instead of
					// false ==: everything except "0" turns auto-config on.
					cinfoWANDSLLinkConfig.NewAutoConfig = bTemp;
					// DSL link target address
					cinfoWANDSLLinkConfig.NewDestinationAddress = astrInput[4];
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
		

		#region CWANDSLLinkConfig Public Method SetDSLLinkType

		/// <summary>
		/// WAN DSL Link Configuration service. 
		/// Specify the type of DSL link.
		/// </summary>
		/// <param name="strNewDSLLinkType">Link type as a string. Current valid types are: EoA, IPoA and PPPoA.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult SetDSLLinkType(
			[In] string strNewDSLLinkType)
		{
			CTOTR64ActionResult						httpsoapactionresult = null;
			StringCollection						astrInput;
			StringCollection						astrOutput;

			try
			{
				// Build input
				astrInput = new StringCollection();
				astrInput.Insert(0, "NewLinkType");
				
				// Build output data
				astrOutput = new StringCollection();
				// The string is passed through without being checked against the types listed
				// above. A null goes into the collection as a null entry.
				astrOutput.Insert(0, strNewDSLLinkType);

				httpsoapactionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType,
					"SetDSLLinkType",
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
		

		#region CWANDSLLinkConfig Public Method GetDSLLinkInfo
		
		/// <summary>
		/// WAN DSL Link Configuration service. 
		/// Get the DSL link type.
		/// </summary>
		/// <param name="pGetDSLLinkInfoResponse">Out. See structure definition.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult GetDSLLinkInfo(
			[In, Out] ref GetDSLLinkInfoResponse pGetDSLLinkInfoResponse)
		{
			CTOTR64ActionResult						httpsoapactionresult = null;
			StringCollection						astrInput;
			StringCollection						astrOutput;
			
			try
			{
				// Names of the requested arguments
				astrInput = new StringCollection();
				// The argument requested is NewLinkType, while the value is stored in the
				// response's NewDSLLinkType.
				astrInput.Insert(0, "NewLinkType");

				// Build output data
				astrOutput = new StringCollection();

				httpsoapactionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType,
					"GetDSLLinkInfo",
					new StringCollection(),
					new StringCollection(),
					astrInput,
					astrOutput);

				// Return the output arguments
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == httpsoapactionresult.eResult)
				{
					// Link type
					pGetDSLLinkInfoResponse = new GetDSLLinkInfoResponse();
					pGetDSLLinkInfoResponse.NewDSLLinkType = astrOutput[0];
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


		#region CWANDSLLinkConfig Public Method GetAutoConfig
		
		/// <summary>
		/// WAN DSL Link Configuration service. 
		/// Get the auto configuration mode of the DSL WAN interface.
		/// </summary>
		/// <param name="pGetAutoConfigResponse">Out. See structure definition.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult GetAutoConfig(
			[In, Out] ref GetAutoConfigResponse pGetAutoConfigResponse)
		{
			CTOTR64ActionResult						httpsoapactionresult = null;
			StringCollection						astrInput;
			StringCollection						astrOutput;
			
			try
			{
				// Names of the requested arguments
				astrInput = new StringCollection();
				astrInput.Insert(0, "NewAutoConfig");

				// Build output data
				astrOutput = new StringCollection();

				httpsoapactionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType,
					"GetAutoConfig",
					new StringCollection(),
					new StringCollection(),
					astrInput,
					astrOutput);

				// Return the output arguments
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == httpsoapactionresult.eResult)
				{
					// Auto configure service
					pGetAutoConfigResponse = new GetAutoConfigResponse();
					// Only the exact string "0" reads as off; any other text reads as on, and a
					// null throws into the catch block.
					if (false == astrOutput[0].Equals("0"))
					{
						pGetAutoConfigResponse.NewAutoConfig = true;
					}
					else
					{
						pGetAutoConfigResponse.NewAutoConfig = false;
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
		

		#region CWANDSLLinkConfig Public Method GetDestinationAddress
		
		/// <summary>
		/// WAN DSL Link Configuration service. 
		/// Get the destination address for the DSL WAN interface.
		/// </summary>
		/// <param name="pGetDestinationAddressResponse">Out. See structure definition.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult GetDestinationAddress(
			[In, Out] ref GetDestinationAddressResponse pGetDestinationAddressResponse)
		{
			CTOTR64ActionResult						httpsoapactionresult = null;
			StringCollection						astrInput;
			StringCollection						astrOutput;
			
			try
			{
				// Names of the requested arguments
				astrInput = new StringCollection();
				astrInput.Insert(0, "NewDestinationAddress");

				// Build output data
				astrOutput = new StringCollection();

				httpsoapactionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType,
					"GetDestinationAddress",
					new StringCollection(),
					new StringCollection(),
					astrInput,
					astrOutput);

				// Return the output arguments
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == httpsoapactionresult.eResult)
				{
					// Destination address
					pGetDestinationAddressResponse = new GetDestinationAddressResponse();
					pGetDestinationAddressResponse.NewDestinationAddress = astrOutput[0];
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
		

		#region CWANDSLLinkConfig Public Method GetStatistics

		/// <summary>
		/// WAN DSL Link Configuration service. 
		/// Get the ATM line statistics counters.
		/// </summary>
		/// <param name="cStatisticsWANDSLLinkConfigCStatistics">Reference to CStatistics result structure.</param>
		/// <returns>Result of the SOAP action invocation.</returns>
		public CTOTR64ActionResult GetStatistics(
			[ In, Out] ref CStatistics cStatisticsWANDSLLinkConfigCStatistics)
		{
			// Never null on return. A null from the proxy fails on the eResult check and is
			// replaced in the catch block.
			CTOTR64ActionResult						httpsoapactionresult = null;
			StringCollection						astrOutput;
			StringCollection						astrInput;
			
			try
			{
				///////////////////////////////
				// Prepare input structure
				///////////////////////////////
				astrInput = new StringCollection();
				// This order fixes the indices read after the call: 0 transmitted blocks, 1
				// received blocks, 2 AAL5 CRC errors, 3 ATM CRC errors.
				astrInput.Insert(0, "NewATMTransmittedBlocks");
				astrInput.Insert(1, "NewATMReceivedBlocks");
				astrInput.Insert(2, "NewAAL5CRCErrors");
				astrInput.Insert(3, "NewATMCRCErrors");

				///////////////////////////////
				// Prepare output structure
				///////////////////////////////
				astrOutput = new StringCollection();

				// Invoke the action on the UPnP Device. Get the ATM statistics
				httpsoapactionresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType,
					"GetStatistics", new StringCollection(), new StringCollection(), astrInput, astrOutput);

				// Return the output arguments
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == httpsoapactionresult.eResult)
				{
					// ATM statistics
					cStatisticsWANDSLLinkConfigCStatistics = new CStatistics();
					// Each counter is parsed as 32 bits, and a value above 4294967295 throws
					// OverflowException. The caller's reference then holds a CStatistics whose
					// later counters are still 0, while the result reports a client exception.
					cStatisticsWANDSLLinkConfigCStatistics.NewATMTransmittedBlocks = Convert.ToUInt32(astrOutput[0]);
					cStatisticsWANDSLLinkConfigCStatistics.NewATMReceivedBlocks = Convert.ToUInt32(astrOutput[1]);
					cStatisticsWANDSLLinkConfigCStatistics.NewAAL5CRCErrors = Convert.ToUInt32(astrOutput[2]);
					cStatisticsWANDSLLinkConfigCStatistics.NewATMCRCErrors = Convert.ToUInt32(astrOutput[3]);
				}
			}
			catch (Exception e)
			{
				// Any exception, including a short value list or a failed conversion, is returned
				// as ACTIONRESULT_CLIENTEXCEPTION with the exception text in the fault string,
				// never rethrown.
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
					// Runs even if Cleanup throws, so the base class is always disposed on the
					// disposing path.
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}
		#endregion
	}

	#endregion
}
