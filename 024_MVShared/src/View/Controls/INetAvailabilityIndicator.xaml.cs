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
        }
    }
}
