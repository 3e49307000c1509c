using System.Windows.Controls.Primitives;

using MVShared.MView.BaseClasses;
using MVShared.View.Helper;
using MVShared.MView.DatabindingHelper;
using MVShared.MView;
using System.Windows;

namespace BELVOLIA.Pages.PageCnfConnHomeLAN
{
    /// <summary>
    /// Page Home LAN Connection
    /// </summary>
    public partial class VPageCnfConnHomeLAN : System.Windows.Controls.Page
    {
        /// <summary>
        /// Construktor der View
        /// </summary>
        /// <param name="vmBase">Das zur View passende Viewmodel</param>
        public VPageCnfConnHomeLAN(VMPageBase vmBase)
        {

            // A viewmodel of another type leaves viewModel null; the page is still built but
            // without a DataContext or commands.
            var viewModel = vmBase as VMPageCnfConnHomeLAN;

            // Must run before rootElement is used, because that field is only set by
            // InitializeComponent.
            InitializeComponent();

            // Attach Command Events
            if (viewModel != null)
            {
                this.rootElement.DataContext = viewModel as VMPageCnfConnHomeLAN;
                // The command bindings are added to the page so the routed commands raised inside
                // it reach the viewmodel handlers.
                this.CommandBindings.Add(viewModel.BindingCMDRouterSettings);
                this.CommandBindings.Add(viewModel.BindingCMDOpenConnectionSettings);
            }

        }

    }
}
