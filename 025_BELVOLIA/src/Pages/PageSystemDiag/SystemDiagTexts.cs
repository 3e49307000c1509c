namespace BELVOLIA.Pages.PageSystemDiag
{
    /// <summary>Names of the system diagnosis commands.</summary>
    internal static class PEValviviaTxt
    {
        public const string G2PageDiagnosis_SysInfo_RefreshCommand = "Aktualisieren";
        public const string G2PageDiagnosis_SysInfo_Print = "Drucken";
        public const string G2PageDiagnosis_SysInfo_Export = "Exportieren";
    }
}
