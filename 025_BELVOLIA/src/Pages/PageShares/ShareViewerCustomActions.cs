namespace BELVOLIA.Pages.PageShares
{
    /// <summary>Seconds the share page lets the Explorer look for a share before it gives up.</summary>
    internal static class ShareViewerCustomActions
    {
        public const int OK = 5;
    }
}
