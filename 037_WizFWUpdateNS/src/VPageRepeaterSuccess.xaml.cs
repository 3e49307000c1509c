/*
 * Code-behind for a success page. It binds the given view model as the data context and merges the
 * current language dictionaries into the page's resources.
 */
using System.Windows;
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizFWUpdateNS.Shared.MView;
using WizFWUpdateNS.PageRepeaterSuccess;

namespace WizFWUpdateNS
{
    /// <summary>
    /// Interaction logic for VPageRepeaterSuccess.xaml
    /// </summary>
    public partial class VPageRepeaterSuccess : Page
    {
        public VPageRepeaterSuccess(VMPageBase vmBase)
        {
            // The as cast gives null for another view-model type, which leaves the page without a
            // data context.
            VMPageRepeaterSuccess vm = vmBase as VMPageRepeaterSuccess;
            InitializeComponent();
            rootElement.DataContext = vm;
            WizFWUpdateVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
        }
    }
}
