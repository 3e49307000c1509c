namespace FENLENOR
{
    /// <summary>
    /// Result of one TR-064 service action, as every service proxy returns it: the result kind and,
    /// after a SOAP fault, the fault string and the UPnP error code and description.
    /// </summary>
    public sealed class CTOTR64ActionResult
    {
        /// <summary>
        /// The values equal Welvetro.RtrAgent.E_ACTIONRESULT, which the agent casts this result to.
        /// Names on one line are spellings of the same result used by different callers.
        /// </summary>
        public enum E_ACTIONRESULT : int
        {
            ACTIONRESULT_OK = 0, ACTIONRESULT_SUCCESS = 0, Success = 0, AR_SUCCESS = 0, ackSuccess = 0,
            ACTIONRESULT_CPEERROR = 1, Failure = 1, AR_TR64_ERROR = 1,
            ACTIONRESULT_CLIENTERROR = 2,
            ACTIONRESULT_EXPECTEDVALUENOTFOUND = 3,
            ACTIONRESULT_WEBEXCEPTIONNOSOAPFAULTPACKET = 4, AR_NO_CONNECTION = 4,
            ACTIONRESULT_PROTOCOLVIOLATIONEXEPTION = 5,
            ACTIONRESULT_INVALIDOPERATIONEXEPTION = 6,
            ACTIONRESULT_AUTHORIZATION_ERROR = 7, InvalidPassword = 7, AR_AUTH_FAILED = 7,
            ACTIONRESULT_CLIENTEXCEPTION = 8,
            ACTIONRESULT_USERBREAK = 9, Cancelled = 9, actionAbort = 9,
            AR_NOT_NECESSARY = 10,
            WLANFailure = 11,
        }

        public E_ACTIONRESULT eResult;
        public string strSOAPFaultstring;
        public uint ulTR64Errorcode;
        public string strTR64Errordescription;
        public string strServiceMethod;

        public CTOTR64ActionResult()
        {
            eResult = E_ACTIONRESULT.ACTIONRESULT_OK;
        }
    }
}
