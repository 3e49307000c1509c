namespace BELVOLIA.Pages.PageFAQ
{
    /// <summary>Names of the FAQ page commands.</summary>
    internal static class VIConvCommons
    {
        public const string FAQPage_HyperlinkCommand = "FAQ-Eintrag öffnen";
        public const string FAQPage_OpenPortalPage = "Hilfeportal öffnen";
    }
}
