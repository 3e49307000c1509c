/*
 * Builds the router WLAN switch page. It binds the root element to the page's view model and
 * registers the view model's edit and on/off switch commands, so both links reach the page logic.
 */
using WizConnectionNS.Pages.PageCnfRouterWLANSwitch;
using WizConnectionNS.Shared.MView;
using MVShared.MView.BaseClasses;
using System.Windows.Controls;


namespace WizConnectionNS
{
    /// <summary>
    /// Interaction logic for VPageCnfRouterWLANSwitch.xaml
    /// </summary>
    public partial class VPageCnfRouterWLANSwitch : Page
    {
        public VPageCnfRouterWLANSwitch(VMPageBase vmBase)
        {
            var vm = vmBase as VMPageCnfRouterWLANSwitch;

            InitializeComponent();
            rootElement.DataContext = vm;

            #region WPF Commands
            CommandBindings.Add(vm.BindingCMDEditRouterWLAN);
            CommandBindings.Add(vm.BindingCMDSwitchRouterWLAN);
            #endregion
        }
    }
}
