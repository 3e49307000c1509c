/*
 * Code-behind for the edit page: it binds the given view model to rootElement, loads language
 * resources and registers the reset-image command.
 */
using DlgManagerNS.Shared.MView;
using MVShared.MView.BaseClasses;
using System.Windows.Controls;

namespace DlgManagerNS.Pages.PageDlgEditNetworkDevice
{
    public partial class VPageDlgEditNetworkDevice : Page
    {
        public VPageDlgEditNetworkDevice(VMPageBase vmBase)
        {
            VMPageDlgEditNetworkDevice vm = vmBase as VMPageDlgEditNetworkDevice;
            InitializeComponent();

            rootElement.DataContext = vm;

            DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(Resources.MergedDictionaries);
            // vmBase must be a VMPageDlgEditNetworkDevice; otherwise vm is null and this line
            // throws NullReferenceException.
            CommandBindings.Add(vm.BindingCMDResetImageToDefault);
        }



    }
}
