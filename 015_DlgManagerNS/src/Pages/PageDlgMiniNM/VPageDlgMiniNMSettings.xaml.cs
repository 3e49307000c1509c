/*
 * Code-behind for the MiniNM settings page. It binds the given view-model to rootElement, applies
 * the language resources to the page's merged dictionaries and registers the view-model's OK
 * command binding.
 */
using DlgManagerNS.Shared.MView;
using MVShared.MView.BaseClasses;
using System.Windows.Controls;


namespace DlgManagerNS.Pages.PageDlgMiniNM
{

    /// <summary>
    /// Interaktionslogik für VPageDlgMiniNMSettings.xaml
    /// </summary>
    public partial class VPageDlgMiniNMSettings : Page
    {

        public VPageDlgMiniNMSettings(VMPageBase vmBase)
        {
            // vmBase must be a VMPageDlgMiniNMSettings. Otherwise the as cast gives null and
            // reading BindingCMDOK below throws a NullReferenceException.
            VMPageDlgMiniNMSettings vmThis = vmBase as VMPageDlgMiniNMSettings;

            // InitializeComponent must run first because it creates rootElement and loads the page
            // resources used below.
            InitializeComponent();
            this.rootElement.DataContext = vmThis;
            DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);
            this.CommandBindings.Add(vmThis.BindingCMDOK);
        }
    }
}
