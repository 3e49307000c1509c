/*
 * Code-behind for the settings page: it takes the page's view model, makes it the data context of
 * the root element and registers its command bindings, so commands raised by controls inside the
 * page reach the view model's handlers.
 */
using System.Windows;
using System.Windows.Controls;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.View.Controls;
using MVShared.MView.Helper;

namespace BELVOLIA.Pages.PageSettings
{
    /// <summary>
    /// Interaktionslogik für VPageSettings.xaml
    /// </summary>
    public partial class VPageSettings : Page
    {
        VMPageSettings _vm;
        public VPageSettings(VMPageBase vmBase)
        {
            // For any other view model type the cast yields null, and the page is left without
            // data context and command bindings.
            _vm = vmBase as VMPageSettings;
            // InitializeComponent has to run before rootElement is used, because it creates that
            // element from the XAML.
            InitializeComponent();
            if (_vm != null)
            {
                this.rootElement.DataContext = _vm;
                // Adding the bindings to the page's CommandBindings lets routed commands from
                // controls inside the page be handled here.
                CommandBindings.Add(_vm.BindingCMDConfSELROLIAServices);
                CommandBindings.Add(_vm.BindingCMDProgramUpdateCheck);
                CommandBindings.Add(_vm.BindingCMDSearchProgram);
                CommandBindings.Add(_vm.BindingCMDNewMediencenterLogin);
                CommandBindings.Add(_vm.BindingCMDDeleteMedienCenterLogin);
                CommandBindings.Add(_vm.BindingCMDNewMeineDiensteLogin);
                CommandBindings.Add(_vm.BindingCMDDeleteMeineDiensteLogin);
                CommandBindings.Add(_vm.BindingCMDWhatIsMedienCenter);
                CommandBindings.Add(_vm.BindingCMDWhatIsMeineDienste);
                CommandBindings.Add(_vm.BindingCMDHyperLinkClicked);
                CommandBindings.Add(_vm.BindingCMDNewBandbreitenAnalyseLogin);
                CommandBindings.Add(_vm.BindingCMDDeleteBandbreitenAnalyseLogin);
            }
        }
        /// <summary>
        /// Passes a change of the deskband checkbox on to the view model; it uses _vm without a
        /// null check.
        /// </summary>
        void DeskbandCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            _vm.ShowDeskbandChanged();
        }
    }
}
