/*
 * Code-behind for the Homeplug info page: it binds the root element to the page's view model and
 * merges in the current language resources.
 */
using System.Windows;
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using WizFWUpdateNS.PageHomePlugInfo;
using WizFWUpdateNS.Shared.MView;

namespace WizFWUpdateNS
{
    public partial class VPageHomePlugInfo : Page
    {
        public VPageHomePlugInfo(VMPageBase vmBase)
        {
            VMPageHomePlugInfo vM = vmBase as VMPageHomePlugInfo;
            InitializeComponent();
            rootElement.DataContext = vM;
            WizFWUpdateVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(base.Resources.MergedDictionaries);
        }
    }
}
