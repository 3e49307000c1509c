/*
 * Code-behind for the router AAK browser page: binds its root element to the given view model and
 * applies the current language resources.
 */
using System.Windows;
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS
{
    public partial class VPageCnfRouterAAKBrowser : Page
    {
        public VPageCnfRouterAAKBrowser(VMPageBase vmBase)
            : base()
        {
            // as yields null for any other view model type, which leaves DataContext null.
            var vm = vmBase as WizConnectionNS.Pages.PageCnfRouterAAKBrowser.VMPageCnfRouterAAKBrowser;

            InitializeComponent();
            this.rootElement.DataContext = vm;
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
        }
    }
}
