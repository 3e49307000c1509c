/*
 * Code-behind for a user control that loads its XAML layout and exposes five static routed
 * commands. Each command is named after its field and owned by ConnectionsCtrl, so elements in the
 * layout can raise them and ancestors can handle them through command bindings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MVShared.View.Controls
{
	/// <summary>
	/// Interaction logic for ConnectionsCtrl.xaml
	/// </summary>
	public partial class ConnectionsCtrl : UserControl
	{
#region default_constructor

		public ConnectionsCtrl()
		{
			InitializeComponent();
		}

#endregion default_constructor



#region Routed_commands

		/// <summary>
		/// These commands are static, so they exist before any instance is created and are shared
		/// by every ConnectionsCtrl.
		/// </summary>
		public static readonly RoutedCommand CMDInternetClicked = new RoutedCommand("CMDInternetClicked", typeof(ConnectionsCtrl));
		public static readonly RoutedCommand CMDLocalhostClicked = new RoutedCommand("CMDLocalhostClicked", typeof(ConnectionsCtrl));
		public static readonly RoutedCommand CMDConnectionTypeDisconnectClicked = new RoutedCommand("CMDConnectionTypeDisconnectClicked", typeof(ConnectionsCtrl));
		public static readonly RoutedCommand CMDNetworkDeviceClicked = new RoutedCommand("CMDNetworkDeviceClicked", typeof(ConnectionsCtrl));
		public static readonly RoutedCommand CMDInternetConnectionRedXClicked = new RoutedCommand("CMDInternetConnectionRedXClicked", typeof(ConnectionsCtrl));

#endregion Routed_commands
	}
}
