using System.Windows.Controls;

namespace MVShared.View.Controls
{
    /// <summary>
    /// Top navigation page (back link and bread crumbs) of the wizards and the main window; its
    /// data context is a VMNavigTop.
    /// </summary>
    public partial class VNavigTop : Page
    {
        public VNavigTop()
        {
            InitializeComponent();
        }
    }
}
