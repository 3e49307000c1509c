namespace DlgManagerNS
{
    public enum DlgRouterWiringSelectorResult
    {
        /// <summary>
        /// Continue is set when the pictures dialog returns true, Abort in every other case.
        /// </summary>
        None = 0,
        Continue,
        Abort,

        // 035 ShowGrafic: no picture chosen changes nothing; Continue (rewired by the picture)
        // diagnoses again; closing the picture leaves the diagnosis as it is.
        NOSELECTION = None,
        PROBLEMSOLVED = Abort,
    }
}
