using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageCheckWLANConnection;

namespace WizConnectionNS
{
    /// <summary>
    /// Interaction logic for VPageCheckWLANConnection.xaml
    /// </summary>
    public partial class VPageCheckWLANConnection : Page
    {
        public VPageCheckWLANConnection(VMPageBase vmBase)
        {
            VMPageCheckWLANConnection vm = vmBase as VMPageCheckWLANConnection;
            InitializeComponent();
            rootElement.DataContext = vm;
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
            CommandBindings.Add(vm.BindingCMDWlanAnalyse);
        }
    }
}
