/*
 * Wraps each action of a VoIP configuration service in one SOAP call. Every call goes through the
 * HTTP-SOAP proxy passed to the constructor and uses the service type and control URL stored with
 * it. Each action method builds parallel collections of input parameter names and values and lists
 * the output names it expects. It then calls InvokeSOAPMessage once and, for actions with outputs,
 * reads the positional answer strings into a fresh response object only when the result is
 * ACTIONRESULT_OK. Numbers travel as decimal text and flags are sent as "1" or "0"; when a flag is
 * read back, only the exact text "0" means false. Any exception inside a method's try block is
 * caught there and returned as an ACTIONRESULT_CLIENTEXCEPTION result carrying the exception text,
 * so callers must inspect the returned result rather than expect exceptions.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Specialized;


namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// Implements methods for the service.
    /// It's derived from InternetGatewayDevice.X_VoIP.CDeviceService.
    /// </summary>
    public sealed class CX_VoIP
        : CDeviceService
    {
        #region construction/finalization
        /// <summary>
        /// Initializes a new instance of the <see cref="CX_VoIP"/> class.
        /// Besides maintaining the service type and control URL by calling the parent constructor, the HTTP-SOAP proxy is recorded. 
		/// </summary>
		/// <param name="pstrServiceType">a std::string containing the full service type.</param>
		/// <param name="pstrControlURL">a std::string containing the relative control URL.</param>
        /// <param name="phttpsoapproxy">a valid pointer to a CHTTPSOAPWebProxy to use.</param>
        public CX_VoIP( string pstrServiceType, string pstrControlURL, CHTTPSOAPWebProxy phttpsoapproxy )
            : base( phttpsoapproxy )
        {
            // Stays false unless every assignment in the try block completes; the finally block
            // reads it to decide whether to undo the base construction.
            bool fSuccess = false;

            try
            {
                
                // The proxy also goes to the base constructor, but every action method calls
                // InvokeSOAPMessage through this stored reference, so it must be set before any
                // action runs.
                this.httpsoapproxy = phttpsoapproxy;

                // The service type and relative control URL are passed unchanged on every SOAP
                // call. Nothing here checks them, so a problem with either shows up only when an
                // action is invoked.
                this.pstrServiceType = pstrServiceType;
                this.pstrControlURL = pstrControlURL;

                // Set last, only after all three assignments succeeded, so the finally block can
                // tell a finished constructor from one that threw part-way.
                fSuccess = true;
            }
            finally
            {
                // If an exception left the try block, the base part is disposed before the
                // exception reaches the caller, who never receives the object. On success nothing
                // happens here and disposal is left to the owner.
                if ( !fSuccess ) 
                    base.Dispose( true );
            }
        }

        /// <summary>
        /// Two-phase dispose. With bDisposing true, this class's own Cleanup runs first and the
        /// base is disposed afterwards. With false, only the base is told and Cleanup is skipped.
        /// </summary>
        protected override void Dispose( [ MarshalAs( UnmanagedType.U1 ) ] bool bDisposing )
        {
            if ( bDisposing )
            {
                try
                {
                    // Cleanup runs inside a try so that the finally below still disposes the base
                    // if Cleanup throws; the exception from Cleanup then continues to the caller
                    // after the base has been released.
                    Cleanup();
                }
                finally
                {
                    // The base always receives true on this branch, matching the argument this
                    // override was called with.
                    base.Dispose( true );
                }
            }
            else
                base.Dispose( false );
        }
        #endregion

        #region methods

        /// <summary>
        /// Called only from Dispose(true), before the base is disposed. Any resource that belongs
        /// to this class alone is released here, ahead of the base part.
        /// </summary>
        void Cleanup(){}
        
        /// <summary>
        /// Implements the GetInfo action.
        /// </summary>
        /// <param name="pInfo">reference towards a CInformation structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetInfo( ref CInfo pInfo )
        {
            // Sends the GetInfo action, which has no inputs. On success it fills pInfo with nine
            // limits: for the e-mail address, the VoIP number and the e-mail password, a minimum
            // length, a maximum length and a set of allowed characters each. Answer values are
            // read back by position, so the order of the names inserted below is the order the
            // values are taken from the output collection.
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            // Starts null but is always replaced, by the proxy's result or by the client-exception
            // result in the catch block. Even a null from the proxy becomes a client-exception
            // result, because reading its eResult throws and is caught.
            CTOTR64ActionResult actionResult = null;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                // Inserting at 0, 1, 2 and so on into a fresh collection is the same as appending.
                // An index that skips a slot throws ArgumentOutOfRangeException, and a repeated
                // index shifts later names and misaligns them with the positional reads below.
                arrOutputParamNames.Insert( 0, "NewEmailMinChars" );
                arrOutputParamNames.Insert( 1, "NewEmailMaxChars" );
                arrOutputParamNames.Insert( 2, "NewEmailAllowedChars" );
                arrOutputParamNames.Insert( 3, "NewVoIPNumberMinChars" );
                arrOutputParamNames.Insert( 4, "NewVoIPNumberMaxChars" );
                arrOutputParamNames.Insert( 5, "NewVoIPNumberAllowedChars" );
                arrOutputParamNames.Insert( 6, "NewEmailPasswordMinChars" );
                arrOutputParamNames.Insert( 7, "NewEmailPasswordMaxChars" );
                arrOutputParamNames.Insert( 8, "NewEmailPasswordAllowedChars" );
                
                // An empty collection for the answer values. The indices read below, 0 to 8,
                // correspond one to one with the nine names above.
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetInfo", new StringCollection(), new StringCollection(), arrOutputParamNames, outputargs );

                // Only a fully successful result is unpacked. For any other result pInfo keeps
                // whatever the caller passed in, so callers must check eResult before using it.
                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pInfo = new CInfo();
                        // The lengths arrive as decimal text and are parsed to 16-bit unsigned
                        // values: "32" becomes 32 and a null entry becomes 0, while "abc", "-1" or
                        // "70000" throws and turns the whole call into a client-exception result.
                        // pInfo has already been replaced by the new object, so a throw part-way
                        // leaves the caller holding a partly filled structure.
                        pInfo.NewEmailMinChars = Convert.ToUInt16( outputargs[0] );
                        pInfo.NewEmailMaxChars = Convert.ToUInt16( outputargs[1] );
                        // Converting a string to a string returns it as it is, so the
                        // allowed-character set is passed through unchanged, null included.
                        pInfo.NewEmailAllowedChars = System.Convert.ToString( outputargs[2] );
                        pInfo.NewVoIPNumberMinChars = Convert.ToUInt16( outputargs[3] );
                        pInfo.NewVoIPNumberMaxChars = Convert.ToUInt16( outputargs[4] );
                        pInfo.NewVoIPNumberAllowedChars = System.Convert.ToString( outputargs[5] );
                        pInfo.NewEmailPasswordMinChars = Convert.ToUInt16( outputargs[6] );
                        pInfo.NewEmailPasswordMaxChars = Convert.ToUInt16( outputargs[7] );
                        pInfo.NewEmailPasswordAllowedChars = System.Convert.ToString( outputargs[8] ); 
                }
            }
            catch ( Exception e )
            {
                // Any failure in the try block ends up here instead of propagating. That includes
                // an index past the end of outputargs when fewer values came back, a parse error,
                // or an exception from the proxy call itself.
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                // e.ToString() holds the exception type, message and stack trace. Since the
                // exception is swallowed, this string is the only place its cause survives for the
                // caller.
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetVoIPProvider action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetVoIPProviderResponse">reference towards a CGetVoIPProviderResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPProvider( uint uiNewVoIPTableIndex, ref GetVoIPProviderResponse pGetVoIPProviderResponse )
        {
            // Reads the provider value of one VoIP table entry, chosen by uiNewVoIPTableIndex.
            // Input names and values go into two parallel collections that must stay aligned by
            // position: name 0 pairs with value 0.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                // One output name, so the answer is expected to carry one value at index 0.
                arrOutputParamNames.Insert( 0, "NewVoIPProvider" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                // The index is sent as plain decimal text; for example 3 becomes "3". No range
                // check is made here, so an index past the end of the table is left for the remote
                // side to accept or reject through the returned result.
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
            
                // Handed to the proxy empty; the single read below takes its first element.
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPProvider", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                // On a non-OK result pGetVoIPProviderResponse is not touched. On OK a new object
                // replaces whatever the caller passed.
                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetVoIPProviderResponse = new GetVoIPProviderResponse();
                        // If the answer carried no values, this indexer throws
                        // ArgumentOutOfRangeException and the call is reported as a client
                        // exception rather than an OK result with an empty provider.
                        pGetVoIPProviderResponse.NewVoIPProvider = System.Convert.ToString( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                // The same fallback as in every action method here: a fresh result marked
                // ACTIONRESULT_CLIENTEXCEPTION that carries the exception text.
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPProvider action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="strNewVoIPProvider">a std::string containing the value for the input parameter NewVoIPProvider.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPProvider( uint uiNewVoIPTableIndex, string strNewVoIPProvider )
        {
            // Writes the provider of one table entry. The action has no outputs, so fresh empty
            // collections go to the proxy for output names and values, and the proxy's result is
            // returned without being examined here.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewVoIPProvider" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                // The provider string goes in as given. StringCollection accepts null, so a null
                // argument is inserted as a null element and its handling is left to the proxy.
                arrInputParamValues.Insert( 1, strNewVoIPProvider );
            
                // Nothing reads the returned result before it is passed back, so unlike the
                // getters, a null from the proxy would reach the caller as null.
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPProvider", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetVoIPNumber action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetVoIPNumberResponse">reference towards a CGetVoIPNumberResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPNumber( uint uiNewVoIPTableIndex, ref GetVoIPNumberResponse pGetVoIPNumberResponse )
        {
            // Same request shape as GetVoIPProvider: one table index in and one string out, here
            // the number stored for that entry.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                // The only output name, read back from index 0 once the result is OK.
                arrOutputParamNames.Insert( 0, "NewVoIPNumber" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                // The table index as decimal text, paired by position with the name
                // NewVoIPTableIndex above.
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPNumber", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetVoIPNumberResponse = new GetVoIPNumberResponse();
                    // The number is kept as text and never parsed, so a value such as "0123" keeps
                    // its leading zero.
                    pGetVoIPNumberResponse.NewVoIPNumber = System.Convert.ToString( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPNumber action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="strNewVoIPNumber">a std::string containing the value for the input parameter NewVoIPNumber.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPNumber( uint uiNewVoIPTableIndex, string strNewVoIPNumber )
        {
            // Writes the number of one table entry in a single call. The two inputs are the table
            // index, as decimal text, and the number text exactly as given.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewVoIPNumber" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                // Index 1 must hold the number so it pairs with the name NewVoIPNumber at index 1
                // above; swapping the two inserts would send the index under the number's name.
                arrInputParamValues.Insert( 1, strNewVoIPNumber );
            
                // The result is passed back unread, so a rejected number shows up only in the
                // returned eResult and fault string.
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPNumber", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetEmailAddress action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetEmailAddressResponse">reference towards a CGetEmailAddressResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetEmailAddress( uint uiNewVoIPTableIndex, ref GetEmailAddressResponse pGetEmailAddressResponse )
        {
            // Reads the e-mail address of one table entry. The request carries only the index and
            // expects one named output back.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewEmailAddress" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                // The same decimal encoding of the table index as in the other per-entry actions,
                // so index values read from one action can be passed to another unchanged.
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetEmailAddress", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetEmailAddressResponse = new GetEmailAddressResponse();
                    // Copied as text; on a non-OK result this line is never reached and
                    // pGetEmailAddressResponse keeps the caller's value.
                    pGetEmailAddressResponse.NewEmailAddress = System.Convert.ToString( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }

        /// <summary>
        /// Implements the SetEmailAddress action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="strNewEmailAddress">a std::string containing the value for the input parameter NewEmailAddress.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetEmailAddress( uint uiNewVoIPTableIndex, string strNewEmailAddress )
        {
            // Writes the e-mail address of one table entry in one call with two inputs and no
            // outputs.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewEmailAddress" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                // The address is passed through without checks. The length and character limits
                // reported by GetInfo are not applied here, so a caller that wants them enforced
                // must check the value before calling.
                arrInputParamValues.Insert( 1, strNewEmailAddress );
            
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetEmailAddress", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetEmailAddrPwdHash action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetEmailAddrPwdHashResponse">reference towards a CGetEmailAddrPwdHashResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetEmailAddrPwdHash( uint uiNewVoIPTableIndex, ref GetEmailAddrPwdHashResponse pGetEmailAddrPwdHashResponse )
        {
            // Reads, for one table entry, the value returned under the output name
            // NewEmailAddrPwdHash. It is treated as opaque text and copied without interpretation.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                // The only output requested; the request has the same shape as the other
                // single-value getters keyed by table index.
                arrOutputParamNames.Insert( 0, "NewEmailAddrPwdHash" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetEmailAddrPwdHash", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetEmailAddrPwdHashResponse = new GetEmailAddrPwdHashResponse();
                    // Stored as text exactly as received; a null entry passes through
                    // Convert.ToString as null.
                    pGetEmailAddrPwdHashResponse.NewEmailAddrPwdHash = System.Convert.ToString( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetEmailPassword action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="strNewPassword">a std::string containing the value for the input parameter NewPassword.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetEmailPassword( uint uiNewVoIPTableIndex, string strNewPassword )
        {
            // Sends a new e-mail password for one table entry. The value travels as a plain string
            // in the input collection. The only related read in this class is GetEmailAddrPwdHash,
            // which returns a separate value.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                // The input is named NewPassword here, while SetVoIPEntry sends the password under
                // NewEmailPassword. Each name has to match what its own remote action expects.
                arrInputParamNames.Insert( 1, "NewPassword" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                // Inserted unchanged, so an empty or null password is sent as such; nothing here
                // rejects it.
                arrInputParamValues.Insert( 1, strNewPassword );
            
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetEmailPassword", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }

        /// <summary>
        /// Implements the GetHideNumber action.
        /// </summary>
        /// <param name="uiNewPhoneJackNr">an unsigned integer containing the value for the input parameter NewPhoneJackNr.</param>
        /// <param name="pGetHideNumberResponse">reference towards a CGetHideNumber structure for output</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetHideNumber( uint uiNewPhoneJackNr, ref GetHideNumberResponse pGetHideNumberResponse )
        {
            // Keyed by phone jack number rather than by VoIP table index, and returns one flag.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewHideNumber" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewPhoneJackNr" );

                arrInputParamValues = new StringCollection();
                // uiNewPhoneJackNr is sent as decimal text; for example 2 becomes "2".
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewPhoneJackNr ) );
            
                // Receives the single flag value at index 0.
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetHideNumber", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetHideNumberResponse = new GetHideNumberResponse();
                    // The conditional yields 1 only when the text equals "0" exactly, and that
                    // case gives false. Every other text, such as "1", "true", "false" or " 0",
                    // gives true. A null entry makes Equals throw, which ends as a
                    // client-exception result.
                    if ( 1 == ( System.Convert.ToString( outputargs[0] ).Equals( "0" ) ? 1 : 0 ) )
                        pGetHideNumberResponse.NewHideNumber = false;
                    else
                        pGetHideNumberResponse.NewHideNumber = true;
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetHideNumber action.
        /// </summary>
        /// <param name="uiNewPhoneJackNr">an unsigned integer containing the value for the input parameter NewPhoneJackNr.</param>
        /// <param name="bNewHideNumber">a boolean indicating wether to hide number or not.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetHideNumber( uint uiNewPhoneJackNr, [ MarshalAs( UnmanagedType.U1 ) ] bool bNewHideNumber )
        {
            // Mirrors GetHideNumber: the flag is sent as "1" for true and "0" for false, which is
            // the encoding the getter reads back.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewPhoneJackNr" );
                arrInputParamNames.Insert( 1, "NewHideNumber" );

                arrInputParamValues = new StringCollection();
                // The jack number goes first, at index 0, to pair with the name NewPhoneJackNr.
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewPhoneJackNr ) );
                // The two branches are exclusive, so exactly one value follows the jack number and
                // both collections end with two elements each.
                if ( bNewHideNumber == true )
                    arrInputParamValues.Insert( 1, "1" );
                else
                    arrInputParamValues.Insert( 1, "0" );
            
                // No outputs are requested, so empty collections stand in for output names and
                // values.
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetHideNumber", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetMaxVoIPNumbers action.
        /// </summary>
        /// <param name="pGetMaxVoIPNumbersResponse">reference towards a CGetMaxVoIPNumbersResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetMaxVoIPNumbers( ref GetMaxVoIPNumbersResponse pGetMaxVoIPNumbersResponse )
        {
            // Takes no inputs, so fresh empty name and value collections are sent, and reads one
            // count back.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                // One output name; the count is expected at index 0 of the answer.
                arrOutputParamNames.Insert( 0, "NewMaxVoIPNumbers" );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetMaxVoIPNumbers", new StringCollection(), new StringCollection(), arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetMaxVoIPNumbersResponse = new GetMaxVoIPNumbersResponse();
                    // Parsed as a 16-bit unsigned value: "10" gives 10 and a null entry gives 0,
                    // while anything above 65535 or not a plain number fails the call as a client
                    // exception.
                    pGetMaxVoIPNumbersResponse.NewMaxVoIPNumbers = Convert.ToUInt16( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetExistingVoIPNumbers action.
        /// </summary>
        /// <param name="pGetExistingVoIPNumbersResponse">reference towards a CGetExistingVoIPNumbersResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetExistingVoIPNumbers( ref GetExistingVoIPNumbersResponse pGetExistingVoIPNumbersResponse )
        {
            // Same shape as GetMaxVoIPNumbers but reads the number of existing VoIP numbers. The
            // two counts come from separate calls, so they describe two separate moments rather
            // than one snapshot.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                // The only output name; its value is parsed as a count below.
                arrOutputParamNames.Insert( 0, "NewExistingVoIPNumbers" );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetExistingVoIPNumbers", new StringCollection(), new StringCollection(), arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetExistingVoIPNumbersResponse = new GetExistingVoIPNumbersResponse();
                    // The same 16-bit parse as the maximum count: "0" gives 0, a null entry gives
                    // 0, and malformed text turns the call into a client exception after the new
                    // response object has already replaced the caller's.
                    pGetExistingVoIPNumbersResponse.NewExistingVoIPNumbers = Convert.ToUInt16( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetUsedOutbound action.
        /// </summary>
        /// <param name="uiNewPhoneJackNr">an unsigned integer containing the value for the input parameter NewPhoneJackNr.</param>
        /// <param name="pGetUsedOutboundResponse">reference towards a CGetUsedOutboundResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetUsedOutbound( uint uiNewPhoneJackNr, ref GetUsedOutboundResponse pGetUsedOutboundResponse )
        {
            // Reads three outgoing numbers for one phone jack: a preferred one and two
            // alternatives. The three output names are requested in a fixed order and read back
            // from indices 0, 1 and 2.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewPrioNumber" );
                arrOutputParamNames.Insert( 1, "NewAlternativeOneNumber" );
                // The third name makes index 2 the last one read; adding an output means appending
                // a name here and a matching read below.
                arrOutputParamNames.Insert( 2, "NewAlternativeTwoNumber" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewPhoneJackNr" );

                arrInputParamValues = new StringCollection();
                // The jack number as decimal text, the only input.
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewPhoneJackNr ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetUsedOutbound", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetUsedOutboundResponse = new GetUsedOutboundResponse();
                        // All three values stay as text. If the answer held only two values,
                        // reading index 2 throws after the first two fields were set, and the
                        // caller gets a partly filled object alongside a client-exception result.
                        pGetUsedOutboundResponse.NewPrioNumber = Convert.ToString( outputargs[0] );
                        pGetUsedOutboundResponse.NewAlternativeOneNumber = Convert.ToString( outputargs[1] );
                        pGetUsedOutboundResponse.NewAlternativeTwoNumber = Convert.ToString( outputargs[2] ); 
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetUsedOutbound action.
        /// </summary>
        /// <param name="uiNewPhoneJackNr">an unsigned integer containing the value for the input parameter NewPhoneJackNr.</param>
        /// <param name="strNewPrioNumber">a std::string containing the value for the input parameter NewPrioNumber.</param>
        /// <param name="strNewAlternativeOneNumber">a std::string containing the value for the input parameter NewAlternativeOneNumber.</param>
        /// <param name="strNewAlternativeTwoNumber">a std::string containing the value for the input parameter NewAlternativeTwoNumber.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetUsedOutbound( uint uiNewPhoneJackNr, string strNewPrioNumber, string strNewAlternativeOneNumber, string strNewAlternativeTwoNumber )
        {
            // Sends four inputs in one call: the jack number, the preferred number and the two
            // alternative numbers.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewPhoneJackNr" );
                arrInputParamNames.Insert( 1, "NewPrioNumber" );
                arrInputParamNames.Insert( 2, "NewAlternativeOneNumber" );
                // Four names at indices 0 to 3, matched by position to the four values inserted
                // below.
                arrInputParamNames.Insert( 3, "NewAlternativeTwoNumber" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewPhoneJackNr ) );
                // Convert.ToString on a string returns it unchanged, so these three calls pass the
                // arguments through as they are, null included.
                arrInputParamValues.Insert( 1, System.Convert.ToString( strNewPrioNumber ) );
                arrInputParamValues.Insert( 2, System.Convert.ToString( strNewAlternativeOneNumber ) );
                arrInputParamValues.Insert( 3, System.Convert.ToString( strNewAlternativeTwoNumber ) );

                // The result is returned unread; a partly accepted update is not detected here.
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetUsedOutbound", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetUsableOutbound action.
        /// </summary>
        /// <param name="uiNewUsableTableIndex">an unsigned integer containing the value for the input parameter NewUsableTableIndex.</param>
        /// <param name="pGetUsableOutboundResponse">reference towards a CGetUsableOutboundResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetUsableOutbound( uint uiNewUsableTableIndex, ref GetUsableOutboundResponse pGetUsableOutboundResponse )
        {
            // Reads one entry of a separate table addressed by uiNewUsableTableIndex, which is a
            // different index from the VoIP table index used by most other actions.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewUsableNumber" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                // The input name differs from the VoIP table actions; sending the index under
                // NewVoIPTableIndex instead would address a different action parameter.
                arrInputParamNames.Insert( 0, "NewUsableTableIndex" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewUsableTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetUsableOutbound", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetUsableOutboundResponse = new GetUsableOutboundResponse();
                    // Copied as text into NewUsableNumber; a missing value at index 0 fails the
                    // call as a client exception.
                    pGetUsableOutboundResponse.NewUsableNumber = Convert.ToString( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPEntry action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="strNewVoipProvider">a std::string containing the value for the input parameter NewVoIPProvider</param>
        /// <param name="strVoipNumber">a std::string containing the value for the input parameter NewVoIPNumber.</param>
        /// <param name="strNewEmailAddress">a std::string containing the value for the input parameter NewEmailAddress.</param>
        /// <param name="strNewEmailPassword">a std::tring containing the value for the input parameter NewEmailPassword.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPEntry( uint uiNewVoIPTableIndex, string strNewVoipProvider, string strVoipNumber, string strNewEmailAddress, string strNewEmailPassword )
        {
            // Writes a whole VoIP table entry in one call, with provider, number, e-mail address
            // and e-mail password sent together instead of through four separate Set calls.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewVoIPProvider" );
                arrInputParamNames.Insert( 2, "NewVoIPNumber" );
                arrInputParamNames.Insert( 3, "NewEmailAddress" );
                // Five names at indices 0 to 4, matched one to one by the five values inserted
                // below. Adding a field means inserting it in both lists at the same position.
                arrInputParamNames.Insert( 4, "NewEmailPassword" );

                arrInputParamValues = new StringCollection();
                // Only the index needs real conversion; the other four values are strings and pass
                // through Convert.ToString unchanged.
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                arrInputParamValues.Insert( 1, System.Convert.ToString( strNewVoipProvider ) );
                arrInputParamValues.Insert( 2, System.Convert.ToString( strVoipNumber ) );
                arrInputParamValues.Insert( 3, System.Convert.ToString( strNewEmailAddress ) );
                arrInputParamValues.Insert( 4, System.Convert.ToString( strNewEmailPassword ) );

                // One request carries all five values, and the returned result covers the whole
                // entry rather than each field separately.
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPEntry", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }

        /// <summary>
        /// Implements the GetInfoEx action.
        /// </summary>
        /// <param name="pInfoEx">reference towards a CInfoEx structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetInfoEx( ref CInfoEx pInfoEx )
        {
            // Extended form of GetInfo: no inputs and 24 outputs. For eight kinds of field it
            // reads a minimum length, a maximum length and an allowed-character set. The triples
            // come in the order of the names below, so kind k's minimum sits at 3k, its maximum at
            // 3k+1 and its character set at 3k+2.
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            CTOTR64ActionResult actionResult = null;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                // Example of the layout: the registrar is the fourth kind, k = 3, so its limits
                // are read from indices 9, 10 and 11.
                arrOutputParamNames.Insert( 0, "NewVoIPNumberMinChars" );
                arrOutputParamNames.Insert( 1, "NewVoIPNumberMaxChars" );
                arrOutputParamNames.Insert( 2, "NewVoIPNumberAllowedChars" );
                arrOutputParamNames.Insert( 3, "NewVoIPUsernameMinChars" );
                arrOutputParamNames.Insert( 4, "NewVoIPUsernameMaxChars" );
                arrOutputParamNames.Insert( 5, "NewVoIPUsernameAllowedChars" );
                arrOutputParamNames.Insert( 6, "NewVoIPPasswordMinChars" );
                arrOutputParamNames.Insert( 7, "NewVoIPPasswordMaxChars" );
                arrOutputParamNames.Insert( 8, "NewVoIPPasswordAllowedChars" );
                arrOutputParamNames.Insert( 9, "NewVoIPRegistrarMinChars" );
                arrOutputParamNames.Insert( 10, "NewVoIPRegistrarMaxChars" );
                arrOutputParamNames.Insert( 11, "NewVoIPRegistrarAllowedChars" );
                arrOutputParamNames.Insert( 12, "NewVoIPAreaCodeMinChars" );
                arrOutputParamNames.Insert( 13, "NewVoIPAreaCodeMaxChars" );
                arrOutputParamNames.Insert( 14, "NewVoIPAreaCodeAllowedChars" );
                arrOutputParamNames.Insert( 15, "NewVoIPSTUNServerMinChars" );
                arrOutputParamNames.Insert( 16, "NewVoIPSTUNServerMaxChars" );
                arrOutputParamNames.Insert( 17, "NewVoIPSTUNServerAllowedChars" );
                arrOutputParamNames.Insert( 18, "NewVoIPProviderMinChars" );
                arrOutputParamNames.Insert( 19, "NewVoIPProviderMaxChars" );
                arrOutputParamNames.Insert( 20, "NewVoIPProviderAllowedChars" );
                arrOutputParamNames.Insert( 21, "NewVoIPAnbieternameMinChars" );
                arrOutputParamNames.Insert( 22, "NewVoIPAnbieternameMaxChars" );
                arrOutputParamNames.Insert( 23, "NewVoIPAnbieternameAllowedChars" );
                
                // Handed over empty; the reads below take the answer from index 0 up to 23.
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetInfoEx", new StringCollection(), new StringCollection(), arrOutputParamNames, outputargs );

                // Only an OK result is unpacked; otherwise pInfoEx keeps the caller's value.
                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pInfoEx = new CInfoEx();
                        // Each minimum and maximum is parsed with Convert.ToUInt16, so one
                        // malformed or out-of-range number among the 24 fails the whole call. The
                        // fields before the failing index have already been set on the new pInfoEx
                        // the caller now holds.
                        pInfoEx.NewVoIPNumberMinChars=Convert.ToUInt16( outputargs[0] );
                        pInfoEx.NewVoIPNumberMaxChars=Convert.ToUInt16( outputargs[1] );
                        // Character sets stay as text; only the lengths at positions 3k and 3k+1
                        // are parsed as numbers.
                        pInfoEx.NewVoIPNumberAllowedChars=System.Convert.ToString( outputargs[2] );
                        pInfoEx.NewVoIPUsernameMinChars=Convert.ToUInt16( outputargs[3] );
                        pInfoEx.NewVoIPUsernameMaxChars=Convert.ToUInt16( outputargs[4] );
                        pInfoEx.NewVoIPUsernameAllowedChars=System.Convert.ToString( outputargs[5] );
                        pInfoEx.NewVoIPPasswordMinChars=Convert.ToUInt16( outputargs[6] );
                        pInfoEx.NewVoIPPasswordMaxChars=Convert.ToUInt16( outputargs[7] );
                        pInfoEx.NewVoIPPasswordAllowedChars=System.Convert.ToString( outputargs[8] );
                        pInfoEx.NewVoIPRegistrarMinChars=Convert.ToUInt16( outputargs[9] );
                        pInfoEx.NewVoIPRegistrarMaxChars=Convert.ToUInt16( outputargs[10] );
                        pInfoEx.NewVoIPRegistrarAllowedChars=System.Convert.ToString( outputargs[11] );
                        pInfoEx.NewVoIPAreaCodeMinChars=Convert.ToUInt16( outputargs[12] );
                        pInfoEx.NewVoIPAreaCodeMaxChars=Convert.ToUInt16( outputargs[13] );
                        pInfoEx.NewVoIPAreaCodeAllowedChars=System.Convert.ToString( outputargs[14] );
                        pInfoEx.NewVoIPSTUNServerMinChars=Convert.ToUInt16( outputargs[15] );
                        pInfoEx.NewVoIPSTUNServerMaxChars=Convert.ToUInt16( outputargs[16] );
                        pInfoEx.NewVoIPSTUNServerAllowedChars=System.Convert.ToString( outputargs[17] );
                        pInfoEx.NewVoIPProviderMinChars=Convert.ToUInt16( outputargs[18] );
                        pInfoEx.NewVoIPProviderMaxChars=Convert.ToUInt16( outputargs[19] );
                        pInfoEx.NewVoIPProviderAllowedChars=System.Convert.ToString( outputargs[20] );
                        // The last triple is read from indices 21 to 23, so an answer with fewer
                        // than 24 values fails with an index error here or earlier.
                        pInfoEx.NewVoIPAnbieternameMinChars=Convert.ToUInt16( outputargs[21] );
                        pInfoEx.NewVoIPAnbieternameMaxChars=Convert.ToUInt16( outputargs[22] );
                        pInfoEx.NewVoIPAnbieternameAllowedChars=System.Convert.ToString( outputargs[23] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }

        /// <summary>
        /// Implements the SetVoIPEntryEx action.
        /// </summary>
        /// <param name="pSetVoIPEntryEx">a CSetVoIPEntryEx structure holding the input data.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPEntryEx( CSetVoIPEntryEx pSetVoIPEntryEx )
        {
            // Takes its inputs from a CSetVoIPEntryEx object instead of separate arguments and
            // sends eight fields in one call. A null pSetVoIPEntryEx makes the first member access
            // throw, which is caught and returned as a client-exception result.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewVoIPNumber" );
                arrInputParamNames.Insert( 2, "NewVoIPUsername" );
                arrInputParamNames.Insert( 3, "NewVoIPPassword" );
                arrInputParamNames.Insert( 4, "NewVoIPRegistrar" );
                arrInputParamNames.Insert( 5, "NewVoIPRegistrarPort" );
                arrInputParamNames.Insert( 6, "NewVoIPSTUNServer" );
                // The fields written here are not the ones GetVoIPEntryEx reads back: there is no
                // e-mail address, area code, flags or Anbietername, and there is a password, which
                // the getter does not return.
                arrInputParamNames.Insert( 7, "NewVoIPProvider" );

                arrInputParamValues = new StringCollection();
                // Only the table index and the registrar port are converted to text; the other six
                // members are inserted as they are. The port goes out as decimal text, so a port
                // of 1234 becomes "1234".
                arrInputParamValues.Insert( 0, System.Convert.ToString( pSetVoIPEntryEx.NewVoIPTableIndex ) );
                arrInputParamValues.Insert( 1, pSetVoIPEntryEx.NewVoIPNumber );
                arrInputParamValues.Insert( 2, pSetVoIPEntryEx.NewVoIPUsername );
                arrInputParamValues.Insert( 3, pSetVoIPEntryEx.NewVoIPPassword );
                arrInputParamValues.Insert( 4, pSetVoIPEntryEx.NewVoIPRegistrar );
                arrInputParamValues.Insert( 5, System.Convert.ToString( pSetVoIPEntryEx.NewVoIPRegistrarPort ) );
                arrInputParamValues.Insert( 6, pSetVoIPEntryEx.NewVoIPSTUNServer );
                arrInputParamValues.Insert( 7, pSetVoIPEntryEx.NewVoIPProvider );

                // The single result covers all eight fields together.
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPEntryEx", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }

        /// <summary>
        /// Implements the GetVoIPEntryEx action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetVoIPEntryEx">reference towards a CGetVoIPEntryEx structure for output</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPEntryEx( uint uiNewVoIPTableIndex, ref GetVoIPEntryEx pGetVoIPEntryEx )
        {
            // Reads thirteen fields of one VoIP table entry in one call. Here the inputs are
            // prepared before the output names; the order does not matter because the two sets are
            // separate collections.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );

                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                // The order of these thirteen names fixes the indices read below, from the
                // provider at index 0 to the Anbietername at index 12.
                arrOutputParamNames.Insert( 0, "NewVoIPProvider" );
                arrOutputParamNames.Insert( 1, "NewVoIPNumber" );
                arrOutputParamNames.Insert( 2, "NewVoIPUsername" );
                arrOutputParamNames.Insert( 3, "NewEmailAddress" );
                arrOutputParamNames.Insert( 4, "NewVoIPRegistrar" );
                arrOutputParamNames.Insert( 5, "NewVoIPRegistrarPort" );
                arrOutputParamNames.Insert( 6, "NewVoIPSTUNServer" );
                arrOutputParamNames.Insert( 7, "NewVoIPAreaCode" );
                arrOutputParamNames.Insert( 8, "NewVoIPEnableAreaCode" );
                arrOutputParamNames.Insert( 9, "NewVoIPVAD" );
                arrOutputParamNames.Insert( 10, "NewVoIPDTMF" );
                arrOutputParamNames.Insert( 11, "NewVoIPBandwOptiCompress" );
                arrOutputParamNames.Insert( 12, "NewVoIPAnbietername" );
            
                // Receives the thirteen answer values in the order of the names above.
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPEntryEx", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetVoIPEntryEx = new GetVoIPEntryEx();
                        pGetVoIPEntryEx.NewVoIPProvider = Convert.ToString( outputargs[0] );
                        pGetVoIPEntryEx.NewVoIPNumber = Convert.ToString( outputargs[1] );
                        pGetVoIPEntryEx.NewVoIPUsername = Convert.ToString( outputargs[2] );
                        pGetVoIPEntryEx.NewEmailAddress = Convert.ToString( outputargs[3] );
                        pGetVoIPEntryEx.NewVoIPRegistrar = Convert.ToString( outputargs[4] );
                        // The port is the only parsed number. "1234" becomes 1234, while anything
                        // past 65535 throws and ends the call as a client exception after indices
                        // 0 to 4 have already been copied.
                        pGetVoIPEntryEx.NewVoIPRegistrarPort = Convert.ToUInt16( outputargs[5] );
                        pGetVoIPEntryEx.NewVoIPSTUNServer = Convert.ToString( outputargs[6] );
                        // The wire name is NewVoIPAreaCode, but the value goes into the field
                        // NewAreaCode; only the index order ties outputs to fields, not the names.
                        pGetVoIPEntryEx.NewAreaCode = Convert.ToString( outputargs[7] );
                        // Three outputs are flags, at indices 8, 9 and 11. Each is false only for
                        // the exact text "0" and true for anything else, and a null entry throws.
                        if ( 1 == ( System.Convert.ToString( outputargs[8] ).Equals( "0" ) ? 1 : 0 ) )
                            pGetVoIPEntryEx.NewVoIPEnableAreaCode = false;
                        else
                            pGetVoIPEntryEx.NewVoIPEnableAreaCode = true;
                        if ( 1 == ( System.Convert.ToString( outputargs[9] ).Equals( "0" ) ? 1 : 0 ) )
                            pGetVoIPEntryEx.NewVoIPVAD = false;
                        else
                            pGetVoIPEntryEx.NewVoIPVAD = true;
                        // The DTMF value at index 10 is copied as text into NewDTMF and is not
                        // parsed into a flag or number.
                        pGetVoIPEntryEx.NewDTMF = Convert.ToString( outputargs[10] );
                        if ( 1 == ( System.Convert.ToString( outputargs[11] ).Equals( "0" ) ? 1 : 0 ) )
                            pGetVoIPEntryEx.NewVoIPBandwOptiCompress = false;
                        else
                            pGetVoIPEntryEx.NewVoIPBandwOptiCompress = true;
                        // Index 12 is the last read; the remaining positions must stay in step
                        // with the names above.
                        pGetVoIPEntryEx.NewVoIPAnbietername = Convert.ToString( outputargs[12] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }

        /// <summary>
        /// Implements the DeleteVoIPEntry action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult DeleteVoIPEntry( uint uiNewVoIPTableIndex )
        {
            // Removes the entry at uiNewVoIPTableIndex with one call that carries only the index
            // and expects no outputs. The result is returned unread, so a failed delete shows up
            // only in its eResult.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                // The index goes out as decimal text; no check against GetExistingVoIPNumbers or
                // GetMaxVoIPNumbers is made first.
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );

                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "DeleteVoIPEntry", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the ValidateVoIPEntry action.
        /// </summary>
        /// <param name="uiNewUsableTableIndex">an unsigned integer containing the value for the input parameter NewUsableTableIndex.</param>
        /// <param name="pValidateVoIPEntryResponse">reference towards a CValidateVoIPEntryResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult ValidateVoIPEntry( uint uiNewUsableTableIndex, ref ValidateVoIPEntryResponse pValidateVoIPEntryResponse )
        {
            // Asks the remote side to check one entry and returns two outputs, a numeric result
            // code and a text with details. The input is named NewUsableTableIndex, so the value
            // is an index of that table and not of the VoIP table.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewVoIPValidateEntryResult" );
                // Two names, so the code is expected at index 0 and the detail text at index 1.
                arrOutputParamNames.Insert( 1, "NewVoIPValidateEntryResultInfo" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewUsableTableIndex" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewUsableTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "ValidateVoIPEntry", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pValidateVoIPEntryResponse = new ValidateVoIPEntryResponse();
                        // The code is parsed to a 16-bit unsigned value and its meaning is not
                        // interpreted here. The detail text at index 1 is copied unchanged.
                        pValidateVoIPEntryResponse.NewVoIPValidateEntryResult = Convert.ToUInt16( outputargs[0] );
                        pValidateVoIPEntryResponse.NewVoIPValidateEntryResultInfo = Convert.ToString( outputargs[1] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetVoIPUsername action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetVoIPUsernameResponse">reference towards a CGetVoIPUsernameResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPUsername( uint uiNewVoIPTableIndex, ref GetVoIPUsernameResponse pGetVoIPUsernameResponse )
        {
            // Reads the VoIP username of one table entry with the same single-index, single-output
            // shape as the other per-entry getters.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewVoIPUsername" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPUsername", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetVoIPUsernameResponse = new GetVoIPUsernameResponse();
                    // Copied as text; a non-OK result leaves pGetVoIPUsernameResponse as the
                    // caller passed it.
                    pGetVoIPUsernameResponse.NewVoIPUsername = System.Convert.ToString( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPUsername action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="strNewVoIPUsername">a std::string containing the value for the input parameter NewVoIPUsername.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPUsername( uint uiNewVoIPTableIndex, string strNewVoIPUsername )
        {
            // Writes the VoIP username of one table entry; the two inputs are the index and the
            // username as given.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewVoIPUsername" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                // Inserted without checks; the username limits from GetInfoEx are not applied
                // here.
                arrInputParamValues.Insert( 1, strNewVoIPUsername );
            
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPUsername", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPPassword action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="strNewVoIPPassword">a std::string containing the value for the input parameter NewVoIPPassword.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPPassword( uint uiNewVoIPTableIndex, string strNewVoIPPassword )
        {
            // Writes the VoIP password of one table entry. The value is sent as a plain string.
            // The related read in this class is GetVoIPUsernamePwdHash, which returns a separate
            // value rather than the password.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewVoIPPassword" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                // Paired by position with the name NewVoIPPassword at index 1; an empty string is
                // sent as is.
                arrInputParamValues.Insert( 1, strNewVoIPPassword );
            
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPPassword", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetVoIPUsernamePwdHash action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetGetVoIPUsernamePwdHashResponse">reference towards a CGetVoIPUsernamePwdHashResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPUsernamePwdHash( uint uiNewVoIPTableIndex, ref GetVoIPUsernamePwdHashResponse pGetGetVoIPUsernamePwdHashResponse )
        {
            // Reads, for one table entry, the value returned under NewVoIPUsernamePwdHash and
            // copies it as opaque text.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewVoIPUsernamePwdHash" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPUsernamePwdHash", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetGetVoIPUsernamePwdHashResponse = new GetVoIPUsernamePwdHashResponse();
                    // Stored as received; nothing here decodes or compares it.
                    pGetGetVoIPUsernamePwdHashResponse.NewVoIPUsernamePwdHash = System.Convert.ToString( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetVoIPRegistrar action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetVoIPRegistrarResponse">reference towards a CGetVoIPRegistrarResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPRegistrar( uint uiNewVoIPTableIndex, ref GetVoIPRegistrarResponse pGetVoIPRegistrarResponse )
        {
            // Reads the registrar of one table entry as two outputs, the host text at index 0 and
            // the port at index 1.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewVoIPRegistrar" );
                arrOutputParamNames.Insert( 1, "NewVoIPRegistrarPort" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPRegistrar", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetVoIPRegistrarResponse = new GetVoIPRegistrarResponse();
                    pGetVoIPRegistrarResponse.NewVoIPRegistrar = System.Convert.ToString( outputargs[0] );
                    // The port is parsed to a 16-bit unsigned value: "1234" gives 1234, and a
                    // value above 65535 fails the call after the registrar text has already been
                    // stored.
                    pGetVoIPRegistrarResponse.NewVoIPRegistrarPort = System.Convert.ToUInt16( outputargs[1] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPRegistrar action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="strNewVoIPRegistrar">a std::string containing the value for the input parameter NewVoIPRegistrar.</param>
        /// <param name="uiNewVoIPRegistrarPort">an unsigned integer containing the value for the input parameter NewVoIPRegistrarPort.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPRegistrar( uint uiNewVoIPTableIndex, string strNewVoIPRegistrar, uint uiNewVoIPRegistrarPort )
        {
            // Writes registrar and port for one table entry in one call with three inputs.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewVoIPRegistrar" );
                arrInputParamNames.Insert( 2, "NewVoIPRegistrarPort" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                arrInputParamValues.Insert( 1, strNewVoIPRegistrar );
                // The port comes in as a 32-bit unsigned value and is sent as decimal text with no
                // range check. 70000 goes out as "70000", but GetVoIPRegistrar parses the port as
                // a 16-bit value and would fail on that text if it came back.
                arrInputParamValues.Insert( 2, System.Convert.ToString( uiNewVoIPRegistrarPort ) );
            
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPRegistrar", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }

        /// <summary>
        /// Implements the GetVoIPCommonAreaCode action.
        /// </summary>
        /// <param name="pGetVoIPAreaCodeResponse">reference towards a CGetVoIPAreaCodeResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPCommonAreaCode( ref GetVoIPAreaCodeResponse pGetVoIPAreaCodeResponse )
        {
            // Reads an area code that takes no table index. The input collections are created
            // empty at declaration, outside the try, and sent as they are. The result uses the
            // same response type as GetVoIPAreaCode.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames = new StringCollection();
            StringCollection arrInputParamValues = new StringCollection();

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                // The output name is the same one GetVoIPAreaCode uses; only the action name tells
                // the two requests apart.
                arrOutputParamNames.Insert( 0, "NewVoIPAreaCode" );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPCommonAreaCode", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetVoIPAreaCodeResponse = new GetVoIPAreaCodeResponse();
                    // Copied as text, so leading zeros in the area code are kept.
                    pGetVoIPAreaCodeResponse.NewVoIPAreaCode = System.Convert.ToString( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPCommonAreaCode action.
        /// </summary>
        /// <param name="strNewVoIPCommonAreaCode">a std::string containing the value for the input parameter NewVoIPCommonAreaCode.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPCommonAreaCode( string strNewVoIPCommonAreaCode )
        {
            // Writes the area code that takes no table index, sent in a single input.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                // The wire name is NewVoIPAreaCode even though the argument is called
                // strNewVoIPCommonAreaCode; the action name, not the parameter name, separates
                // this from the per-entry setter.
                arrInputParamNames.Insert( 0, "NewVoIPAreaCode" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, strNewVoIPCommonAreaCode );
            
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPCommonAreaCode", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetVoIPAreaCode action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetVoIPAreaCodeResponse">reference towards a CGetVoIPAreaCodeResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPAreaCode( uint uiNewVoIPTableIndex, ref GetVoIPAreaCodeResponse pGetVoIPAreaCodeResponse )
        {
            // Per-entry form of the area-code read, keyed by uiNewVoIPTableIndex.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewVoIPAreaCode" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPAreaCode", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetVoIPAreaCodeResponse = new GetVoIPAreaCodeResponse();
                    // Copied as text; a value such as "0123" keeps its leading zero.
                    pGetVoIPAreaCodeResponse.NewVoIPAreaCode = System.Convert.ToString( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPAreaCode action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="strNewVoIPAreaCode">a std::string containing the value for the input parameter NewVoIPAreaCode.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPAreaCode( uint uiNewVoIPTableIndex, string strNewVoIPAreaCode )
        {
            // Writes the area code of one table entry. Whether that code is used is governed
            // separately by SetVoIPEnableAreaCode.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewVoIPAreaCode" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                // Paired by position with NewVoIPAreaCode at index 1 and inserted without checks
                // against the GetInfoEx limits.
                arrInputParamValues.Insert( 1, strNewVoIPAreaCode );
            
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPAreaCode", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetVoIPEnableAreaCode action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetVoIPEnableAreaCodeResponse">reference towards a CGetVoIPEnableAreaCodeResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPEnableAreaCode( uint uiNewVoIPTableIndex, ref GetVoIPEnableAreaCodeResponse pGetVoIPEnableAreaCodeResponse )
        {
            // Reads, for one table entry, the flag that says whether the area code is enabled.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewVoIPEnableAreaCode" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPEnableAreaCode", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetVoIPEnableAreaCodeResponse = new GetVoIPEnableAreaCodeResponse();
                    // Only the exact text "0" gives false; "1", "yes" or any other text gives
                    // true, and a null entry makes the call a client exception.
                    if ( 1 == ( System.Convert.ToString( outputargs[0] ).Equals( "0" ) ? 1 : 0 ) )
                        pGetVoIPEnableAreaCodeResponse.NewVoIPEnableAreaCode = false;
                    else
                        pGetVoIPEnableAreaCodeResponse.NewVoIPEnableAreaCode = true;
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPEnableAreaCode action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="bNewVoIPEnableAreaCode">a boolean indicating wether the VoIP area code is enabled or not.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPEnableAreaCode( uint uiNewVoIPTableIndex, [ MarshalAs( UnmanagedType.U1 ) ] bool bNewVoIPEnableAreaCode )
        {
            // Writes the enable flag for one entry's area code, encoded as "1" or "0".
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewVoIPEnableAreaCode" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                // Exactly one of the two inserts runs, so the value collection ends with two
                // elements to match the two names.
                if ( bNewVoIPEnableAreaCode == true )
                    arrInputParamValues.Insert( 1, "1" );
                else
                    arrInputParamValues.Insert( 1, "0" );
            
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPEnableAreaCode", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetVoIPCommonVAD action.
        /// </summary>
        /// <param name="pGetVoIPVADResponse">reference towards a CGetVoIPVADResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPCommonVAD( ref GetVoIPVADResponse pGetVoIPVADResponse )
        {
            // Reads a VAD flag that takes no table index. It shares GetVoIPVADResponse with the
            // per-entry GetVoIPVAD, and its empty input collections are created at declaration.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames = new StringCollection();
            StringCollection arrInputParamValues = new StringCollection();

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                // One output name, read from index 0 below.
                arrOutputParamNames.Insert( 0, "NewVoIPVAD" );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPCommonVAD", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetVoIPVADResponse = new GetVoIPVADResponse();
                    // Copying to a local first has the same effect as the inline form used
                    // elsewhere. A null entry stays null and makes the Equals call below throw.
                    string strOutputValue = System.Convert.ToString( outputargs[0] );
                    // false only for the exact text "0"; every other text yields true.
                    if ( true == strOutputValue.Equals( "0" ) )
                        pGetVoIPVADResponse.NewVoIPVAD = false;
                    else
                        pGetVoIPVADResponse.NewVoIPVAD = true;
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPCommonVAD action.
        /// </summary>
        /// <param name="bNewVoIPVAD">a boolean indicating wether the VoIP is VAD or not.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPCommonVAD( [ MarshalAs( UnmanagedType.U1 ) ] bool bNewVoIPVAD )
        {
            // Writes the VAD flag that takes no table index, as a single input encoded "1" or "0".
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPVAD" );

                arrInputParamValues = new StringCollection();
                // Index 0 here, since there is no table index in front of the flag.
                if ( bNewVoIPVAD == true )
                    arrInputParamValues.Insert( 0, "1" );
                else
                    arrInputParamValues.Insert( 0, "0" );
            
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPCommonVAD", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }

        /// <summary>
        /// Implements the GetVoIPVAD action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetVoIPVADResponse">reference towards a CGetVoIPVADResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPVAD( uint uiNewVoIPTableIndex, ref GetVoIPVADResponse pGetVoIPVADResponse )
        {
            // Per-entry form of the VAD read, keyed by uiNewVoIPTableIndex and filling the same
            // response type as GetVoIPCommonVAD.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewVoIPVAD" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPVAD", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetVoIPVADResponse = new GetVoIPVADResponse();
                    string strOutputValue = System.Convert.ToString( outputargs[0] );
                    // The same rule as the other flag reads: "0" gives false, any other text gives
                    // true.
                    if ( true == strOutputValue.Equals( "0" ) )
                        pGetVoIPVADResponse.NewVoIPVAD = false;
                    else
                        pGetVoIPVADResponse.NewVoIPVAD = true;
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPVAD action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="bNewVoIPVAD">a boolean indicating wether there's VAD or not.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPVAD( uint uiNewVoIPTableIndex, [ MarshalAs( UnmanagedType.U1 ) ] bool bNewVoIPVAD )
        {
            // Writes the VAD flag of one table entry; the encoding "1" or "0" matches what
            // GetVoIPVAD reads back.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewVoIPVAD" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                // Exactly one branch runs, placing the flag at index 1 after the table index.
                if ( bNewVoIPVAD == true )
                    arrInputParamValues.Insert( 1, "1" );
                else
                    arrInputParamValues.Insert( 1, "0" );
            
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPVAD", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetVoIPDTMF action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetVoIPDTMFResponse">reference towards a CGetVoIPDTMFResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPDTMF( uint uiNewVoIPTableIndex, ref GetVoIPDTMFResponse pGetVoIPDTMFResponse )
        {
            // Reads the DTMF setting of one table entry as a single text value.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewVoIPDTMF" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPDTMF", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetVoIPDTMFResponse = new GetVoIPDTMFResponse();
                    // Kept as text and not parsed, matching how GetVoIPEntryEx handles the same
                    // value.
                    pGetVoIPDTMFResponse.NewVoIPDTMF = System.Convert.ToString( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPDTMF action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="strNewVoIPDTMF">a std::string containing the value for the input parameter NewVoIPDTMF.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPDTMF( uint uiNewVoIPTableIndex, string strNewVoIPDTMF )
        {
            // Writes the DTMF setting of one entry as the text given; no list of accepted values
            // is checked here.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewVoIPDTMF" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                // Inserted unchanged at index 1 to pair with the name NewVoIPDTMF.
                arrInputParamValues.Insert( 1, strNewVoIPDTMF );
            
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPDTMF", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }

        /// <summary>
        /// Implements the GetVoIPBandwOptiCompress action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetVoIPBandwOptiCompressResponse">reference towards a CGetVoIPBandwOptiCompressResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPBandwOptiCompress( uint uiNewVoIPTableIndex, ref GetVoIPBandwOptiCompressResponse pGetVoIPBandwOptiCompressResponse )
        {
            // Reads, for one table entry, the flag named NewVoIPBandwOptiCompress.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewVoIPBandwOptiCompress" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPBandwOptiCompress", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetVoIPBandwOptiCompressResponse = new GetVoIPBandwOptiCompressResponse();
                    // false only for the exact text "0"; other text gives true, and a null entry
                    // ends the call as a client exception.
                    if ( 1 == ( System.Convert.ToString( outputargs[0] ).Equals( "0" ) ? 1 : 0 ) )
                        pGetVoIPBandwOptiCompressResponse.NewVoIPBandwOptiCompress = false;
                    else
                        pGetVoIPBandwOptiCompressResponse.NewVoIPBandwOptiCompress = true;
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPBandwOptiCompress action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="bNewVoIPBandwOptiCompress">a boolean indicating wether VoIPOptiCompress is enabled or not.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPBandwOptiCompress( uint uiNewVoIPTableIndex, [ MarshalAs( UnmanagedType.U1 ) ] bool bNewVoIPBandwOptiCompress )
        {
            // Writes the NewVoIPBandwOptiCompress flag of one entry, encoded as "1" for true and
            // "0" for false.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewVoIPBandwOptiCompress" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                // Exactly one branch inserts the flag, so both collections end with two elements.
                if ( bNewVoIPBandwOptiCompress == true )
                    arrInputParamValues.Insert( 1, "1" );
                else
                    arrInputParamValues.Insert( 1, "0" );
            
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPBandwOptiCompress", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the GetVoIPAnbietername action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="pGetVoIPAnbieternameResponse">reference towards a CGetVoIPAnbieternameResponse structure for output.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetVoIPAnbietername( uint uiNewVoIPTableIndex, ref GetVoIPAnbieternameResponse pGetVoIPAnbieternameResponse )
        {
            // Reads the Anbietername value of one table entry as text.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewVoIPAnbietername" );

                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetVoIPAnbietername", arrInputParamNames, arrInputParamValues, arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetVoIPAnbieternameResponse = new GetVoIPAnbieternameResponse();
                    // Copied as received; it is also returned at index 12 of GetVoIPEntryEx.
                    pGetVoIPAnbieternameResponse.NewVoIPAnbietername = System.Convert.ToString( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetVoIPAnbietername action.
        /// </summary>
        /// <param name="uiNewVoIPTableIndex">an unsigned integer containing the value for the input parameter NewVoIPTableIndex.</param>
        /// <param name="strNewVoIPAnbietername">a std::string containing the value for the input parameter NewVoIPAnbietername.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetVoIPAnbietername( uint uiNewVoIPTableIndex, string strNewVoIPAnbietername )
        {
            // Writes the Anbietername value of one entry in one call with two inputs.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewVoIPTableIndex" );
                arrInputParamNames.Insert( 1, "NewVoIPAnbietername" );

                arrInputParamValues = new StringCollection();
                arrInputParamValues.Insert( 0, System.Convert.ToString( uiNewVoIPTableIndex ) );
                // Inserted without checks; the Anbietername limits read by GetInfoEx are not
                // applied here.
                arrInputParamValues.Insert( 1, strNewVoIPAnbietername );
            
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetVoIPAnbietername", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }

        /// <summary>
        /// Implements the GetTelephoneNetworkMode action.
        /// </summary>
        /// <param name="pGetTelephoneNetworkModeResponse">reference towards a CGetTelephoneNetworkModeResponse structure for output</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult GetTelephoneNetworkMode( ref GetTelephoneNetworkModeResponse pGetTelephoneNetworkModeResponse )
        {
            // Reads the telephone network mode. It takes no inputs, so empty name and value
            // collections are sent.
            CTOTR64ActionResult actionResult = null;
            StringCollection outputargs;
            StringCollection arrOutputParamNames;

            try
            {
                // prepare output parameter names
                arrOutputParamNames = new StringCollection();
                arrOutputParamNames.Insert( 0, "NewTelephoneNetworkMode" );
            
                outputargs = new StringCollection();

                // invoke action
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "GetTelephoneNetworkMode", new StringCollection(), new StringCollection(), arrOutputParamNames, outputargs );

                if ( CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == actionResult.eResult )
                {
                    // get output parameters
                    pGetTelephoneNetworkModeResponse = new GetTelephoneNetworkModeResponse();
                    // The mode is kept as text and not mapped to any fixed set of values here.
                    pGetTelephoneNetworkModeResponse.NewTelephoneNetworkMode = System.Convert.ToString( outputargs[0] );
                }
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        }
        
        /// <summary>
        /// Implements the SetTelephoneNetworkMode action.
        /// </summary>
        /// <param name="NewTelephoneNetworkMode">a std::string containing the telephone network mode.</param>
        /// <returns>always intializes and returns a CActionResult value.</returns>
        public CTOTR64ActionResult SetTelephoneNetworkMode( string NewTelephoneNetworkMode )
        {
            // Writes the telephone network mode in a single input.
            CTOTR64ActionResult actionResult = null;
            StringCollection arrInputParamNames;
            StringCollection arrInputParamValues;

            try
            {
                // prepare input parameters
                arrInputParamNames = new StringCollection();
                arrInputParamNames.Insert( 0, "NewTelephoneNetworkMode" );

                arrInputParamValues = new StringCollection();
                // Convert.ToString on a string returns it unchanged, so the mode goes out exactly
                // as passed, null included.
                arrInputParamValues.Insert( 0, System.Convert.ToString( NewTelephoneNetworkMode ) );
            
                // The result is passed back unread; an unknown mode is rejected only through the
                // returned eResult, if at all.
                actionResult = httpsoapproxy.InvokeSOAPMessage( pstrControlURL, pstrServiceType, "SetTelephoneNetworkMode", arrInputParamNames, arrInputParamValues, new StringCollection(), new StringCollection() ); 
            }
            catch ( Exception e )
            {
                actionResult = new CTOTR64ActionResult();
                actionResult.eResult = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                actionResult.strSOAPFaultstring = e.ToString();
            }

            return actionResult;
        } 
        #endregion methods
    }
}
