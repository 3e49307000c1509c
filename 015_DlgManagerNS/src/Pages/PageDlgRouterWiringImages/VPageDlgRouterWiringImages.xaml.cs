/*
 * Code-behind for the router wiring images page. It sets the view model as the data context and
 * loads the language resources; unlike the share page, it adds no command bindings.
 */
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MVShared.View.Controls;
using DlgManagerNS.Shared.MView;
using System.Windows;
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using static DlgManagerNS.Shared.MView.DlgManagerVMStatic;

namespace DlgManagerNS.Pages.PageDlgRouterWiringImages
{
    public partial class VPageDlgRouterWiringImages : Page
    {
        public VPageDlgRouterWiringImages(VMPageBase vmBase)
        {
            // The as cast yields null for any other view model type, which leaves the data context
            // null.
            VMPageDlgRouterWiringImages vm = vmBase as VMPageDlgRouterWiringImages;

            this.InitializeComponent();
            rootElement.DataContext = vm;

            ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
        }
    }
}
