using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageINetAvailability;

namespace WizConnectionNS
{
    /// <summary>
    /// Interaction logic for VPageINetAvailability.xaml
    /// </summary>
    public partial class VPageINetAvailability : Page
    {
        public VPageINetAvailability(VMPageBase vmBase)
        {
            VMPageINetAvailability vm = vmBase as VMPageINetAvailability;
            InitializeComponent();
            rootElement.DataContext = vm;
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
            CommandBindings.Add(vm.BindingCMDConnectedNewConn);
        }
    }
}
