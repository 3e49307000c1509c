/*
 * Sets up the system-diagnostics page by binding its root element to a VMPageSystemDiag view model
 * and registering its refresh, export and print command bindings.
 */
using System.Windows;
using System.Windows.Controls;

using MVShared.View.Controls;

namespace BELVOLIA.Pages.PageSystemDiag
{
    /// <summary>
    /// Interaktionslogik für VPageSystemDiag.xaml
    /// </summary>
    public partial class VPageSystemDiag : Page
    {
        public VPageSystemDiag(MVShared.MView.BaseClasses.VMPageBase vmBase)
        {
            VMPageSystemDiag vmPage = vmBase as VMPageSystemDiag;

            InitializeComponent();

            // If the base view model is not a VMPageSystemDiag, the as-cast yields null and the
            // page stays unbound with no commands.
            if(vmPage != null)
            {
                this.rootElement.DataContext = vmPage;

                CommandBindings.Add(vmPage.BindingCMDRefreshInformation);
                CommandBindings.Add(vmPage.BindingCMDExportInformation);
                CommandBindings.Add(vmPage.BindingCMDPrintInformation);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
