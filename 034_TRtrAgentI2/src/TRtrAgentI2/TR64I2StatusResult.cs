using FENLENOR.SELDEREN064_I2V2_Methods;

namespace TRtrAgentI2
{
    /// <summary>
    /// The connection status of the router: WAN access, IP and PPP connection, DSL, LTE and bonding.
    /// </summary>
    public sealed class TR64I2StatusResult
    {
        public bool m_bLastStatusSuccessfull;
        public bool m_bIsWANConnected;
        public bool m_bWanIPDetectable;
        public bool m_LTE_Exists;
        public bool m_Bonding_Exists;
        public string m_WAN_AccessType;
        public string m_ProvisioningCode;
        public uint m_UpTime;
        public string m_Status_IP_WAN;
        public uint m_LastChange_IP_WAN;
        public string m_IPAddress_IP_WAN;
        public uint m_BytesReceived_IP_WAN;
        public uint m_BytesSent_IP_WAN;
        public string m_LastConnectionErrorPPP;
        public string m_LastChangePPP;
        public string m_ConnectionStatusPPP;
        public string m_LastAuthErrorInfoPPP;
        public uint m_DownstreamCurrRate_DSLChannel;
        public uint m_UpstreamCurrRate_DSLChannel;
        public string m_LinkStatus_DSL_Line;
        public bool m_Enable_LTE;
        public string m_Status_LTE;
        public string m_ServiceStatus_LTE;
        public string m_CurrentUpstreamRate_LTE;
        public string m_CurrentDownstreamRate_LTE;
        public string m_RegisteredNetwork_LTE;
        public string m_CellID_LTE;
        public int m_SignalQuality_LTE;
        public int m_SignalStrengthRaw_LTE;
        public int m_SignalStrengthPercent_LTE;
        public string m_SIMStatus_LTE;
        public string m_SIMIMSI_LTE;
        public string m_SIM_GroupID_LTE;
        public string m_PINRetriesAvailable_LTE;
        public string m_PUKRetriesAvailable_LTE;
        public string m_Status_Bonding;
        public string m_BondingMode_Bonding;
        public uint m_AvailableBW_Bonding;
        public string m_LastErrorInfo_Bonding;
        public TR64V2_MethodResponseFault methodResp;

        public TR64I2StatusResult()
        {
            methodResp = new TR64V2_MethodResponseFault();
            methodResp.eResult = TR64V2_MethodResponseFault.E_METHODRESULT.CLIENTERROR;
        }
    }
}
