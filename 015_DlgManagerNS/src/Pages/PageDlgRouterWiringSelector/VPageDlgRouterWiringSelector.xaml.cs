/*
 * Code-behind for the router-wiring selector page: the constructor casts the supplied view model
 * to its page type, builds the XAML and binds the root element to that view model, which is null
 * if the cast fails. It then applies the language resource dictionaries.
 */
using System.Windows;
using System.Windows.Controls;

using MVShared.View.Helper;
using MVShared.View.Controls;
using MVShared.MView.BaseClasses;

using static DlgManagerNS.Shared.MView.DlgManagerVMStatic;

namespace DlgManagerNS.Pages.PageDlgRouterWiringSelector
{
    public partial class VPageDlgRouterWiringSelector : Page
    {
        public VPageDlgRouterWiringSelector(VMPageBase vmBase)
        {
            VMPageDlgRouterWiringSelector vm;

            vm = (vmBase as VMPageDlgRouterWiringSelector);

            InitializeComponent();

            rootElement.DataContext = vm;

            ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
        }
    }
}
