/*
 * Builds a FAQ page that accepts any page view model, but only a VMPageFAQ becomes the root
 * element's data context and supplies the page's two command bindings.
 */
using System.Windows.Controls;


using MVShared.MView.BaseClasses;

namespace BELVOLIA.Pages.PageFAQ
{
    /// <summary>
    /// Interaction logic for PageFAQ.xaml
    /// </summary>
    public partial class VPageFAQ : Page
    {
        public VPageFAQ(VMPageBase vmBase)
        {
            VMPageFAQ vm = vmBase as VMPageFAQ;

            // Must run before rootElement is used, because it creates the named elements from the
            // markup.
            InitializeComponent();

            if (vm != null)
            {
                this.rootElement.DataContext = vm;

                this.CommandBindings.Add(vm.BindingCMDOpenFAQLink);
                this.CommandBindings.Add(vm.BindingCMDOpenHelpPortal);
            }
        }
    }
}
