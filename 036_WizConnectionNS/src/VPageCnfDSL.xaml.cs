using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageCnfDSL;

namespace WizConnectionNS
{
    /// <summary>
    /// Interaction logic for VPageCnfDSL.xaml
    /// </summary>
    public partial class VPageCnfDSL : Page
    {
        public VPageCnfDSL(VMPageBase vmBase)
        {
            VMPageCnfDSL vm = vmBase as VMPageCnfDSL;
            InitializeComponent();
            rootElement.DataContext = vm;
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
            CommandBindings.Add(vm.BindingCMDChangeUsernameInput);
            CommandBindings.Add(vm.BindingCMDDeviceProperties);
        }
    }
}
