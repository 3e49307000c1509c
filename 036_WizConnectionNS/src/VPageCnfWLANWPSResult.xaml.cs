/*
 * Code-behind of the WPS result page. The constructor casts the given view model with as, so other
 * types give null. It then builds the XAML, binds rootElement to the cast view model and merges
 * the language resources into the page's dictionaries.
 */
using System.Windows;
using System.Windows.Controls;

using WizConnectionNS.Pages.PageCnfWLANWPSResult;
using WizConnectionNS.Shared.MView;

using MVShared.MView.BaseClasses;

namespace WizConnectionNS
{
    /// <summary>
    /// Interaction logic for VPageCnfWLANWPSResult.xaml
    /// </summary>
    public partial class VPageCnfWLANWPSResult : Page
    {
        public VPageCnfWLANWPSResult(VMPageBase vmBase)
        {
            VMPageCnfWLANWPSResult vm = vmBase as VMPageCnfWLANWPSResult;

            InitializeComponent();

            //realize managment frame
            rootElement.DataContext = vm;

            //Language
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
        }
    }
}
