/*
 * Code-behind of the help and error-diagnosis page: it binds the root element to the view model
 * and registers its remote-control command binding, and skips both when another view model type is
 * passed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MVShared.MView.BaseClasses;
using BELVOLIA.Pages.PageHelpErrorDiag;
namespace BELVOLIA.Pages.PageHelpErrorDiag
{
    /// <summary>
    /// Interaction logic for VPageHelpErrorDiag.xaml
    /// </summary>
    public partial class VPageHelpErrorDiag : Page
    {
        public VPageHelpErrorDiag(VMPageBase vmBase)
        {
            VMPageHelpErrorDiag vmHelp = vmBase as VMPageHelpErrorDiag;

            InitializeComponent();
            if (vmHelp != null)
            {
                this.rootElement.DataContext = vmHelp;
                this.CommandBindings.Add(vmHelp.BindingCMDStartRemoteControl);
            }
        }
    }
}
