namespace FENLENOR
{
    /// <summary>
    /// Action and argument names shared by the Layer3Forwarding and LANUSBInterfaceConfig services,
    /// and the two boolean texts "1" and "0".
    /// </summary>
    public static class Constants
    {
        public const string g_strAddForwardingEntry = "AddForwardingEntry";
        public const string g_strDeleteForwardingEntry = "DeleteForwardingEntry";
        public const string g_strGetDefaultConnectionService = "GetDefaultConnectionService";
        public const string g_strGetForwardNumberOfEntries = "GetForwardNumberOfEntries";
        public const string g_strGetGenericForwardingEntry = "GetGenericForwardingEntry";
        public const string g_strGetInfo = "GetInfo";
        public const string g_strGetSpecificForwardingEntry = "GetSpecificForwardingEntry";
        public const string g_strGetStatistics = "GetStatistics";
        public const string g_strNewBytesReceived = "NewBytesReceived";
        public const string g_strNewBytesSent = "NewBytesSent";
        public const string g_strNewCellsReceived = "NewCellsReceived";
        public const string g_strNewCellsSent = "NewCellsSent";
        public const string g_strNewDefaultConnectionService = "NewDefaultConnectionService";
        public const string g_strNewDestIPAddress = "NewDestIPAddress";
        public const string g_strNewDestSubnetMask = "NewDestSubnetMask";
        public const string g_strNewEnable = "NewEnable";
        public const string g_strNewForwardNumberOfEntries = "NewForwardNumberOfEntries";
        public const string g_strNewForwardingEntryIndex = "NewForwardingEntryIndex";
        public const string g_strNewForwardingMetric = "NewForwardingMetric";
        public const string g_strNewGatewayIPAddress = "NewGatewayIPAddress";
        public const string g_strNewInterface = "NewInterface";
        public const string g_strNewMACAddress = "NewMACAddress";
        public const string g_strNewPower = "NewPower";
        public const string g_strNewRate = "NewRate";
        public const string g_strNewSourceIPAddress = "NewSourceIPAddress";
        public const string g_strNewSourceSubnetMask = "NewSourceSubnetMask";
        public const string g_strNewStandard = "NewStandard";
        public const string g_strNewStatus = "NewStatus";
        public const string g_strNewType = "NewType";
        public const string g_strSetDefaultConnectionService = "SetDefaultConnectionService";
        public const string g_strSetEnable = "SetEnable";
        public const string g_strSetForwardingEntryEnable = "SetForwardingEntryEnable";
        public const string g_strStatusNO = "0";
        public const string g_strStatusOK = "1";
    }
}
