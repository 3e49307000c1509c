namespace MVShared.View.Helper
{
    /// <summary>One entry of a VPageBackStackInfoStack: page ID and title.</summary>
    public class VPageBackStackInfo
    {
        public int? PageID { get; set; }
        public string Title { get; set; }
    }
}
