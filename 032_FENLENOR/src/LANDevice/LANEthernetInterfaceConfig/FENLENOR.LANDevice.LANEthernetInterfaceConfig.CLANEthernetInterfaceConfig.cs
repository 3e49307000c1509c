using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.InteropServices;
using FENLENOR.LANDevice.LANHostConfigManagement;

namespace FENLENOR.LANDevice.LANEthernetInterfaceConfig
{
	/// <summary>
	/// GetMACAddressControllEnabledResponse type which can be passed as a argument
	/// </summary>
	public sealed class GetMACAddressControllEnabledResponse : IDisposable
	{
		/// <summary>
		/// Data holder for the single flag read by GetMACAddressControllEnabled; it stays false
		/// until that call or a caller sets it.
		/// </summary>
		private bool m_NewMACAddressControllEnabled; //holds the value for the variable NewMACAddressControllEnabled
		public GetMACAddressControllEnabledResponse()
		{
		}

		/// <summary>
		/// Sets or gets the NewMACAddressControllEnabled variable for the argument class GetMACAddressControllEnabledResponse
		/// </summary>
		[DefaultValue("")]
		[Category("LANEthernetInterfaceConfig")]
		public bool NewMACAddressControllEnabled
		{
			get
			{
				bool result = m_NewMACAddressControllEnabled;
				return result;
			}
			set
			{
				m_NewMACAddressControllEnabled = value;
			}
		}

		/// <summary>
		/// Cleans up unmanaged resources of the object of the class GetMACAddressControllEnabledResponse
		/// </summary>
		private void Dispose_no_lock()
		{
		}

		/// <summary>
		/// Cleans up unmanaged resources of the class GetMACAddressControllEnabledResponse
		/// </summary>
		/// <param name="disposing">Disposing from where</param>
		protected void Dispose(bool disposing)
		{
			if(disposing) //are we called from within the dispose method or the finalizer?
				Dispose_no_lock(); //it should be save to use this objects - this way the code could be reused within the dispose method under some circumstances
		}

		/// <summary>
		/// Callable function to destroy all data of this class
		/// </summary>
		public void Dispose()
		{
			// Dispose_no_lock is empty, so disposing releases nothing, the value stays readable
			// afterwards, and Dispose can be called any number of times.
			Dispose(true); //Call Dispose_no_lock method
			GC.SuppressFinalize(this); //because we have clean up everything, and dont need to be called by the GC, we can remove it now from this method
		}
	}

	/// <summary>
	/// Statistics type which can be passed as a argument
	/// </summary>
	public sealed class CStatistics : IDisposable
	{
		/// <summary>
		/// Each counter is 32-bit unsigned, so it holds 0 to 4294967295. A reply outside that range
		/// fails in GetStatistics and never reaches these fields.
		/// </summary>
		private uint m_NewBytesSent; //holds the value for the variable NewBytesSent
		private uint m_NewBytesReceived; //holds the value for the variable NewBytesReceived
		private uint m_NewPacketsSent; //holds the value for the variable NewPacketsSent
		private uint m_NewPacketsReceived; //holds the value for the variable NewPacketsReceived
		public CStatistics()
		{
		}

