using System.Windows.Controls;

namespace WizAccessErrorNS.PageResult
{
    /// <summary>
    /// Result page: the diagnosis of the LAN and WLAN adapter and the way to their solution.
    /// </summary>
    public partial class VPageResult : Page
    {
        public VPageResult(VMPageResult vm)
        {
            InitializeComponent();
            this.DataContext = vm;
            if (vm != null)
            {
                this.CommandBindings.Add(vm.BindingCMDSolveProblem);
            }
        }
    }
}
