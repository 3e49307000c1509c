/*
 * Code-behind for the repeater information page. The constructor builds the XAML tree, binds its
 * root element to the matching view-model, and applies the language resources.
 */
using MVShared;
using MVShared.MView;
using MVShared.MView.BaseClasses;

using WizFWUpdateNS.Shared.Model;

using WizFWUpdateNS.Shared.MView;
using WizFWUpdateNS.PageRepeaterInfo;
using MVShared.View.Controls;



namespace WizFWUpdateNS
{
    /// <summary>
    /// View-Component for VMPageRepeaterInfo
    /// </summary>
    public partial class VPageRepeaterInfo : System.Windows.Controls.Page
    {
        public VPageRepeaterInfo(VMPageBase vmBase)
        {
            VMPageRepeaterInfo vm = vmBase as VMPageRepeaterInfo;
            InitializeComponent();
            this.rootElement.DataContext = vm;

            // Runs after InitializeComponent, once the merged dictionaries declared in XAML exist.
            WizFWUpdateVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

        }
    }
}
