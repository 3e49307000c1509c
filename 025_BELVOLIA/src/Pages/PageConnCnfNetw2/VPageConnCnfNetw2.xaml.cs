using System.Windows.Controls;
using System.Windows.Input;
using MVShared.MView.BaseClasses;

namespace BELVOLIA.Pages.PageConnCnfNetw2
{
    /// <summary>
    /// The connections page: the user's connections and the WLAN networks nearby, each with its
    /// actions; a double click connects (WLAN: toggles).
    /// </summary>
    public partial class VPageConnCnfNetw2 : Page
    {
        private readonly VMPageConnCnfNetw2 _vm;

        public VPageConnCnfNetw2(VMPageBase vmBase)
        {
            this._vm = vmBase as VMPageConnCnfNetw2;
            this.InitializeComponent();
            if (this._vm != null)
            {
                this.rootElement.DataContext = this._vm;
                this.CommandBindings.Add(this._vm.BindingCMDSolveWlanProblem);
                this.CommandBindings.Add(this._vm.BindingCMDRefreshMyConnections);
                this.CommandBindings.Add(this._vm.BindingCMDConnectionCategory);
                this.CommandBindings.Add(this._vm.BindingCMDRefreshWLANList);
            }
        }

        private void listMyConnections_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this._vm != null)
                this._vm.SelectedElementDoubleClicked();
        }

        private void listWLAN_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this._vm != null)
                this._vm.SelectedWLANElementDoubleClicked();
        }
    }
}
