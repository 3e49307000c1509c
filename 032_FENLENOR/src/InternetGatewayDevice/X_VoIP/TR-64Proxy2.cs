using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Web;

namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
	// Generated from Port OUT argument NewVoIPProvider ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	// Port OUT argument description: Provider for which the Data are valid
	// Generated from Port OUT argument NewVoIPNumber ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	// Port OUT argument description: VoIP number associated with the provider for which the data are valid
	// Generated from Port OUT argument NewVoIPUsername ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	// Port OUT argument description: account of the user for the VoIP service
	// Generated from Port OUT argument NewEmailAddress ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	// Port OUT argument description: email address of the user for the VoIP service
	// Generated from Port OUT argument NewVoIPRegistrar ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	// Port OUT argument description: registrar hostname of the provider for which the data are valid
	// Generated from Port OUT argument NewVoIPRegistrarPort ( Data Type ui2 ) of Action GetVoIPEntryEx ( in Service VoIP )
	// Port OUT argument description: port number of the registrar for which the data are valid
	// Generated from Port OUT argument NewVoIPSTUNServer ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	// Port OUT argument description: STUN Server for which the data are valid
	// Generated from Port OUT argument NewAreaCode ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	// Port OUT argument description: area code of the user for the VoIP service
	// Generated from Port OUT argument NewVoIPEnableAreaCode ( Data Type boolean ) of Action GetVoIPEntryEx ( in Service VoIP )
	// Port OUT argument description: whether area code is enabled for this provider
	// Generated from Port OUT argument NewVoIPVAD ( Data Type boolean ) of Action GetVoIPEntryEx ( in Service VoIP )
	// Port OUT argument description: whether VAD is enabled
	// Generated from Port OUT argument NewDTMF ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	// Port OUT argument description: arguments for DTMF tones
	// Generated from Port OUT argument NewVoIPBandwOptiCompress ( Data Type boolean ) of Action GetVoIPEntryEx ( in Service VoIP )
	// Port OUT argument description: whether Bandwidth or Optimization has been selected
	// Generated from Port OUT argument NewVoIPAnbietername ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	// Port OUT argument description: name of the VoIP provider name using the Service
    public sealed class GetVoIPEntryEx : IDisposable
	{
        /// <summary>
        /// GetVoIPEntryEx is a plain holder for the GetVoIPEntryEx reply, and every setter stores
        /// its value without checks. [DefaultValue("")] only informs designers and serializers and
        /// sets nothing. String properties therefore start as null and bools as false until
        /// assigned.
        /// </summary>
        [DefaultValue("")]
		[Category("X_VoIP")]
		public string NewVoIPProvider {
	      get {
	        string NewVoIPProviderTemp = m_NewVoIPProvider;
	        return NewVoIPProviderTemp;
	      }
	      set {
	        m_NewVoIPProvider = value;
	      }
	    }
        [Category("X_VoIP")]
        [DefaultValue("")]
	    public string NewVoIPNumber {
	      get {
	        string NewVoIPNumberTemp = m_NewVoIPNumber;
	        return NewVoIPNumberTemp;
	      }
	      set {
	        m_NewVoIPNumber = value;
	      }
	    }
        [DefaultValue("")]
		[Category("X_VoIP")]
		public string NewVoIPUsername {
	      get {
	        string NewVoIPUsernameTemp = m_NewVoIPUsername;
	        return NewVoIPUsernameTemp;
	      }
	      set {
	        m_NewVoIPUsername = value;
	      }
	    }
		[Category("X_VoIP")]
		[DefaultValue("")]
	    public string NewEmailAddress {
	      get {
	        string NewEmailAddressTemp = m_NewEmailAddress;
	        return NewEmailAddressTemp;
	      }
	      set {
	        m_NewEmailAddress = value;
	      }
	    }
        [DefaultValue("")]
        [Category("X_VoIP")]
		public string NewVoIPRegistrar {
	      get {
	        string NewVoIPRegistrarTemp = m_NewVoIPRegistrar;
	        return NewVoIPRegistrarTemp;
	      }
	      set {
	        m_NewVoIPRegistrar = value;
	      }
	    }
		/// <summary>
		/// The argument is ui2, but the value is held as uint. The setter stores any uint, so
		/// values above 65535 are not rejected here.
		/// </summary>
		[DefaultValue("")]
        [Category("X_VoIP")]
	    public uint NewVoIPRegistrarPort {
	      get {
	        uint NewVoIPRegistrarPortTemp = m_NewVoIPRegistrarPort;
	        return NewVoIPRegistrarPortTemp;
	      }
	      set {
	        m_NewVoIPRegistrarPort = value;
	      }
	    }
        [Category("X_VoIP")]
	    [DefaultValue("")]
	    public string NewVoIPSTUNServer {
	      get {
	        string NewVoIPSTUNServerTemp = m_NewVoIPSTUNServer;
	        return NewVoIPSTUNServerTemp;
	      }
	      set {
	        m_NewVoIPSTUNServer = value;
	      }
	    }
		[Category("X_VoIP")]
		[DefaultValue("")]
	    public string NewAreaCode {
	      get {
	        string NewAreaCodeTemp = m_NewAreaCode;
	        return NewAreaCodeTemp;
	      }
	      set {
	        m_NewAreaCode = value;
	      }
	    }
		[Category("X_VoIP")]
        [DefaultValue("")]
		public bool NewVoIPEnableAreaCode {
	      // MarshalAs(U1) makes the bool cross to unmanaged code as one byte. It has no effect on
	      // managed reads and writes.
	      [return: MarshalAs(UnmanagedType.U1)]
	      get {
	        bool NewVoIPEnableAreaCodeTemp = m_NewVoIPEnableAreaCode;
	        return NewVoIPEnableAreaCodeTemp;
	      }
	      [param: MarshalAs(UnmanagedType.U1)]
	      set {
	        m_NewVoIPEnableAreaCode = value;
	      }
	    }
		[Category("X_VoIP")]
        [DefaultValue("")]
	    public bool NewVoIPVAD {
	      [return: MarshalAs(UnmanagedType.U1)]
	      get {
	        bool NewVoIPVADTemp = m_NewVoIPVAD;
	        return NewVoIPVADTemp;
	      }
	      [param: MarshalAs(UnmanagedType.U1)]
	      set {
	        m_NewVoIPVAD = value;
	      }
	    }
        [Category("X_VoIP")]
        [DefaultValue("")]
	    public string NewDTMF {
	      get {
	        string NewDTMFTemp = m_NewDTMF;
	        return NewDTMFTemp;
	      }
	      set {
	        m_NewDTMF = value;
	      }
	    }
        [Category("X_VoIP")]
        [DefaultValue("")]
		public bool NewVoIPBandwOptiCompress {
	      [return: MarshalAs(UnmanagedType.U1)]
	      get {
	        bool NewVoIPBandwOptiCompressTemp = m_NewVoIPBandwOptiCompress;
	        return NewVoIPBandwOptiCompressTemp;
	      }
	      [param: MarshalAs(UnmanagedType.U1)]
	      set {
	        m_NewVoIPBandwOptiCompress = value;
	      }
	    }
		[Category("X_VoIP")]
        [DefaultValue("")]
	    public string NewVoIPAnbietername {
	      get {
	        string NewVoIPAnbieternameTemp = m_NewVoIPAnbietername;
	        return NewVoIPAnbieternameTemp;
	      }
	      set {
	        m_NewVoIPAnbietername = value;
	      }
	    }
		// Generated from Port OUT argument NewVoIPProvider ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	    private string m_NewVoIPProvider;
		// Generated from Port OUT argument NewVoIPNumber ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	    private string m_NewVoIPNumber;
		// Generated from Port OUT argument NewVoIPUsername ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	    private string m_NewVoIPUsername;
		// Generated from Port OUT argument NewEmailAddress ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	    private string m_NewEmailAddress;
		// Generated from Port OUT argument NewVoIPRegistrar ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	    private string m_NewVoIPRegistrar;
		// Generated from Port OUT argument NewVoIPRegistrarPort ( Data Type ui2 ) of Action GetVoIPEntryEx ( in Service VoIP )
	    private uint m_NewVoIPRegistrarPort;
		// Generated from Port OUT argument NewVoIPSTUNServer ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	    private string m_NewVoIPSTUNServer;
		// Generated from Port OUT argument NewAreaCode ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	    private string m_NewAreaCode;
		// Generated from Port OUT argument NewVoIPEnableAreaCode ( Data Type boolean ) of Action GetVoIPEntryEx ( in Service VoIP )
	    private bool m_NewVoIPEnableAreaCode;
		// Generated from Port OUT argument NewVoIPVAD ( Data Type boolean ) of Action GetVoIPEntryEx ( in Service VoIP )
	    private bool m_NewVoIPVAD;
		// Generated from Port OUT argument NewDTMF ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	    private string m_NewDTMF;
		// Generated from Port OUT argument NewVoIPBandwOptiCompress ( Data Type boolean ) of Action GetVoIPEntryEx ( in Service VoIP )
	    private bool m_NewVoIPBandwOptiCompress;
		// Generated from Port OUT argument NewVoIPAnbietername ( Data Type string ) of Action GetVoIPEntryEx ( in Service VoIP )
	    private string m_NewVoIPAnbietername;
		// Generated from Action arugment GetVoIPEntryEx
		public GetVoIPEntryEx() {
		}
		/// <summary>
		/// This is an ordinary private method, not a destructor. It is empty and runs only through
		/// Dispose(true).
		/// </summary>
		private void Finalize() {
		}
		/// <summary>
		/// All fields of this class are strings, numbers and flags, so disposing it only calls the
		/// empty Finalize.
		/// </summary>
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing) {
			if(fDisposing)
			{

				this.Finalize();
			}
		}
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	// Generated from Port OUT argument NewVoIPNumber ( Data Type string ) of Action GetVoIPNumber ( in Service VoIP )
	// Port OUT argument description: VoIP number associated with the provider selected in NewVoIPProvider
    // Generated from Data Type Results of Action GetVoIPNumber ( in Service VoIP )
    public sealed class GetVoIPNumberResponse : IDisposable
	{
        /// <summary>
        /// This is a public field rather than a property, and it holds null until assigned.
        /// </summary>
        [Category("X_VoIP")]
        [DefaultValue("")]
	    public string NewVoIPNumber;
		// Generated from Port OUT argument NewVoIPNumber ( Data Type string ) of Action GetVoIPNumber ( in Service VoIP )
		public GetVoIPNumberResponse() {
		}
		private void Finalize() {
		}
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing) {
			if(fDisposing)
			{

				this.Finalize();
			}
		}
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	// Generated from Port OUT argument NewVoIPProvider ( Data Type string ) of Action GetVoIPProvider ( in Service VoIP )
	// Port OUT argument description: Provider whose number will be readout
    // Generated from Data Type Results of Action GetVoIPProvider ( in Service VoIP )
    public sealed class GetVoIPProviderResponse : IDisposable
	{
        [Category("X_VoIP")]
        [DefaultValue("")]
	    public string NewVoIPProvider;
		// Generated from Port OUT argument NewVoIPProvider ( Data Type string ) of Action GetVoIPProvider ( in Service VoIP )
		public GetVoIPProviderResponse() {
		}
		private void Finalize() {
		}
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing) {
			if(fDisposing)
			{

				this.Finalize();
			}
		}
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	// Generated from Port OUT argument NewVoIPRegistrarPort ( Data Type ui2 ) of Action GetVoIPRegistrar ( in Service VoIP )
	// Port OUT argument description: Port number of the Registrar of the provider selected in NewVoIPProvider
	// Generated from Port OUT argument NewVoIPRegistrar ( Data Type string ) of Action GetVoIPRegistrar ( in Service VoIP )
	// Port OUT argument description: Registrar address of the provider selected in NewVoIPProvider
    // Generated from Data Type Results of Action GetVoIPRegistrar ( in Service VoIP )
    public sealed class GetVoIPRegistrarResponse : IDisposable
	{
        /// <summary>
        /// The port is held as uint although the argument is ui2. Values above 65535 are stored
        /// without a check.
        /// </summary>
        [DefaultValue("")]
		[Category("X_VoIP")]
		public uint NewVoIPRegistrarPort {
	      get {
	        uint NewVoIPRegistrarPortTemp = m_NewVoIPRegistrarPort;
	        return NewVoIPRegistrarPortTemp;
	      }
	      set {
	        m_NewVoIPRegistrarPort = value;
	      }
	    }
        [Category("X_VoIP")]
		[DefaultValue("")]
	    public string NewVoIPRegistrar {
	      get {
	        string NewVoIPRegistrarTemp = m_NewVoIPRegistrar;
	        return NewVoIPRegistrarTemp;
	      }
	      set {
	        m_NewVoIPRegistrar = value;
	      }
	    }
		// Generated from Port OUT argument NewVoIPRegistrarPort ( Data Type ui2 ) of Action GetVoIPRegistrar ( in Service VoIP )
	    private uint m_NewVoIPRegistrarPort;
		// Generated from Port OUT argument NewVoIPRegistrar ( Data Type string ) of Action GetVoIPRegistrar ( in Service VoIP )
	    private string m_NewVoIPRegistrar;
		// Generated from Port OUT argument NewVoIPRegistrarPort ( Data Type ui2 ) of Action GetVoIPRegistrar ( in Service VoIP )
		public GetVoIPRegistrarResponse() {
		}
		private void Finalize() {
		}
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing) {
			if(fDisposing)
			{

				this.Finalize();
			}
		}
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	// Generated from Port OUT argument NewVoIPUsernamePwdHash ( Data Type string ) of Action GetVoIPUsernamePwdHash ( in Service VoIP )
	// Port OUT argument description: Hashed combination of username and password for the authentication to the VoIP service
    // Generated from Data Type Results of Action GetVoIPUsernamePwdHash ( in Service VoIP )
    public sealed class GetVoIPUsernamePwdHashResponse : IDisposable
	{
        /// <summary>
        /// The hash text is kept exactly as the router returns it. Nothing here computes or
        /// verifies it.
        /// </summary>
        [DefaultValue("")]
        [Category("X_VoIP")]
		public string NewVoIPUsernamePwdHash {
	      get {
	        string NewVoIPUsernamePwdHashTemp = m_NewVoIPUsernamePwdHash;
	        return NewVoIPUsernamePwdHashTemp;
	      }
	      set {
	        m_NewVoIPUsernamePwdHash = value;
	      }
	    }
		// Generated from Port OUT argument NewVoIPUsernamePwdHash ( Data Type string ) of Action GetVoIPUsernamePwdHash ( in Service VoIP )
	    private string m_NewVoIPUsernamePwdHash;
		// Generated from Port OUT argument NewVoIPUsernamePwdHash ( Data Type string ) of Action GetVoIPUsernamePwdHash ( in Service VoIP )
		public GetVoIPUsernamePwdHashResponse() {
		}
		private void Finalize() {
		}
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing) {
			if(fDisposing)
			{

				this.Finalize();
			}
		}
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	// Generated from Port OUT argument NewVoIPUsername ( Data Type string ) of Action GetVoIPUsername ( in Service VoIP )
	// Port OUT argument description: User name for the VoIP service, as stored in the gateway's flashdrive
    // Generated from Data Type Results of Action GetVoIPUsername ( in Service VoIP )
    public sealed class GetVoIPUsernameResponse : IDisposable
	{
        /// <summary>
        /// The user name is kept as returned, and it starts as null until assigned.
        /// </summary>
        [DefaultValue("")]
        [Category("X_VoIP")]
		public string NewVoIPUsername {
	      get {
	        string NewVoIPUsernameTemp = m_NewVoIPUsername;
	        return NewVoIPUsernameTemp;
	      }
	      set {
	        m_NewVoIPUsername = value;
	      }
	    }
		// Generated from Port OUT argument NewVoIPUsername ( Data Type string ) of Action GetVoIPUsername ( in Service VoIP )
	    private string m_NewVoIPUsername;
		// Generated from Port OUT argument NewVoIPUsername ( Data Type string ) of Action GetVoIPUsername ( in Service VoIP )
		public GetVoIPUsernameResponse() {
		}
		private void Finalize() {
		}
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing) {
			if(fDisposing)
			{

				this.Finalize();
			}
		}
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	// Generated from Port OUT argument NewVoIPVAD ( Data Type boolean ) of Action GetVoIPVAD ( in Service VoIP )
	// Port OUT argument description: whether VAD is enabled
    // Generated from Data Type Results of Action GetVoIPVAD ( in Service VoIP )
    public sealed class GetVoIPVADResponse : IDisposable
	{
        /// <summary>
        /// The flag starts as false, so an unfilled object cannot be told apart from a router reply
        /// of false.
        /// </summary>
        [DefaultValue("")]
        [Category("X_VoIP")]
		public bool NewVoIPVAD {
	      [return: MarshalAs(UnmanagedType.U1)]
	      get {
	        bool NewVoIPVADTemp = m_NewVoIPVAD;
	        return NewVoIPVADTemp;
	      }
	      [param: MarshalAs(UnmanagedType.U1)]
	      set {
	        m_NewVoIPVAD = value;
	      }
	    }
		// Generated from Port OUT argument NewVoIPVAD ( Data Type boolean ) of Action GetVoIPVAD ( in Service VoIP )
	    private bool m_NewVoIPVAD;
		// Generated from Port OUT argument NewVoIPVAD ( Data Type boolean ) of Action GetVoIPVAD ( in Service VoIP )
		public GetVoIPVADResponse() {
		}
		private void Finalize() {
		}
		protected void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing) {
			if(fDisposing)
			{

				this.Finalize();
			}
		}
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

