using System.Windows.Controls;

namespace WizAccessErrorNS.PageFault
{
    /// <summary>
    /// Fault page: the text why the wizard gives up.
    /// </summary>
    public partial class VPageFault : Page
    {
        public VPageFault()
        {
            InitializeComponent();
        }
    }
}
