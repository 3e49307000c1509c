/*
 * Builds the services overview page. It binds the root element to the page's view model and
 * registers seven command bindings: new and delete login for each of the two services, the two
 * "what is" commands, and a hyperlink click. It switches the language resource dictionaries only
 * after all bindings are in place.
 */
using WizConnectionNS.Pages.PageCnfSELROLIAServicesOverview;
using MVShared.MView.BaseClasses;
using System.Windows.Controls;

namespace WizConnectionNS
{
    public partial class VPageCnfSELROLIAServicesOverview : Page
    {
        public VPageCnfSELROLIAServicesOverview(VMPageBase vmBase)
        {
            var vm = vmBase as VMPageCnfSELROLIAServicesOverview;

            InitializeComponent();
            rootElement.DataContext = vm;
            
            #region WPF Commands

            
            CommandBindings.Add(vm.BindingCMDNewMediencenterLogin);
            CommandBindings.Add(vm.BindingCMDDeleteMedienCenterLogin);

            CommandBindings.Add(vm.BindingCMDNewMeineDiensteLogin);
            CommandBindings.Add(vm.BindingCMDDeleteMeineDiensteLogin);

            CommandBindings.Add(vm.BindingCMDWhatIsMedienCenter);
            CommandBindings.Add(vm.BindingCMDWhatIsMeineDienste);

            CommandBindings.Add(vm.BindingCMDHyperLinkClicked);
            
            #endregion

            //this needed for language change support
            Shared.MView.WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
      
        }
    }
}