//implementation of WANDSLConnectionManagement service
namespace FENLENOR.WANDevice.WANDSLConnectionManagement
{
    /// <summary>
    /// Holds the reply of GetWANConnectionServiceNumberOfEntries.
    /// </summary>
    public sealed class GetWANConnectionServiceNumberOfEntriesResponse : IDisposable
    {
        /// <summary>
        /// The field starts at 0, so a count of 0 cannot be told apart from a response that was
        /// never filled.
        /// </summary>
        [Category("NewPortMappingEntry")]
        [DefaultValue("")]
        public uint NewWANConnectionServiceNumberOfEntries;
        public GetWANConnectionServiceNumberOfEntriesResponse()
        {
        }
        private void Finalize()
        {
        }
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                this.Finalize();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

//implementation of WLANConfiguration service
namespace FENLENOR.LANDevice.WLANConfiguration
{
    // Generated from Port OUT argument NewWPAAuthenticationMode ( Data Type string ) of Action GetWPABeaconSecurityProperties ( in Service WLANConfiguration )
    // Port OUT argument description: WPA AuthenticationMode
    // Generated from Port OUT argument NewWPAEncryptionModes ( Data Type string ) of Action GetWPABeaconSecurityProperties ( in Service WLANConfiguration )
    // Port OUT argument description: WPA EncryptionModes
    // Generated from Data Type Results of Action GetWPABeaconSecurityProperties ( in Service WLANConfiguration )
    public sealed class GetWPABeaconSecurityPropertiesResponse : IDisposable
    {
        /// <summary>
        /// Both WPA strings are stored as received, with no parsing of the mode lists.
        /// </summary>
        [DefaultValue("")]
        [Category("WLANConfiguration")]
        public string NewWPAEncryptionModes {
            get {
                string NewWPAEncryptionModesTemp = m_NewWPAEncryptionModes;
                return NewWPAEncryptionModesTemp;
            }
            set {
                m_NewWPAEncryptionModes = value;
            }
        }
        [Category("WLANConfiguration")]
        [DefaultValue("")]
        public string NewWPAAuthenticationMode {
            get {
                string NewWPAAuthenticationModeTemp = m_NewWPAAuthenticationMode;
                return NewWPAAuthenticationModeTemp;
            }
            set {
                m_NewWPAAuthenticationMode = value;
            }
        }
        // Generated from Port OUT argument NewWPAEncryptionModes ( Data Type string ) of Action GetWPABeaconSecurityProperties ( in Service WLANConfiguration )
        private string m_NewWPAEncryptionModes;
        // Generated from Port OUT argument NewWPAAuthenticationMode ( Data Type string ) of Action GetWPABeaconSecurityProperties ( in Service WLANConfiguration )
        private string m_NewWPAAuthenticationMode;
        // Generated from Port OUT argument NewWPAAuthenticationMode ( Data Type string ) of Action GetWPABeaconSecurityProperties ( in Service WLANConfiguration )
        public GetWPABeaconSecurityPropertiesResponse()
        {
        }
        private void Finalize()
        {
        }
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                this.Finalize();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

namespace FENLENOR.LANDevice.Hosts
{
	/// <summary>
	/// Client for the Hosts service. Each action builds parallel collections of argument names and
	/// values, sends them through the proxy with the control URL and service type set by the
	/// constructor, and copies the reply strings by position into a response object.
	/// </summary>
	public sealed class CHosts : CDeviceService
	{
		/// <summary>
		/// This is an ordinary private method, not a destructor, so the garbage collector never
		/// calls it. It runs only from Dispose(true) and does nothing.
		/// </summary>
		private void Finalize() {
		}
		// Representing Action GetHostNumberOfEntries ( in Service Hosts )
		// Action description: Get the number of Hosts entries in the network.
		public CTOTR64ActionResult GetHostNumberOfEntries(/*[In][Out]*/ref GetHostNumberOfEntriesResponse pGetHostNumberOfEntriesResponse) {
			// Create variable for return value of function GetHostNumberOfEntries
			CTOTR64ActionResult actionresultGetHostNumberOfEntries = null;
			// The action has one output, named at position 0 and read back at [0]. The input
			// collection stays empty because the action takes no arguments.
			try {
				// Declaring local variables for input arguments of method GetHostNumberOfEntries
				StringCollection pcollectioninputGetHostNumberOfEntries;
				// Declaring local variables for output arguments of method GetHostNumberOfEntries
				StringCollection pcollectionoutputargsGetHostNumberOfEntries;
				StringCollection pcollectionoutputGetHostNumberOfEntries;
				// Init local inputvariables
				pcollectioninputGetHostNumberOfEntries = new StringCollection();
				// Init local outputvariables
				pcollectionoutputargsGetHostNumberOfEntries = new StringCollection();
				pcollectionoutputGetHostNumberOfEntries = new StringCollection();
				// Provide output argument NewHostNumberOfEntries ( Data Type ui2 ) for method GetHostNumberOfEntries
				pcollectionoutputargsGetHostNumberOfEntries.Insert(0,"NewHostNumberOfEntries");
				// Calling method GetHostNumberOfEntries
				actionresultGetHostNumberOfEntries = httpsoapproxy.InvokeSOAPMessage(pstrControlURL,pstrServiceType,"GetHostNumberOfEntries",pcollectioninputGetHostNumberOfEntries,new StringCollection(),pcollectionoutputargsGetHostNumberOfEntries,pcollectionoutputGetHostNumberOfEntries);
				// The response is built only on ACTIONRESULT_OK. On any other result the ref
				// argument keeps whatever the caller passed, which may be null, so callers must
				// check the returned result first. If the proxy returns null, reading eResult
				// throws and the catch reports a client exception.
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresultGetHostNumberOfEntries.eResult) {
					// Create Result argument for return value of function GetHostNumberOfEntries
					pGetHostNumberOfEntriesResponse = new GetHostNumberOfEntriesResponse();
					// Convert.ToUInt16 accepts 0 to 65535, so "12" gives 12 and "70000" throws
					// OverflowException. Non-numeric text throws FormatException, and null text
					// yields 0. A reply with no values makes the [0] indexer throw. Every one of
					// these throws ends in the catch below.
					pGetHostNumberOfEntriesResponse.NewHostNumberOfEntries = Convert.ToUInt16(pcollectionoutputGetHostNumberOfEntries[0]);
				}
			}
			catch(Exception e)
			{
				// Any exception raised while building the request, calling the proxy or converting
				// the reply ends here. The caller never sees the exception, only
				// ACTIONRESULT_CLIENTEXCEPTION with the full exception text in strSOAPFaultstring.
				actionresultGetHostNumberOfEntries = new CTOTR64ActionResult();
				actionresultGetHostNumberOfEntries.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresultGetHostNumberOfEntries.strSOAPFaultstring = e.ToString();
			}
			return actionresultGetHostNumberOfEntries;
		}
		// Representing Action GetSpecificHostEntry ( in Service Hosts )
		// Action description: Get Host information about an entry with a given MAC address.
		public CTOTR64ActionResult GetSpecificHostEntry(/*[In]*/ string strNewMACAddress,/*[In][Out]*/ref GetSpecificHostEntryResponse pGetSpecificHostEntryResponse) {
			// Create variable for return value of function GetSpecificHostEntry
			CTOTR64ActionResult actionresultGetSpecificHostEntry = null;
			// The MAC address is sent as given, and its format is not checked here. Outputs are
			// named at positions 0 to 5 and read back by the same indices. Adding or removing an
			// output name means shifting every later read to match.
			try {
				// Declaring local variables for input arguments of method GetSpecificHostEntry
				StringCollection pcollectioninputGetSpecificHostEntry;
				StringCollection pcollectioninputargsGetSpecificHostEntry;
				// Declaring local variables for output arguments of method GetSpecificHostEntry
				StringCollection pcollectionoutputargsGetSpecificHostEntry;
				StringCollection pcollectionoutputGetSpecificHostEntry;
				// Init local inputvariables
				pcollectioninputGetSpecificHostEntry = new StringCollection();
				pcollectioninputargsGetSpecificHostEntry = new StringCollection();
				// Init local outputvariables
				pcollectionoutputargsGetSpecificHostEntry = new StringCollection();
				pcollectionoutputGetSpecificHostEntry = new StringCollection();
				// Provide input argument NewMACAddress ( Data Type string ) for method GetSpecificHostEntry
				pcollectioninputGetSpecificHostEntry.Insert(0,"NewMACAddress");
				// Provide input argument strNewMACAddress as input value for argument NewMACAddress for method GetSpecificHostEntry
				pcollectioninputargsGetSpecificHostEntry.Insert(0,strNewMACAddress);
				// Provide output argument NewIPAddress ( Data Type string ) for method GetSpecificHostEntry
				pcollectionoutputargsGetSpecificHostEntry.Insert(0,"NewIPAddress");
				// Provide output argument NewAddressSource ( Data Type string ) for method GetSpecificHostEntry
				pcollectionoutputargsGetSpecificHostEntry.Insert(1,"NewAddressSource");
				// Provide output argument NewLeaseTimeRemaining ( Data Type i4 ) for method GetSpecificHostEntry
				pcollectionoutputargsGetSpecificHostEntry.Insert(2,"NewLeaseTimeRemaining");
				// Provide output argument NewInterfaceType ( Data Type string ) for method GetSpecificHostEntry
				pcollectionoutputargsGetSpecificHostEntry.Insert(3,"NewInterfaceType");
				// Provide output argument NewActive ( Data Type boolean ) for method GetSpecificHostEntry
				pcollectionoutputargsGetSpecificHostEntry.Insert(4,"NewActive");
				// Provide output argument NewHostName ( Data Type string ) for method GetSpecificHostEntry
				pcollectionoutputargsGetSpecificHostEntry.Insert(5,"NewHostName");
				// Calling method GetSpecificHostEntry
				actionresultGetSpecificHostEntry = httpsoapproxy.InvokeSOAPMessage(pstrControlURL,pstrServiceType,"GetSpecificHostEntry",pcollectioninputGetSpecificHostEntry,pcollectioninputargsGetSpecificHostEntry,pcollectionoutputargsGetSpecificHostEntry,pcollectionoutputGetSpecificHostEntry);
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresultGetSpecificHostEntry.eResult) {
					// Create Result argument for return value of function GetSpecificHostEntry
					pGetSpecificHostEntryResponse = new GetSpecificHostEntryResponse();
					pGetSpecificHostEntryResponse.NewIPAddress = pcollectionoutputGetSpecificHostEntry[0];
					pGetSpecificHostEntryResponse.NewAddressSource = pcollectionoutputGetSpecificHostEntry[1];
					// The i4 text is parsed as Int32 and its bits are kept as uint, so "-1"
					// becomes 4294967295. Null text yields 0.
					uint uLeaseTimeRemainingGetSpecificHostEntry = unchecked((uint)Convert.ToInt32(pcollectionoutputGetSpecificHostEntry[2]));
					pGetSpecificHostEntryResponse.NewLeaseTimeRemaining = uLeaseTimeRemainingGetSpecificHostEntry;
					pGetSpecificHostEntryResponse.NewInterfaceType = pcollectionoutputGetSpecificHostEntry[3];
					// Only text equal to false.ToString(), that is "False" with that exact casing,
					// or "0" yields false. Any other text yields true. A null entry throws
					// NullReferenceException, which the catch reports as a client exception.
					pGetSpecificHostEntryResponse.NewActive = pcollectionoutputGetSpecificHostEntry[4].Equals(((bool)false).ToString()) || pcollectionoutputGetSpecificHostEntry[4].Equals("0") ? false: true;
					pGetSpecificHostEntryResponse.NewHostName = pcollectionoutputGetSpecificHostEntry[5];
				}
			}
			catch(Exception e)
			{
				actionresultGetSpecificHostEntry = new CTOTR64ActionResult();
				actionresultGetSpecificHostEntry.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresultGetSpecificHostEntry.strSOAPFaultstring = e.ToString();
			}
			return actionresultGetSpecificHostEntry;
		}
		// Representing Action GetGenericHostEntry ( in Service Hosts )
		// Action description: Get Host information about an entry with a given index.
		public CTOTR64ActionResult GetGenericHostEntry(/*[In]*/ UInt32 iNewIndex,/*[In][Out]*/ref GetGenericHostEntryResponse pGetGenericHostEntryResponse) {
			// Create variable for return value of function GetGenericHostEntry
			CTOTR64ActionResult actionresultGetGenericHostEntry = null;
			// Reads one host by position. iNewIndex is a UInt32 but the argument is ui2, and it is
			// sent as decimal text without a range check, so 70000 reaches the router as "70000".
			// NewMACAddress sits at output 3 here, so the later outputs sit one index higher than
			// in GetSpecificHostEntry.
			try {
				// Declaring local variables for input arguments of method GetGenericHostEntry
				StringCollection pcollectioninputGetGenericHostEntry;
				StringCollection pcollectioninputargsGetGenericHostEntry;
				// Declaring local variables for output arguments of method GetGenericHostEntry
				StringCollection pcollectionoutputargsGetGenericHostEntry;
				StringCollection pcollectionoutputGetGenericHostEntry;
				// Init local inputvariables
				pcollectioninputGetGenericHostEntry = new StringCollection();
				pcollectioninputargsGetGenericHostEntry = new StringCollection();
				// Init local outputvariables
				pcollectionoutputargsGetGenericHostEntry = new StringCollection();
				pcollectionoutputGetGenericHostEntry = new StringCollection();
				// Provide input argument NewIndex ( Data Type ui2 ) for method GetGenericHostEntry
				pcollectioninputGetGenericHostEntry.Insert(0,"NewIndex");
				// Provide input argument iNewIndex as input value for argument NewIndex for method GetGenericHostEntry
				pcollectioninputargsGetGenericHostEntry.Insert(0,Convert.ToString(iNewIndex));
				// Provide output argument NewIPAddress ( Data Type string ) for method GetGenericHostEntry
				pcollectionoutputargsGetGenericHostEntry.Insert(0,"NewIPAddress");
				// Provide output argument NewAddressSource ( Data Type string ) for method GetGenericHostEntry
				pcollectionoutputargsGetGenericHostEntry.Insert(1,"NewAddressSource");
				// Provide output argument NewLeaseTimeRemaining ( Data Type i4 ) for method GetGenericHostEntry
				pcollectionoutputargsGetGenericHostEntry.Insert(2,"NewLeaseTimeRemaining");
				// Provide output argument NewMACAddress ( Data Type string ) for method GetGenericHostEntry
				pcollectionoutputargsGetGenericHostEntry.Insert(3,"NewMACAddress");
				// Provide output argument NewInterfaceType ( Data Type string ) for method GetGenericHostEntry
				pcollectionoutputargsGetGenericHostEntry.Insert(4,"NewInterfaceType");
				// Provide output argument NewActive ( Data Type boolean ) for method GetGenericHostEntry
				pcollectionoutputargsGetGenericHostEntry.Insert(5,"NewActive");
				// Provide output argument NewHostName ( Data Type string ) for method GetGenericHostEntry
				pcollectionoutputargsGetGenericHostEntry.Insert(6,"NewHostName");
				// Calling method GetGenericHostEntry
				actionresultGetGenericHostEntry = httpsoapproxy.InvokeSOAPMessage(pstrControlURL,pstrServiceType,"GetGenericHostEntry",pcollectioninputGetGenericHostEntry,pcollectioninputargsGetGenericHostEntry,pcollectionoutputargsGetGenericHostEntry,pcollectionoutputGetGenericHostEntry);
				if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresultGetGenericHostEntry.eResult) {
					// Create Result argument for return value of function GetGenericHostEntry
					pGetGenericHostEntryResponse = new GetGenericHostEntryResponse();
					pGetGenericHostEntryResponse.NewIPAddress = pcollectionoutputGetGenericHostEntry[0];
					pGetGenericHostEntryResponse.NewAddressSource = pcollectionoutputGetGenericHostEntry[1];
					// Lease time is parsed as Int32 here, so "-1" is accepted. Text above
					// 2147483647 throws OverflowException, and null text yields 0.
					Int32 NewLeaseTimeRemainingGetGenericHostEntry = Convert.ToInt32(pcollectionoutputGetGenericHostEntry[2]);
					pGetGenericHostEntryResponse.NewLeaseTimeRemaining = NewLeaseTimeRemainingGetGenericHostEntry;
					pGetGenericHostEntryResponse.NewMACAddress = pcollectionoutputGetGenericHostEntry[3];
					pGetGenericHostEntryResponse.NewInterfaceType = pcollectionoutputGetGenericHostEntry[4];
					// Only the exact texts "False" and "0" yield false; any other text yields
					// true, and null throws.
					pGetGenericHostEntryResponse.NewActive = pcollectionoutputGetGenericHostEntry[5].Equals(((bool)false).ToString()) || pcollectionoutputGetGenericHostEntry[5].Equals("0") ? false: true;
					pGetGenericHostEntryResponse.NewHostName = pcollectionoutputGetGenericHostEntry[6];
				}
			}
			catch(Exception e)
			{
				actionresultGetGenericHostEntry = new CTOTR64ActionResult();
				actionresultGetGenericHostEntry.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresultGetGenericHostEntry.strSOAPFaultstring = e.ToString();
			}
			return actionresultGetGenericHostEntry;
		}
		/// <summary>
		/// The finally makes base.Dispose(true) run even if the local cleanup throws. With false,
		/// only the base cleans up and the local step is skipped.
		/// </summary>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing) {
			if(fDisposing)
			{
				try
				{
					this.Finalize();
				} finally
				{
					base.Dispose(true);
				}
			} else {
				base.Dispose(false);
			}
		}
		public CHosts(string pstrServiceType,string pstrControlURL,CHTTPSOAPWebProxy phttpsoapproxy) : base(phttpsoapproxy) {
			// fObjectInit turns true only after both assignments succeed. If either assignment
			// throws, the caller never receives the object and cannot dispose it, so the finally
			// releases what the base constructor set up.
			bool fObjectInit = false;
			try {
				// Assign provided 'Service Type' value
				this.pstrServiceType = pstrServiceType;
				// Assign provided 'Control URL' value
				this.pstrControlURL = pstrControlURL;
				fObjectInit = true;
			}
			finally
			{
				// Runs only on the failure path; a successful construction disposes nothing here.
				if(!fObjectInit)
				{
					base.Dispose(true);
				}
			}
		}
	}
}

