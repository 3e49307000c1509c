namespace WizAccessErrorNS.Shared.View.Helper
{
    /// <summary>
    /// State of the access-error status picture (AccessErrorControlDataGenerator).
    /// </summary>
    public enum AECState
    {
        HardwareError,
        Inet,
        NoRouterNoInet,
        RouterErrorNoInet,
        RouterOKNoInet,
        RASNotConnectedNoInet,
        RouterProblem_InetOK_Second_Inet_failed,
    }
}
