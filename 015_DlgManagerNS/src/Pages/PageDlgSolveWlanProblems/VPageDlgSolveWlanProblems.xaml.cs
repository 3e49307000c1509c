/*
 * Code-behind for the WLAN-problems page: the constructor builds the XAML, binds the root element
 * to the cast view model and applies the language resource dictionaries. It then registers the
 * view model's three command bindings on the page.
 */
using System.Windows;
using System.Windows.Controls;

using static DlgManagerNS.Shared.MView.DlgManagerVMStatic;

using MVShared.View.Helper;
using MVShared.View.Controls;
using MVShared.MView.BaseClasses;

namespace DlgManagerNS.Pages.PageDlgSolveWlanProblems
{
    /// <summary>
    /// Interaction logic for VPageDlgSolveWlanProblems.xaml
    /// </summary>
    public partial class VPageDlgSolveWlanProblems : Page
    {
        public VPageDlgSolveWlanProblems(VMPageBase vmBase)
        {
            VMPageDlgSolveWlanProblems vm;

            vm = (vmBase as VMPageDlgSolveWlanProblems);

            InitializeComponent();

            rootElement.DataContext = vm;

            ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

            // Hyperlinks commands
            if (vm != null)
            {
                // Skipped when vmBase is not a VMPageDlgSolveWlanProblems. In that case the page
                // has a null DataContext and none of these command bindings.
                this.CommandBindings.Add(vm.BindingCMDLinkWlanSuppKB918997);
                this.CommandBindings.Add(vm.BindingCMDLinkWPA2FixKB917021);
                this.CommandBindings.Add(vm.BindingCMDStartWZCService);
            }
        }
    }
}
