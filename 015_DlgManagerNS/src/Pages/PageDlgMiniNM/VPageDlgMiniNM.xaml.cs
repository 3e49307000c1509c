/*
 * Code-behind for the mini network-manager page: it binds the given view model as rootElement's
 * data context, loads language resources and registers six command bindings from that view model,
 * so the page's routed commands reach its handlers.
 */
using DlgManagerNS.Shared.MView;
using MVShared.MView.BaseClasses;
using System.Windows.Controls;

namespace DlgManagerNS.Pages.PageDlgMiniNM
{
    /// <summary>
    /// Interaction logic for VPageDlgMiniNM.xaml
    /// </summary>
    public partial class VPageDlgMiniNM : Page
    {
        public VPageDlgMiniNM(VMPageBase vmBase)
        {
            // vmBase must be a VMPageDlgMiniNM; with any other type, vm is null and the first
            // CommandBindings.Add call throws NullReferenceException.
            VMPageDlgMiniNM vm = vmBase as VMPageDlgMiniNM;

            InitializeComponent();


            rootElement.DataContext = vm;
            DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(Resources.MergedDictionaries);

            CommandBindings.Add(vm.BindingCMDStartInet);
            CommandBindings.Add(vm.BindingCMDDisconnectInet);
            CommandBindings.Add(vm.BindingCMDOpenNM);
            CommandBindings.Add(vm.BindingCMDOpenSettings);
            CommandBindings.Add(vm.BindingCMDCloseMiniNM);
            CommandBindings.Add(vm.BindingCMDSwitchToMainView);
        }

    }
}
