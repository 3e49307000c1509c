using System.Windows.Controls;
using System.Windows.Input;
using MVShared.MView.BaseClasses;

namespace BELVOLIA.Pages.PageShares
{
    /// <summary>
    /// The shares page: this computer's shares and the shares and printers in the network, each
    /// with its actions; a double click opens the share.
    /// </summary>
    public partial class VPageShares : Page
    {
        private readonly VMPageShares _vm;

        public VPageShares(VMPageBase vmBase)
        {
            this._vm = vmBase as VMPageShares;
            this.InitializeComponent();
            if (this._vm != null)
            {
                this.rootElement.DataContext = this._vm;
                this.CommandBindings.Add(this._vm.BindingCMDActivateDeactivateOwnSharing);
                this.CommandBindings.Add(this._vm.BindingCMDChangeViewOwnShares);
                this.CommandBindings.Add(this._vm.BindingCMDRefreshNetworkShares);
                this.CommandBindings.Add(this._vm.BindingCMDChangeViewNetworkShares);
                this.CommandBindings.Add(this._vm.BindingCMDHintXPDefaultShareEnable);
                this.CommandBindings.Add(this._vm.BindingCMDRefreshOwnShares);
            }
        }

        private void listOwnShares_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this._vm != null)
                this._vm.SelectedOwnPcShareDoubleClicked();
        }

        private void listNetworkShares_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this._vm != null)
                this._vm.SelectedNetworkShareDoubleClicked();
        }
    }
}
