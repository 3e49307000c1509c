namespace MVShared.View.Helper
{
    /// <summary>
    /// Page IDs with a fixed meaning in every page-ID enum; the own page IDs count up from 1 and
    /// -1..-4 are back-stack steps of the main window, so these stay clear of both.
    /// </summary>
    public enum PageIDWellknown
    {
        nothing = 0,
        NavTopBack = -5,
        CloseWindow = -6,
        NavAbort = -7,
        NavPrev = -8,
        NavNext = -9,
        NavFinish = -10,
        NavCommit = -11,
    }
}
