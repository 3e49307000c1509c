using System.Windows;
using System.Windows.Controls;

namespace MVShared.View.Controls
{
    /// <summary>
    /// Interaction logic for INetAvailabilityIndicator.xaml
    /// </summary>
    public partial class INetAvailabilityIndicator : UserControl
    {
        public INetAvailabilityIndicator()
        {
            // Loads the XAML markup; named child elements are null until this runs.
            InitializeComponent();
            // Every indicator shows the application's one internet-availability state.
            MVShared.Model.ITAHMAppModelMain app = Application.Current as MVShared.Model.ITAHMAppModelMain;
            if (app != null)
            {
                DataContext = app.GetINetAvailabilityIndicatorState();
            }

        }
    }
}
