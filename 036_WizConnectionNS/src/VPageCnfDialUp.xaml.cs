using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageCnfDialUp;

namespace WizConnectionNS
{
    /// <summary>
    /// Interaction logic for VPageCnfDialUp.xaml
    /// </summary>
    public partial class VPageCnfDialUp : Page
    {
        public VPageCnfDialUp(VMPageBase vmBase)
        {
            VMPageCnfDialUp vm = vmBase as VMPageCnfDialUp;
            InitializeComponent();
            rootElement.DataContext = vm;
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
            CommandBindings.Add(vm.BindingCMDChangeUsernameInput);
            CommandBindings.Add(vm.BindingCMDDeviceProperties);
        }
    }
}
