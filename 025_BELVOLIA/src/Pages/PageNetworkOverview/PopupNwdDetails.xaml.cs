using System.Windows;

namespace BELVOLIA.Pages.PageNetworkOverview
{
	/// <summary>
	/// Interaction logic for PopupNwdDetails.xaml
	/// </summary>
	public partial class PopupNwdDetails : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// The code-behind only loads the XAML; the control has no logic of its own.
		/// </summary>
		public PopupNwdDetails()
		{
			this.InitializeComponent();
		}

		private void ButtonClose_Click(object sender, RoutedEventArgs e)
		{
		}
	}
}
