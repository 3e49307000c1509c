using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizConnectionNS.Shared.MView;
using WizConnectionNS.Pages.PageCnfRouterHint;

namespace WizConnectionNS
{
    /// <summary>
    /// Interaction logic for VPageCnfRouterHint.xaml
    /// </summary>
    public partial class VPageCnfRouterHint : Page
    {
        public VPageCnfRouterHint(VMPageBase vmBase)
        {
            VMPageCnfRouterHint vm = vmBase as VMPageCnfRouterHint;
            InitializeComponent();
            rootElement.DataContext = vm;
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
        }
    }
}
