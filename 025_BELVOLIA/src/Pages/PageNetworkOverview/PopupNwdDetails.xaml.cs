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
			// Closes the popup the control sits in, if any.
			System.Windows.Controls.Primitives.Popup popup = this.Parent as System.Windows.Controls.Primitives.Popup;
			if (popup != null)
				popup.IsOpen = false;
			else
				this.Visibility = Visibility.Collapsed;
		}
	}
}
