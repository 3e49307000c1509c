using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageCnfWLANProfileManual;

namespace WizConnectionNS
{
    /// <summary>
    /// Interaction logic for VPageCnfWLANProfileManual.xaml
    /// </summary>
    public partial class VPageCnfWLANProfileManual : Page
    {
        public VPageCnfWLANProfileManual(VMPageBase vmBase)
        {
            VMPageCnfWLANProfileManual vm = vmBase as VMPageCnfWLANProfileManual;
            InitializeComponent();
            rootElement.DataContext = vm;
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
            CommandBindings.Add(vm.BindingCMDDeviceProperties);
        }
    }
}
