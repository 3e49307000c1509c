using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace FENLENOR.LANDevice.WLANConfiguration
{
	/// <summary>
	/// CWLANConfiguration に関する概要の説明です。
	/// </summary>
	public sealed class CWLANConfiguration : FENLENOR.CDeviceService
	{
		/// <summary>
		/// Stores the service type and control URL that every action below passes as the first two
		/// arguments of InvokeSOAPMessage. The proxy goes to the base constructor, and the calls
		/// reach it through httpsoapproxy.
		/// </summary>
		public CWLANConfiguration(
			String pstrServiceType,
			String pstrControlURL,
			CHTTPSOAPWebProxy httpsoapproxy) : base(httpsoapproxy)
		{
			// This flag starts false and becomes true only after both fields are stored. If
			// anything in the try throws, the finally disposes the base before the exception
			// leaves, because the caller never receives an instance it could dispose itself.
			bool bPleaseDispose = false;
			try
			{
				this.pstrServiceType = pstrServiceType;
				this.pstrControlURL	 = pstrControlURL;
				
				bPleaseDispose = true;	
			}
			finally
			{
				if (false == bPleaseDispose)
				{
					base.Dispose(true);
				}
			}
		}
		
		private void UnmanagedResourceDel()
		{
		}
		
		/// <summary>
		/// Summary : Sets ,Clears, or ReSets the flag in the Enable Variable
		/// </summary>
		/// <param name="bNewEnable">Should be true to enable service access.</param>
		public CTOTR64ActionResult SetEnable(
			[In, MarshalAs(UnmanagedType.U1)] bool bNewEnable)
		{
			// bResult is always true, so the test below only asks whether bNewEnable is true. The
			// flag goes out as the lowercase true or false constant, the same text the getters
			// compare against.
			bool bResult = true;
			CTOTR64ActionResult hr = null;
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			
			try
			{
				inargs = new System.Collections.Specialized.StringCollection();
				// Name and value collections are paired by index: inargs[0] names the value at
				// inargvalues[0].
				inargs.Insert(0, ConstCWLANConfiguration.strNewEnable);

				inargvalues = new System.Collections.Specialized.StringCollection();

				// convert boolean value to string value.
				if (bResult == bNewEnable)
				{
					inargvalues.Insert(0, ConstCWLANConfiguration.strTrueSmallLetter);
				}
				else
				{
					inargvalues.Insert(0, ConstCWLANConfiguration.strFalseSmallLetter);
				}

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetEnable,
					inargs, 
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());
			}
			catch (System.Exception e)
			{
				// No exception leaves these methods. A transport failure, a missing reply value or
				// a failed conversion is returned as a client-exception result, with the full
				// exception text, stack trace included, in strSOAPFaultstring. Callers must check
				// eResult rather than catch.
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}				

		/// <summary>
		/// Summary : Action requesting information
		/// </summary>
		public CTOTR64ActionResult GetInfo(
			[In, Out] ref CInfo pCInfo )
		{
			// Reads the seventeen values of the GetInfo action in one call. The two flags and the
			// numeric fields are converted, and every other value is copied as the text the device
			// sent.
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// In the getters this collection lists output names and is passed in the
				// output-name position. The reply values come back by position, so the order here,
				// 0 to 16, must match the indices read after the call.
				inargs.Insert(0, ConstCWLANConfiguration.strNewEnable);       
				inargs.Insert(1, ConstCWLANConfiguration.strNewStatus);
				inargs.Insert(2, ConstCWLANConfiguration.strNewMaxBitRate);
				inargs.Insert(3, ConstCWLANConfiguration.strNewChannel);
				inargs.Insert(4, ConstCWLANConfiguration.strNewSSID);
				inargs.Insert(5, ConstCWLANConfiguration.strNewBeaconType);
				inargs.Insert(6, ConstCWLANConfiguration.strNewMACAddressControlEnabled);
				inargs.Insert(7, ConstCWLANConfiguration.strNewStandard);
				inargs.Insert(8, ConstCWLANConfiguration.strNewBSSID);
				inargs.Insert(9, ConstCWLANConfiguration.strNewBasicEncryptionModes);
				inargs.Insert(10, ConstCWLANConfiguration.strNewBasicAuthenticationMode);
				inargs.Insert(11, ConstCWLANConfiguration.strNewMaxCharsSSID);
				inargs.Insert(12, ConstCWLANConfiguration.strNewMinCharsSSID);
				inargs.Insert(13, ConstCWLANConfiguration.strNewAllowedCharsSSID);
				inargs.Insert(14, ConstCWLANConfiguration.strNewMinCharsPSK);
				inargs.Insert(15, ConstCWLANConfiguration.strNewMaxCharsPSK);
				inargs.Insert(16, ConstCWLANConfiguration.strNewAllowedCharsPSK);


				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetInfo,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					// pCInfo is replaced only when the action reports OK; on any other result the
					// caller's object is left as it was passed in. Once it is replaced, a
					// conversion that fails further down leaves it partly filled while the
					// returned result says client exception.
					pCInfo = new CInfo();

					// convert tring to bool 
					if (false == outargvalues[0].Equals(ConstCWLANConfiguration.strFalseSmallLetter))
					{
						pCInfo.NewEnable = true;
					}
					else
					{
						pCInfo.NewEnable = false;
					}

					pCInfo.NewStatus = outargvalues[1];
					pCInfo.NewMaxBitRate = outargvalues[2];
					// Convert.ToUInt16 accepts 0 to 65535, so a reply of "11" gives 11. Non-digit
					// text throws FormatException and "70000" throws OverflowException; both are
					// caught below. A null entry becomes 0 without throwing.
					pCInfo.NewChannel  = System.Convert.ToUInt16(outargvalues[3]);
					pCInfo.NewSSID = outargvalues[4];
					pCInfo.NewBeaconType = outargvalues[5];

					// convert tring to bool 
					if (false == outargvalues[6].Equals(ConstCWLANConfiguration.strFalseSmallLetter))
					{
						pCInfo.NewMACAddressControlEnabled = true;
					}
					else
					{
						pCInfo.NewMACAddressControlEnabled = false;
					}
					
					pCInfo.NewStandard = outargvalues[7];
					pCInfo.NewBSSID = outargvalues[8];
					pCInfo.NewBasicEncryptionModes = outargvalues[9];
					pCInfo.NewBasicAuthenticationMode = outargvalues[10];
					// The SSID and PSK length limits are parsed as UInt16. An empty reply for any
					// of them throws FormatException, and the values copied before that point stay
					// in pCInfo.
					pCInfo.NewMaxCharsSSID = System.Convert.ToUInt16(outargvalues[11]);
					pCInfo.NewMinCharsSSID = System.Convert.ToUInt16(outargvalues[12]);
					pCInfo.NewAllowedCharsSSID = outargvalues[13];
					pCInfo.NewMinCharsPSK = System.Convert.ToUInt16(outargvalues[14]);
					pCInfo.NewMaxCharsPSK = System.Convert.ToUInt16(outargvalues[15]);
					pCInfo.NewAllowedCharsPSK = outargvalues[16];
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}		

		/// <summary>
		/// Summary :  Sends a request to the LAN Device to simultaneously update multiple writable state variables
		/// </summary>
		public CTOTR64ActionResult SetConfig(
			[In] CSetConfig setconfigp) 
		{
			// Seven names and seven values are sent in one call. Only position links a value to
			// its name, so each value must sit at the same index, 0 to 6, as its name.
			bool bResult = true;
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// A null setconfigp throws at its first member access, after the name list is
				// built but before anything is sent, and is returned as a client-exception result.
				inargs = new System.Collections.Specialized.StringCollection();
				inargs.Insert(0, ConstCWLANConfiguration.strNewMaxBitRate);       
				inargs.Insert(1, ConstCWLANConfiguration.strNewChannel);
				inargs.Insert(2, ConstCWLANConfiguration.strNewSSID);
				inargs.Insert(3, ConstCWLANConfiguration.strNewBeaconType);
				inargs.Insert(4, ConstCWLANConfiguration.strNewMACAddressControlEnabled);
				inargs.Insert(5, ConstCWLANConfiguration.strNewBasicEncryptionModes);
				inargs.Insert(6, ConstCWLANConfiguration.strNewBasicAuthenticationMode);
				
				// create in arguments
				inargvalues = new System.Collections.Specialized.StringCollection();
				// A null string member of setconfigp is added to the value list as a null entry,
				// since StringCollection accepts null.
				inargvalues.Insert(0, setconfigp.NewMaxBitRate); 
				// Convert.ToString writes the channel in decimal digits, so channel 11 is sent as
				// "11".
				inargvalues.Insert(1, System.Convert.ToString(setconfigp.NewChannel));
				inargvalues.Insert(2, setconfigp.NewSSID);
				inargvalues.Insert(3, setconfigp.NewBeaconType);

				// convert boolean value to string value.
				if (bResult == setconfigp.NewMACAddressControlEnabled)
				{
					// bResult is always true, so true is sent as the lowercase true constant and
					// false as the lowercase false constant.
					inargvalues.Insert(4, ConstCWLANConfiguration.strTrueSmallLetter);
				}
				else
				{
					inargvalues.Insert(4, ConstCWLANConfiguration.strFalseSmallLetter);
				}
				inargvalues.Insert(5, setconfigp.NewBasicEncryptionModes);
				inargvalues.Insert(6, setconfigp.NewBasicAuthenticationMode);


				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetConfig,
					inargs,
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}					

		/// <summary>
		/// Summary : GetSecurityKeys()
		/// </summary>
		public CTOTR64ActionResult GetSecurityKeys(
			[In, Out] ref GetSecurityKeysResponse pGetSecurityKeysResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// Indices 0 to 3 are the four WEP keys, 4 the pre-shared key and 5 the passphrase.
				// The copies after the call use the same positions.
				inargs.Insert(0, ConstCWLANConfiguration.strNewWEPKey0); 
				inargs.Insert(1, ConstCWLANConfiguration.strNewWEPKey1);
				inargs.Insert(2, ConstCWLANConfiguration.strNewWEPKey2);
				inargs.Insert(3, ConstCWLANConfiguration.strNewWEPKey3);
				inargs.Insert(4, ConstCWLANConfiguration.strNewPreSharedKey);
				inargs.Insert(5, ConstCWLANConfiguration.strNewKeyPassphrase);
				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetSecurityKeys,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					// This is replaced only on an OK result. The six strings are copied exactly as
					// returned.
					pGetSecurityKeysResponse = new GetSecurityKeysResponse();
					pGetSecurityKeysResponse.NewWEPKey0       = outargvalues[0];      
					pGetSecurityKeysResponse.NewWEPKey1       = outargvalues[1];      
					pGetSecurityKeysResponse.NewWEPKey2       = outargvalues[2];      
					pGetSecurityKeysResponse.NewWEPKey3       = outargvalues[3];      
					pGetSecurityKeysResponse.NewPreSharedKey  = outargvalues[4];     
					pGetSecurityKeysResponse.NewKeyPassphrase = outargvalues[5];     
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}	

		/// <summary>
		/// Summary : SetSecurityKeys()
		/// </summary>
		/// <param name="strNewWEPKey0">should be str of the  wep key0</param>
		/// <param name="strNewWEPKey1">should be str of the  wep key1</param>
		/// <param name="strNewWEPKey2">should be str of the  wep key2</param>
		/// <param name="strNewWEPKey3">should be str of the  wep key3</param>
		public CTOTR64ActionResult SetSecurityKeys(
			[In] String strNewWEPKey0, 
			[In] String strNewWEPKey1, 
			[In] String strNewWEPKey2,
			[In] String strNewWEPKey3,
			[In] String strNewPreSharedKey,
			[In] String strNewKeyPassphrase
			)
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// Every call sends all six key values together; no key can be left out of the
				// request.
				inargs.Insert(0, ConstCWLANConfiguration.strNewWEPKey0); 
				inargs.Insert(1, ConstCWLANConfiguration.strNewWEPKey1);
				inargs.Insert(2, ConstCWLANConfiguration.strNewWEPKey2);
				inargs.Insert(3, ConstCWLANConfiguration.strNewWEPKey3);
				inargs.Insert(4, ConstCWLANConfiguration.strNewPreSharedKey);
				inargs.Insert(5, ConstCWLANConfiguration.strNewKeyPassphrase);

				// create in arguments
				inargvalues = new System.Collections.Specialized.StringCollection();
				// Each argument goes to the same index as its name in inargs. A null argument is
				// added to the value list as a null entry.
				inargvalues.Insert(0, strNewWEPKey0);       
				inargvalues.Insert(1, strNewWEPKey1);
				inargvalues.Insert(2, strNewWEPKey2);
				inargvalues.Insert(3, strNewWEPKey3);
				inargvalues.Insert(4, strNewPreSharedKey);
				inargvalues.Insert(5, strNewKeyPassphrase);

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetSecurityKeys,
					inargs,
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());			
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}			

		/// <summary>
		/// Summary : SetBasBeaconSecurityProperties()
		/// </summary>
		/// <param name="strNewBasicEncryptionModes">should be str of the EncryptionModes</param>
		/// <param name="strNewBasicAuthenticationMode">should be str of the  AuthenticationMode</param>
		public CTOTR64ActionResult SetBasBeaconSecurityProperties(
			[In] String strNewBasicEncryptionModes, 
			[In] String strNewBasicAuthenticationMode
			)
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// The encryption modes are at index 0 and the authentication mode at index 1, in
				// both the name list and the value list.
				inargs.Insert(0, ConstCWLANConfiguration.strNewBasicEncryptionModes);
				inargs.Insert(1, ConstCWLANConfiguration.strNewBasicAuthenticationMode);

				// create in arguments
				inargvalues = new System.Collections.Specialized.StringCollection();
				inargvalues.Insert(0, strNewBasicEncryptionModes);
				inargvalues.Insert(1, strNewBasicAuthenticationMode);

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetBasBeaconSecurityProperties,
					inargs, 
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());			
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}			

		/// <summary>
		/// Summary: GetBasBeaconSecurityProperties()
		/// </summary>
		public CTOTR64ActionResult GetBasBeaconSecurityProperties(
			[In, Out] ref GetBasBeaconSecurityPropertiesResponse pGetBasBeaconSecurityPropertiesResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// Output values come back in this order, encryption modes at 0 and authentication
				// mode at 1, and are copied as text.
				inargs.Insert(0, ConstCWLANConfiguration.strNewBasicEncryptionModes);       
				inargs.Insert(1, ConstCWLANConfiguration.strNewBasicAuthenticationMode);

				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetBasBeaconSecurityProperties,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetBasBeaconSecurityPropertiesResponse = new GetBasBeaconSecurityPropertiesResponse();
					pGetBasBeaconSecurityPropertiesResponse.NewBasicEncryptionModes       = outargvalues[0];      
					pGetBasBeaconSecurityPropertiesResponse.NewBasicAuthenticationMode    = outargvalues[1];      
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}		

		/// <summary>
		/// Summary : SetWPABeaconSecurityProperties()
		/// </summary>
		public CTOTR64ActionResult SetWPABeaconSecurityProperties(
			[In] String strNewWPAEncryptionModes, 
			[In] String strNewWPAAuthenticationMode
			)
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// The WPA encryption modes are at index 0 and the WPA authentication mode at 1, in
				// both lists.
				inargs.Insert(0, ConstCWLANConfiguration.strNewWPAEncryptionModes);
				inargs.Insert(1, ConstCWLANConfiguration.strNewWPAAuthenticationMode);

				// create in arguments
				inargvalues = new System.Collections.Specialized.StringCollection();
				inargvalues.Insert(0, strNewWPAEncryptionModes);
				inargvalues.Insert(1, strNewWPAAuthenticationMode);

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetWPABeaconSecurityProperties,
					inargs, 
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());			
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}				
		/// <summary>
		/// Summary : GetWPABeaconSecurityProperties
		/// </summary>
		public CTOTR64ActionResult GetWPABeaconSecurityProperties(
			[In, Out] ref GetWPABeaconSecurityPropertiesResponse pGetWPABeaconSecurityPropertiesResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// Output values are read back at the same positions, 0 and 1, and kept as text.
				inargs.Insert(0, ConstCWLANConfiguration.strNewWPAEncryptionModes);       
				inargs.Insert(1, ConstCWLANConfiguration.strNewWPAAuthenticationMode);

				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetWPABeaconSecurityProperties,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetWPABeaconSecurityPropertiesResponse = new GetWPABeaconSecurityPropertiesResponse();
					pGetWPABeaconSecurityPropertiesResponse.NewWPAEncryptionModes       = outargvalues[0];      
					pGetWPABeaconSecurityPropertiesResponse.NewWPAAuthenticationMode    = outargvalues[1];      
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}				

		/// <summary>
		/// Summary : GetStatistics()
		/// </summary>
		public CTOTR64ActionResult GetStatistics(
			[In, Out] ref CGetStatistics cwlanconfigConectStatistics )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
					
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();
				// Here the roles of the two local names are swapped compared with the other
				// getters: the output names go into outargvalues, which is passed in the
				// output-name position. Index 0 names the sent counter and index 1 the received
				// counter, and the reads below use the same positions.
				outargvalues.Insert(0, ConstCWLANConfiguration.strNewTotalPacketsSent);       
				outargvalues.Insert(1, ConstCWLANConfiguration.strNewTotalPacketsReceived);

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetStatistics,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					outargvalues,
					inargs);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					uint uiTotalPacketsSent;
					uint uiTotalPacketsReceived;						
					// The ref argument is replaced before the counters are parsed. Empty text,
					// non-digits, or a count above 4294967295 makes ToUInt32 throw. The caller
					// then holds a new, unfilled object together with a client-exception result. A
					// null entry converts to 0 without throwing.
					cwlanconfigConectStatistics = new CGetStatistics();

					// The proxy fills the collection passed in the last position, which in this
					// method is the one named inargs. The counters are therefore read from inargs
					// and not from outargvalues. If the two arguments in the call are swapped,
					// these reads must swap too, or they will index the collection that holds the
					// names.
					uiTotalPacketsSent  = System.Convert.ToUInt32(inargs[0]);
					cwlanconfigConectStatistics.NewTotalPacketsSent = uiTotalPacketsSent;
					
					uiTotalPacketsReceived  = System.Convert.ToUInt32(inargs[1]);
					cwlanconfigConectStatistics.NewTotalPacketsReceived = uiTotalPacketsReceived;
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}		

		/// <summary>
		/// Summary : SetSSID()
		/// </summary>
		/// <param name="strNewSSID"> should be str of the new SSID</param>
		public CTOTR64ActionResult SetSSID(
			[In] String strNewSSID
			)
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// The SSID is passed through as given. This method does not check it against the
				// length and character limits that GetInfo reports.
				inargs.Insert(0, ConstCWLANConfiguration.strNewSSID);

				// create in arguments
				inargvalues = new System.Collections.Specialized.StringCollection();
				inargvalues.Insert(0, strNewSSID);

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetSSID,
					inargs, 
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());			
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}			

		/// <summary>
		/// Summary : GetSSID()
		/// </summary>
		public CTOTR64ActionResult GetSSID(
			[In, Out] ref GetSSIDResponse pGetSSIDResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// There is a single output name, so exactly one reply value is read. A reply with
				// no value makes the index throw, and a client-exception result comes back.
				inargs.Insert(0, ConstCWLANConfiguration.strNewSSID); 
				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetSSID,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetSSIDResponse = new GetSSIDResponse();
					pGetSSIDResponse.NewSSID = outargvalues[0];      
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}		

		/// <summary>
		/// Summary : GetBSSID()
		/// </summary>
		public CTOTR64ActionResult GetBSSID(
			[In, Out] ref GetBSSIDResponse pGetBSSIDResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// There is one output, the BSSID, which is copied as the text the device returns.
				inargs.Insert(0, ConstCWLANConfiguration.strNewBSSID); 
				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetBSSID,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetBSSIDResponse = new GetBSSIDResponse();
					pGetBSSIDResponse.NewBSSID = outargvalues[0];      
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}				

		/// <summary>
		/// Summary : SetBeaconType()
		/// </summary>
		public CTOTR64ActionResult SetBeaconType(
			[In] String NewBeaconType
			)
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// The beacon type is passed through unchanged; no value is checked here.
				inargs.Insert(0, ConstCWLANConfiguration.strNewBeaconType);

				// create in arguments
				inargvalues = new System.Collections.Specialized.StringCollection();
				inargvalues.Insert(0, NewBeaconType);

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetBeaconType,
					inargs, 
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());			
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}			
		/// <summary>
		/// Summary : GetBeaconType
		/// </summary>
		public CTOTR64ActionResult GetBeaconType(
			[In, Out] ref GetBeaconTypeResponse pGetBeaconTypeResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// There is one output, copied as text into NewBeaconType.
				inargs.Insert(0, ConstCWLANConfiguration.strNewBeaconType); 
				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetBeaconType,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetBeaconTypeResponse = new GetBeaconTypeResponse();
					pGetBeaconTypeResponse.NewBeaconType = outargvalues[0];      
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}	
		
		/// <summary>
		/// Summary : SetChannel()
		/// </summary>
		public CTOTR64ActionResult SetChannel(
			[In] uint uuiNewChannel
			)
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				inargs.Insert(0, ConstCWLANConfiguration.strNewChannel);

				// create in arguments
				inargvalues = new System.Collections.Specialized.StringCollection();
				// The uint is sent in decimal, so 6 goes out as "6". No range is checked here.
				inargvalues.Insert(0, System.Convert.ToString(uuiNewChannel));

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetChannel,
					inargs, 
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());			
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}			

		/// <summary>
		/// Summary : GetChannelInfo()
		/// </summary>
		public CTOTR64ActionResult GetChannelInfo(
			[In, Out] ref GetChannelInfoResponse pGetChannelInfoResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				inargs.Insert(0, ConstCWLANConfiguration.strNewChannel);
				inargs.Insert(1, ConstCWLANConfiguration.strNewPossibleChannels);
				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetChannelInfo,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetChannelInfoResponse = new GetChannelInfoResponse();
					// The current channel is parsed as UInt16, while NewPossibleChannels keeps the
					// raw string the device sent.
					pGetChannelInfoResponse.NewChannel          = System.Convert.ToUInt16(outargvalues[0]);      
					pGetChannelInfoResponse.NewPossibleChannels = outargvalues[1];     
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}		

		/// <summary>
		/// Summary : SetDefaultWEPKeyIndex()
		/// </summary>
		public CTOTR64ActionResult SetDefaultWEPKeyIndex(
			[In] uint uiNewDefaultWEPKeyIndex
			)
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				inargs.Insert(0, ConstCWLANConfiguration.strNewDefaultWEPKeyIndex);

				// create in arguments
				inargvalues = new System.Collections.Specialized.StringCollection();
				// The index is sent in decimal with no range check.
				inargvalues.Insert(0, System.Convert.ToString(uiNewDefaultWEPKeyIndex));

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetDefaultWEPKeyIndex,
					inargs,
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());			
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}			

		/// <summary>
		/// Summary : GetDefaultWEPKeyIndex()
		/// </summary>
		public CTOTR64ActionResult GetDefaultWEPKeyIndex(
			[In, Out] ref GetDefaultWEPKeyIndexResponse pGetDefaultWEPKeyIndexResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				inargs.Insert(0, ConstCWLANConfiguration.strNewDefaultWEPKeyIndex); 
				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetDefaultWEPKeyIndex,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetDefaultWEPKeyIndexResponse = new GetDefaultWEPKeyIndexResponse();

					uint uiNewDefaultWEPKeyIndex;			
					// The value is parsed with ToUInt16 and then widened to uint, so "3" gives 3
					// while anything above 65535, such as "70000", throws OverflowException and
					// comes back as a client-exception result.
					uiNewDefaultWEPKeyIndex = System.Convert.ToUInt16(outargvalues[0]);

					pGetDefaultWEPKeyIndexResponse.NewDefaultWEPKeyIndex = uiNewDefaultWEPKeyIndex;      
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}	
		
		/// <summary>
		/// Summary : SetDataTransmitRates()
		/// </summary>
		public CTOTR64ActionResult SetDataTransmitRates(
			[In] String strNewBasicDataTransmitRates, 
			[In] String strNewOperationalDataTransmitRates
			)
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				inargs.Insert(0, ConstCWLANConfiguration.strNewBasicDataTransmitRates);
				inargs.Insert(1, ConstCWLANConfiguration.strNewOperationalDataTransmitRates);

				// create in arguments
				inargvalues = new System.Collections.Specialized.StringCollection();
				// Both rate lists are passed through as text in one call, basic at index 0 and
				// operational at index 1.
				inargvalues.Insert(0, strNewBasicDataTransmitRates);
				inargvalues.Insert(1, strNewOperationalDataTransmitRates);

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetDataTransmitRates,
					inargs,
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());			
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}		

		/// <summary>
		/// Summary : GetDataTransmitRateInfo()
		/// </summary>
		public CTOTR64ActionResult GetDataTransmitRateInfo(
			[In, Out] ref GetDataTransmitRateInfoResponse pGetDataTransmitRateInfoResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// Three outputs come back in this order: basic, operational, then possible rates.
				// All three are kept as strings.
				inargs.Insert(0, ConstCWLANConfiguration.strNewBasicDataTransmitRates); 
				inargs.Insert(1, ConstCWLANConfiguration.strNewOperationalDataTransmitRates);
				inargs.Insert(2, ConstCWLANConfiguration.strNewPossibleDataTransmitRates);
				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetDataTransmitRateInfo,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetDataTransmitRateInfoResponse = new GetDataTransmitRateInfoResponse();

					pGetDataTransmitRateInfoResponse.NewBasicDataTransmitRates		= outargvalues[0];      
					pGetDataTransmitRateInfoResponse.NewOperationalDataTransmitRates= outargvalues[1];      
					pGetDataTransmitRateInfoResponse.NewPossibleDataTransmitRates	= outargvalues[2];      
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}	

		/// <summary>
		/// Summary : GetPacketStatistics()
		/// </summary>
		public CTOTR64ActionResult GetPacketStatistics(
			[In, Out] ref GetPacketStatisticsResponse pGetPacketStatisticsResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// These are the same two counters as in GetStatistics, laid out like the other
				// getters: names in the output-name position and values read from outargvalues at
				// 0 and 1.
				inargs.Insert(0, ConstCWLANConfiguration.strNewTotalPacketsSent); 
				inargs.Insert(1, ConstCWLANConfiguration.strNewTotalPacketsReceived);
				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetPacketStatistics,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetPacketStatisticsResponse = new GetPacketStatisticsResponse();
                    
					// ToUInt32 covers 0 to 4294967295. A larger count throws OverflowException,
					// and the method returns a client-exception result with the ref object already
					// replaced.
					pGetPacketStatisticsResponse.NewTotalPacketSent = System.Convert.ToUInt32(outargvalues[0]);
					pGetPacketStatisticsResponse.NewTotalPacketReceived = System.Convert.ToUInt32(outargvalues[1]);
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}	

		/// <summary>
		/// Summary : GetTotalAssociations()
		/// </summary>
		public CTOTR64ActionResult GetTotalAssociations(
			[In, Out] ref GetTotalAssociationsResponse pGetTotalAssociationsResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// The single count is parsed as UInt32. A null entry gives 0, and non-digit text
				// gives a client-exception result.
				inargs.Insert(0, ConstCWLANConfiguration.strNewTotalAssociations);
				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetTotalAssociations,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetTotalAssociationsResponse = new GetTotalAssociationsResponse();

					uint NewTotalAssociations;			
					NewTotalAssociations = System.Convert.ToUInt32(outargvalues[0]);

				    pGetTotalAssociationsResponse.NewTotalAssociations = NewTotalAssociations;      
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}	
		
		/// <summary>
		/// Summary : GetGenericAssociatedDeviceInfo()
		/// </summary>
		public CTOTR64ActionResult GetGenericAssociatedDeviceInfo(
			[In] uint uiNewAssociatedDeviceIndex,
			[In, Out] ref GetGenericAssociatedDeviceInfoResponse pGetGenericAssociatedDeviceInfoResponse )
		{
			bool bResult = true;
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			System.Collections.Specialized.StringCollection outargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// Unlike most getters, this action has an input, the device index. Its output
				// names are kept in their own collection, outargs, with MAC address, IP address
				// and auth state at 0, 1 and 2.
				inargs.Insert(0, ConstCWLANConfiguration.strNewAssociatedDeviceIndex);

				// create in arguments
				inargvalues = new System.Collections.Specialized.StringCollection();
				// The index is sent in decimal, for example 0 as "0". No bound is checked here.
				inargvalues.Insert(0, System.Convert.ToString(uiNewAssociatedDeviceIndex));

				// create out arguments
				outargs = new System.Collections.Specialized.StringCollection();
				outargs.Insert(0, ConstCWLANConfiguration.strNewAssociatedDeviceMACAddress);								
				outargs.Insert(1, ConstCWLANConfiguration.strNewAssociatedDeviceIPAddress);
				outargs.Insert(2, ConstCWLANConfiguration.strNewAssociatedDeviceAuthState);

				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetGenericAssociatedDeviceInfo,
					inargs,
					inargvalues,
					outargs,
					outargvalues);			

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetGenericAssociatedDeviceInfoResponse = new GetGenericAssociatedDeviceInfoResponse();
					pGetGenericAssociatedDeviceInfoResponse.NewAssociatedDeviceMACAddress = outargvalues[0];
					pGetGenericAssociatedDeviceInfoResponse.NewAssociatedDeviceIPAddress = outargvalues[1];

					// convert tring to bool 
					if (bResult != outargvalues[2].Equals(ConstCWLANConfiguration.strFalseSmallLetter))
					{
						pGetGenericAssociatedDeviceInfoResponse.NewAssociatedDeviceAuthState = true;
					}
					else
					{
						pGetGenericAssociatedDeviceInfoResponse.NewAssociatedDeviceAuthState = false;
					}
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}	
		
		/// <summary>
		/// Summary : GetSpecificAssociatedDeviceInfo()
		/// </summary>
		public CTOTR64ActionResult GetSpecificAssociatedDeviceInfo(
			[In] String strNewAssociatedDeviceMACAddress, 
			[In, Out] ref GetSpecificAssociatedDeviceInfoResponse pGetSpecificAssociatedDeviceInfoResponse)
		{
			bool bResult = true;
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			System.Collections.Specialized.StringCollection outargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// The device is looked up by MAC address, so only two outputs come back: IP
				// address at index 0 and auth state at index 1. In GetGenericAssociatedDeviceInfo
				// the same values sit at 1 and 2.
				inargs.Insert(0, ConstCWLANConfiguration.strNewAssociatedDeviceMACAddress);
				
				// create in arguments
				inargvalues = new System.Collections.Specialized.StringCollection();
				// The address text is sent exactly as given, without any format or case change.
				inargvalues.Insert(0, strNewAssociatedDeviceMACAddress);

				// create out arguments
				outargs = new System.Collections.Specialized.StringCollection();
				outargs.Insert(0, ConstCWLANConfiguration.strNewAssociatedDeviceIPAddress);
				outargs.Insert(1, ConstCWLANConfiguration.strNewAssociatedDeviceAuthState);

				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetSpecificAssociatedDeviceInfo,
					inargs,
					inargvalues,
					outargs,
					outargvalues);			

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetSpecificAssociatedDeviceInfoResponse = new GetSpecificAssociatedDeviceInfoResponse();
					pGetSpecificAssociatedDeviceInfoResponse.NewAssociatedDeviceIPAddress = outargvalues[0];
					
					// convert tring to bool 
					if (bResult != outargvalues[1].Equals(ConstCWLANConfiguration.strFalseSmallLetter))
					{
						pGetSpecificAssociatedDeviceInfoResponse.NewAssociatedDeviceAuthState = true;
					}
					else
					{
						pGetSpecificAssociatedDeviceInfoResponse.NewAssociatedDeviceAuthState = false;
					}
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}					

		/// <summary>
		/// Summary : SetRadioMode()
		/// </summary>
		public CTOTR64ActionResult SetRadioMode(
			[In, MarshalAs(UnmanagedType.U1)] bool bNewRadioEnabled)
		{
			// bResult is always true, so the radio flag maps directly: true to the lowercase true
			// constant and false to the lowercase false constant.
			bool bResult = true;
			CTOTR64ActionResult hr = null;
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			
			try
			{
				inargs = new System.Collections.Specialized.StringCollection();
				inargs.Insert(0, ConstCWLANConfiguration.strNewRadioEnabled);

				inargvalues = new System.Collections.Specialized.StringCollection();

				// convert boolean value to string value.
				if (bResult == bNewRadioEnabled)
				{
					inargvalues.Insert(0, ConstCWLANConfiguration.strTrueSmallLetter);
				}
				else
				{
					inargvalues.Insert(0, ConstCWLANConfiguration.strFalseSmallLetter);
				}

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetRadioMode,
					inargs, 
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());			
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}		

		/// <summary>
		/// Summary : GetRadioMode()
		/// </summary>
		public CTOTR64ActionResult GetRadioMode(
			[In, Out] ref GetRadioModeResponse pGetRadioModeResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				inargs.Insert(0, ConstCWLANConfiguration.strNewRadioEnabled);
				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetRadioMode,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					// This is replaced only on an OK result. The flag is true for any reply other
					// than the exact lowercase false constant.
					pGetRadioModeResponse = new GetRadioModeResponse();

					// convert tring to bool 
					if (false == outargvalues[0].Equals(ConstCWLANConfiguration.strFalseSmallLetter))
					{
						pGetRadioModeResponse.NewRadioEnabled = true;
					}
					else
					{
						pGetRadioModeResponse.NewRadioEnabled = false;
					}
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}	

		/// <summary>
		/// Summary : SetBeaconAdvertisement()
		/// </summary>
		public CTOTR64ActionResult SetBeaconAdvertisement(
			[In, MarshalAs(UnmanagedType.U1)] bool bNewBeaconAdvertisementEnabled)
		{
			// The same direct mapping applies as in SetRadioMode: true goes out as the lowercase
			// true constant.
			bool bResult = true;
			CTOTR64ActionResult hr = null;
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			
			try
			{
				inargs = new System.Collections.Specialized.StringCollection();
				inargs.Insert(0, ConstCWLANConfiguration.strNewBeaconAdvertisementEnabled);

				inargvalues = new System.Collections.Specialized.StringCollection();

				// convert boolean value to string value.
				if (bResult == bNewBeaconAdvertisementEnabled)
				{
					inargvalues.Insert(0, ConstCWLANConfiguration.strTrueSmallLetter);
				}
				else
				{
					inargvalues.Insert(0, ConstCWLANConfiguration.strFalseSmallLetter);
				}

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetBeaconAdvertisement,
					inargs, 
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());			
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}		

		/// <summary>
		/// Summary : GetBeaconAdvertisement()
		/// </summary>
		public CTOTR64ActionResult GetBeaconAdvertisement(
			[In, Out] ref GetBeaconAdvertisementResponse pGetBeaconAdvertisementResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				inargs.Insert(0, ConstCWLANConfiguration.strNewBeaconAdvertisementEnabled);
				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetBeaconAdvertisement,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					// Same parsing rule as GetRadioMode: only the exact lowercase false constant
					// gives false.
					pGetBeaconAdvertisementResponse = new GetBeaconAdvertisementResponse();

					// convert tring to bool 
					if (false == outargvalues[0].Equals(ConstCWLANConfiguration.strFalseSmallLetter))
					{
						pGetBeaconAdvertisementResponse.NewBeaconAdvertisementEnabled = true;
					}
					else
					{
						pGetBeaconAdvertisementResponse.NewBeaconAdvertisementEnabled = false;
					}
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}		

		/// <summary>
		/// Summary : SetAutoRateFallBackMode()
		/// </summary>
		public CTOTR64ActionResult SetAutoRateFallBackMode(
			[In, MarshalAs(UnmanagedType.U1)] bool bNewAutoRateFallBackEnabled)
		{
			bool bResult = true;
			CTOTR64ActionResult hr = null;
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			
			try
			{
				inargs = new System.Collections.Specialized.StringCollection();
				inargs.Insert(0, ConstCWLANConfiguration.strNewAutoRateFallBackEnabled);

				inargvalues = new System.Collections.Specialized.StringCollection();

				// convert boolean value to string value.
				if (bResult == bNewAutoRateFallBackEnabled)
				{
					inargvalues.Insert(0, ConstCWLANConfiguration.strFalseSmallLetter);
				}
				else
				{
					inargvalues.Insert(0, ConstCWLANConfiguration.strTrueSmallLetter);
				}

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetAutoRateFallBackMode,
					inargs, 
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());			
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}			

		/// <summary>
		/// Summary : GetAutoRateFallBackMode()
		/// </summary>
		public CTOTR64ActionResult GetAutoRateFallBackMode(
			[In, Out] ref GetAutoRateFallBackModeResponse pGetAutoRateFallBackModeResponse )
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				inargs.Insert(0, ConstCWLANConfiguration.strNewAutoRateFallBackEnabled);
				
				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetAutoRateFallBackMode,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetAutoRateFallBackModeResponse = new GetAutoRateFallBackModeResponse();

					// convert tring to bool 
					if (0 == string.Compare(outargvalues[0],ConstCWLANConfiguration.strFalseSmallLetter))
					{
						pGetAutoRateFallBackModeResponse.NewAutoRateFallBackEnabled = true;
					}
					else
					{
						pGetAutoRateFallBackModeResponse.NewAutoRateFallBackEnabled = false;
					}
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}		
		
		/// <summary>
		/// Summary : GetInfoEx()
		/// </summary>
		public CTOTR64ActionResult GetInfoEx(
			[In, Out] ref GetInfoExResponse pGetInfoExResponse)
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// Indices 0 to 16 match GetInfo exactly, and 17 to 19 add the passphrase limits.
				// The name list and the reads after the call must stay in step index by index.
				inargs.Insert(0, ConstCWLANConfiguration.strNewEnable);    
				inargs.Insert(1, ConstCWLANConfiguration.strNewStatus);   
				inargs.Insert(2, ConstCWLANConfiguration.strNewMaxBitRate);
				inargs.Insert(3, ConstCWLANConfiguration.strNewChannel);
				inargs.Insert(4, ConstCWLANConfiguration.strNewSSID);
				inargs.Insert(5, ConstCWLANConfiguration.strNewBeaconType);
				inargs.Insert(6, ConstCWLANConfiguration.strNewMACAddressControlEnabled);
				inargs.Insert(7, ConstCWLANConfiguration.strNewStandard);
				inargs.Insert(8, ConstCWLANConfiguration.strNewBSSID);
				inargs.Insert(9, ConstCWLANConfiguration.strNewBasicEncryptionModes);
				inargs.Insert(10, ConstCWLANConfiguration.strNewBasicAuthenticationMode);
				inargs.Insert(11, ConstCWLANConfiguration.strNewMaxCharsSSID);
				inargs.Insert(12, ConstCWLANConfiguration.strNewMinCharsSSID);
				inargs.Insert(13, ConstCWLANConfiguration.strNewAllowedCharsSSID);
				inargs.Insert(14, ConstCWLANConfiguration.strNewMinCharsPSK);
				inargs.Insert(15, ConstCWLANConfiguration.strNewMaxCharsPSK);
				inargs.Insert(16, ConstCWLANConfiguration.strNewAllowedCharsPSK);
				inargs.Insert(17, ConstCWLANConfiguration.strNewMinCharsKeyPassphrase);
				inargs.Insert(18, ConstCWLANConfiguration.strNewMaxCharsKeyPassphrase);
				inargs.Insert(19, ConstCWLANConfiguration.strNewAllowedCharsKeyPassphrase);


				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetInfoEx,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetInfoExResponse = new GetInfoExResponse();

					// convert tring to bool 
					if (false == outargvalues[0].Equals(ConstCWLANConfiguration.strFalseSmallLetter))
					{
						pGetInfoExResponse.NewEnable = true;
					}
					else
					{
						pGetInfoExResponse.NewEnable = false;
					}

					pGetInfoExResponse.NewStatus = outargvalues[1];
					pGetInfoExResponse.NewMaxBitRate = outargvalues[2];
					pGetInfoExResponse.NewChannel  = System.Convert.ToUInt16(outargvalues[3]);
					pGetInfoExResponse.NewSSID = outargvalues[4];
					pGetInfoExResponse.NewBeaconType = outargvalues[5];

					// convert tring to bool 
					if (false == outargvalues[6].Equals(ConstCWLANConfiguration.strFalseSmallLetter))
					{
						pGetInfoExResponse.NewMACAddressControlEnabled = true;
					}
					else
					{
						pGetInfoExResponse.NewMACAddressControlEnabled = false;
					}
					
					pGetInfoExResponse.NewStandard = outargvalues[7];
					pGetInfoExResponse.NewBSSID = outargvalues[8];
					pGetInfoExResponse.NewBasicEncryptionModes = outargvalues[9];
					pGetInfoExResponse.NewBasicAuthenticationMode = outargvalues[10];
					pGetInfoExResponse.NewMaxCharsSSID = System.Convert.ToUInt16(outargvalues[11]);
					pGetInfoExResponse.NewMinCharsSSID = System.Convert.ToUInt16(outargvalues[12]);
					pGetInfoExResponse.NewAllowedCharsSSID = outargvalues[13];
					pGetInfoExResponse.NewMinCharsPSK = System.Convert.ToUInt16(outargvalues[14]);
					pGetInfoExResponse.NewMaxCharsPSK = System.Convert.ToUInt16(outargvalues[15]);
					pGetInfoExResponse.NewAllowedCharsPSK = outargvalues[16];
					// The passphrase limits have the same UInt16 range as the SSID and PSK limits.
					// An empty or out-of-range reply ends the call as a client-exception result,
					// with the earlier fields already copied.
					pGetInfoExResponse.NewMinCharsKeyPassphrase = System.Convert.ToUInt16(outargvalues[17]);
					pGetInfoExResponse.NewMaxCharsKeyPassphrase = System.Convert.ToUInt16(outargvalues[18]);
					pGetInfoExResponse.NewAllowedCharsKeyPassphrase = outargvalues[19];
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}		

		/// <summary>
		/// Summary : SetMACAddressControllEnabled()
		/// </summary>
		/// <param name="NewEnable">Should be true to enable MAC address control.</param>
		public CTOTR64ActionResult SetMACAddressControllEnabled(
			[In, MarshalAs(UnmanagedType.U1)] bool NewEnable)
		{
			bool bResult = true;
			CTOTR64ActionResult hr = null;
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection inargvalues;
			
			try
			{
				inargs = new System.Collections.Specialized.StringCollection();
				// This uses the strNewMACAddressControllEnabled name constant, which is a separate
				// constant from strNewMACAddressControlEnabled used by SetConfig and GetInfo.
				inargs.Insert(0, ConstCWLANConfiguration.strNewMACAddressControllEnabled);

				inargvalues = new System.Collections.Specialized.StringCollection();

				// convert boolean value to string value.
				if (bResult == NewEnable)
				{
					inargvalues.Insert(0, ConstCWLANConfiguration.strTrueSmallLetter);
				}
				else
				{
					inargvalues.Insert(0, ConstCWLANConfiguration.strFalseSmallLetter);
				}

				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_SetMACAddressControllEnabled,
					inargs, 
					inargvalues,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection());			
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}			

		/// <summary>
		/// Summary : GetMACAddressControllEnabled()
		/// </summary>
		public CTOTR64ActionResult GetMACAddressControllEnabled(
			[In, Out] ref GetMACAddressControllEnabledResponse pGetMACAddressControllEnabledResponse)
		{
			bool bResult = true;
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				inargs.Insert(0, ConstCWLANConfiguration.strNewMACAddressControllEnabled);

				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();
				
				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetMACAddressControllEnabled,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetMACAddressControllEnabledResponse = new GetMACAddressControllEnabledResponse();

					// bResult is always true, so any reply except the exact lowercase false
					// constant gives true.
					bool bNewMACAddressControllEnabled;
					// convert tring to bool 
					if (bResult != outargvalues[0].Equals(ConstCWLANConfiguration.strFalseSmallLetter))
					{
						bNewMACAddressControllEnabled = true;
					}
					else
					{
						bNewMACAddressControllEnabled = false;
					}

					pGetMACAddressControllEnabledResponse.NewMACAddressControllEnabled = bNewMACAddressControllEnabled;
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}		

		/// <summary>
		/// Summary : GetChannelsInUse()
		/// </summary>
		public CTOTR64ActionResult GetChannelsInUse(
			[In, Out] ref GetChannelsInUseResponse pGetChannelsInUseResponse)
		{
			System.Collections.Specialized.StringCollection inargs;
			System.Collections.Specialized.StringCollection outargvalues;
			CTOTR64ActionResult hr = null;
			
			try
			{
				// create in arguments
				inargs = new System.Collections.Specialized.StringCollection();
				// The reply is kept as one raw string and is not split into channel numbers.
				inargs.Insert(0, ConstCWLANConfiguration.strNewChannelsInUse);

				// create out arguments
				outargvalues = new System.Collections.Specialized.StringCollection();
				
				// method invoke
				hr = this.httpsoapproxy.InvokeSOAPMessage(
					this.pstrControlURL,
					this.pstrServiceType,
					ConstCWLANConfiguration.method_GetChannelsInUse,
					new System.Collections.Specialized.StringCollection(),
					new System.Collections.Specialized.StringCollection(),
					inargs,
					outargvalues);

				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == hr.eResult)
				{
					pGetChannelsInUseResponse = new GetChannelsInUseResponse();
					pGetChannelsInUseResponse.strNewChannelsInUse = outargvalues[0];
				}
			}
			catch (System.Exception e)
			{
				hr = new CTOTR64ActionResult();
				hr.eResult             = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				hr.strSOAPFaultstring  = e.ToString();
			}
			return hr;
		}	
		
 
		/// <summary>
		/// 呼び出された Dispose です。
		/// </summary>
		/// <param name="disposing">マネージ メモリか否か。</param>
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// マネージ コードの実行
			if(disposing)
			{
				// base.Dispose(true) sits in finally, so it runs even if UnmanagedResourceDel
				// throws, and it always runs after the local cleanup.
				try
				{
					UnmanagedResourceDel();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else				
			{
				// マネージ リソースを解放。
				base.Dispose(false);
			}
		}
		
	}
}
