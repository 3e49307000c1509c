/*
 * Wraps a single SOAP action, GetInfo, for a user-interface service reached through a shared
 * CHTTPSOAPWebProxy. The call sends no input arguments and asks for four named outputs, read back
 * by position. Three outputs become booleans and one stays a string. Any exception becomes a
 * CTOTR64ActionResult instead of propagating, and disposal calls the empty rm hook before handing
 * off to the base class.
 */
using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;


namespace FENLENOR.InternetGatewayDevice.UserInterface
{
    public sealed class
    CUserInterface :
    CDeviceService
    {
        public CUserInterface(
            string   pstrServiceType,
            string   pstrControlURL,
            CHTTPSOAPWebProxy phttpsoapproxy
        ) :
        base(
            phttpsoapproxy
        )
        {
            // bSuccess stays false if either assignment throws, so the finally block disposes the
            // base before the exception leaves the constructor.
            bool bSuccess;

            bSuccess= false;
            try
            {
                this.pstrServiceType= pstrServiceType;
                this.pstrControlURL= pstrControlURL;
                bSuccess= true;
            }
            finally
            {
                if ( !bSuccess )
                {
                    base.Dispose(true);
                }
            }

        }



        /// <summary>
        /// Called only from Dispose(true), before base disposal; its body does nothing.
        /// </summary>
        private
        void
        rm(
        )
        {
        }



        /// <summary>
        /// The ref argument is replaced only when the action returns ACTIONRESULT_OK; on failure or
        /// exception the caller's value is left as passed in, so callers should check the returned
        /// result first.
        /// </summary>
        public
        CTOTR64ActionResult
        GetInfo(
            [In][Out] ref UserInterfaceGetInfoResponse
                pUserInterfaceGetInfoResponse
        )
        {
            CTOTR64ActionResult
            ctot64actionresult= null;



            StringCollection
            scOutputValues;

            StringCollection
            scNameList_OUTPUT;


            CTOTR64ActionResult
            ctotr64actionresultFinal;

            try
            {
                // Each name's index must match the index read from scOutputValues below; inserting
                // at 0, 1, 2, 3 in sequence keeps NewPasswordRequired at 0 through NewWarrantyDate
                // at 3.
                scNameList_OUTPUT=
                    new StringCollection();
                scNameList_OUTPUT.Insert(
                    0,
                    "NewPasswordRequired"
                );
                scNameList_OUTPUT.Insert(
                    1,
                    "NewPasswordUserSelectable"
                );
                scNameList_OUTPUT.Insert(
                    2,
                    "NewUpgradeAvailable"
                );
                scNameList_OUTPUT.Insert(
                    3,
                    "NewWarrantyDate"
                );

                scOutputValues=
                    new StringCollection();

                // GetInfo takes no inputs, so both input collections are empty; the code then
                // reads scOutputValues[0..3], relying on the proxy to fill it in the order of
                // scNameList_OUTPUT.
                ctot64actionresult=
                    httpsoapproxy
                    .InvokeSOAPMessage(
                        this.pstrControlURL,
                        pstrServiceType,
                        "GetInfo",

                        new StringCollection(),
                        new StringCollection(),

                        scNameList_OUTPUT,
                        scOutputValues
                    );
                if (
                    CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_OK
                    ==
                    ctot64actionresult.eResult
                )
                {
                    pUserInterfaceGetInfoResponse=
                        new UserInterfaceGetInfoResponse();


                    // Only the exact string "1" gives true; "0", "true" or "" all give false.
                    if ( true==scOutputValues[0].Equals("1") )
                    {
                        pUserInterfaceGetInfoResponse.NewPasswordRequired=
                            true;
                    }
                    else
                    {
                        pUserInterfaceGetInfoResponse.NewPasswordRequired=
                            false;
                    }

                    if ( true==scOutputValues[1].Equals("1") )
                    {
                        pUserInterfaceGetInfoResponse.NewPasswordUserSelectable=
                            true;
                    }
                    else
                    {
                        pUserInterfaceGetInfoResponse.NewPasswordUserSelectable=
                            false;
                    }

                    if ( true==scOutputValues[2].Equals("1") )
                    {
                        pUserInterfaceGetInfoResponse.NewUpgradeAvailable=
                            true;
                    }
                    else
                    {
                        pUserInterfaceGetInfoResponse.NewUpgradeAvailable=
                            false;
                    }

                    // Copied as the raw string with no date parsing.
                    pUserInterfaceGetInfoResponse.NewWarrantyDate=
                        scOutputValues[3];
                }
                else
                {
                    // Method failed. 
                }
            }
            catch ( Exception e )
            {
                // Catches failures from the proxy call, from a null result when reading eResult,
                // and from a missing output index, so GetInfo reports them as
                // ACTIONRESULT_CLIENTEXCEPTION with the exception text rather than throwing.
                ctot64actionresult=
                    new CTOTR64ActionResult();
                ctot64actionresult.eResult=
                    CTOTR64ActionResult.E_ACTIONRESULT.ACTIONRESULT_CLIENTEXCEPTION;
                ctot64actionresult.strSOAPFaultstring=
                    e.ToString();
            }

            ctotr64actionresultFinal=
                ctot64actionresult;

            return
            ctotr64actionresultFinal;
        }



        override
        protected
        void
        Dispose(
            [MarshalAs(UnmanagedType.U1)] bool bFinalizeUnmanagedAndDisposeManaged
        )
        {
            // On true, the finally block makes base.Dispose(true) run even if rm throws; on false,
            // only the base is told to dispose.
            if ( true==bFinalizeUnmanagedAndDisposeManaged )
            {
                // Finalize project-specific unmanaged resources. 

                try
                {
                    // Dispose project-specific managed resources. 
                    rm();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // Leave unmanaged resources to be finalized by
                // derived classes that may have unmanaged resources. 
                // Do not dispose managed resources that are owned
                // by the garbage-collector. 

                base.Dispose(false);
            }
        }
    }
}
