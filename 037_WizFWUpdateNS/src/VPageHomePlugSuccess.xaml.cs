/*
 * Code-behind for a success page. It binds the given view model as the data context and merges the
 * current language dictionaries into the page's resources.
 */
using System.Windows;
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizFWUpdateNS.Shared.MView;
using WizFWUpdateNS.PageHomePlugSuccess;

namespace WizFWUpdateNS
{
    /// <summary>
    /// Interaction logic for VPageHomePlugSuccess.xaml
    /// </summary>
    public partial class VPageHomePlugSuccess : Page
    {
        public VPageHomePlugSuccess(VMPageBase vmBase)
        {
            // The as cast gives null for another view-model type, which leaves the page without a
            // data context.
            VMPageHomePlugSuccess vm = vmBase as VMPageHomePlugSuccess;
            InitializeComponent();
            rootElement.DataContext = vm;
            WizFWUpdateVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
        }
    }
}
