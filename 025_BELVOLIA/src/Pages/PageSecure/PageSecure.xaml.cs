/*
 * Builds the security page view; with a VMPageSecure view model it binds it to rootElement and
 * registers its five command bindings on the page.
 */
using System.Windows;
using System.Windows.Controls;
using static BELVOLIA.Shared.MView.TAHMVMStatic;

namespace BELVOLIA.Pages.PageSecure
{
	/// <summary>
    /// Interaction logic for PageSecure.xaml
	/// </summary>
    public partial class VPageSecure : Page
	{
		public VPageSecure(MVShared.MView.BaseClasses.VMPageBase vmBase)
		{
            // Any other view model type casts to null, leaving the page unbound and without
            // commands.
            VMPageSecure vmPage = vmBase as VMPageSecure;

			// This creates rootElement, so it must run before the data context is set.
			this.InitializeComponent();

            if (vmPage != null)
            {
                rootElement.DataContext = vmPage;

                CommandBindings.Add(vmPage.BindingCMDChangeWindowsUpdatesSettings);
                CommandBindings.Add(vmPage.BindingCMDChangeIESecuritySettings);
                CommandBindings.Add(vmPage.BindingCMDRefreshInformation);
                CommandBindings.Add(vmPage.BindingCMDInfoSecurityPackage);
                CommandBindings.Add(vmPage.BindingCMDInfoGerSecureInINet);
           }
		}
	}
}
