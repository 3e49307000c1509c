using System.Windows;
using MVShared.View.Helper;

namespace MVShared.MView.Helper
{
    /// <summary>
    /// One link of the top navigation: the page command it sends, its text and state.
    /// </summary>
    public class NavBreadCrumbParameterObj
    {
        public VMLPageMngCMDParameter CMDParameter { get; set; }
        public bool IsEnabled { get; set; }
        public string PageName { get; set; }
        public Visibility VisibilityProp { get; set; }

        public NavBreadCrumbParameterObj()
        {
            VisibilityProp = Visibility.Visible;
        }
    }
}
