/*
 * Code-behind for a WPF page that binds its root element to the view model passed in and applies
 * the current language resources to its merged dictionaries.
 */
using System.Windows;
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using DlgManagerNS.Shared.MView;

namespace DlgManagerNS.Pages.PageDlgSolveOwnSharesProblems
{
    /// <summary>
    /// Interaction logic for VPageDlgSolveOwnSharesProblems.xaml
    /// </summary>
    public partial class VPageDlgSolveOwnSharesProblems : Page
    {
        public VPageDlgSolveOwnSharesProblems(VMPageBase vmBase)
        {
            this.InitializeComponent();

            // If vmBase is not a VMPageDlgSolveOwnSharesProblems, the as-cast yields null and the
            // root element gets a null DataContext.
            VMPageDlgSolveOwnSharesProblems vm = vmBase as VMPageDlgSolveOwnSharesProblems;
            this.rootElement.DataContext = vm;

            DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(Resources.MergedDictionaries);
        }
    }
}
