/*
 * Code-behind for the template page: it sets the root element's data context to the given view
 * model when it is a VMPageDlgTemplate, or to null otherwise, and loads the current language
 * resources.
 */
using System.Windows;
using System.Windows.Controls;

using MVShared.MView.BaseClasses;
using MVShared.View.Controls;
using MVShared.Model;

using DlgManagerVMStatic = DlgManagerNS.Shared.MView.DlgManagerVMStatic;

namespace DlgManagerNS.Pages.PageDlgTemplate
{
    // page for DlgManager
    public partial class VPageDlgTemplate : Page
    {
        public VPageDlgTemplate(VMPageBase vmBase)
        {
            VMPageDlgTemplate tvmm = vmBase as VMPageDlgTemplate;
            InitializeComponent();


            rootElement.DataContext = tvmm; 

            DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
        }
    }
}
