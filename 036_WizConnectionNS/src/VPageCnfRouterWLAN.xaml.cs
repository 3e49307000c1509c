/*
 * Builds the router WLAN configuration page. It loads the XAML and binds the root element to the
 * page's view model. It then applies the language resource dictionaries and registers three
 * view-model command bindings: SSID generation, key generation and import.
 */
using WizConnectionNS.Pages.PageCnfRouterWLAN;
using WizConnectionNS.Shared.MView;
using MVShared.MView.BaseClasses;
using System.Windows.Controls;



namespace WizConnectionNS
{
    public partial class VPageCnfRouterWLAN : Page
    {
        public VPageCnfRouterWLAN(VMPageBase vmBase)
        {
            // If the passed object is not this page's view model, vm is null and the first
            // CommandBindings.Add call fails.
            var vm = vmBase as VMPageCnfRouterWLAN;

            InitializeComponent();
            rootElement.DataContext = vm;
            
            //this needed for language change support     
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(
                this.Resources.MergedDictionaries);

            #region WPF Commands
            CommandBindings.Add(vm.BindingCMDGenerateSsid);
            CommandBindings.Add(vm.BindingCMDGenerateKey);
            CommandBindings.Add(vm.BindingCMDCnfWLANImport);
            #endregion

        }
    }

}
