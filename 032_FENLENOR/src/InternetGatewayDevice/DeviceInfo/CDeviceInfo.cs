/*
 * Wraps one SOAP service on a device behind typed methods that share the service type, control URL
 * and HTTP/SOAP proxy stored at construction. Each action method builds parallel collections of
 * parameter names and values and passes them to the proxy's InvokeSOAPMessage. On an OK result,
 * the getters copy the returned strings by position into a newly created response object. Any
 * exception is turned into a CLIENTEXCEPTION result carrying the exception text, so callers
 * inspect the returned result instead of catching.
 */
#pragma warning disable 1591
namespace FENLENOR.InternetGatewayDevice.DeviceInfo
{
    /// <summary>
    /// Implements the client for the service 'urn:GALRALIO_Com:service:X_GALRALIO_DeviceInfo:1'.
    /// </summary>
    public sealed class CDeviceInfo : CDeviceService
    {
        /// <summary>
        /// The public constructor.
        /// </summary>
        /// <param name="pstrServiceType">The service type.</param>
        /// <param name="pstrControlURL">The control url.</param>
        /// <param name="phttpsoapproxy">The http/soap web proxy.</param>
        public CDeviceInfo
            (
                System.String  pstrServiceType,
                System.String  pstrControlURL,
                CHTTPSOAPWebProxy phttpsoapproxy
            ) : base(phttpsoapproxy)
        {

            // Stays false until both fields are assigned; if either assignment throws, the finally
            // block disposes the partly built instance before the exception propagates to the
            // caller.
            bool          blnReleaseReferences = false;

            try
            {
                this.pstrServiceType = pstrServiceType;
                this.pstrControlURL  = pstrControlURL;

                // Marks construction as complete, so the finally block leaves the instance alive.
                blnReleaseReferences = true;

            }
            finally
            {
                // Dispose(true) runs DisposeReferences and then base.Dispose(true), releasing
                // whatever the base constructor acquired.
                if (!blnReleaseReferences)
                    this.Dispose(true);
            }
        }


        /// <summary>
        /// Disposes all references held by this instance.
        /// </summary>
        private void DisposeReferences()
        {
        }

        /// <summary>
        /// Implements the client for the action 'urn:GALRALIO_Com:service:X_GALRALIO_DeviceInfo:1&#x23;GetInfo'.
        /// </summary>
        /// <param name="pGetInfoResponse">The "out" parameter 'pGetInfoResponse' of the action.</param>
        /// <returns>The action result.</returns>
        public CTOTR64ActionResult GetInfo
        (
                [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
                    ref GetInfoResponse pGetInfoResponse
        )
        {


            // Declared before the try so the proxy can fill it and the success branch can read it
            // afterwards.
            System.Collections.Specialized.StringCollection strarrOutParamValues = null;

            CTOTR64ActionResult pLocalresult = null;
            CTOTR64ActionResult                      result;

            try
            {

                // The position given to each Insert fixes where the proxy puts the matching value,
                // and the reads below use the same positions; for example, NewUpTime is inserted
                // at 9 and read from strarrOutParamValues[9], so reordering one side alone would
                // shift every field.
                System.Collections.Specialized.StringCollection strarrOutParamNames = new
                                    System.Collections.Specialized.StringCollection();

                strarrOutParamNames.Insert(0, "NewManufacturerName"   );
                strarrOutParamNames.Insert(1, "NewManufacturerOUI"    );
                strarrOutParamNames.Insert(2, "NewModelName"          );
                strarrOutParamNames.Insert(3, "NewDescription"        );
                strarrOutParamNames.Insert(4, "NewSerialNumber"       );
                strarrOutParamNames.Insert(5, "NewSoftwareVersion"    );
                strarrOutParamNames.Insert(6, "NewHardwareVersion"    );
                strarrOutParamNames.Insert(7, "NewSpecVersion"        );
                strarrOutParamNames.Insert(8, "NewProvisioningCode"   );
                strarrOutParamNames.Insert(9, "NewUpTime"             );

                // Starts empty; the proxy is expected to append one value per out-parameter name,
                // in name order.
                strarrOutParamValues = new System.Collections.Specialized.StringCollection();

                // GetInfo takes no input, so empty collections are passed for the in-parameter
                // names and values.
                pLocalresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "GetInfo", new System.Collections.Specialized.StringCollection(), new System.Collections.Specialized.StringCollection(), strarrOutParamNames, strarrOutParamValues);


                // Only an OK result touches the ref parameter; on any other result the caller's
                // pGetInfoResponse stays as it was passed in. If the proxy returns null, reading
                // eResult throws and the catch below produces the result instead.
                if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == pLocalresult.eResult)
                {
                    // Replaces the caller's reference with a fresh object before any field is
                    // filled.
                    pGetInfoResponse                      = new GetInfoResponse();

                    // If the proxy returned fewer than ten values, indexing past the end throws
                    // ArgumentOutOfRangeException, which the catch converts into a
                    // client-exception result.
                    pGetInfoResponse.NewManufacturerName  =                                       strarrOutParamValues[0] ;

                    pGetInfoResponse.NewManufacturerOUI   =                                       strarrOutParamValues[1] ;

                    pGetInfoResponse.NewModelName         =                                       strarrOutParamValues[2] ;

                    pGetInfoResponse.NewDescription       =                                       strarrOutParamValues[3] ;

                    pGetInfoResponse.NewSerialNumber      =                                       strarrOutParamValues[4] ;

                    pGetInfoResponse.NewSoftwareVersion   =                                       strarrOutParamValues[5] ;

                    pGetInfoResponse.NewHardwareVersion   =                                       strarrOutParamValues[6] ;

                    pGetInfoResponse.NewSpecVersion       =                                       strarrOutParamValues[7] ;

                    pGetInfoResponse.NewProvisioningCode  =                                       strarrOutParamValues[8] ;

                              // Convert.ToUInt32 turns a null string into 0 and "12345" into
                              // 12345. Non-numeric text throws FormatException, and a value
                              // outside 0..4294967295 throws OverflowException. Either exception
                              // makes the method return CLIENTEXCEPTION even though the device
                              // answered OK, and pGetInfoResponse then already points at the
                              // partly filled object.
                              System.UInt32  pLocalNewUpTime   =                                  System.Convert.ToUInt32(strarrOutParamValues[9]);
                    pGetInfoResponse.NewUpTime            =                                      pLocalNewUpTime;
                }
                //end if

            }
            catch(System.Exception ex)
            {
                // Catches every exception type, whether from the proxy, from indexing or from
                // conversion. ex.ToString() stores the type, message and stack trace in the fault
                // string.
                pLocalresult                    = new CTOTR64ActionResult();
                pLocalresult.eResult            = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                pLocalresult.strSOAPFaultstring = ex.ToString();
            }

