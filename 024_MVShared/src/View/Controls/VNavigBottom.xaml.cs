using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using MVShared.View.Helper;

namespace MVShared.View.Controls
{
	/// <summary>
	/// Interaction logic for VNavigBottom.xaml
	/// </summary>
	public partial class VNavigBottom : Page
	{
		/// <summary>
		/// All content comes from the XAML; the page has no logic of its own.
		/// </summary>
		public VNavigBottom()
		{
			InitializeComponent();
		}

	} //VNavigBottom

} //MVShared.View.Controls
