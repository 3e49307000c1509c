using MVShared.MView.BaseClasses;
using System.Windows.Controls;
using WizFWUpdateNS.PageRepeaterUpdateError;
using WizFWUpdateNS.Shared.MView;

namespace WizFWUpdateNS
{
    /// <summary>
    /// Interaction logic for VPageRepeaterUpdateError.xaml
    /// </summary>
    public partial class VPageRepeaterUpdateError : Page
    {
        /// <summary>
        /// A view model of another type makes the cast yield null, and the page then binds to
        /// nothing.
        /// </summary>
        public VPageRepeaterUpdateError(VMPageBase vmBase)
        {
            VMPageRepeaterUpdateError vm = vmBase as VMPageRepeaterUpdateError;

            InitializeComponent();

            // DataContext is set on the root LayoutPage and not on the Page itself.
            this.rootElement.DataContext = vm;

            // Switch the global language resource, so all controls 
            // that refer to the language resource file will switch language.
            // Nested languages are allowed (for example, a user 
            // control called 'MyControl' could have its own 
            // resource dictionary.

            WizFWUpdateVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
        }
    }
}
