namespace WizAccessErrorNS.Shared.View.Helper
{
    /// <summary>
    /// Page ids of the access-error wizard (the page managers register the pages under them, the
    /// view factories map them to views).
    /// </summary>
    public enum PageIDWizAccessError
    {
        nothing = 0,
        NavigBottom = 4,
        PageFault = 6,
        PageHotlineCall = 7,
        PageResult = 8,
        PageSolution = 9,
    }
}
