using System.Windows.Controls;
#if DEBUG
using System.Windows.Markup;
#endif
using MVShared.MView.BaseClasses;

namespace BELVOLIA.Pages.PageBandwidthTest
{
    /// <summary>
    /// Interaction logic for VPageBandwidthTest.xaml
    /// </summary>
    public partial class VPageBandwidthTest : Page
    {
        public VPageBandwidthTest(VMPageBase vmBase)
        {
            var vm = vmBase as VMPageBandwidthTest;

            InitializeComponent();
            if (vm != null)
            {
                rootElement.DataContext = vm;
            }
        }
    }
}
