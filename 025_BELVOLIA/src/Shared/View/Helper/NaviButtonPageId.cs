namespace BELVOLIA.Shared.View.Helper
{
    /// <summary>Pages reached by the navigation buttons of the diagnosis pages (values of PageIDApp).</summary>
    public enum NaviButtonPageId
    {
        PageConnTest = PageIDApp.PageConnTest,
        PageStatusCheck = PageIDApp.PageStatusCheck,
        PageBandwidthTest = PageIDApp.PageBandwidthTest,
    }

    /// <summary>Keys of the page entries in the language resources.</summary>
    public static class ResKey
    {
        public const string PAGE_CONTENT_TITLE2 = "PAGE_CONTENT_TITLE2";
    }
}