            // pLocalresult is never null here: a null from the proxy fails at the eResult check
            // and is replaced in the catch.
            result                  = pLocalresult;

            return(result);

        }

        /// <summary>
        /// Implements the client for the action 'urn:GALRALIO_Com:service:X_GALRALIO_DeviceInfo:1&#x23;SetProvisioningCode'.
        /// </summary>
        /// <param name="strNewProvisioningCode">The "in" parameter 'NewProvisioningCode' of the action.</param>
        /// <returns>The action result.</returns>
        public CTOTR64ActionResult SetProvisioningCode
        (
                [System.Runtime.InteropServices.In]
                    System.String strNewProvisioningCode
        )
        {

            CTOTR64ActionResult pLocalresult = null;
            CTOTR64ActionResult                      result;

            try
            {



              System.Collections.Specialized.StringCollection strarrInParamNames;
              System.Collections.Specialized.StringCollection strarrInParamValues;

                // Names and values are parallel collections, so the name at index 0 pairs with the
                // value at index 0.
                strarrInParamNames  = new System.Collections.Specialized.StringCollection();
                strarrInParamNames.Insert (0, "NewProvisioningCode"    );

                strarrInParamValues = new System.Collections.Specialized.StringCollection();
                // The argument is inserted unchanged, with no null or format check on this side.
                strarrInParamValues.Insert(0, strNewProvisioningCode);


              // The action returns no values, so empty out-name and out-value collections are
              // passed, and the proxy's result is returned as is.
              pLocalresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "SetProvisioningCode", strarrInParamNames, strarrInParamValues, new System.Collections.Specialized.StringCollection(), new System.Collections.Specialized.StringCollection());
            }
            catch(System.Exception ex)
            {
                // Same conversion as in GetInfo: any failure becomes CLIENTEXCEPTION with the
                // exception text.
                pLocalresult                    = new CTOTR64ActionResult();
                pLocalresult.eResult            = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                pLocalresult.strSOAPFaultstring = ex.ToString();
            }

            result                  = pLocalresult;

