using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using WizFWUpdateNS.Shared.MView;

namespace WizFWUpdateNS
{
    /// <summary>
    /// Interaction logic for VPage2.xaml
    /// </summary>
    public partial class VPage2 : Page
    {
        /// <summary>
        /// A view model that is not a VMPageHomePlugSuccess makes the cast yield null, and the page
        /// then binds to nothing.
        /// </summary>
        public VPage2(VMPageBase vmBase)
        {
            PageHomePlugSuccess.VMPageHomePlugSuccess vm = vmBase as PageHomePlugSuccess.VMPageHomePlugSuccess;

            InitializeComponent();

            // Bindings inside the root layout resolve against the success page's view model.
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
