namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
    public sealed partial class CWANPPPConnection
    {
        // Action and argument names of the WANPPPConnection service, and its two boolean texts.
        private readonly string m_actname_sAddPortMapping = "AddPortMapping";
        private readonly string m_actname_sDeletePortMapping = "DeletePortMapping";
        private readonly string m_actname_sForceTermination = "ForceTermination";
        private readonly string m_actname_sGetConnectionTrigger = "GetConnectionTrigger";
        private readonly string m_actname_sGetConnectionTypeInfo = "GetConnectionTypeInfo";
        private readonly string m_actname_sGetExternalIPAddress = "GetExternalIPAddress";
        private readonly string m_actname_sGetGenericPortMappingEntry = "GetGenericPortMappingEntry";
        private readonly string m_actname_sGetInfo = "GetInfo";
        private readonly string m_actname_sGetLinkLayerMaxBitRates = "GetLinkLayerMaxBitRates";
        private readonly string m_actname_sGetNATRSIPStatus = "GetNATRSIPStatus";
        private readonly string m_actname_sGetNewUserNamePwdHash = "X_GetUserNamePwdHash";
        private readonly string m_actname_sGetPortMappingNumberOfEntries = "GetPortMappingNumberOfEntries";
        private readonly string m_actname_sGetSpecificPortMappingEntry = "GetSpecificPortMappingEntry";
        private readonly string m_actname_sGetStatusInfo = "GetStatusInfo";
        private readonly string m_actname_sGetStatusInfoEx = "GetStatusInfoEx";
        private readonly string m_actname_sGetUserName = "GetUserName";
        private readonly string m_actname_sRequestConnection = "RequestConnection";
        private readonly string m_actname_sSetConnectionTrigger = "SetConnectionTrigger";
        private readonly string m_actname_sSetConnectionType = "SetConnectionType";
        private readonly string m_actname_sSetEnable = "SetEnable";
        private readonly string m_actname_sSetPassword = "SetPassword";
        private readonly string m_actname_sSetRouteProtocolRx = "SetRouteProtocolRx";
        private readonly string m_actname_sSetUserName = "SetUserName";
        private readonly string m_param_name_sNewAllowedCharsPassword = "NewAllowedCharsPassword";
        private readonly string m_param_name_sNewAllowedCharsUsername = "NewAllowedCharsUsername";
        private readonly string m_param_name_sNewConnectionStatus = "NewConnectionStatus";
        private readonly string m_param_name_sNewConnectionTrigger = "NewConnectionTrigger";
        private readonly string m_param_name_sNewConnectionType = "NewConnectionType";
        private readonly string m_param_name_sNewDNSEnabled = "NewDNSEnabled";
        private readonly string m_param_name_sNewDNSOverrideAllowed = "NewDNSOverrideAllowed";
        private readonly string m_param_name_sNewDNSServers = "NewDNSServers";
        private readonly string m_param_name_sNewDownstreamMaxBitRate = "NewDownstreamMaxBitRate";
        private readonly string m_param_name_sNewEnable = "NewEnable";
        private readonly string m_param_name_sNewEnabled = "NewEnabled";
        private readonly string m_param_name_sNewExternalIPAddress = "NewExternalIPAddress";
        private readonly string m_param_name_sNewExternalPort = "NewExternalPort";
        private readonly string m_param_name_sNewInternalClient = "NewInternalClient";
        private readonly string m_param_name_sNewInternalPort = "NewInternalPort";
        private readonly string m_param_name_sNewLastAuthErrorInfo = "NewLastAuthErrorInfo";
        private readonly string m_param_name_sNewLastConnectionError = "NewLastConnectionError";
        private readonly string m_param_name_sNewLeaseDuration = "NewLeaseDuration";
        private readonly string m_param_name_sNewMACAddress = "NewMACAddress";
        private readonly string m_param_name_sNewMaxCharsPassword = "NewMaxCharsPassword";
        private readonly string m_param_name_sNewMaxCharsUsername = "NewMaxCharsUsername";
        private readonly string m_param_name_sNewMinCharsPassword = "NewMinCharsPassword";
        private readonly string m_param_name_sNewMinCharsUsername = "NewMinCharsUsername";
        private readonly string m_param_name_sNewNATEnabled = "NewNATEnabled";
        private readonly string m_param_name_sNewName = "NewName";
        private readonly string m_param_name_sNewPPPoEACName = "NewPPPoEACName";
        private readonly string m_param_name_sNewPPPoEServiceName = "NewPPPoEServiceName";
        private readonly string m_param_name_sNewPassword = "NewPassword";
        private readonly string m_param_name_sNewPortMappingDescription = "NewPortMappingDescription";
        private readonly string m_param_name_sNewPortMappingIndex = "NewPortMappingIndex";
        private readonly string m_param_name_sNewPortMappingNumberOfEntries = "NewPortMappingNumberOfEntries";
        private readonly string m_param_name_sNewPossibleConnectionTypes = "NewPossibleConnectionTypes";
        private readonly string m_param_name_sNewProtocol = "NewProtocol";
        private readonly string m_param_name_sNewRSIPAvailable = "NewRSIPAvailable";
        private readonly string m_param_name_sNewRSIPAvailavle = "NewRSIPAvailable";
        private readonly string m_param_name_sNewRemoteHost = "NewRemoteHost";
        private readonly string m_param_name_sNewRouteProtocolRx = "NewRouteProtocolRx";
        private readonly string m_param_name_sNewTransportType = "NewTransportType";
        private readonly string m_param_name_sNewUpstreamMaxBitRate = "NewUpstreamMaxBitRate";
        private readonly string m_param_name_sNewUptime = "NewUptime";
        private readonly string m_param_name_sNewUserName = "NewUserName";
        private readonly string m_param_name_sNewUserNamePwdHash = "NewUserNamePwdHash";
        private readonly string m_param_value_sFalse = "0";
        private readonly string m_param_value_sTrue = "1";
    }
}
