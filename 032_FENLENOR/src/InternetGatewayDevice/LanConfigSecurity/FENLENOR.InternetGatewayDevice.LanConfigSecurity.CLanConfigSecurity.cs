using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace FENLENOR.InternetGatewayDevice.LanConfigSecurity
{
	/// <summary>
	/// Info type which can be passed as a argument
	/// </summary>
	public sealed class CInfo : IDisposable
	{
		/// <summary>
		/// The lengths are declared uint, but GetInfo fills them through Convert.ToUInt16, so only
		/// values from 0 to 65535 arrive from the router.
		/// </summary>
		private uint m_NewMaxCharsPassword; //holds the value for the variable NewMaxCharsPassword
		private uint m_NewMinCharsPassword; //holds the value for the variable NewMinCharsPassword
		private string m_NewAllowedCharsPassword; //holds the value for the variable NewAllowedCharsPassword
		public CInfo()
		{
		}

		/// <summary>
		/// Sets or gets the NewMaxCharsPassword variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewDeviceInfo")]
		public uint NewMaxCharsPassword
		{
			get
			{
				uint result = m_NewMaxCharsPassword;
				return result;
			}
			set
			{
				m_NewMaxCharsPassword = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewMinCharsPassword variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewInfo")]
		public uint NewMinCharsPassword
		{
			get
			{
				uint result = m_NewMinCharsPassword;
				return result;
			}
			set
			{
				m_NewMinCharsPassword = value;
			}
		}

		/// <summary>
		/// Sets or gets the NewAllowedCharsPassword variable for the argument class CInfo
		/// </summary>
		[DefaultValue("")]
		[Category("NewDeviceInfo")]
		public string NewAllowedCharsPassword
		{
			get
			{
				string result = m_NewAllowedCharsPassword;
				return result;
			}
			set
			{
				m_NewAllowedCharsPassword = value;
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
	/// Generated FENLENOR Service class for the Service LANConfigSecurity
	/// </summary>
	public sealed class CLanConfigSecurity : CDeviceService
	{
		/// <summary>
		/// Constructor of the class CLanConfigSecurity
		/// </summary>
		public CLanConfigSecurity(string pstrServiceType, string pstrControlURL, CHTTPSOAPWebProxy phttpsoapproxy) : base (phttpsoapproxy)
		{
			// The flag turns true only after both assignments, so the base is disposed only when
			// one of them throws and the caller never receives the object.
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
					base.Dispose(true); //so we need to clean up the whole class, because the destructor ~CLanConfigSecurity of this class
									   //does not get called and we dispose the object from an outer dispose call
			}
			
		}


		/// <summary>
		/// Cleans up unmanaged resources of the object of the class CLanConfigSecurity
		/// </summary>
		private void Dispose_no_lock()
		{	
		}

		/// <summary>
		/// SetConfigPassword method
		/// </summary>
		public CTOTR64ActionResult SetConfigPassword ([In]string strNewConfigPassword)
		{
			//Messages from the client to the service
			CTOTR64ActionResult pActionResult = null; //The result argument for the invoked action
			// Exceptions inside this try are returned as ACTIONRESULT_CLIENTEXCEPTION with the
			// exception text rather than thrown, so callers must check eResult.
			try
			{
				//define the formal parameters
				StringCollection strInFormParamNames = new StringCollection(); //the formal parameter names
				strInFormParamNames.Insert(0, "NewConfigPassword");

				//define the actual parameters
				StringCollection strInActParams = new StringCollection();//the actual values
				// The password goes into the request exactly as given. It is not checked here
				// against the length limits or allowed characters reported by GetInfo.
				strInActParams.Insert(0, strNewConfigPassword);
				
				//invoke the action with the actualized parameters and inout arguments
                pActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "SetConfigPassword", strInFormParamNames, strInActParams, new StringCollection(), new StringCollection());		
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
		/// GetInfo method
		/// </summary>
		public CTOTR64ActionResult GetInfo ([In][Out]ref CInfo pCInfo)
		{
			//Messages from the client to the service
			CTOTR64ActionResult pActionResult = null; //The result argument for the invoked action
			try
			{
				//define the formal parameters
				StringCollection strOutFormParamNames = new StringCollection(); //the formal parameter names
				// These positions fix the indices read back below: 0 is the maximum length, 1 the
				// minimum length, 2 the allowed characters.
				strOutFormParamNames.Insert(0, "NewMaxCharsPassword");
				strOutFormParamNames.Insert(1, "NewMinCharsPassword");
				strOutFormParamNames.Insert(2, "NewAllowedCharsPassword");

				//define the actual parameters
				StringCollection strOutActParams = new StringCollection();//the actual values

				//invoke the action with the actualized parameters and inout arguments
				pActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "GetInfo", new StringCollection(), new StringCollection(), strOutFormParamNames, strOutActParams);
				// On a non-OK result the caller's reference is left as passed.
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK==pActionResult.eResult) //if there was no error
				{
					// The caller's reference is replaced immediately, so null is accepted. A
					// length such as "70000" or "-1" raises OverflowException in Convert.ToUInt16,
					// and non-numeric text raises FormatException. Either becomes a
					// client-exception result, and the caller keeps the new object with unset
					// fields at 0 or null.
					pCInfo = new CInfo();
					//setting output arguments of the result argument pCInfo
								  uint NewMaxCharsPasswordTemp = Convert.ToUInt16(strOutActParams[0]); //get the variables from the result
				   pCInfo.NewMaxCharsPassword=NewMaxCharsPasswordTemp;
							uint NewMinCharsPasswordTemp = Convert.ToUInt16(strOutActParams[1]); //get the variables from the result
				   pCInfo.NewMinCharsPassword=NewMinCharsPasswordTemp;
				   // The allowed characters are stored as the raw text from the reply, without
				   // parsing.
				   pCInfo.NewAllowedCharsPassword=strOutActParams[2];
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
		/// Cleans up unmanaged resources of the class CLanConfigSecurity
		/// </summary>
		/// <param name="disposing">Disposing from where</param>
		protected override void Dispose(bool disposing)
		{
			// The finally block disposes the base even if Dispose_no_lock throws. The false path
			// goes straight to the base.
			if(disposing) //are we called from within the dispose method or the finalizer?
			{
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
