namespace MCommon.NMNetwAdaptAdminHelper
{
    /// <summary>
    /// Results of the adapter functions and exit codes of the elevated adapter tool
    /// (Netzmanager_Adapter_Verwaltung).
    /// </summary>
    public enum NMNetwAdaptAdmin_ReturnValues
    {
        eNA_OK = 0,
        Unknown_Failure = 1,
        UserBreak = 2,
        ExeNotFound = 3
    }
}
