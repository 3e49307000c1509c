using FENLENOR.SELDEREN064_I2V2_Methods;

namespace TRtrAgentI2
{
    /// <summary>
    /// The result of a detection: model, serial number, firmware, router type and address.
    /// </summary>
    public sealed class TR64I2DetectResult
    {
        public string m_ModelName;
        public string m_SerialNumber;
        public string m_FirmwareVersion;
        public string m_LocalIP;
        public AGENT_RTRI2Type m_rtrType = AGENT_RTRI2Type.UNKNOWN;
        public bool m_bLastDetectSuccessfull;
        public TR64V2_MethodResponseFault methodResp;

        public TR64I2DetectResult()
        {
            // As in TR64I2SetParamValueResult, a result no call fills in reads as a failure.
            methodResp = new TR64V2_MethodResponseFault();
            methodResp.eResult = TR64V2_MethodResponseFault.E_METHODRESULT.CLIENTERROR;
        }
    }
}
