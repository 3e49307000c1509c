namespace MVShared.MView.BaseClasses
{
    /// <summary>
    /// The link from a page to its page manager. A page that hosts child pages (015
    /// VMLPageDlgCreateOwnShare) hands its manager on to them through this base.
    /// </summary>
    public class VMLPage2ManagWrapper
    {
        /// <summary>
        /// The page manager that owns this page; set by the manager's Create before AddPage.
        /// </summary>
        public VMLPageManagBase _PM;
    }
}
