using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageINetAvailable;

namespace WizConnectionNS
{
    /// <summary>
    /// Interaction logic for VPageINetAvailable.xaml
    /// </summary>
    public partial class VPageINetAvailable : Page
    {
        public VPageINetAvailable(VMPageBase vmBase)
        {
            VMPageINetAvailable vm = vmBase as VMPageINetAvailable;
            InitializeComponent();
            rootElement.DataContext = vm;
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
            CommandBindings.Add(vm.BindingCMDConnectedNewConn);
            CommandBindings.Add(vm.BindingCMDConnectedNewEMailAddr);
        }
    }
}
