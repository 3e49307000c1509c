/*
 * Code-behind for the repeater download error page. The constructor builds the XAML tree, binds
 * the root element to the page's view-model, and applies the current language resources to the
 * page.
 */
using MVShared;
using MVShared.MView;
using MVShared.MView.BaseClasses;

using WizFWUpdateNS.Shared.Model;

using WizFWUpdateNS.Shared.MView;
using WizFWUpdateNS.PageRepeaterDownloadError;
using MVShared.View.Controls;



namespace WizFWUpdateNS
{
    /// <summary>
    /// View-Component for VMPageRepeaterDownloadError
    /// </summary>
    public partial class VPageRepeaterDownloadError : System.Windows.Controls.Page
    {
        public VPageRepeaterDownloadError(VMPageBase vmBase)
        {
            VMPageRepeaterDownloadError vm = vmBase as VMPageRepeaterDownloadError;
            InitializeComponent();
            // rootElement is assigned by InitializeComponent, so the binding has to come after it.
            this.rootElement.DataContext = vm;

            WizFWUpdateVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

        }
    }
}
