namespace WizAccessErrorNS.Shared.View.Helper
{
    /// <summary>
    /// The int values of the "&lt;code&gt;_AccessErrorControlState" entries in the Common
    /// dictionary; ErrorCodeDataGenerator turns them into AECState.
    /// </summary>
    public enum AccessErrorControlState_enum
    {
        HardwareError = 0,
        Inet = 1,
        NoRouterNoInet = 2,
        RouterErrorNoInet = 3,
        RouterOKNoInet = 4,
        RASNotConnectedNoInet = 5,
        RouterProblem_InetOK_Second_Inet_failed = 6,
    }
}
