/*
 * Wraps the actions of a WAN PPP connection service as typed C# methods. Each action method sends
 * one SOAP action through the httpsoapproxy inherited from CDeviceService, addressed by the
 * control URL and service type stored by the constructor. Setters build two parallel collections,
 * one of argument names and one of string values. Getters list the expected output argument names,
 * pass an empty collection that the call fills, then read it back by position and convert the
 * strings into a new response object handed back through a ref parameter, but only when eResult is
 * ACTIONRESULT_OK. Every action method catches any exception and returns it as a result marked
 * ACTIONRESULT_CLIENTEXCEPTION, so callers test eResult instead of catching.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;

namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
	public sealed partial class CWANPPPConnection : CDeviceService
	{
		/// <summary>
		/// Keeps the service type and control URL that every action method passes to
		/// InvokeSOAPMessage. The proxy goes to the base constructor and is reached afterwards
		/// through httpsoapproxy.
		/// </summary>
		public CWANPPPConnection( string pstrServiceType, string pstrControlURL, CHTTPSOAPWebProxy phttpsoapproxy ) : base ( phttpsoapproxy ) 
		{
			// InitOk becomes true only as the last statement of the try, so the finally block can
			// tell whether the constructor body ran to the end.
			bool InitOk = false;

			try
			{
				this.pstrServiceType = pstrServiceType;
				this.pstrControlURL = pstrControlURL;
				InitOk = true;
			}
			finally
			{
				// If anything in the try threw, the base is disposed before the exception leaves
				// the constructor, so the half-built object does not keep what the base
				// constructor set up. On success nothing is disposed.
				if ( false == InitOk )
				{
					base.Dispose( true );
				}
			}
		}

		/// <summary>
		/// Called only from Dispose(true), and always before base.Dispose(true), so anything this
		/// class owns is released while the base's resources are still live.
		/// </summary>
		private void ReleaseResources()
		{
		}

		/// <summary>
		/// Sends the enable flag as the single input argument, written as the class's own true or
		/// false value string. It returns the proxy's result unchanged, or a client-exception
		/// result if anything throws.
		/// </summary>
		public CTOTR64ActionResult SetEnable( [In,MarshalAs(UnmanagedType.U1)]  bool bNewEnable )
		{
			// bTrue is only used in the comparison below, which has the same effect as testing
			// bNewEnable directly.
			bool bTrue = true;
			StringCollection input = null;
			StringCollection inputValue = null;
			CTOTR64ActionResult actionresult = null;
			CTOTR64ActionResult retVal;

			try
			{
				// Names and values are parallel lists: index 0 of input names the argument whose
				// value is at index 0 of inputValue. Every setter in this class keeps this
				// pairing.
				input = new StringCollection();
				input.Insert( 0, m_param_name_sNewEnable );
				inputValue = new StringCollection();

				// true picks m_param_value_sTrue and false picks m_param_value_sFalse. These are
				// the same constants the getters compare against when they parse booleans.
				if ( bTrue == bNewEnable )
				{
					inputValue.Insert( 0, m_param_value_sTrue );
				}
				else
				{
					inputValue.Insert( 0, m_param_value_sFalse );
				}

				// Across this class the arguments are, in order: control URL, service type, action
				// name, input names, input values, output names, output values. The two empty
				// collections here mean no output arguments are read back.
				actionresult = this.httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL, 
													this.pstrServiceType, 
													m_actname_sSetEnable,
													input,
													inputValue,
													new StringCollection(),
													new StringCollection() );
			
			}
			catch ( Exception ex )
			{
				// Any exception, whether thrown while building the collections or by the proxy
				// call, becomes a new result with ACTIONRESULT_CLIENTEXCEPTION. The exception's
				// full ToString text (type, message and stack trace) goes into strSOAPFaultstring,
				// and the method returns at once.
				actionresult = new CTOTR64ActionResult();

				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = ex.ToString();

				return ( actionresult );
			}


			// Reached only when nothing threw. The proxy's result is returned whatever its
			// eResult, so a SOAP fault reported by the device reaches the caller unchanged.
			retVal = actionresult;

			return ( retVal );
		}

		/// <summary>
		/// Fetches all 29 connection properties in one GetInfo call and converts them into a new
		/// CInfo. Booleans use the false-string rule and the numeric fields are parsed as UInt32 or
		/// UInt16.
		/// </summary>
		public CTOTR64ActionResult GetInfo( [In,Out] ref CInfo cInfo )
		{
			CTOTR64ActionResult actionresult = null;
			// Although named input, this collection is passed last, in the output-values position,
			// so after the call input[i] holds the value for the name at outResult[i].
			StringCollection input = new StringCollection();
			StringCollection outResult;
			CTOTR64ActionResult retVal;
					
			try
			{
                // The Insert order fixes the indices that are read back from input further down. A
                // new name must be appended at index 29 and read at that same index, or every
                // later field shifts.
                outResult = new StringCollection();

				outResult.Insert( 0, m_param_name_sNewEnable );
				outResult.Insert( 1, m_param_name_sNewConnectionType );
				outResult.Insert( 2, m_param_name_sNewPossibleConnectionTypes );
				outResult.Insert( 3, m_param_name_sNewConnectionStatus );
				outResult.Insert( 4, m_param_name_sNewName );
				outResult.Insert( 5, m_param_name_sNewUptime );
				outResult.Insert( 6, m_param_name_sNewUpstreamMaxBitRate );
				outResult.Insert( 7, m_param_name_sNewDownstreamMaxBitRate );
				outResult.Insert( 8, m_param_name_sNewLastConnectionError );
				outResult.Insert( 9, m_param_name_sNewLastAuthErrorInfo );
				outResult.Insert( 10, m_param_name_sNewConnectionTrigger );
				outResult.Insert( 11, m_param_name_sNewRSIPAvailable );
				outResult.Insert( 12, m_param_name_sNewNATEnabled );				
				outResult.Insert( 13, m_param_name_sNewUserName );
				outResult.Insert( 14, m_param_name_sNewExternalIPAddress );
				outResult.Insert( 15, m_param_name_sNewMACAddress );
				outResult.Insert( 16, m_param_name_sNewDNSEnabled );
				outResult.Insert( 17, m_param_name_sNewDNSOverrideAllowed );
				outResult.Insert( 18, m_param_name_sNewDNSServers );
				outResult.Insert( 19, m_param_name_sNewTransportType );
				outResult.Insert( 20, m_param_name_sNewPPPoEACName );
				outResult.Insert( 21, m_param_name_sNewPPPoEServiceName );
				outResult.Insert( 22, m_param_name_sNewRouteProtocolRx );
				outResult.Insert( 23, m_param_name_sNewMaxCharsUsername );
				outResult.Insert( 24, m_param_name_sNewMinCharsUsername );
				outResult.Insert( 25, m_param_name_sNewAllowedCharsUsername );
				outResult.Insert( 26, m_param_name_sNewMinCharsPassword );
				outResult.Insert( 27, m_param_name_sNewMaxCharsPassword );
				outResult.Insert( 28, m_param_name_sNewAllowedCharsPassword );

                // Both input collections are empty because GetInfo takes no arguments. outResult
                // supplies the output names and input receives their values.
                actionresult = httpsoapproxy.InvokeSOAPMessage(this.pstrControlURL, this.pstrServiceType, m_actname_sGetInfo, new StringCollection(), new StringCollection(), outResult, input);

				// If the result is anything other than OK, cInfo is left exactly as the caller
				// passed it, and the result is returned for the caller to inspect.
				if (CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionresult.eResult )
				{
					// Because cInfo is a ref parameter, the caller's variable points at the new
					// object at once. If a conversion below throws, the caller keeps a partly
					// filled CInfo while the returned result reports a client exception.
					cInfo = new CInfo();

					// Boolean rule used throughout this class: only a string exactly equal to
					// m_param_value_sFalse, under case-sensitive ordinal comparison, gives false,
					// and any other value gives true. A null element would make Equals throw a
					// NullReferenceException, which the catch reports as a client exception.
					if ( false == input[0].Equals( m_param_value_sFalse ) )
					{
						cInfo.NewEnable =  true;
					}
					else
					{
						cInfo.NewEnable =  false;
					}

					cInfo.NewConnectionType = input[1];
					cInfo.NewPossibleConnectionTypes = input[2];
					cInfo.NewConnectionStatus = input[3];
					cInfo.NewName = input[4];
					// Convert.ToUInt32 parses decimal text with the current culture, so "3600"
					// gives 3600. A null string gives 0, non-numeric text throws FormatException,
					// and a negative value or anything above 4294967295 throws OverflowException,
					// which the catch turns into a client-exception result.
					cInfo.NewUptime = Convert.ToUInt32( input[5] );
					cInfo.NewUpstreamMaxBitRate = Convert.ToUInt32( input[6] );
					cInfo.NewDownstreamMaxBitRate = Convert.ToUInt32( input[7] );
					cInfo.NewLastConnectionError = input[8];
					cInfo.NewLastAuthErrorInfo  = input[9];
					cInfo.NewConnectionTrigger = input[10];

					// Same false-string rule as the enable flag, applied to index 11.
					if ( false == input[11].Equals( m_param_value_sFalse ) )
					{
						cInfo.NewRSIPAvailable = true;
					}
					else
					{
						cInfo.NewRSIPAvailable = false;
					}

					// Same rule for index 12; the NAT flag is true unless the device sent exactly
					// the false value string.
					if ( false == input[12].Equals( m_param_value_sFalse ) )
					{
						cInfo.NewNATEnabled = true;
					}
					else
					{
						cInfo.NewNATEnabled = false;
					}
	
					cInfo.NewUserName = input[13];
					cInfo.NewExternalIPAddress = input[14];
					cInfo.NewMACAddress = input[15];

					// Same rule for the DNS flag at index 16.
					if ( false == input[16].Equals( m_param_value_sFalse ) )
					{
						cInfo.NewDNSEnabled = true;
					}
					else
					{
						cInfo.NewDNSEnabled = false;
					}

					// Same rule for index 17.
					if ( false == input[17].Equals( m_param_value_sFalse ) )
					{
						cInfo.NewDNSOverrideAllowed = true;
					}
					else
					{
						cInfo.NewDNSOverrideAllowed = false;
					}

					cInfo.NewDNSServers = input[18];
					cInfo.NewTransportType = input[19];
					cInfo.NewPPPoEACName = input[20];
					cInfo.NewPPPoEServiceName = input[21];
					cInfo.NewRouteProtocolRx = input[22];
					// The four character-limit fields are parsed with Convert.ToUInt16, which
					// accepts 0 to 65535. For example, "70000" throws OverflowException and the
					// whole call is reported as a client exception, even though earlier fields are
					// already set.
					cInfo.NewMaxCharsUsername = Convert.ToUInt16( input[23] );
					cInfo.NewMinCharsUsername = Convert.ToUInt16( input[24] );
					cInfo.NewAllowedCharsUsername = input[25];
					cInfo.NewMinCharsPassword = Convert.ToUInt16( input[26] );
					cInfo.NewMaxCharsPassword = Convert.ToUInt16( input[27] );
					cInfo.NewAllowedCharsPassword = input[28];
				}
			}
			catch ( Exception ex )
			{
				actionresult = new CTOTR64ActionResult();
				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = ex.ToString();

				return ( actionresult );
			}

			retVal = actionresult;
			return ( retVal );
		}

		/// <summary>
		/// Sends the action with no input or output arguments, so all four collections are empty.
		/// Only the returned result shows whether the device accepted it.
		/// </summary>
		public CTOTR64ActionResult RequestConnection()
		{
			CTOTR64ActionResult actionresult = null;
			CTOTR64ActionResult retVal;

			try
			{
				actionresult = this.httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
										this.pstrServiceType,
										m_actname_sRequestConnection,
										new StringCollection(),
										new StringCollection(),
										new StringCollection(),
										new StringCollection() );
			}
			catch ( Exception ex  )
			{
				actionresult = new CTOTR64ActionResult();

				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = ex.ToString();

				return ( actionresult );
			}

			retVal = actionresult;

			return ( retVal );
		}

		/// <summary>
		/// Same shape as RequestConnection: no arguments in either direction, and the result comes
		/// back unchanged unless an exception is caught.
		/// </summary>
		public CTOTR64ActionResult ForceTermination()
		{
			CTOTR64ActionResult actionresult = null;
			CTOTR64ActionResult retVal;

			try
			{

				actionresult = this.httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
								this.pstrServiceType,
								m_actname_sForceTermination,
								new StringCollection(),
								new StringCollection(),
								new StringCollection(),
								new StringCollection() );
			}
			catch ( Exception ex  )
			{
				actionresult = new CTOTR64ActionResult();

				actionresult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionresult.strSOAPFaultstring = ex.ToString();

				return ( actionresult );

			}

			retVal = actionresult;

			return ( retVal );
		}

		/// <summary>
		/// The connection type string goes out unchanged as the single input value. Nothing is
		/// checked locally, so an unsupported value is rejected, if at all, by the device through
		/// the returned result.
		/// </summary>
		public CTOTR64ActionResult SetConnectionType( [In]  string strNewBeaconType )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection input = null;
			StringCollection inputValue= null;
			CTOTR64ActionResult retVal;

			try
			{
				input = new StringCollection();
				input.Insert( 0, m_param_name_sNewConnectionType );
				inputValue = new StringCollection();
				inputValue.Insert( 0, strNewBeaconType );

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
															this.pstrServiceType,
															m_actname_sSetConnectionType,
															input,
															inputValue,
															new StringCollection(),
															new StringCollection() );
			
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;
			return ( retVal );
		}

		/// <summary>
		/// Requests two output arguments. Their values come back into outResult at index 0 and
		/// index 1, in the order the names are inserted into output.
		/// </summary>
		public CTOTR64ActionResult GetConnectionTypeInfo( [In,Out]  ref GetConnectionTypeInfoResponse pGetConnectionTypeInfoResponse )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection output = null;
			StringCollection outResult = null;
			CTOTR64ActionResult retVal;

			try
			{
				output = new StringCollection();
				output.Insert( 0, m_param_name_sNewConnectionType );
				output.Insert(1,m_param_name_sNewPossibleConnectionTypes );
				outResult = new StringCollection();

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																m_actname_sGetConnectionTypeInfo,
																new StringCollection(),
																new StringCollection(),
																output,
																outResult );

				// Only an OK result replaces the caller's response object. Both values are copied
				// as raw strings without parsing.
				if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
				{
					pGetConnectionTypeInfoResponse = new GetConnectionTypeInfoResponse();

					pGetConnectionTypeInfoResponse.NewConnectionType = outResult[0];
					pGetConnectionTypeInfoResponse.NewPossibleConnectionTypes = outResult[1];
				}
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;
			return ( retVal );
		}

		/// <summary>
		/// Reads three status values. The uptime string at index 2 is the only one converted to a
		/// number.
		/// </summary>
		public CTOTR64ActionResult GetStatusInfo( [In,Out] ref CStatusInfo cStatusInfo )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection output = null;
			StringCollection outResult = null;
			CTOTR64ActionResult retVal;

			try
			{
				output = new StringCollection();
				output.Insert( 0, m_param_name_sNewConnectionStatus );
				output.Insert(1, m_param_name_sNewLastConnectionError );
				output.Insert(2, m_param_name_sNewUptime );
				outResult = new StringCollection();

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sGetStatusInfo,
																new StringCollection(),
																new StringCollection(),
																output,
																outResult );

				if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
				{
					cStatusInfo = new CStatusInfo();

					cStatusInfo.NewConnectionStatus = outResult[0];
					cStatusInfo.NewLastConnectionError = outResult[1];
					// For example, "86400" becomes 86400. Text that is not numeric or does not fit
					// a UInt32 throws, and the catch turns that into a client-exception result
					// after cStatusInfo has already been replaced.
					UInt32 tmpUptime = Convert.ToUInt32( outResult[2]);
					cStatusInfo.NewUpTime = tmpUptime;
				}
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return( actionResult );
			}

			retVal = actionResult;
			return ( retVal );
		}

		/// <summary>
		/// Reads the upstream rate at index 0 and the downstream rate at index 1, both parsed as
		/// UInt32 under the same overflow and format rules as the other numeric fields.
		/// </summary>
		public CTOTR64ActionResult GetLinkLayerMaxBitRates( [In,Out]  ref GetLinkLayerMaxBitRatesResponse pGetLinkLayerMaxBitRatesResponse )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection output = null;
			StringCollection outResult = null;
			CTOTR64ActionResult retVal;

			try
			{
				output = new StringCollection();
				output.Insert(0,m_param_name_sNewUpstreamMaxBitRate );
				output.Insert(1,m_param_name_sNewDownstreamMaxBitRate );
				outResult = new StringCollection();

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sGetLinkLayerMaxBitRates,
																new StringCollection(),
																new StringCollection(),
																output,
																outResult );

				if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
				{
					pGetLinkLayerMaxBitRatesResponse = new GetLinkLayerMaxBitRatesResponse();

					UInt32 tmpUpstreamMaxBitRate = Convert.ToUInt32( outResult[0] );
					pGetLinkLayerMaxBitRatesResponse.NewUpstreamMaxBitRate = tmpUpstreamMaxBitRate;

					UInt32 tmpDownstreamMaxBitRate = Convert.ToUInt32( outResult[1] );
					pGetLinkLayerMaxBitRatesResponse.NewDownstreamMaxBitRate = tmpDownstreamMaxBitRate;
				}
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return( actionResult );
			}

			retVal = actionResult;
			return ( retVal );
		}

		/// <summary>
		/// Reads two flags. Each is true unless the returned string equals m_param_value_sFalse
		/// exactly.
		/// </summary>
		public CTOTR64ActionResult GetNATRSIPStatus( [In,Out] ref GetNATRSIPStatusResponse pGetNATRSIPStatusResponse )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection output = null;
			StringCollection outResult = null;
			CTOTR64ActionResult retVal;
			

			try
			{
				output = new StringCollection();
				output.Insert(0, m_param_name_sNewRSIPAvailavle );
				output.Insert(1, m_param_name_sNewNATEnabled );
				outResult = new StringCollection();

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sGetNATRSIPStatus,
																new StringCollection(),
																new StringCollection(),
																output,
																outResult );

				if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
				{
					pGetNATRSIPStatusResponse = new GetNATRSIPStatusResponse();

					bool bTrue = true;

					// bTrue != Equals(...) is true exactly when the value differs from the false
					// string, so this follows the same rule as the == false tests elsewhere.
					if ( bTrue != outResult[0].Equals( m_param_value_sFalse ) )
					{
						pGetNATRSIPStatusResponse.NewRSIPAvailavle = true;
					}
					else
					{
						pGetNATRSIPStatusResponse.NewRSIPAvailavle = false;
					}

					if ( false == outResult[1].Equals( m_param_value_sFalse ) )
					{
						pGetNATRSIPStatusResponse.NewNATEnabled = true;
					}
					else
					{
						pGetNATRSIPStatusResponse.NewNATEnabled = false;
					}
				}
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;

			return ( retVal );
		}

		/// <summary>
		/// Sends the user name string unchanged as the single input argument.
		/// </summary>
		public CTOTR64ActionResult SetUserName( [In]  string strNewUsername )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection input = null;
			StringCollection  inputValue = null;
			CTOTR64ActionResult retVal;
			
			try
			{
				input = new StringCollection();
				input.Insert( 0, m_param_name_sNewUserName );
				inputValue = new StringCollection();
				inputValue.Insert( 0, strNewUsername );

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sSetUserName,
																input,
																inputValue,
																new StringCollection(),
																new StringCollection() );
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;

			return ( retVal );
		}

		/// <summary>
		/// Reads one output value and stores it unchanged as NewUserName when the result is OK.
		/// </summary>
		public CTOTR64ActionResult GetUserName( [In,Out] ref GetUserNameResponse pGetUserNameResponse )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection output = null;
			StringCollection outResult = null;
			CTOTR64ActionResult retVal;

			try
			{
				
				output = new StringCollection();
				output.Insert(0, m_param_name_sNewUserName );
				outResult = new StringCollection();

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sGetUserName,
																new StringCollection(),
																new StringCollection(),
																output,
																outResult );

				if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
				{
					pGetUserNameResponse = new GetUserNameResponse();


					pGetUserNameResponse.NewUserName = outResult[0];
				}
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;

			return ( retVal );
		}

		/// <summary>
		/// Passes the password string as given, as the value of the single input argument. Nothing
		/// is changed or checked before the call.
		/// </summary>
		public CTOTR64ActionResult SetPassword( [In]  string strNewPassword )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection input = null;
			StringCollection inputValue = null;
			CTOTR64ActionResult retVal;

			try
			{
				input = new StringCollection();
				input.Insert( 0, m_param_name_sNewPassword );
				inputValue = new StringCollection();
				inputValue.Insert( 0, strNewPassword );

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sSetPassword,
																input,
																inputValue,
																new StringCollection(),
																new StringCollection() );
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal =actionResult;

			return ( retVal );
		}

		/// <summary>
		/// Requests one output value and copies it as a string into NewUserNamePwdHash only when
		/// the result is OK.
		/// </summary>
		public CTOTR64ActionResult X_GetUserNamePwdHash( [In,Out] ref X_GetUserNamePwdHashResponse pX_GetUserNamePwdHashResponse )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection output = null;
			StringCollection outResult = null;
			CTOTR64ActionResult retVal;

			try
			{
				output = new StringCollection();
				output.Insert(0, m_param_name_sNewUserNamePwdHash );
				outResult = new StringCollection();

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sGetNewUserNamePwdHash,
																new StringCollection(),
																new StringCollection(),
																output,
																outResult );

				if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
				{
					pX_GetUserNamePwdHashResponse = new X_GetUserNamePwdHashResponse();

					pX_GetUserNamePwdHashResponse.NewUserNamePwdHash = outResult[0];
				}
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;
			return ( retVal );
		}

		/// <summary>
		/// Sends the trigger string unchanged as the single input argument.
		/// </summary>
		public CTOTR64ActionResult SetConnectionTrigger( [In]  string strNewConnectionTrigger )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection input = null;
			StringCollection inputValue = null;
			CTOTR64ActionResult retVal;

			try
			{
				input = new StringCollection();
				input.Insert( 0, m_param_name_sNewConnectionTrigger );
				inputValue = new StringCollection();
				inputValue.Insert( 0, strNewConnectionTrigger);

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sSetConnectionTrigger,
																input,
																inputValue,
																new StringCollection(),
																new StringCollection() );
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;

			return ( retVal );
		}

		/// <summary>
		/// Reads the number of port mapping entries as one output value.
		/// </summary>
		public CTOTR64ActionResult GetPortMappingNumberOfEntries( [In,Out]  ref GetPortMappingNumberOfEntriesResponse pGetPortMappingNumberOfEntriesResponse )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection output = null;
			StringCollection outResult = null;
			CTOTR64ActionResult retVal;

			try
			{
				output = new StringCollection();
				output.Insert( 0, m_param_name_sNewPortMappingNumberOfEntries );
				outResult = new StringCollection();

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sGetPortMappingNumberOfEntries,
																new StringCollection(),
																new StringCollection(),
																output,
																outResult );

				if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
				{
					pGetPortMappingNumberOfEntriesResponse = new GetPortMappingNumberOfEntriesResponse();

					// The count is parsed with Convert.ToUInt16 and then widened to UInt32. Values
					// from 0 to 65535 pass through unchanged, and anything larger throws
					// OverflowException, which is reported as a client exception.
					UInt32 tmpPortMappingNumberOfEntries = Convert.ToUInt16( outResult[0] );
					pGetPortMappingNumberOfEntriesResponse.NewPortMappingNumberOfEntries = tmpPortMappingNumberOfEntries;	
				}
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;

			return ( retVal );
		}

		/// <summary>
		/// Asks for the port mapping at the given index and reads eight values back, which are
		/// positioned by the names inserted into outResult.
		/// </summary>
		public CTOTR64ActionResult GetGenericPortMappingEntry( [In]  UInt32 uiNewPortMappingIndex, [In,Out] ref GetGenericPortMappingEntryResponse pGetGenericPortMappingEntryResponse )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection input;
			StringCollection inputValue;
			StringCollection outResult;
			StringCollection outValue;
			CTOTR64ActionResult retVal;

			try
			{
				input = new StringCollection();
				input.Insert( 0, m_param_name_sNewPortMappingIndex );
				inputValue = new StringCollection();
				// Convert.ToString on a UInt32 gives plain decimal digits; for example, index 3 is
				// sent as "3".
				string strTmp = Convert.ToString( uiNewPortMappingIndex );
				inputValue.Insert( 0, strTmp );
				outResult = new StringCollection();
				outResult.Insert( 0, m_param_name_sNewRemoteHost );
				outResult.Insert( 1, m_param_name_sNewExternalPort );
				outResult.Insert( 2, m_param_name_sNewProtocol );
				outResult.Insert( 3, m_param_name_sNewInternalPort );
				outResult.Insert( 4, m_param_name_sNewInternalClient );
				outResult.Insert( 5, m_param_name_sNewEnabled );
				outResult.Insert( 6, m_param_name_sNewPortMappingDescription );
				outResult.Insert( 7, m_param_name_sNewLeaseDuration );
				outValue = new StringCollection();

				// Here outResult carries the output names and outValue receives the values, so
				// outValue[i] belongs to the name at outResult[i].
				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sGetGenericPortMappingEntry,
																input,
																inputValue,
																outResult,
																outValue );

				if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
				{
					pGetGenericPortMappingEntryResponse = new GetGenericPortMappingEntryResponse();

					pGetGenericPortMappingEntryResponse.NewRemoteHost = outValue[0];

					// Ports are parsed as UInt16, so a returned "8080" becomes 8080, while a value
					// above 65535 throws and is reported as a client exception.
					UInt16 tmpExternalPort = Convert.ToUInt16( outValue[1] );
					pGetGenericPortMappingEntryResponse.NewExternalPort = tmpExternalPort;

					pGetGenericPortMappingEntryResponse.NewProtocol = outValue[2];

					pGetGenericPortMappingEntryResponse.NewInternalPort = Convert.ToUInt16( outValue[3] );

					pGetGenericPortMappingEntryResponse.NewInternalClient = outValue[4];

					// The enabled flag follows the false-string rule: anything but exactly
					// m_param_value_sFalse reads as true.
					if ( false == outValue[5].Equals( m_param_value_sFalse ) )
					{
						pGetGenericPortMappingEntryResponse.NewEnabled = true;
					}
					else
					{
						pGetGenericPortMappingEntryResponse.NewEnabled = false;
					}

					pGetGenericPortMappingEntryResponse.NewPortMappingDescription = outValue[6];
					// The lease duration is parsed as UInt32. This and the other conversions
					// happen after the response object has already replaced the caller's
					// reference.
					UInt32 tmpValue = Convert.ToUInt32( outValue[7] );
					pGetGenericPortMappingEntryResponse.NewLeaseDuration = tmpValue;
				
				}
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;

			return ( retVal );
		}

		/// <summary>
		/// Looks up one mapping by remote host, external port and protocol, sent as three parallel
		/// name and value pairs, and reads five fields of the entry back.
		/// </summary>
		public CTOTR64ActionResult GetSpecificPortMappingEntry( [In]  string strNewRemoteHost, 
														[In]  UInt32 uiNewExternalPort, 
														[In]  string strNewProtocol, 
														[In,Out] ref CPortMappingEntry cNewCPortMappingEntry )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection input;
			StringCollection inputValue;
			StringCollection outResult;
			StringCollection outValue;
			CTOTR64ActionResult retVal;
			
			try
			{
				input = new StringCollection();
				input.Insert( 0, m_param_name_sNewRemoteHost );
				input.Insert( 1, m_param_name_sNewExternalPort );
				input.Insert( 2, m_param_name_sNewProtocol );

				inputValue = new StringCollection();
				inputValue.Insert( 0, strNewRemoteHost );

				// The external port is sent as decimal text; for example, 443 becomes "443".
				string strTmp = Convert.ToString( uiNewExternalPort );
				inputValue.Insert( 1, strTmp );
				inputValue.Insert( 2, strNewProtocol );
				
				outResult = new StringCollection();
				outResult.Insert(0, m_param_name_sNewInternalPort );
				outResult.Insert(1, m_param_name_sNewInternalClient );
				outResult.Insert(2, m_param_name_sNewEnabled );
				outResult.Insert(3, m_param_name_sNewPortMappingDescription );
				outResult.Insert(4, m_param_name_sNewLeaseDuration );
				outValue = new StringCollection();

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sGetSpecificPortMappingEntry,
																input,
																inputValue,
																outResult,
																outValue );

				if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
				{
					// The caller's entry is replaced only on OK. The internal port is parsed as
					// UInt16, the lease duration as UInt32, and the enabled flag by the
					// false-string rule.
					cNewCPortMappingEntry = new CPortMappingEntry();

					UInt16 tmpInternalPort = Convert.ToUInt16( outValue[0] );
					cNewCPortMappingEntry.NewInternalPort = tmpInternalPort;
					cNewCPortMappingEntry.NewInternalClient = outValue[1];

					if ( false == outValue[2].Equals( m_param_value_sFalse ) )
					{
						cNewCPortMappingEntry.NewEnabled = true;
					}
					else
					{
						cNewCPortMappingEntry.NewEnabled = false;
					}

					cNewCPortMappingEntry.NewPortMappingDescription = outValue[3];
					UInt32 tmpLeaseDuration = Convert.ToUInt32( outValue[4] );
					cNewCPortMappingEntry.NewLeaseDuration = tmpLeaseDuration;
				}
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;
			return( retVal );
		}

		/// <summary>
		/// Sends eight input arguments: the three key values plus five fields taken from
		/// cNewCPortMappingEntry. If the entry is null, reading its fields throws a
		/// NullReferenceException, which comes back as a client-exception result without any SOAP
		/// call.
		/// </summary>
		public CTOTR64ActionResult AddPortMapping( [In]  string strNewRemoteHost, 
										[In]  UInt32 uiNewExternalPort, 
										[In]  string strNewProtocol, 
										[In]  CPortMappingEntry cNewCPortMappingEntry )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection input;
			StringCollection inputValue;
			CTOTR64ActionResult retVal;

			try
			{
				input = new StringCollection();
				input.Insert( 0, m_param_name_sNewRemoteHost );
				input.Insert( 1, m_param_name_sNewExternalPort );
				input.Insert( 2, m_param_name_sNewProtocol );
				input.Insert( 3, m_param_name_sNewInternalPort );
				input.Insert( 4, m_param_name_sNewInternalClient );
				input.Insert( 5, m_param_name_sNewEnabled );
				input.Insert( 6, m_param_name_sNewPortMappingDescription );
				input.Insert( 7, m_param_name_sNewLeaseDuration );

				inputValue = new StringCollection();
				inputValue.Insert( 0, strNewRemoteHost );
				// Numbers are written as decimal strings; for example, external port 8080 becomes
				// "8080" and a lease duration of 0 becomes "0".
				inputValue.Insert( 1, Convert.ToString( uiNewExternalPort ) );
				inputValue.Insert( 2, strNewProtocol );
				inputValue.Insert( 3, Convert.ToString( cNewCPortMappingEntry.NewInternalPort ) );
				inputValue.Insert( 4, cNewCPortMappingEntry.NewInternalClient );

				// Written with the same true and false constants that GetGenericPortMappingEntry
				// and GetSpecificPortMappingEntry compare against when they read the flag back.
				if ( true == cNewCPortMappingEntry.NewEnabled )
				{
					inputValue.Insert( 5, m_param_value_sTrue );
				}
				else
				{
					inputValue.Insert( 5, m_param_value_sFalse   );
				}

				inputValue.Insert( 6, cNewCPortMappingEntry.NewPortMappingDescription );
				inputValue.Insert( 7, Convert.ToString( cNewCPortMappingEntry.NewLeaseDuration ) );

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sAddPortMapping,
																input,
																inputValue,
																new StringCollection(),
																new StringCollection() );
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;
			return ( retVal );
		}

		/// <summary>
		/// Uses the same three key arguments, in the same order and format, as
		/// GetSpecificPortMappingEntry, and reads nothing back.
		/// </summary>
		public CTOTR64ActionResult DeletePortMapping( [In]  string strNewRemoteHost, 
											 [In]  UInt32 uiNewExternalPort, 
											 [In]  string strNewProtocol )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection input;
			StringCollection inputValue;
			CTOTR64ActionResult retVal;

			try
			{
				input = new StringCollection();
				input.Insert( 0, m_param_name_sNewRemoteHost );
				input.Insert( 1, m_param_name_sNewExternalPort );
				input.Insert( 2, m_param_name_sNewProtocol );

				inputValue = new StringCollection();
				inputValue.Insert( 0, strNewRemoteHost );
				inputValue.Insert( 1, Convert.ToString( uiNewExternalPort ) );
				inputValue.Insert( 2, strNewProtocol );

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sDeletePortMapping,
																input,
																inputValue,
																new StringCollection(),
																new StringCollection() );
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;

			return ( retVal );
		}

		/// <summary>
		/// Reads one output value and copies it unchanged as the address string when the result is
		/// OK.
		/// </summary>
		public CTOTR64ActionResult GetExternalIPAddress( [In,Out] ref GetExternalIPAddressResponse pGetExternalIPAddressResponse )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection output = null;
			StringCollection outResult = null;
			CTOTR64ActionResult retVal;

			try
			{
				output = new StringCollection();
				output.Insert(0, this.m_param_name_sNewExternalIPAddress );
				outResult = new StringCollection();

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
															this.pstrServiceType,
															m_actname_sGetExternalIPAddress,
															new StringCollection(),
															new StringCollection(),
															output,
															outResult );

				if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
				{
					pGetExternalIPAddressResponse = new GetExternalIPAddressResponse();
					pGetExternalIPAddressResponse.NewExternalIPAddress = outResult[0];
				}
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;
			return ( retVal );
		}

		/// <summary>
		/// Sends the route protocol string unchanged as the single input argument.
		/// </summary>
		public CTOTR64ActionResult SetRouteProtocolRx( [In]  string strNewRouteProtocolRx )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection input = null;
			StringCollection inputValue = null;
			CTOTR64ActionResult retVal;

			try
			{
				input = new StringCollection();
				input.Insert( 0, this.m_param_name_sNewRouteProtocolRx );
				inputValue = new StringCollection();
				inputValue.Insert( 0, strNewRouteProtocolRx );

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sSetRouteProtocolRx,
																input,
																inputValue,
																new StringCollection(),
																new StringCollection() );
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;

				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;

			return ( retVal );
		}

		/// <summary>
		/// Requests the same three values as GetStatusInfo at indices 0 to 2, plus the auth error
		/// info at index 3. Only the uptime is parsed as a number.
		/// </summary>
		public CTOTR64ActionResult GetStatusInfoEx( [In,Out] ref CStatusInfoEx cstatusinfo )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection output = null;
			StringCollection outResult = null;
			CTOTR64ActionResult retVal;

			try 
			{
				output = new StringCollection();
				output.Insert( 0, m_param_name_sNewConnectionStatus );
				output.Insert( 1, m_param_name_sNewLastConnectionError );
				output.Insert( 2, m_param_name_sNewUptime );
				output.Insert( 3, m_param_name_sNewLastAuthErrorInfo );
				outResult = new StringCollection();

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
															this.pstrServiceType,
															this.m_actname_sGetStatusInfoEx,
															new StringCollection(),
															new StringCollection(),
															output,
															outResult );

				if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
				{
					 cstatusinfo = new CStatusInfoEx();

					cstatusinfo.NewConnectionStatus = outResult[0];
					cstatusinfo.NewLastConnectionError = outResult[1];
					// The uptime is converted under the same rules as in GetStatusInfo; for
					// example, "120" becomes 120.
					UInt32 tmpUptime = Convert.ToUInt32( outResult [2]);
					cstatusinfo.NewUpTime = tmpUptime;
					cstatusinfo.NewLastAuthErrorInfo = outResult[3];
				}
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return( actionResult );
			}

			retVal = actionResult;
			return ( retVal );
		}

		/// <summary>
		/// Reads one output value and copies it unchanged as the trigger string when the result is
		/// OK.
		/// </summary>
		public CTOTR64ActionResult GetConnectionTrigger( [In,Out]  ref GetConnectionTriggerResponse pGetConnectionTriggerResponse )
		{
			CTOTR64ActionResult actionResult = null;
			StringCollection output = null;
			StringCollection outResult = null;
			CTOTR64ActionResult retVal;

			try
			{
				output = new StringCollection();
				output.Insert(0, m_param_name_sNewConnectionTrigger );
				outResult = new StringCollection();

				actionResult = httpsoapproxy.InvokeSOAPMessage( this.pstrControlURL,
																this.pstrServiceType,
																this.m_actname_sGetConnectionTrigger,
																new StringCollection(),
																new StringCollection(),
																output,
																outResult );

				if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
				{
					pGetConnectionTriggerResponse = new GetConnectionTriggerResponse();
					pGetConnectionTriggerResponse.NewConnectionTrigger = outResult[0];
				}
			}
			catch ( Exception ex )
			{
				actionResult = new CTOTR64ActionResult();
				actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
				actionResult.strSOAPFaultstring = ex.ToString();

				return ( actionResult );
			}

			retVal = actionResult;

			return ( retVal );
		}

		/// <summary>
		/// With disposing true, this class's resources are released first, and the finally block
		/// makes sure base.Dispose(true) still runs if ReleaseResources throws. With disposing
		/// false, only base.Dispose(false) runs.
		/// </summary>
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)] bool disposing )
		{

			if ( disposing )
			{
				try
				{
					this.ReleaseResources();
				}
				finally
				{
					base.Dispose( true );
				}

				// Returning here keeps the true path from also reaching base.Dispose(false).
				return;
			}

			base.Dispose( false );
		}
	}
}
