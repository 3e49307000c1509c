namespace DlgManagerNS
{
    public enum DlgRouterWiringSelectorResult
    {
        /// <summary>
        /// Continue is set when the pictures dialog returns true, Abort in every other case.
        /// </summary>
        None = 0,
        Continue,
        Abort
    }
}
