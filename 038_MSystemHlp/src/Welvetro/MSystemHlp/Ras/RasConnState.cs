namespace Welvetro.MSystemHlp.Ras
{
    /// <summary>
    /// RASCONNSTATE: the state a RAS dial reports to its RasDialFunc2 callback.
    /// </summary>
    public enum RasConnState
    {
        RASCS_OpenPort = 0,
        RASCS_PortOpened = 1,
        RASCS_ConnectDevice = 2,
        RASCS_DeviceConnected = 3,
        RASCS_AllDevicesConnected = 4,
        RASCS_Authenticate = 5,
        RASCS_AuthNotify = 6,
        RASCS_AuthRetry = 7,
        RASCS_AuthCallback = 8,
        RASCS_AuthChangePassword = 9,
        RASCS_AuthProject = 10,
        RASCS_AuthLinkSpeed = 11,
        RASCS_AuthAck = 12,
        RASCS_ReAuthenticate = 13,
        RASCS_Authenticated = 14,
        RASCS_PrepareForCallback = 15,
        RASCS_WaitForModemReset = 16,
        RASCS_WaitForCallback = 17,
        RASCS_Projected = 18,
        RASCS_StartAuthentication = 19,
        RASCS_CallbackComplete = 20,
        RASCS_LogonNetwork = 21,
        RASCS_SubEntryConnected = 22,
        RASCS_SubEntryDisconnected = 23,
        RASCS_Interactive = 0x1000,
        RASCS_RetryAuthentication = 0x1001,
        RASCS_CallbackSetByCaller = 0x1002,
        RASCS_PasswordExpired = 0x1003,
        RASCS_Connected = 0x2000,
        RASCS_Disconnected = 0x2001,
    }
}
