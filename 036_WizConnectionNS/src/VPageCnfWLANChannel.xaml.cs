/*
 * Code-behind for the WLAN channel page view: it makes the given view model the data context,
 * applies the language resources and moves keyboard focus to defaultFocusElement once the page has
 * loaded.
 */
using MVShared.View.Controls;
using WizConnectionNS.Shared.MView;
using System.Windows.Controls;
using System.Windows;

namespace WizConnectionNS
{
/// <summary>
/// Interaction logic for VPageCnfWLANChannel.xaml
/// </summary>
public partial class  VPageCnfWLANChannel 
{
    public VPageCnfWLANChannel(MVShared.MView.BaseClasses.VMPageBase vmBase)
    {
        WizConnectionNS.Pages.PageCnfWLANChannel.VMPageCnfWLANChannel  vm = vmBase as WizConnectionNS.Pages.PageCnfWLANChannel.VMPageCnfWLANChannel;
        InitializeComponent();
        rootElement.DataContext = vm;
        WizConnectionNS.Shared.MView.WizConnectionVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
        // Focus is set in Loaded, when the element is already part of the visual tree.
        this.Loaded += new System.Windows.RoutedEventHandler(Page_Loaded);
    }

    private void Page_Loaded(object sender, RoutedEventArgs e)
    {
        System.Windows.Input.Keyboard.Focus(defaultFocusElement);
    }
}
}
