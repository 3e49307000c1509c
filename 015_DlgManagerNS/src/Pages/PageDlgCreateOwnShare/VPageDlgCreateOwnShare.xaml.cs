/*
 * Code-behind for the own-share creation page. It binds the page to its view model, loads the
 * language resources, and registers three command bindings taken from the view model's
 * share-device and share-path parts.
 */
using MVShared.MView.Helper;
using MVShared.View.Helper;
using MVShared.View.Controls;
using DlgManagerNS.Shared.MView;
using System.Windows;
using System.Windows.Controls;
using MVShared.MView.BaseClasses;
using static DlgManagerNS.Shared.MView.DlgManagerVMStatic;

namespace DlgManagerNS.Pages.PageDlgCreateOwnShare
{
    public partial class VPageDlgCreateOwnShare : Page
    {
        public VPageDlgCreateOwnShare(VMPageBase vmBase)
        {
            // The as cast yields null for any other view model type; the page is still built, but
            // with a null data context and no command bindings added.
            VMPageDlgCreateOwnShare vm = vmBase as VMPageDlgCreateOwnShare;

            InitializeComponent();
            rootElement.DataContext = vm;

            ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

            // CommandBindings mussen in den page (!) Constructor hinzugefuegt werden. Ansonsten funktionieren diese nicht mehr.
            if(vm != null)
            {
                this.CommandBindings.Add(vm.VMShareDevice.BindingCMDShareDevice);
                this.CommandBindings.Add(vm.VMSharePath.BindingCMDOpenFileDialog);
                this.CommandBindings.Add(vm.VMSharePath.BindingCMDSharePath);
            }
        }
    }
}
