namespace MInfraIS2Agents
{
    /// <summary>
    /// Stand-in for the adapter agent's string resources (SR.GetString with the resource keys of
    /// SR2): it does not hold the texts and answers each key with the placeholder "#" + key.
    /// </summary>
    internal static class SR
    {
        internal static string GetString(string key)
        {
            return "#" + key;
        }
    }

    /// <summary>
    /// The resource keys the adapter agent reads.
    /// </summary>
    internal static class SR2
    {
        internal const string X1168_Warning_DisposeWhereA = "X1168_Warning_DisposeWhereA";
        internal const string X1169_IF_ChangePrio = "X1169_IF_ChangePrio";
        internal const string X1170_Exception_ChangePrio = "X1170_Exception_ChangePrio";
        internal const string X1171_IF_GetFootprintTable = "X1171_IF_GetFootprintTable";
        internal const string X1172_Exception_GetFootprintTab = "X1172_Exception_GetFootprintTab";
        internal const string X1173_IF_Init = "X1173_IF_Init";
        internal const string X1174_IF_Cleanup = "X1174_IF_Cleanup";
        internal const string X1175_Exception_Cleanup = "X1175_Exception_Cleanup";
        internal const string X1176_IF_Cleanup_RET = "X1176_IF_Cleanup_RET";
        internal const string X1177_IF_StartScan = "X1177_IF_StartScan";
        internal const string X1178_IF_ResumeScan = "X1178_IF_ResumeScan";
        internal const string X1179_IF_Abort = "X1179_IF_Abort";
        internal const string X1180_Exception_Abort = "X1180_Exception_Abort";
        internal const string X1181_IF_Abort_RET = "X1181_IF_Abort_RET";
        internal const string X1182_IF_StartScan = "X1182_IF_StartScan";
        internal const string X1183_Exception_StartScan = "X1183_Exception_StartScan";
        internal const string X1184_IF_ChangeEvents = "X1184_IF_ChangeEvents";
        internal const string X1185_Exception_ChangeEvents = "X1185_Exception_ChangeEvents";
        internal const string X1186_Exception_ForceWLanRefr = "X1186_Exception_ForceWLanRefr";
        internal const string X1188_Exception_In = "X1188_Exception_In";
        internal const string X1189_CLIENT_CALLBACK_CALL = "X1189_CLIENT_CALLBACK_CALL";
    }
}
