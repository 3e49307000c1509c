using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageWelcome;

namespace WizConnectionNS
{
    /// <summary>
    /// Interaction logic for VPageWelcome.xaml
    /// </summary>
    public partial class VPageWelcome : Page
    {
        public VPageWelcome(VMPageBase vmBase)
        {
            VMPageWelcome vm = vmBase as VMPageWelcome;
            InitializeComponent();
            rootElement.DataContext = vm;
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
            CommandBindings.Add(vm.BindingCMDPCAnalyse);
        }
    }
}
