using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageConnNew;

namespace WizConnectionNS
{
    /// <summary>
    /// Interaction logic for VPageConnNew.xaml
    /// </summary>
    public partial class VPageConnNew : Page
    {
        public VPageConnNew(VMPageBase vmBase)
        {
            VMPageConnNew vm = vmBase as VMPageConnNew;
            InitializeComponent();
            rootElement.DataContext = vm;
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
            CommandBindings.Add(vm.BindingCMDPCAnalyseAgain);
            CommandBindings.Add(vm.BindingCMDConnNewManual);
            CommandBindings.Add(vm.BindingCMDConnNewSelected);
        }

        /// <summary>
        /// A double click on a suggestion goes on with it.
        /// </summary>
        private void connectionList_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            VMPageConnNew.CMDConnNewSelected.Execute(null, this);
        }
    }
}
