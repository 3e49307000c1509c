/*
 * Code-behind for the dial-connection page. It binds the page root to its view model and applies
 * the current language resources. It registers the view model's refresh command binding and
 * forwards left-button double clicks on list items to the view model.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MVShared.MView.BaseClasses;
using MVShared.View.Controls;
using MVShared.Model;

using DlgManagerVMStatic = DlgManagerNS.Shared.MView.DlgManagerVMStatic;


namespace DlgManagerNS.Pages.PageDlgDialConnection
{
    public partial class VPageDlgDialConnection : Page
    {
        #region Properties

        VMPageDlgDialConnection _vm = null;

        #endregion 

        #region Constructor / Destructor

        public VPageDlgDialConnection(VMPageBase vmBase)
        {
            // The as-cast yields null for any other view model type; the page then loads with a
            // null data context, without the command binding, and ignores double clicks.
            _vm = vmBase as VMPageDlgDialConnection;

            InitializeComponent();


            rootElement.DataContext = _vm;

            DlgManagerVMStatic.ViewModelFactory.LanguageResourceManager.ChangeResourceDict(this.Resources.MergedDictionaries);

            if (null != _vm)
            {
                this.CommandBindings.Add(_vm.BindingCMDRefreshConnections);
            }
        }

        #endregion Constructor / Destructor

        #region Implementation

        /****
         * 
         * MouseDoubleClick event handler
         * 
         ****/
        private void ListViewItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                if (null != _vm)
                {
                    _vm.SelectedElementDoubleClicked();
                }
            }
        }

        #endregion 
    }
}
