using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageWelcome2;

namespace WizConnectionNS
{
    /// <summary>
    /// Interaction logic for VPageWelcome2.xaml
    /// </summary>
    public partial class VPageWelcome2 : Page
    {
        public VPageWelcome2(VMPageBase vmBase)
        {
            VMPageWelcome2 vm = vmBase as VMPageWelcome2;
            InitializeComponent();
            rootElement.DataContext = vm;
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
        }
    }
}
