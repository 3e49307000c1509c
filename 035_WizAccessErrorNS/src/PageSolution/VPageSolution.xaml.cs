using System.Windows.Controls;

namespace WizAccessErrorNS.PageSolution
{
    /// <summary>
    /// Solution page: the diagnosis code, its solution and the buttons of the fix actions.
    /// </summary>
    public partial class VPageSolution : Page
    {
        public VPageSolution(VMPageSolution vm)
        {
            InitializeComponent();
            this.DataContext = vm;
            if (vm != null)
            {
                this.CommandBindings.Add(vm.BindingCMDSolutionAction);
            }
        }
    }
}
