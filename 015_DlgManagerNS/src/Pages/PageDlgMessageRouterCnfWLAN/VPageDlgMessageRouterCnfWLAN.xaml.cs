using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using DlgManagerVMStatic = DlgManagerNS.Shared.MView.DlgManagerVMStatic;

namespace DlgManagerNS.Pages.PageDlgMessageRouterCnfWLAN
{
    /// <summary>
    /// Message of the router WLAN configuration with an icon and, when a profile was handed in,
    /// the link that exports it to a file.
    /// </summary>
    public partial class VPageDlgMessageRouterCnfWLAN : Page
    {
        public VPageDlgMessageRouterCnfWLAN(VMPageBase vmBase)
        {
            VMPageDlgMessageRouterCnfWLAN vm = vmBase as VMPageDlgMessageRouterCnfWLAN;
            InitializeComponent();
            rootElement.DataContext = vm;
            DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
            // Command bindings must be added in the page constructor.
            if (vm != null)
            {
                this.CommandBindings.Add(vm.BindingCMDCnfWLANExport);
            }
        }
    }
}