            return(result);

        }

        /// <summary>
        /// Implements the client for the action 'urn:GALRALIO_Com:service:X_GALRALIO_DeviceInfo:1&#x23;GetDeviceLog'.
        /// </summary>
        /// <param name="pGetDeviceLogResponse">The "out" parameter 'pGetDeviceLogResponse' of the action.</param>
        /// <returns>The action result.</returns>
        public CTOTR64ActionResult GetDeviceLog
        (
                [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
                    ref GetDeviceLogResponse pGetDeviceLogResponse
        )
        {


            System.Collections.Specialized.StringCollection strarrOutParamValues = null;

            CTOTR64ActionResult pLocalresult = null;
            CTOTR64ActionResult                      result;

            try
            {

                System.Collections.Specialized.StringCollection strarrOutParamNames = new
                                    System.Collections.Specialized.StringCollection();

                // The single out-parameter name; its value is expected at index 0 of
                // strarrOutParamValues.
                strarrOutParamNames.Insert(0, "NewDeviceLog"    );

                strarrOutParamValues = new System.Collections.Specialized.StringCollection();

                // No input parameters, so the first two collections are empty.
                pLocalresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "GetDeviceLog", new System.Collections.Specialized.StringCollection(), new System.Collections.Specialized.StringCollection(), strarrOutParamNames, strarrOutParamValues);


                // As in GetInfo, the ref parameter is only replaced when the result is OK.
                if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == pLocalresult.eResult)
                {
                    pGetDeviceLogResponse               = new GetDeviceLogResponse();

                    // The log is copied as the raw string the proxy returned; an empty value
                    // collection throws here and is caught below.
                    pGetDeviceLogResponse.NewDeviceLog  =                                    strarrOutParamValues[0] ;
                }
                //end if

            }
            catch(System.Exception ex)
            {
                // Converts any exception into a CLIENTEXCEPTION result holding ex.ToString().
                pLocalresult                    = new CTOTR64ActionResult();
                pLocalresult.eResult            = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                pLocalresult.strSOAPFaultstring = ex.ToString();
            }

            result                  = pLocalresult;

            return(result);

        }

        /// <summary>
        /// Implements the client for the action 'urn:GALRALIO_Com:service:X_GALRALIO_DeviceInfo:1&#x23;GetSecurityPort'.
        /// </summary>
        /// <param name="pGetSecurityPortResponse">The "out" parameter 'pGetSecurityPortResponse' of the action.</param>
        /// <returns>The action result.</returns>
        public CTOTR64ActionResult GetSecurityPort
        (
                [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]
                    ref GetSecurityPortResponse pGetSecurityPortResponse
        )
        {


            System.Collections.Specialized.StringCollection strarrOutParamValues = null;

            CTOTR64ActionResult pLocalresult = null;
            CTOTR64ActionResult                      result;

            try
            {

                System.Collections.Specialized.StringCollection strarrOutParamNames = new
                                    System.Collections.Specialized.StringCollection();

                // The value for this name lands at index 0 of strarrOutParamValues.
                strarrOutParamNames.Insert(0, "NewSecurityPort"    );

                strarrOutParamValues = new System.Collections.Specialized.StringCollection();

                // No input parameters, so the first two collections are empty.
                pLocalresult = httpsoapproxy.InvokeSOAPMessage(pstrControlURL, pstrServiceType, "GetSecurityPort", new System.Collections.Specialized.StringCollection(), new System.Collections.Specialized.StringCollection(), strarrOutParamNames, strarrOutParamValues);


                // The caller's response object is left untouched unless the result is OK.
                if(CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK == pLocalresult.eResult)
                {
                    pGetSecurityPortResponse                   = new GetSecurityPortResponse();

                    // Kept as a string with no numeric conversion, so a non-numeric reply cannot
                    // raise a format error here.
                    pGetSecurityPortResponse.NewSecurityPort   =                                         strarrOutParamValues[0] ;
                }
                //end if

            }
            catch(System.Exception ex)
            {
                // Converts any exception into a CLIENTEXCEPTION result holding ex.ToString().
                pLocalresult                    = new CTOTR64ActionResult();
                pLocalresult.eResult            = CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                pLocalresult.strSOAPFaultstring = ex.ToString();
            }

            result                  = pLocalresult;

            return(result);

        }

        /// <summary>
        /// Dispose or finalizes references held by this instance.
        /// </summary>
        /// <param name="disposing">Specifies whether or not managed resources should be disposed.</param>
        protected override void Dispose
        (
                System.Boolean disposing
        )
        {

            // True when called from the public dispose path or from a failed constructor; false on
            // the finalizer path.
            if(disposing)
            {
                // The finally block ensures base.Dispose(true) runs even if DisposeReferences
                // throws.
                try
                {
                    this.DisposeReferences();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path DisposeReferences is skipped, because other managed
                // objects may already have been finalized, and only the base cleanup runs.
                base.Dispose(false);
            }

        }

    }
}
#pragma warning restore 1591
