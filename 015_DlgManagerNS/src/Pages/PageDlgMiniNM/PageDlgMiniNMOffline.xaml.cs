/*
 * Code-behind for the offline state of the mini page. It binds the page root to its
 * VMPageDlgMiniNMOffline view model, loads the current language resources and registers the view
 * model's command bindings.
 */
using System.Windows;
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using MVShared.View.Controls;
using MVShared.MView.DatabindingHelper;
using MVShared.MView;
using DlgManagerNS.Pages.PageDlgPassword;
using DlgManagerNS.Pages.PageDlgDialConnection;
using MVShared.View.Helper;
using MVShared.View.BaseClasses;
using DlgManagerNS.Shared.MView;

namespace DlgManagerNS.Pages.PageDlgMiniNM
{
    public partial class VPageDlgMiniNMOffline : Page
    {
        #region Construction
        public VPageDlgMiniNMOffline(VMPageBase vmBase)
            : base()
        {
            InitializeComponent();

            // The base view model is expected to be this page's concrete type, and every binding
            // below reads from it.
            var vm = vmBase as VMPageDlgMiniNMOffline;

            // Bind page to datacontext
            rootElement.DataContext = vm;

            // Initial setup for language
            DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

			// Add bindings
			CommandBindings.Add(vm.BindingCMDNewConnection);
			// The bindings are registered on the page, so routed commands raised inside it reach
			// the view model's handlers.
			CommandBindings.Add(vm.BindingCMDStartWizAcc);
            CommandBindings.Add(vm.BindingCMDOpenNM);
            CommandBindings.Add(vm.BindingCMDOpenSettings);
            CommandBindings.Add(vm.BindingCMDCloseMiniNM);
            CommandBindings.Add(vm.BindingCMDSwitchToMainView);
        }
        #endregion
    }
}
