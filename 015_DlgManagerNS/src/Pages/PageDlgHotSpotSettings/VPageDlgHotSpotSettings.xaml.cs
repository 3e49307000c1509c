/*
 * Code-behind for the hot spot settings page. After InitializeComponent creates the named
 * elements, it binds rootElement to the view model, applies the language resources and registers
 * the auto-update-check command binding.
 */
using System.Windows.Controls;
using DlgManagerNS.Shared.MView;
using MVShared.MView.BaseClasses;

namespace DlgManagerNS.Pages.PageDlgHotSpotSettings
{
    /// <summary>
    /// Interaction logic for VPageDlgHotSpotSettings.xaml
    /// </summary>
    public partial class VPageDlgHotSpotSettings : Page
    {
        public VPageDlgHotSpotSettings(VMPageBase vmBase)
        {
            // vmBase has to be a VMPageDlgHotSpotSettings, because the command binding below is
            // read from it.
            VMPageDlgHotSpotSettings vm = vmBase as VMPageDlgHotSpotSettings;

            InitializeComponent();

            this.rootElement.DataContext = vm;

            DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

            this.CommandBindings.Add(vm.BindingCMDAutoUpdateCheck);
        }
    }
}
