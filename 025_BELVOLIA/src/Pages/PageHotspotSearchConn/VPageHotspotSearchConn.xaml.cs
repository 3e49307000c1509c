/*
 * Code-behind for the hotspot search page, which connects the page to its view model. The
 * constructor casts the passed view model, builds the XAML tree, sets the view model as data
 * context on rootElement and adds the view model's command bindings to the page. The event
 * handlers forward list double-clicks to the view model and hide an empty context menu. Once the
 * page has loaded, they move keyboard focus to defaultFocusElement.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using MVShared.MView.BaseClasses;
using MVShared.View;
using MVShared.View.Controls;
using MVShared.View.Helper;

namespace BELVOLIA.Pages.PageHotspotSearchConn
{
    /// <summary>
    /// Interaktionslogik für VPageHotspotSearchConn.xaml
    /// </summary>
    public partial class VPageHotspotSearchConn : Page
    {
        #region Fields (1) 

        /// <summary>
        /// Stays null when the constructor receives a view model of any other type.
        /// </summary>
        private VMPageHotspotSearchConn _vm;

        #endregion Fields 

        #region Constructors (1) 

        public VPageHotspotSearchConn(VMPageBase vmBase)
        {
            _vm = vmBase as VMPageHotspotSearchConn;
            InitializeComponent();
            // With no matching view model, rootElement gets no data context and the page gets none
            // of the command bindings.
            if (_vm != null)
            {
                this.rootElement.DataContext = _vm;
                this.CommandBindings.Add(_vm.BindingCMDSolveWlanProblem);
                this.CommandBindings.Add(_vm.BindingCMDConnectHotSpot);
                this.CommandBindings.Add(_vm.BindingCMDEditHotSpot);
                this.CommandBindings.Add(_vm.BindingCMDNoHotSpotCustomer);
                this.CommandBindings.Add(_vm.BindingCMDHotSpotOptions);
                this.CommandBindings.Add(_vm.BindingCMDSearchHotSpot);
                this.CommandBindings.Add(_vm.BindingCMDStartLocalHotspotSearch);
                this.CommandBindings.Add(_vm.BindingCMDDisconnectHotSpot);
                this.CommandBindings.Add(_vm.BindingCMDTextChangedDelayed);
            }
            // Focus is set only in the Loaded handler, because by then InitializeComponent has
            // created defaultFocusElement and the page is in the visual tree.
            this.Loaded += new RoutedEventHandler(Page_Loaded);

        }

        #endregion Constructors 

        #region Event-Handlers (3) 

        // Suppresses the ContextMenu if none of its items is visible
        private void ListViewHotSpotSearchResults_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (!CustomCommandTargetHelper.IsMinimumOneItemForContextMenuVisible(_vm.CustomCommandTargetsHotSpotSearchResults))
                e.Handled = true;
        }

        private void ListViewItemHotSpot_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Only left-button double-clicks reach the view model; right or middle double-clicks
            // are ignored.
            if (e.ChangedButton != MouseButton.Left)
                return;
            if (_vm != null)
                _vm.SelectedHotSpotDoubleClicked();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Keyboard.Focus(defaultFocusElement);
        }
        #endregion Event-Handlers 
    }
}
