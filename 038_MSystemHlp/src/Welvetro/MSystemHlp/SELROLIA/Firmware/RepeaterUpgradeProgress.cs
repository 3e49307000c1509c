namespace Welvetro.MSystemHlp.SELROLIA.Firmware
{
    /// <summary>
    /// Steps of a repeater upgrade: the upload (commitingStart, cperasingStart, commitingEnd) and the
    /// check after the restart (waitNewProcess, retryToConnectStart, retryToConnectNoNetwork,
    /// retryToConnectEnd).
    /// </summary>
    public enum RepeaterUpgradeProgress
    {
        commitingStart,
        cperasingStart,
        commitingEnd,
        waitNewProcess,
        retryToConnectStart,
        retryToConnectNoNetwork,
        retryToConnectEnd
    }
}
