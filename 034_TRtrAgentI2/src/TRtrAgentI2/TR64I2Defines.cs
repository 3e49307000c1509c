namespace TRtrAgentI2
{
    public enum AGENT_RTRI2Type
    {
        UNKNOWN = 0,
        SPEEDPORT_HYBRID = 1,
        MAX = 10000,
    }

    /// <summary>
    /// The values are passed to the native library as 32-bit integers and name which discovery
    /// field to read, so they must keep these numbers.
    /// </summary>
    enum SSDPDataType : int
    {
        Location = 1,
        Server = 2,
        ST = 3,
        USN = 4,
        RemoteMACAddress = 5

    }

    /// <summary>
    /// The codes are numbered in the same order as the nested enum in the fault record, but the two
    /// are separate types and need a cast between them.
    /// </summary>
    public enum E_METHODRESULT
    {
        OK = 0,
        CPEERROR = 1,
        CLIENTERROR = 2,
        EXPECTEDVALUENOTFOUND = 3,
        WEBEXCEPTIONNOSOAPFAULTPACKET = 4,
        PROTOCOLVIOLATIONEXEPTION = 5,
        INVALIDOPERATIONEXEPTION = 6,
        AUTHORIZATION_ERROR=7,
        CLIENTEXCEPTION = 8,
        USERBREAK = 9,
    
    };

    public enum RTR_CONNECTION_STATUS
    {
        UNCONFIGURED = 0,
        CONNECTING = 1,
        AUTHENTICATING = 2,
        CONNECTED = 3,
        PENDING_DISCONNECTED = 4,
        DISCONNECTING = 5,
        DISCONNECTED = 6,
        UNKNOWN = 7,
    };

    public sealed class TR64I2SetParamValueResult
    {
        public string m_SetParameterIdentifier;
        public string m_SetParameterStatus;
        public FENLENOR.SELDEREN064_I2V2_Methods.TR64V2_MethodResponseFault methodResp;

        public TR64I2SetParamValueResult()
        {
            // The fault record starts as CLIENTERROR, so a result that no call ever fills in reads
            // as a failure, not as OK.
            this.methodResp = new FENLENOR.SELDEREN064_I2V2_Methods.TR64V2_MethodResponseFault();
            this.methodResp.eResult = FENLENOR.SELDEREN064_I2V2_Methods.TR64V2_MethodResponseFault.E_METHODRESULT.CLIENTERROR;
        }
    }
}