//implementation of Time service
namespace FENLENOR.InternetGatewayDevice.Time
{
    // Generated from Port OUT argument NewDaylightSavingsStart ( Data Type string ) of Action GetInfo ( in Service Time )
    // Port OUT argument description: Specifies when DST begins
    // Generated from Port OUT argument NewDaylightSavingsEnd ( Data Type string ) of Action GetInfo ( in Service Time )
    // Port OUT argument description: Specifies when DST ends
    // Generated from Port OUT argument NewCurrentLocalTime ( Data Type dateTime ) of Action GetInfo ( in Service Time )
    // Port OUT argument description: A more user friendly indication of time that is conceptually independent of date and timezone
    // Generated from Port OUT argument NewDaylightSavingsUsed ( Data Type boolean ) of Action GetInfo ( in Service Time )
    // Port OUT argument description: Indicates whether Daylight Savings Time (DST) is in use
    // Generated from Port OUT argument NewLocalTimeZoneName ( Data Type string ) of Action GetInfo ( in Service Time )
    // Port OUT argument description: A descriptive string that provides a friendly name for the timezone
    // Generated from Port OUT argument NewLocalTimeZone ( Data Type string ) of Action GetInfo ( in Service Time )
    // Port OUT argument description: Specifies the offset of the local timezone in relation to UTC (Universal Time)
    // Generated from Port OUT argument NewNTPServer2 ( Data Type string ) of Action GetInfo ( in Service Time )
    // Port OUT argument description: IP address of the backup NTP server
    // Generated from Port OUT argument NewNTPServer1 ( Data Type string ) of Action GetInfo ( in Service Time )
    // Port OUT argument description: IP address of the primary NTP server 
    // Generated from Data Type Results of Action GetInfo ( in Service Time )
    public sealed class GetInfoResponse : IDisposable
    {
        /// <summary>
        /// GetInfoResponse holds the GetInfo reply. Every value stays raw text except
        /// NewDaylightSavingsUsed. NewCurrentLocalTime is a dateTime argument but is stored as a
        /// string.
        /// </summary>
        [Category("NewLocalTimeZone")]
        [DefaultValue("")]
        public string NewNTPServer1 {
            get {
                string NewNTPServer1Temp = m_NewNTPServer1;
                return NewNTPServer1Temp;
            }
            set {
                m_NewNTPServer1 = value;
            }
        }
        [Category("NewLocalTimeZone")]
        [DefaultValue("")]
        public string NewNTPServer2 {
            get {
                string NewNTPServer2Temp = m_NewNTPServer2;
                return NewNTPServer2Temp;
            }
            set {
                m_NewNTPServer2 = value;
            }
        }
        [Category("NewLocalTimeZone")]
        [DefaultValue("")]
        public string NewCurrentLocalTime {
            get {
                string NewCurrentLocalTimeTemp = m_NewCurrentLocalTime;
                return NewCurrentLocalTimeTemp;
            }
            set {
                m_NewCurrentLocalTime = value;
            }
        }
        [DefaultValue("")]
        [Category("NewLocalTimeZone")]
        public string NewLocalTimeZone {
            get {
                string NewLocalTimeZoneTemp = m_NewLocalTimeZone;
                return NewLocalTimeZoneTemp;
            }
            set {
                m_NewLocalTimeZone = value;
            }
        }
        [DefaultValue("")]
        [Category("NewLocalTimeZone")]
        public string NewLocalTimeZoneName {
            get {
                string NewLocalTimeZoneNameTemp = m_NewLocalTimeZoneName;
                return NewLocalTimeZoneNameTemp;
            }
            set {
                m_NewLocalTimeZoneName = value;
            }
        }
        [DefaultValue("")]
        [Category("NewLocalTimeZone")]
        public bool NewDaylightSavingsUsed {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                bool NewDaylightSavingsUsedTemp = m_NewDaylightSavingsUsed;
                return NewDaylightSavingsUsedTemp;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                m_NewDaylightSavingsUsed = value;
            }
        }
        [Category("NewLocalTimeZone")]
        [DefaultValue("")]
        public string NewDaylightSavingsStart {
            get {
                string NewDaylightSavingsStartTemp = m_NewDaylightSavingsStart;
                return NewDaylightSavingsStartTemp;
            }
            set {
                m_NewDaylightSavingsStart = value;
            }
        }
        [Category("NewLocalTimeZone")]
        [DefaultValue("")]
        public string NewDaylightSavingsEnd {
            get {
                string NewDaylightSavingsEndTemp = m_NewDaylightSavingsEnd;
                return NewDaylightSavingsEndTemp;
            }
            set {
                m_NewDaylightSavingsEnd = value;
            }
        }
        // Generated from Port OUT argument NewNTPServer1 ( Data Type string ) of Action GetInfo ( in Service Time )
        private string m_NewNTPServer1;
        // Generated from Port OUT argument NewNTPServer2 ( Data Type string ) of Action GetInfo ( in Service Time )
        private string m_NewNTPServer2;
        // Generated from Port OUT argument NewCurrentLocalTime ( Data Type dateTime ) of Action GetInfo ( in Service Time )
        private string m_NewCurrentLocalTime;
        // Generated from Port OUT argument NewLocalTimeZone ( Data Type string ) of Action GetInfo ( in Service Time )
        private string m_NewLocalTimeZone;
        // Generated from Port OUT argument NewLocalTimeZoneName ( Data Type string ) of Action GetInfo ( in Service Time )
        private string m_NewLocalTimeZoneName;
        // Generated from Port OUT argument NewDaylightSavingsUsed ( Data Type boolean ) of Action GetInfo ( in Service Time )
        private bool m_NewDaylightSavingsUsed;
        // Generated from Port OUT argument NewDaylightSavingsStart ( Data Type string ) of Action GetInfo ( in Service Time )
        private string m_NewDaylightSavingsStart;
        // Generated from Port OUT argument NewDaylightSavingsEnd ( Data Type string ) of Action GetInfo ( in Service Time )
        private string m_NewDaylightSavingsEnd;
        // Generated from Port OUT argument NewNTPServer1 ( Data Type string ) of Action GetInfo ( in Service Time )
        public GetInfoResponse()
        {
        }
        private void Finalize()
        {
        }
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                this.Finalize();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    // Generated from Port IN argument NewLocalTimeZoneName ( Data Type string ) of Action SetLocalTimeZone ( in Service Time )
    // Port IN argument description: A descriptive string that provides a friendly name for the timezone
    // Generated from Port IN argument NewDaylightSavingsUsed ( Data Type boolean ) of Action SetLocalTimeZone ( in Service Time )
    // Port IN argument description: Indicates whether Daylight Savings Time (DST) is in use
    // Generated from Port IN argument NewDaylightSavingsStart ( Data Type string ) of Action SetLocalTimeZone ( in Service Time )
    // Port IN argument description: Specifies when DST begins
    // Generated from Port IN argument NewDaylightSavingsEnd ( Data Type string ) of Action SetLocalTimeZone ( in Service Time )
    // Port IN argument description: Specifies when DST ends
    // Generated from Port IN argument NewLocalTimeZone ( Data Type string ) of Action SetLocalTimeZone ( in Service Time )
    // Port IN argument description: Specifies the offset of the local timezone in relation to UTC (Universal Time)
    // Generated from Data Type CLocalTimeZone ( Data Type string ) of Action SetLocalTimeZone ( in Service Time )
    public sealed class CLocalTimeZone : IDisposable
    {
        /// <summary>
        /// CLocalTimeZone is the input to SetLocalTimeZone. There each property feeds one fixed
        /// position: zone at 0, zone name at 1, DST flag at 2, start at 3, end at 4. Properties
        /// left unset go out as null.
        /// </summary>
        [Category("NewLocalTimeZone")]
        [DefaultValue("")]
        public string NewLocalTimeZone {
            get {
                string NewLocalTimeZoneTemp = m_NewLocalTimeZone;
                return NewLocalTimeZoneTemp;
            }
            set {
                m_NewLocalTimeZone = value;
            }
        }
        [Category("NewLocalTimeZone")]
        [DefaultValue("")]
        public string NewLocalTimeZoneName {
            get {
                string NewLocalTimeZoneNameTemp = m_NewLocalTimeZoneName;
                return NewLocalTimeZoneNameTemp;
            }
            set {
                m_NewLocalTimeZoneName = value;
            }
        }
        [DefaultValue("")]
        [Category("NewLocalTimeZone")]
        public bool NewDaylightSavingsUsed {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                bool NewDaylightSavingsUsedTemp = m_NewDaylightSavingsUsed;
                return NewDaylightSavingsUsedTemp;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                m_NewDaylightSavingsUsed = value;
            }
        }
        [Category("NewLocalTimeZone")]
        [DefaultValue("")]
        public string NewDaylightSavingsStart {
            get {
                string NewDaylightSavingsStartTemp = m_NewDaylightSavingsStart;
                return NewDaylightSavingsStartTemp;
            }
            set {
                m_NewDaylightSavingsStart = value;
            }
        }
        [DefaultValue("")]
        [Category("NewLocalTimeZone")]
        public string NewDaylightSavingsEnd {
            get {
                string NewDaylightSavingsEndTemp = m_NewDaylightSavingsEnd;
                return NewDaylightSavingsEndTemp;
            }
            set {
                m_NewDaylightSavingsEnd = value;
            }
        }
        // Generated from Port IN argument NewLocalTimeZone ( Data Type string ) of Action SetLocalTimeZone ( in Service Time )
        private string m_NewLocalTimeZone;
        // Generated from Port IN argument NewLocalTimeZoneName ( Data Type string ) of Action SetLocalTimeZone ( in Service Time )
        private string m_NewLocalTimeZoneName;
        // Generated from Port IN argument NewDaylightSavingsUsed ( Data Type boolean ) of Action SetLocalTimeZone ( in Service Time )
        private bool m_NewDaylightSavingsUsed;
        // Generated from Port IN argument NewDaylightSavingsStart ( Data Type string ) of Action SetLocalTimeZone ( in Service Time )
        private string m_NewDaylightSavingsStart;
        // Generated from Port IN argument NewDaylightSavingsEnd ( Data Type string ) of Action SetLocalTimeZone ( in Service Time )
        private string m_NewDaylightSavingsEnd;
        // Generated from Action arugment SetLocalTimeZone
        public CLocalTimeZone()
        {
        }
        private void Finalize()
        {
        }
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                this.Finalize();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    /// <summary>
    /// Client for the Time service, built on the same name-and-value pattern as CHosts. Reads use
    /// fixed output positions and writes use fixed input positions.
    /// </summary>
    public sealed class CTime : CDeviceService
    {
        private void Finalize()
        {
        }
        // Representing Action GetInfo ( in Service Time )
        // Action description: This action informs the caller of the current Time Server configuration.
        public CTOTR64ActionResult GetInfo(/*[In][Out]*/ref GetInfoResponse pGetInfoResponse)
        {
            // Create variable for return value of function GetInfo
            CTOTR64ActionResult actionresultGetInfo = null;
            // Eight outputs are named at positions 0 to 7 and read back by the same indices. If
            // the reply carries fewer values, the indexer throws after pGetInfoResponse has
            // already been replaced, and the result reports a client exception.
            try
            {
                // Declaring local variables for input arguments of method GetInfo
                StringCollection pcollectioninputGetInfo;
                StringCollection pcollectioninputargsGetInfo;
                // Declaring local variables for output arguments of method GetInfo
                StringCollection pcollectionoutputargsGetInfo;
                StringCollection pcollectionoutputGetInfo;
                // Init local inputvariables
                pcollectioninputGetInfo = new StringCollection();
                pcollectioninputargsGetInfo = new StringCollection();
                // Init local outputvariables
                pcollectionoutputargsGetInfo = new StringCollection();
                pcollectionoutputGetInfo = new StringCollection();
                // Provide output argument NewNTPServer1 ( Data Type string ) for method GetInfo
                pcollectionoutputargsGetInfo.Insert(0, "NewNTPServer1");
                // Provide output argument NewNTPServer2 ( Data Type string ) for method GetInfo
                pcollectionoutputargsGetInfo.Insert(1, "NewNTPServer2");
                // Provide output argument NewCurrentLocalTime ( Data Type dateTime ) for method GetInfo
                pcollectionoutputargsGetInfo.Insert(2, "NewCurrentLocalTime");
                // Provide output argument NewLocalTimeZone ( Data Type string ) for method GetInfo
                pcollectionoutputargsGetInfo.Insert(3, "NewLocalTimeZone");
                // Provide output argument NewLocalTimeZoneName ( Data Type string ) for method GetInfo
                pcollectionoutputargsGetInfo.Insert(4, "NewLocalTimeZoneName");
                // Provide output argument NewDaylightSavingsUsed ( Data Type boolean ) for method GetInfo
                pcollectionoutputargsGetInfo.Insert(5, "NewDaylightSavingsUsed");
                // Provide output argument NewDaylightSavingsStart ( Data Type string ) for method GetInfo
                pcollectionoutputargsGetInfo.Insert(6, "NewDaylightSavingsStart");
                // Provide output argument NewDaylightSavingsEnd ( Data Type string ) for method GetInfo
                pcollectionoutputargsGetInfo.Insert(7, "NewDaylightSavingsEnd");
                // Calling method GetInfo
                actionresultGetInfo = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "GetInfo", pcollectioninputGetInfo, pcollectioninputargsGetInfo, pcollectionoutputargsGetInfo, pcollectionoutputGetInfo);
                // The response is built only on ACTIONRESULT_OK; otherwise the caller's reference
                // stays untouched.
                if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresultGetInfo.eResult)
                {
                    // Create Result argument for return value of function GetInfo
                    pGetInfoResponse = new GetInfoResponse();
                    pGetInfoResponse.NewNTPServer1 = pcollectionoutputGetInfo[0];
                    pGetInfoResponse.NewNTPServer2 = pcollectionoutputGetInfo[1];
                    // NewCurrentLocalTime is a dateTime argument but is kept as raw text. Nothing
                    // is parsed here, so an unusual format cannot throw at this point.
                    pGetInfoResponse.NewCurrentLocalTime = pcollectionoutputGetInfo[2];
                    pGetInfoResponse.NewLocalTimeZone = pcollectionoutputGetInfo[3];
                    pGetInfoResponse.NewLocalTimeZoneName = pcollectionoutputGetInfo[4];
                    // Only the exact texts "False" and "0" yield false; every other value yields
                    // true, and null throws.
                    pGetInfoResponse.NewDaylightSavingsUsed = pcollectionoutputGetInfo[5].Equals(((bool)false).ToString()) || pcollectionoutputGetInfo[5].Equals("0") ? false : true;
                    pGetInfoResponse.NewDaylightSavingsStart = pcollectionoutputGetInfo[6];
                    pGetInfoResponse.NewDaylightSavingsEnd = pcollectionoutputGetInfo[7];
                }
            }
            catch (Exception e)
            {
                actionresultGetInfo = new CTOTR64ActionResult();
                actionresultGetInfo.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionresultGetInfo.strSOAPFaultstring = e.ToString();
            }
            return actionresultGetInfo;
        }
        // Representing Action SetNTPServers ( in Service Time )
        // Action description: This action sets the primary and backup NTP servers.
        public CTOTR64ActionResult SetNTPServers(/*[In]*/ string strNewNTPServer1,/*[In]*/ string strNewNTPServer2)
        {
            // Create variable for return value of function SetNTPServers
            CTOTR64ActionResult actionresultSetNTPServers = null;
            // The names at 0 and 1 pair with the values at 0 and 1. Both strings are sent
            // unchanged, null included, with no address check. No outputs are requested, so
            // success shows only in the returned result.
            try
            {
                // Declaring local variables for input arguments of method SetNTPServers
                StringCollection pcollectioninputSetNTPServers;
                StringCollection pcollectioninputargsSetNTPServers;
                // Declaring local variables for output arguments of method SetNTPServers
                StringCollection pcollectionoutputargsSetNTPServers;
                StringCollection pcollectionoutputSetNTPServers;
                // Init local inputvariables
                pcollectioninputSetNTPServers = new StringCollection();
                pcollectioninputargsSetNTPServers = new StringCollection();
                // Init local outputvariables
                pcollectionoutputargsSetNTPServers = new StringCollection();
                pcollectionoutputSetNTPServers = new StringCollection();
                // Provide input argument NewNTPServer1 ( Data Type string ) for method SetNTPServers
                pcollectioninputSetNTPServers.Insert(0, "NewNTPServer1");
                // Provide input argument NewNTPServer2 ( Data Type string ) for method SetNTPServers
                pcollectioninputSetNTPServers.Insert(1, "NewNTPServer2");
                // Provide input argument strNewNTPServer1 as input value for argument NewNTPServer1 for method SetNTPServers
                pcollectioninputargsSetNTPServers.Insert(0, strNewNTPServer1);
                // Provide input argument strNewNTPServer2 as input value for argument NewNTPServer2 for method SetNTPServers
                pcollectioninputargsSetNTPServers.Insert(1, strNewNTPServer2);
                // Calling method SetNTPServers
                actionresultSetNTPServers = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "SetNTPServers", pcollectioninputSetNTPServers, pcollectioninputargsSetNTPServers, pcollectionoutputargsSetNTPServers, pcollectionoutputSetNTPServers);
            }
            catch (Exception e)
            {
                actionresultSetNTPServers = new CTOTR64ActionResult();
                actionresultSetNTPServers.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionresultSetNTPServers.strSOAPFaultstring = e.ToString();
            }
            // eResult is never read here. A null result from the proxy reaches the caller as null.
            return actionresultSetNTPServers;
        }
        // Representing Action SetLocalTimeZone ( in Service Time )
        // Action description: This action sets the local timezone configuration.
        public CTOTR64ActionResult SetLocalTimeZone(/*[In]*/ CLocalTimeZone cTimeZone)
        {
            // Create variable for return value of function SetLocalTimeZone
            CTOTR64ActionResult actionresultSetLocalTimeZone = null;
            // Names at positions 0 to 4 pair with values at the same positions: zone, zone name,
            // DST flag, DST start, DST end. A null cTimeZone throws NullReferenceException at the
            // first property read, and the catch turns it into ACTIONRESULT_CLIENTEXCEPTION. Null
            // string properties are inserted unchanged. No outputs are requested, so only the
            // returned result tells whether the router accepted the change.
            try
            {
                // Declaring local variables for input arguments of method SetLocalTimeZone
                StringCollection pcollectioninputargsSetLocalTimeZone;
                // The names are swapped here. pcollectioninputargsSetLocalTimeZone receives the
                // argument names and pcollectioninputSetLocalTimeZone receives the values, the
                // reverse of every other action. The call below also passes them in swapped order,
                // so the proxy still gets names first and values second. Renaming or reordering
                // one side without the other would send the values as argument names.
                StringCollection pcollectioninputSetLocalTimeZone;
                // Declaring local variables for output arguments of method SetLocalTimeZone
                StringCollection pcollectionoutputargsSetLocalTimeZone;
                StringCollection pcollectionoutputSetLocalTimeZone;
                // Init local inputvariables
                pcollectioninputargsSetLocalTimeZone = new StringCollection();
                pcollectioninputSetLocalTimeZone = new StringCollection();
                // Init local outputvariables
                pcollectionoutputargsSetLocalTimeZone = new StringCollection();
                pcollectionoutputSetLocalTimeZone = new StringCollection();
                // Provide input argument NewLocalTimeZone ( Data Type string ) for method SetLocalTimeZone
                pcollectioninputargsSetLocalTimeZone.Insert(0, "NewLocalTimeZone");
                // Provide input argument NewLocalTimeZoneName ( Data Type string ) for method SetLocalTimeZone
                pcollectioninputargsSetLocalTimeZone.Insert(1, "NewLocalTimeZoneName");
                // Provide input argument NewDaylightSavingsUsed ( Data Type boolean ) for method SetLocalTimeZone
                pcollectioninputargsSetLocalTimeZone.Insert(2, "NewDaylightSavingsUsed");
                // Provide input argument NewDaylightSavingsStart ( Data Type string ) for method SetLocalTimeZone
                pcollectioninputargsSetLocalTimeZone.Insert(3, "NewDaylightSavingsStart");
                // Provide input argument NewDaylightSavingsEnd ( Data Type string ) for method SetLocalTimeZone
                pcollectioninputargsSetLocalTimeZone.Insert(4, "NewDaylightSavingsEnd");
                // Provide input argument cTimeZone.NewLocalTimeZone as input value for argument NewLocalTimeZone for method SetLocalTimeZone
                pcollectioninputSetLocalTimeZone.Insert(0, cTimeZone.NewLocalTimeZone);
                // Provide input argument cTimeZone.NewLocalTimeZoneName as input value for argument NewLocalTimeZoneName for method SetLocalTimeZone
                pcollectioninputSetLocalTimeZone.Insert(1, cTimeZone.NewLocalTimeZoneName);
                // Provide input argument cTimeZone.NewDaylightSavingsUsed as input value for argument NewDaylightSavingsUsed for method SetLocalTimeZone
                if (1 == (cTimeZone.NewDaylightSavingsUsed ? 1 : 0))
                {
                    // The flag goes out as bool.ToString(), so the router receives "True" or
                    // "False" and never "1" or "0". Both branches insert at position 2, which
                    // keeps the value paired with the name NewDaylightSavingsUsed.
                    pcollectioninputSetLocalTimeZone.Insert(2, ((bool)true).ToString());
                }
                else
                {
                    pcollectioninputSetLocalTimeZone.Insert(2, ((bool)false).ToString());
                }
                // Provide input argument cTimeZone.NewDaylightSavingsStart as input value for argument NewDaylightSavingsStart for method SetLocalTimeZone
                pcollectioninputSetLocalTimeZone.Insert(3, cTimeZone.NewDaylightSavingsStart);
                // Provide input argument cTimeZone.NewDaylightSavingsEnd as input value for argument NewDaylightSavingsEnd for method SetLocalTimeZone
                pcollectioninputSetLocalTimeZone.Insert(4, cTimeZone.NewDaylightSavingsEnd);
                // Calling method SetLocalTimeZone
                actionresultSetLocalTimeZone = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "SetLocalTimeZone", pcollectioninputargsSetLocalTimeZone, pcollectioninputSetLocalTimeZone, pcollectionoutputargsSetLocalTimeZone, pcollectionoutputSetLocalTimeZone);
            }
            catch (Exception e)
            {
                actionresultSetLocalTimeZone = new CTOTR64ActionResult();
                actionresultSetLocalTimeZone.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionresultSetLocalTimeZone.strSOAPFaultstring = e.ToString();
            }
            // This method never reads eResult. If the proxy returns null without throwing, the
            // caller receives null rather than a result object.
            return actionresultSetLocalTimeZone;
        }

        /// <summary>
        /// The finally keeps the base cleanup running even if the local step throws. With false,
        /// only the base is disposed.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                try
                {
                    this.Finalize();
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

        public CTime(string pstrServiceType, string pstrControlURL, CHTTPSOAPWebProxy phttpsoapproxy)
            : base(phttpsoapproxy)
        {
            // Set to true only after both fields are assigned. On any throw before that, the
            // finally disposes the base, because the half-built object never reaches a caller.
            bool fObjectInit = false;
            try
            {
                // Assign provided 'Service Type' value
                this.pstrServiceType = pstrServiceType;
                // Assign provided 'Control URL' value
                this.pstrControlURL = pstrControlURL;
                fObjectInit = true;
            }
            finally
            {
                if (!fObjectInit)
                {
                    base.Dispose(true);
                }
            }
        }
    }
}

//implementation of ManagementServer service
namespace FENLENOR.InternetGatewayDevice.ManagementServer
{
    // Generated from Port OUT argument NewFWUpgradeCompleteState ( Data Type string ) of Action IsFWUpgradeComplete ( in Service ManagementServer )
    // Port OUT argument description: Current distribution state of the firmware upgrade of the target CPE
    // Generated from Data Type Results of Action IsFWUpgradeComplete ( in Service ManagementServer )
    public sealed class IsFWUpgradeCompleteResponse : IDisposable
    {
        /// <summary>
        /// The state text is stored as received and holds null until assigned.
        /// </summary>
        [DefaultValue("")]
        [Category("NewInfo")]
        public string NewFWUpgradeCompleteState;
        // Generated from Port OUT argument NewFWUpgradeCompleteState ( Data Type string ) of Action IsFWUpgradeComplete ( in Service ManagementServer )
        public IsFWUpgradeCompleteResponse()
        {
        }
        private void Finalize()
        {
        }
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool fDisposing)
        {
            if (fDisposing)
            {
                this.Finalize();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

}
