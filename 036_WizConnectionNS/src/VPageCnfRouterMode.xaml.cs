/*
 * Code-behind for the router mode page view: it casts the given view model, makes it the data
 * context, switches in the language resources and registers its two command bindings so routed
 * commands from the page reach the view model.
 */
using MVShared.View.Controls;
using System.Windows.Controls;
using WizConnectionNS.Shared.MView;
using System.Windows;


namespace WizConnectionNS
{
/// <summary>
/// Interaction logic for VPageCnfRouterMode.xaml
/// </summary>
public partial class  VPageCnfRouterMode 
{
    public VPageCnfRouterMode(MVShared.MView.BaseClasses.VMPageBase vmBase)
    {
        // The view model must be a VMPageCnfRouterMode; with any other type vm is null and adding
        // the bindings below fails.
        WizConnectionNS.Pages.PageCnfRouterMode.VMPageCnfRouterMode  vm = vmBase as WizConnectionNS.Pages.PageCnfRouterMode.VMPageCnfRouterMode;
        InitializeComponent();
        rootElement.DataContext = vm;
        
        
        //========================================
        // AREA__BINDINGS
        //========================================
        WizConnectionNS.Shared.MView.WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
        
        // die CommandBindings anmelden 
        
        // ----anmelden----
        this.CommandBindings.Add(vm.BindingCMDCnfModeManual);
        
        // ----anmelden----
        this.CommandBindings.Add(vm.BindingCMDCnfRouterWLAN);
    }
}
}
