/*
 * Code-behind for the connection test page: it loads the XAML, then binds the root element to the
 * view model and registers the view model's seven command bindings on the page.
 */
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows;
using MVShared.View.Helper;
using MVShared.View.Controls;
using MVShared.MView.BaseClasses;

namespace BELVOLIA.Pages.PageConnTest
{
  /// <summary>
  /// Interaktionslogik für VPageConnTest.xaml
  /// </summary>
  public partial class VPageConnTest : Page
  {
    #region Construct

    public VPageConnTest(VMPageBase vmBase)
    {
      // Any other view model type, or null, yields null, which leaves the page without a data
      // context or commands.
      VMPageConnTest vm = vmBase as VMPageConnTest;

      // InitializeComponent runs first because it creates rootElement, which is used below.
      InitializeComponent();

      if (vm != null)
      {
        rootElement.DataContext = vm;

        // Commands
        CommandBindings.Add(vm.BindingCMDExportInformation);
        CommandBindings.Add(vm.BindingCMDPrintInformation);
        CommandBindings.Add(vm.BindingCMDRefreshInformation);
        CommandBindings.Add(vm.BindingCMDEnableAdapter);
        CommandBindings.Add(vm.BindingCMDEnableDHCP);
        CommandBindings.Add(vm.BindingCMDStartAAKRouter);
        CommandBindings.Add(vm.BindingCMDStartRouterWebUI);
      }
    }

    #endregion
  }
}
