/*
 * Sets up the internet-links page by binding its root element to a VMPageInetLinks view model and
 * registering that model's open-link command binding.
 */
using System.Windows;
using System.Windows.Controls;

using MVShared.View.Controls;

namespace BELVOLIA.Pages.PageInetLinks
{
    /// <summary>
    /// Interaktionslogik für VPageInetLinks.xaml
    /// </summary>
    public partial class VPageInetLinks : Page
    {
        public VPageInetLinks(MVShared.MView.BaseClasses.VMPageBase vmBase)
        {
            VMPageInetLinks vmPage = vmBase as VMPageInetLinks;

            InitializeComponent();

            // Any other view model type leaves the page unbound and without the command.
            if (vmPage != null)
            {
                this.rootElement.DataContext = vmPage;

                CommandBindings.Add(vmPage.BindingCMDOpenLink);
            }
        }
    }
}
