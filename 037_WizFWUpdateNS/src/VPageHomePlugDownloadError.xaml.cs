using MVShared.MView.BaseClasses;
using System.Windows.Controls;
using WizFWUpdateNS.PageHomePlugDownloadError;
using WizFWUpdateNS.Shared.MView;

namespace WizFWUpdateNS
{
    /// <summary>
    /// Interaction logic for VPageHomePlugDownloadError.xaml
    /// </summary>
    public partial class VPageHomePlugDownloadError : Page
    {
        /// <summary>
        /// A view model of another type makes the cast yield null, and the page then binds to
        /// nothing.
        /// </summary>
        public VPageHomePlugDownloadError(VMPageBase vmBase)
        {
            VMPageHomePlugDownloadError vm = vmBase as VMPageHomePlugDownloadError;

            InitializeComponent();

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
