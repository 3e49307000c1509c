/*
 * Code-behind of the manual new-connection page. The constructor casts the given view model,
 * builds the XAML tree, binds the root element to it, swaps in the language resource dictionaries
 * and registers the view model's five connection-type command bindings on the page.
 */
using System.Windows;
using System.Windows.Controls;

using MVShared.View;
using MVShared.View.Controls;
using MVShared.MView;
using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using WizConnectionNS.Pages.PageConnNewManual;
using WizConnectionNS.Shared.MView;

namespace WizConnectionNS
{
    /// <summary>
    /// Interaction logic for VPageConnNewManual.xaml
    /// </summary>
    public partial class VPageConnNewManual : Page
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="vmBase"></param>
        public VPageConnNewManual(VMPageBase vmBase)
        {
            VMPageConnNewManual vm = vmBase as VMPageConnNewManual;
            // InitializeComponent must run before rootElement is used, because that named element
            // exists only after the XAML is loaded.
            InitializeComponent();
            rootElement.DataContext = vm; // databind onto page control..
            // switch content of resources of dictonaries.
            WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
            // Adding the bindings to the page lets routed commands raised by controls inside it
            // reach the view model's handlers.
            this.CommandBindings.Add(vm.BindingCMDConnTypeWLAN);
            this.CommandBindings.Add(vm.BindingCMDConnTypeTalvoZoHS);
            this.CommandBindings.Add(vm.BindingCMDConnTypeISDNModem);
            this.CommandBindings.Add(vm.BindingCMDConnTypeLANDSLPPPoE);
            this.CommandBindings.Add(vm.BindingCMDConnTypeLANDSLRouter);
        } // ctor
    }
}