		/// <summary>
		/// Sets or gets the NewBytesSent variable for the argument class CStatistics
		/// </summary>
		[DefaultValue("")]
		[Category("NewStatistics")]
		public uint NewBytesSent
		{
			get
			{
				uint result = m_NewBytesSent;
				return result;
			}
			set
			{
				m_NewBytesSent = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewBytesReceived variable for the argument class CStatistics
		/// </summary>
		[DefaultValue("")]
		[Category("NewStatistics")]
		public uint NewBytesReceived
		{
			get
			{
				uint result = m_NewBytesReceived;
				return result;
			}
			set
			{
				m_NewBytesReceived = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewPacketsSent variable for the argument class CStatistics
		/// </summary>
		[DefaultValue("")]
		[Category("NewStatistics")]
		public uint NewPacketsSent
		{
			get
			{
				uint result = m_NewPacketsSent;
				return result;
			}
			set
			{
				m_NewPacketsSent = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewPacketsReceived variable for the argument class CStatistics
		/// </summary>
		[DefaultValue("")]
		[Category("NewStatistics")]
		public uint NewPacketsReceived
		{
			get
			{
				uint result = m_NewPacketsReceived;
				return result;
			}
			set
			{
				m_NewPacketsReceived = value;
			}
		}

		/// <summary>
		/// Cleans up unmanaged resources of the object of the class CStatistics
		/// </summary>
		private void Dispose_no_lock()
		{
		}

		/// <summary>
		/// Cleans up unmanaged resources of the class CStatistics
		/// </summary>
		/// <param name="disposing">Disposing from where</param>
		protected void Dispose(bool disposing)
		{
			if(disposing) //are we called from within the dispose method or the finalizer?
				Dispose_no_lock(); //it should be save to use this objects - this way the code could be reused within the dispose method under some circumstances
		}

		/// <summary>
		/// Callable function to destroy all data of this class
		/// </summary>
		public void Dispose()
		{
			Dispose(true); //Call Dispose_no_lock method
			GC.SuppressFinalize(this); //because we have clean up everything, and dont need to be called by the GC, we can remove it now from this method
		}
	}

	/// <summary>
	/// Info type which can be passed as a argument
	/// </summary>
	public sealed class CInfo : IDisposable
	{
		/// <summary>
		/// GetInfo below names CInfo and gets this class, not the CInfo in LANHostConfigManagement
		/// imported above. A type in the enclosing namespace is found before imported ones, so
		/// moving or renaming this class changes which type GetInfo binds to.
		/// </summary>
		private bool m_NewEnable; //holds the value for the variable NewEnable
		/// <summary>
		/// Only NewEnable is converted. Status, MAC address, bit rate and duplex mode are stored as
		/// the text the router returned, without parsing, and stay null until filled.
		/// </summary>
		private string m_NewStatus; //holds the value for the variable NewStatus
		private string m_NewMACAddress; //holds the value for the variable NewMACAddress
		private string m_NewMaxBitRate; //holds the value for the variable NewMaxBitRate
		private string m_NewDuplexMode; //holds the value for the variable NewDuplexMode
		public CInfo()
		{
		}

		/// <summary>
		/// Sets or gets the NewEnable variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewDeviceInfo")]
		public bool NewEnable
		{
			get
			{
				bool result = m_NewEnable;
				return result;
			}
			set
			{
				m_NewEnable = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewStatus variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewDeviceInfo")]
		public string NewStatus
		{
			get
			{
				string result = m_NewStatus;
				return result;
			}
			set
			{
				m_NewStatus = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewMACAddress variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewDeviceInfo")]
		public string NewMACAddress
		{
			get
			{
				string result = m_NewMACAddress;
				return result;
			}
			set
			{
				m_NewMACAddress = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewMaxBitRate variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewDeviceInfo")]
		public string NewMaxBitRate
		{
			get
			{
				string result = m_NewMaxBitRate;
				return result;
			}
			set
			{
				m_NewMaxBitRate = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewDuplexMode variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewDeviceInfo")]
		public string NewDuplexMode
		{
			get
			{
				string result = m_NewDuplexMode;
				return result;
			}
			set
			{
				m_NewDuplexMode = value;
			}
		}

		/// <summary>
		/// Cleans up unmanaged resources of the object of the class CInfo
		/// </summary>
		private void Dispose_no_lock()
		{
		}

		/// <summary>
		/// Cleans up unmanaged resources of the class CInfo
		/// </summary>
		/// <param name="disposing">Disposing from where</param>
		protected void Dispose(bool disposing)
		{
			if(disposing) //are we called from within the dispose method or the finalizer?
				Dispose_no_lock(); //it should be save to use this objects - this way the code could be reused within the dispose method under some circumstances
		}

		/// <summary>
		/// Callable function to destroy all data of this class
		/// </summary>
		public void Dispose()
		{
			Dispose(true); //Call Dispose_no_lock method
			GC.SuppressFinalize(this); //because we have clean up everything, and dont need to be called by the GC, we can remove it now from this method
		}
	}

	/// <summary>
	/// Generated FENLENOR Service class for the Service LANEthernetInterfaceConfig
	/// </summary>
	public sealed class CLANEthernetInterfaceConfig : CDeviceService
	{
		/// <summary>
		/// Constructor of the class CLANEthernetInterfaceConfig
		/// </summary>
		public CLANEthernetInterfaceConfig(string pstrServiceType, string pstrControlURL, CHTTPSOAPWebProxy phttpsoapproxy) : base (phttpsoapproxy)
		{
			// The flag becomes true only after both assignments. If either throws, the finally
			// block disposes the base before the exception leaves the constructor, because the
			// caller never gets a reference it could dispose.
			bool bException = false; //variable to support exception handling
			try
			{
				this.pstrServiceType = pstrServiceType; //variable of the base class
				this.pstrControlURL = pstrControlURL; //variable of the base class
				bException = true; //if we arrive here, all went well and we need no exception handling
			}
			finally
			{
				if(!bException) //if bException is not true, there was an error in the constructor
					base.Dispose(true); //so we need to clean up the whole class, because the destructor ~CLANEthernetInterfaceConfig of this class
									   //does not get called and we dispose the object from an outer dispose call
			}
			
		}


		/// <summary>
		/// Cleans up unmanaged resources of the object of the class CLANEthernetInterfaceConfig
		/// </summary>
		private void Dispose_no_lock()
		{	
		}

		/// <summary>
		/// SetEnable method
		/// </summary>
		public CTOTR64ActionResult SetEnable ([In][MarshalAs(UnmanagedType.U1)]bool bNewEnable)
		{
			//Messages from the client to the service
			CTOTR64ActionResult pActionResult = null; //The result argument for the invoked action
			// Every exception raised inside this try is returned as ACTIONRESULT_CLIENTEXCEPTION
			// rather than thrown, whether it comes from building the lists or from the proxy call.
			// Callers must check eResult on every call.
			try
			{
				//define the formal parameters
				StringCollection strInFormParamNames = new StringCollection(); //the formal parameter names
				// Names and values are matched by position, so index 0 of the name list pairs with
				// index 0 of the value list.
				strInFormParamNames.Insert(0, "NewEnable");

				//define the actual parameters
				StringCollection strInActParams = new StringCollection();//the actual values
				// The flag travels as the text "1" for true and "0" for false.
				if(bNewEnable==true)
					strInActParams.Insert(0, "1");
				else
					strInActParams.Insert(0, "0");
				
				//invoke the action with the actualized parameters and inout arguments
                pActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "SetEnable", strInFormParamNames, strInActParams, new StringCollection(), new StringCollection());		
			}
			catch(Exception ce) //catch every exception
			{
				pActionResult = new CTOTR64ActionResult(); //create our result object
				pActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION; //set the error code 
				// In this case strSOAPFaultstring holds the local exception text, stack trace
				// included, rather than a fault from the router. Use eResult to tell the two
				// apart.
				pActionResult.strSOAPFaultstring = ce.ToString(); //get the exception string
			}
			return pActionResult; //just return the result of the action
		}
		/// <summary>
		/// GetInfo method
		/// </summary>
		public CTOTR64ActionResult GetInfo ([In][Out]ref CInfo pLANEthernetInterfaceConfigInfo)
		{
			//Messages from the client to the service
			CTOTR64ActionResult pActionResult = null; //The result argument for the invoked action
			try
			{
				//define the formal parameters
				StringCollection strOutFormParamNames = new StringCollection(); //the formal parameter names
				// These positions fix the indices read from strOutActParams below. Reordering the
				// names means changing those reads too.
				strOutFormParamNames.Insert(0, "NewEnable");
				strOutFormParamNames.Insert(1, "NewStatus");
				strOutFormParamNames.Insert(2, "NewMACAddress");
				strOutFormParamNames.Insert(3, "NewMaxBitRate");
				strOutFormParamNames.Insert(4, "NewDuplexMode");

				//define the actual parameters
				StringCollection strOutActParams = new StringCollection();//the actual values

				//invoke the action with the actualized parameters and inout arguments
				pActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "GetInfo", new StringCollection(), new StringCollection(), strOutFormParamNames, strOutActParams);
				// This method fills the object the caller passed instead of creating one, so the
				// argument must not be null; a null ends in a client-exception result. On any
				// result other than OK the object is left untouched.
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK==pActionResult.eResult) //if there was no error
				{
					//setting output arguments of the result argument pLANEthernetInterfaceConfigInfo
					bool bNewEnableTemp;
					// Only the exact text "0" gives false. Any other text, such as "1" or "false",
					// gives true.
					if (strOutActParams[0].Equals("0")==true)//get variables from the result
						bNewEnableTemp=false;
					else
						bNewEnableTemp=true;
					pLANEthernetInterfaceConfigInfo.NewEnable=bNewEnableTemp;
					// If the reply holds fewer than five values, indexing throws part way through.
					// The caller's object is then partly updated while the result reports a client
					// exception.
					pLANEthernetInterfaceConfigInfo.NewStatus=strOutActParams[1];
					pLANEthernetInterfaceConfigInfo.NewMACAddress=strOutActParams[2];
					pLANEthernetInterfaceConfigInfo.NewMaxBitRate=strOutActParams[3];
					pLANEthernetInterfaceConfigInfo.NewDuplexMode=strOutActParams[4];
					//done
				} //if there was no error
			}
			catch(Exception ce) //catch every exception
			{
				pActionResult = new CTOTR64ActionResult(); //create our result object
				pActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION; //set the error code 
				pActionResult.strSOAPFaultstring = ce.ToString(); //get the exception string
			}
			return pActionResult; //just return the result of the action
		}
		/// <summary>
		/// GetStatistics method
		/// </summary>
		public CTOTR64ActionResult GetStatistics ([In][Out]ref CStatistics pLANEthernetInterfaceConfStatistics)
		{
			//Messages from the client to the service
			CTOTR64ActionResult pActionResult = null; //The result argument for the invoked action
			try
			{
				//define the formal parameters
				StringCollection strOutFormParamNames = new StringCollection(); //the formal parameter names
				strOutFormParamNames.Insert(0, "NewBytesSent");
				strOutFormParamNames.Insert(1, "NewBytesReceived");
				strOutFormParamNames.Insert(2, "NewPacketsSent");
				strOutFormParamNames.Insert(3, "NewPacketsReceived");

				//define the actual parameters
				StringCollection strOutActParams = new StringCollection();//the actual values

				//invoke the action with the actualized parameters and inout arguments
				pActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "GetStatistics", new StringCollection(), new StringCollection(), strOutFormParamNames, strOutActParams);
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK==pActionResult.eResult) //if there was no error
				{
					// The caller's reference is replaced by a new object at once, so a null
					// argument is accepted and the object passed in is never changed. If a
					// conversion below fails, the caller keeps this new object with the remaining
					// counters at 0.
					pLANEthernetInterfaceConfStatistics = new CStatistics();
					//setting output arguments of the result argument pLANEthernetInterfaceConfStatistics
							uint NewBytesSentTemp = Convert.ToUInt32(strOutActParams[0]); //get the variables from the result
				   // Convert.ToUInt32 turns null into 0. It throws FormatException on non-numeric
				   // text and OverflowException outside 0..4294967295, for example on "4294967296"
				   // or "-1"; both are reported as a client exception.
				   pLANEthernetInterfaceConfStatistics.NewBytesSent=NewBytesSentTemp;
								  uint NewBytesRecievedTemp = Convert.ToUInt32(strOutActParams[1]); //get the variables from the result
				   pLANEthernetInterfaceConfStatistics.NewBytesReceived=NewBytesRecievedTemp;
							uint NewPacketsSentTemp = Convert.ToUInt32(strOutActParams[2]); //get the variables from the result
				   pLANEthernetInterfaceConfStatistics.NewPacketsSent=NewPacketsSentTemp;
					   uint NewPacketsRecievedTemp = Convert.ToUInt32(strOutActParams[3]); //get the variables from the result
				   pLANEthernetInterfaceConfStatistics.NewPacketsReceived=NewPacketsRecievedTemp;
					//done
				} //if there was no error
			}
			catch(Exception ce) //catch every exception
			{
				pActionResult = new CTOTR64ActionResult(); //create our result object
				pActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION; //set the error code 
				pActionResult.strSOAPFaultstring = ce.ToString(); //get the exception string
			}
			return pActionResult; //just return the result of the action
		}
		/// <summary>
		/// SetMACAddressControllEnabled method
		/// </summary>
		public CTOTR64ActionResult SetMACAddressControllEnabled ([In][MarshalAs(UnmanagedType.U1)]bool NewMACAddressControllEnabled)
		{
			//Messages from the client to the service
			CTOTR64ActionResult pActionResult = null; //The result argument for the invoked action
			try
			{
				//define the formal parameters
				StringCollection strInFormParamNames = new StringCollection(); //the formal parameter names
				strInFormParamNames.Insert(0, "NewMACAddressControllEnabled");

				//define the actual parameters
				StringCollection strInActParams = new StringCollection();//the actual values
				// Uses the same "1"/"0" text encoding as SetEnable.
				if(NewMACAddressControllEnabled==true)
					strInActParams.Insert(0, "1");
				else
					strInActParams.Insert(0, "0");
				
				//invoke the action with the actualized parameters and inout arguments
                pActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "SetMACAddressControllEnabled", strInFormParamNames, strInActParams, new StringCollection(), new StringCollection());		
			}
			catch(Exception ce) //catch every exception
			{
				pActionResult = new CTOTR64ActionResult(); //create our result object
				pActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION; //set the error code 
				pActionResult.strSOAPFaultstring = ce.ToString(); //get the exception string
			}
			return pActionResult; //just return the result of the action
		}
		/// <summary>
		/// GetMACAddressControllEnabled method
		/// </summary>
		public CTOTR64ActionResult GetMACAddressControllEnabled ([In][Out]ref GetMACAddressControllEnabledResponse pGetMACAddressControllEnabledResponse)
		{
			//Messages from the client to the service
			CTOTR64ActionResult pActionResult = null; //The result argument for the invoked action
			try
			{
				//define the formal parameters
				StringCollection strOutFormParamNames = new StringCollection(); //the formal parameter names
				strOutFormParamNames.Insert(0, "NewMACAddressControllEnabled");

				//define the actual parameters
				StringCollection strOutActParams = new StringCollection();//the actual values

				//invoke the action with the actualized parameters and inout arguments
				pActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "GetMACAddressControllEnabled", new StringCollection(), new StringCollection(), strOutFormParamNames, strOutActParams);
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK==pActionResult.eResult) //if there was no error
				{
					// As in GetStatistics, the caller's reference is replaced, so null is
					// accepted. A non-OK result leaves the reference as passed.
					pGetMACAddressControllEnabledResponse = new GetMACAddressControllEnabledResponse();
					//setting output arguments of the result argument pGetMACAddressControllEnabledResponse
					bool bNewMACAddressControllEnabled;
					// Only the exact text "0" gives false; anything else gives true.
					if (strOutActParams[0].Equals("0")==true)//get variables from the result
						bNewMACAddressControllEnabled=false;
					else
						bNewMACAddressControllEnabled=true;
					pGetMACAddressControllEnabledResponse.NewMACAddressControllEnabled=bNewMACAddressControllEnabled;
					//done
				} //if there was no error
			}
			catch(Exception ce) //catch every exception
			{
				pActionResult = new CTOTR64ActionResult(); //create our result object
				pActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION; //set the error code 
				pActionResult.strSOAPFaultstring = ce.ToString(); //get the exception string
			}
			return pActionResult; //just return the result of the action
		}
		/// <summary>
		/// Cleans up unmanaged resources of the class CLANEthernetInterfaceConfig
		/// </summary>
		/// <param name="disposing">Disposing from where</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing) //are we called from within the dispose method or the finalizer?
			{
				// The finally block disposes the base even if Dispose_no_lock throws. The false
				// path skips this class's own cleanup and goes straight to the base.
				try
				{
					Dispose_no_lock(); //it should be save to use this objects - this way the code could be reused within the dispose method under some circumstances
				}
				finally
				{
					base.Dispose(true); //destroy base class proper because we use internal classes
				}
			}
			else
			{
				base.Dispose(false);
			}
		}
	}
}
