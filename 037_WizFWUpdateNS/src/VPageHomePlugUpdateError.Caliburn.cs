/*
 * Code-behind for the HomePlug update error page. The constructor builds the XAML tree, binds its
 * root element to the page's view-model, and lets the language resource manager update the page's
 * merged resource dictionaries.
 */
using MVShared;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using WizFWUpdateNS.Shared.Model;

using WizFWUpdateNS.Shared.MView;
using WizFWUpdateNS.PageHomePlugUpdateError;
using MVShared.View.Controls;



namespace WizFWUpdateNS
{
    /// <summary>
    /// View-Component for VMPageHomePlugUpdateError
    /// </summary>
    public partial class VPageHomePlugUpdateError : System.Windows.Controls.Page
    {
        public VPageHomePlugUpdateError(VMPageBase vmBase)
        {
            // The as-cast yields null for any other view-model type, leaving the root element with
            // no data.
            VMPageHomePlugUpdateError vm = vmBase as VMPageHomePlugUpdateError;
            InitializeComponent();
            this.rootElement.DataContext = vm;

            WizFWUpdateVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

        }
    }
}
