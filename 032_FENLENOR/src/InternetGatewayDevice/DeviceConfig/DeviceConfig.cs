/*
 * Wraps device configuration actions as SOAP calls. CDeviceConfig keeps the service type and
 * control URL given to its constructor and passes them, with a fixed action-name constant, to
 * httpsoapproxy.InvokeSOAPMessage on every call. Each action builds StringCollections of argument
 * descriptors and values, makes the call, and returns the CTOTR64ActionResult it gets back.
 * Actions that return a value read the first entry of the output collection after an OK result and
 * hand it back through a small response object passed by ref. Any exception becomes a result
 * marked ACTIONRESULT_CLIENTEXCEPTION, so callers check eResult instead of catching.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices; 
using System.ComponentModel;

namespace FENLENOR.InternetGatewayDevice.DeviceConfig
{
	/// <summary>
	/// Holds the single value returned by GetPersistentData. CDeviceConfig creates a new instance
	/// only when that call returns OK.
	/// </summary>
	public sealed class GetPersistentDataResponse:System.IDisposable
	{
		/// <summary>
		/// Backing field for NewPersistentData. It is null until GetPersistentData assigns it.
		/// </summary>
		string pCnvNewPersistentData;
		public GetPersistentDataResponse()
		{
			//constructor
		}
		private void DisposeData()
		{//DisposeData
		}//DisposeData
		/// <summary>
		/// DefaultValue and Category only inform design-time tools such as a property grid. They do
		/// not initialise the field, which stays null until it is set.
		/// </summary>
		[ DefaultValue(""),Category("NewInfo") ]
		public string NewPersistentData
		{	
			get{	return(pCnvNewPersistentData);	}
			set{	pCnvNewPersistentData = value;	}
		}
		/// <summary>
		/// MarshalAs U1 only matters when the method is reached through interop, where it marks the
		/// bool as a single byte. Inside this class only Dispose() calls it, always with true.
		/// </summary>
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
		{
			if (disposing) 
			{
				DisposeData();
			}
		}
		public void Dispose()
		{//IDisposable
			Dispose(true);
			// Dispose(true) runs first, then SuppressFinalize tells the runtime not to finalize an
			// object that has already been cleaned up.
			System.GC.SuppressFinalize(this);
		}//IDisposable		
	}
	//GetConfigurationResponse
	//===============================
	public sealed class GetConfigurationResponse:System.IDisposable
	{//===============================GetConfigurationResponse
		/// <summary>
		/// Filled from the first output of GetConfiguration. That output is described with the UI4
		/// schema constant, but the value is kept here as the raw string.
		/// </summary>
		string pCnvNewConfigurationFilename;	
		public GetConfigurationResponse()
		{
			//constructor
		}
		private void DisposeData()
		{//DisposeData
		}//DisposeData
		[Category("GetConfiguration"),DefaultValue("")]
		public string NewConfigurationFilename
		{	
			get{	return(pCnvNewConfigurationFilename);	}
			set{	pCnvNewConfigurationFilename = value;	}
		}
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
		{
			if (disposing) 
			{
				DisposeData();
			}
		}
		public void Dispose()
		{//IDisposable
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}//IDisposable		
	}
	//===============================GetConfigurationResponse
	//ConfigurationFinishedResponse
	//===============================
	public sealed class ConfigurationFinishedResponse:System.IDisposable
	{//===============================ConfigurationFinishedResponse
		/// <summary>
		/// A public field, unlike the properties of the other response classes.
		/// ConfigurationFinished writes the first output argument here.
		/// </summary>
		[DefaultValue(""),Category("NewInfo")]
		public string NewStatus;
		public ConfigurationFinishedResponse()
		{
			//constructor
		}
		private void DisposeData()
		{//DisposeData
		}//DisposeData
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
		{
			if (disposing) 
			{
				DisposeData();
			}
		}
		public void Dispose()
		{//IDisposable
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}//IDisposable		
	}
	//===============================ConfigurationFinishedResponse
	//X_GenerateUUIDResponse
	//===============================
	public sealed class X_GenerateUUIDResponse: System.IDisposable
	{//===============================X_GenerateUUIDResponse
		/// <summary>
		/// Set by X_GenerateUUID from the first output entry. It is null until then.
		/// </summary>
		string pCnvNewUUID;	
		public X_GenerateUUIDResponse()
		{
			//constructor
		}
		private void DisposeData()
		{//DisposeData
		}//DisposeData
		[Category("DeviceConfig"),DefaultValue("")]
		public string NewUUID
		{	
			get{	return(pCnvNewUUID);	}
			set{	pCnvNewUUID = value;	}
		}
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
		{
			if (disposing) 
			{
				DisposeData();
			}
		}
		public void Dispose()
		{//IDisposable
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}//IDisposable		
	}
	//===============================X_GenerateUUIDResponse
	/// <summary>
	/// CDeviceConfig Class
	/// </summary>
	////SetConfiguration
	////GetConfiguration
	////ConfigurationStarted
	////ConfigurationFinished
	////X_GenerateUUID
	public sealed class	CDeviceConfig:CDeviceService
	{
		//Constructor
		public CDeviceConfig(string pstrServiceType,string pstrControlURL,CHTTPSOAPWebProxy	phttpsoapproxy):base(phttpsoapproxy)
		{
			// bError stays true unless both assignments finish. The finally block therefore
			// releases the base object only when construction is cut short by an exception.
			bool bError = true;
			try
			{
				this.pstrServiceType = pstrServiceType;
				this.pstrControlURL = pstrControlURL;
				bError = false;
			}
			finally
			{
				if ( true == bError)
					base.Dispose(true);
			}
		}
		private void DisposeData()
		{//DisposeData
		}//DisposeData
	//GetPersistentData
	//============================================
		public CTOTR64ActionResult GetPersistentData([In,Out]ref GetPersistentDataResponse	pCGetPersistentDataResponse)
		{
			CTOTR64ActionResult pCActionResult=null;
			StringCollection pCSCInArgType,pCSCOutArgs;
			try
			{
				pCSCInArgType = new System.Collections.Specialized.StringCollection();
				// Inserting at index 0 into an empty collection is the same as Add. This one entry
				// describes the single output that is read later from pCSCOutArgs[0].
				pCSCInArgType.Insert(0,CTOTR64Str.STR_XMLNS_XSD);
				pCSCOutArgs = new  System.Collections.Specialized.StringCollection();
				// This action takes no arguments, so the two empty collections fill the input
				// descriptor and value positions. The descriptor list and pCSCOutArgs go in the
				// output positions.
				pCActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL,
					pstrServiceType,
					CTOTR64Str.STR_SPS_SERVICES_GETPERSISTENTDATA,
					new StringCollection() ,
					new  System.Collections.Specialized.StringCollection() ,
					pCSCInArgType,
					pCSCOutArgs				
					);
				
				// Only an OK result replaces the caller's reference. On any other result the ref
				// argument keeps whatever the caller passed in, which may be null.
				if( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == pCActionResult.eResult)
				{
					pCGetPersistentDataResponse = new GetPersistentDataResponse();					
					// If the result is OK but pCSCOutArgs is empty, this index throws
					// ArgumentOutOfRangeException. The catch below turns that into
					// ACTIONRESULT_CLIENTEXCEPTION.
					pCGetPersistentDataResponse.NewPersistentData = pCSCOutArgs[0];
				}
			}
			catch(	System.Exception Ex)
			{
				// Exceptions never leave the method. A fresh result carries
				// ACTIONRESULT_CLIENTEXCEPTION, and Ex.ToString() puts the message and stack trace
				// in strSOAPFaultstring.
				pCActionResult = new CTOTR64ActionResult();
				pCActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				pCActionResult.strSOAPFaultstring = Ex.ToString();
			}
			return (pCActionResult);
		}//GetPersistentData
	//SetPersistentData
		public CTOTR64ActionResult SetPersistentData([	In	] string 	strPersistentData)
		{
			CTOTR64ActionResult pCActionResult=null;
			StringCollection pCSCInArg,pCSCInArgType;
			try
			{
				pCSCInArgType = new System.Collections.Specialized.StringCollection();
				pCSCInArgType.Insert(0,CTOTR64Str.STR_XMLNS_XSD);


				pCSCInArg = new System.Collections.Specialized.StringCollection();
				// The value is sent as given, at the same index 0 as its descriptor, so the
				// descriptor and value lists line up position by position.
				pCSCInArg.Insert(0,strPersistentData);

				// Here the filled lists take the input positions and the output positions get
				// empty collections, since this method reads nothing back beyond the result code.
				pCActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL,
					pstrServiceType,
					CTOTR64Str.STR_SPS_SERVICES_SETPERSISTENTDATA,
					pCSCInArgType ,
					pCSCInArg ,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection()
					);
			}
			catch(System.Exception Ex)
			{
				pCActionResult = new CTOTR64ActionResult();
				pCActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				pCActionResult.strSOAPFaultstring = Ex.ToString();
			}
			return (pCActionResult);
		}
	//ConfigurationStarted

		public CTOTR64ActionResult ConfigurationStarted([	In	] string 	strNewSessionID)
		{
			CTOTR64ActionResult pCActionResult=null;
			StringCollection pCSCInArg,pCSCInArgType;
			try
			{
				pCSCInArgType = new System.Collections.Specialized.StringCollection();
				// Unlike SetPersistentData, the descriptor here is an argument-name constant
				// rather than a schema-type constant. The session ID is passed unchanged.
				pCSCInArgType.Insert(0,CTOTR64Str.STR_ARG_NEWSESSIONID);


				pCSCInArg = new System.Collections.Specialized.StringCollection();
				pCSCInArg.Insert(0,strNewSessionID);

				pCActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL,
					pstrServiceType,
					CTOTR64Str.STR_SPS_SERVICES_CONFIGURATIONSTARTED,
					pCSCInArgType ,
					pCSCInArg ,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection()
					);
				
			}
			catch(System.Exception Ex)
			{
				pCActionResult = new CTOTR64ActionResult();
				pCActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				pCActionResult.strSOAPFaultstring = Ex.ToString();
			}
			return (pCActionResult);
		}//ConfigurationStarted

		/// <summary>
		/// ConfigurationFinished
		/// </summary>
		/// <remarks>Service method</remarks>
		public CTOTR64ActionResult ConfigurationFinished([In,Out]ref ConfigurationFinishedResponse	pConfigurationFinishedResponse)
		{
			CTOTR64ActionResult pCActionResult=null;
			StringCollection pCSCInArgType,pCSCOutArgs;
			try
			{
				pCSCInArgType = new System.Collections.Specialized.StringCollection();
				// The status output is described by STR_ARG_NEWSTATUS. Otherwise the flow matches
				// GetPersistentData, returning the first output entry through the ref argument.
				pCSCInArgType.Insert(0,CTOTR64Str.STR_ARG_NEWSTATUS);
				pCSCOutArgs = new  System.Collections.Specialized.StringCollection();
				pCActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL,
					pstrServiceType,
					CTOTR64Str.STR_SPS_SERVICES_CONFIGURATIONFINISHED,
					new StringCollection() ,
					new  System.Collections.Specialized.StringCollection() ,
					pCSCInArgType,
					pCSCOutArgs				
					);				
				if( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == pCActionResult.eResult)
				{
					pConfigurationFinishedResponse = new ConfigurationFinishedResponse();					
					pConfigurationFinishedResponse.NewStatus = pCSCOutArgs[0];
				}
			}
			catch(	System.Exception Ex)
			{
				pCActionResult = new CTOTR64ActionResult();
				pCActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				pCActionResult.strSOAPFaultstring = Ex.ToString();
			}
			return (pCActionResult);
		}//ConfigurationFinished
	//FactoryReset

		public CTOTR64ActionResult FactoryReset()
		{
			CTOTR64ActionResult pCActionResult=null;
			try
			{
				// All four argument collections are empty, so no inputs are sent and no outputs
				// are read. The returned result code alone tells the caller whether the request
				// succeeded.
				pCActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL,
					pstrServiceType,
					CTOTR64Str.STR_SPS_SERVICES_FACTORYRESET,
					new StringCollection() ,
					new  System.Collections.Specialized.StringCollection() ,
					new StringCollection(),
					new  System.Collections.Specialized.StringCollection()
					);
			}
			catch(	System.Exception Ex)
			{
				pCActionResult = new CTOTR64ActionResult();
				pCActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				pCActionResult.strSOAPFaultstring = Ex.ToString();
			}
			return (pCActionResult);
		}//FactoryReset
	//Reboot

		public CTOTR64ActionResult Reboot()
		{
			CTOTR64ActionResult pCActionResult=null;
			try
			{
				// Same shape as FactoryReset, differing only in the action-name constant.
				pCActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL,
					pstrServiceType,
					CTOTR64Str.STR_SPS_SERVICES_REBOOT,
					new StringCollection() ,
					new  System.Collections.Specialized.StringCollection() ,
					new StringCollection(),
					new  System.Collections.Specialized.StringCollection()
					);
			}
			catch(	System.Exception Ex)
			{
				pCActionResult = new CTOTR64ActionResult();
				pCActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				pCActionResult.strSOAPFaultstring = Ex.ToString();
			}
			return (pCActionResult);
		}//Reboot
	//X_GenerateUUID
		public CTOTR64ActionResult X_GenerateUUID([In,Out]ref X_GenerateUUIDResponse	pX_GenerateUUIDResponse)
		{
			CTOTR64ActionResult pCActionResult=null;
			StringCollection pCSCInArgType,pCSCOutArgs;
			try
			{
				pCSCInArgType = new System.Collections.Specialized.StringCollection();
				pCSCInArgType.Insert(0,CTOTR64Str.STR_ARG_NEWUUID);
				pCSCOutArgs = new  System.Collections.Specialized.StringCollection();
				pCActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL,
					pstrServiceType,
					CTOTR64Str.STR_SPS_SERVICES_X_GENERATEUUID,
					new StringCollection() ,
					new  System.Collections.Specialized.StringCollection() ,
					pCSCInArgType,
					pCSCOutArgs				
					);
				
				// The UUID string is stored exactly as returned, with no format check.
				if( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == pCActionResult.eResult)
				{
					pX_GenerateUUIDResponse = new X_GenerateUUIDResponse();					
					pX_GenerateUUIDResponse.NewUUID = pCSCOutArgs[0];
				}
			}
			catch(	System.Exception Ex)
			{
				pCActionResult = new CTOTR64ActionResult();
				pCActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				pCActionResult.strSOAPFaultstring = Ex.ToString();
			}
			return (pCActionResult);
		}
	//GetConfiguration
		//============================================
		/// <summary>
		/// GetConfiguration
		/// </summary>
		/// <remarks>Service method</remarks>
		public CTOTR64ActionResult GetConfiguration([In,Out]ref GetConfigurationResponse	pCGetConfigurationResponse)
		{
			CTOTR64ActionResult pCActionResult=null;
			StringCollection pCSCInArgType,pCSCOutArgs;
			try
			{
				pCSCInArgType = new System.Collections.Specialized.StringCollection();
				// The output is described with the UI4 schema constant, yet pCSCOutArgs[0] is
				// later stored as a string with no conversion.
				pCSCInArgType.Insert(0,CTOTR64Str.STR_XMLNS_XSD_UI4);
				pCSCOutArgs = new  System.Collections.Specialized.StringCollection();
				pCActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL,
					pstrServiceType,
					CTOTR64Str.STR_SPS_SERVICES_GETCONFIGURATION,
					new StringCollection() ,
					new  System.Collections.Specialized.StringCollection() ,
					pCSCInArgType,
					pCSCOutArgs				
					);
				if( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == pCActionResult.eResult)
				{
					pCGetConfigurationResponse = new GetConfigurationResponse();					
					pCGetConfigurationResponse.NewConfigurationFilename = pCSCOutArgs[0];
				}
			}
			catch(	System.Exception Ex)
			{
				pCActionResult = new CTOTR64ActionResult();
				pCActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				pCActionResult.strSOAPFaultstring = Ex.ToString();
			}
			return (pCActionResult);
		}
	//SetConfiguration
	/// <summary>
	/// SetConfiguration
	/// </summary>
	/// <remarks>Service method</remarks>
		public CTOTR64ActionResult SetConfiguration(	[In] string NewConfigFile)
		{
			CTOTR64ActionResult pCActionResult=null;
			StringCollection pCSCInArg,pCSCInArgType;
			try
			{
				pCSCInArgType = new System.Collections.Specialized.StringCollection();
				pCSCInArgType.Insert(0,CTOTR64Str.STR_XMLNS_XSD);


				pCSCInArg = new System.Collections.Specialized.StringCollection();
				// NewConfigFile goes out unchanged as the single input value, paired with the
				// plain XSD descriptor at index 0.
				pCSCInArg.Insert(0,NewConfigFile);

				pCActionResult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL,
					pstrServiceType,
					CTOTR64Str.STR_SPS_SERVICES_SETCONFIGURATION,
					pCSCInArgType ,
					pCSCInArg ,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection()
					);
				
			}
			catch(System.Exception Ex)
			{
				pCActionResult = new CTOTR64ActionResult();
				pCActionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				pCActionResult.strSOAPFaultstring = Ex.ToString();
			}
			return (pCActionResult);
		}//SetConfiguration
		/// <summary>
		/// With disposing true, the finally block makes base.Dispose(true) run even if DisposeData
		/// throws. With false, only the base cleanup runs and this class's own data is left alone.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) 
		{
			if (disposing) 
			{
				try
				{
					DisposeData();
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
	}
}
