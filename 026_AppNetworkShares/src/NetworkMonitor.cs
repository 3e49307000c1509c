/*
 * Wraps the Windows Network List Manager COM interop, holding delegate fields for network,
 * connection and connectivity events plus a registration flag. Both status properties read from
 * the manager returned by GetNetworkListManager.
 */
using NETWORKLIST;

namespace App.NetworkShares
{
	internal partial class NetworkMonitor
	{
		private static NetworkMonitor instance;

		/// <summary>
		/// Set to false by the protected constructor, so every new instance starts unregistered.
		/// </summary>
		private bool isRegistered;

		private INetworkEvents_NetworkAddedEventHandler networkAddedHandler;

		private INetworkEvents_NetworkDeletedEventHandler networkDeletedHandler;

		private INetworkEvents_NetworkPropertyChangedEventHandler networkPropertyChangedHandler;

		private INetworkEvents_NetworkConnectivityChangedEventHandler networkConnectivityChangedHandler;

		private INetworkConnectionEvents_NetworkConnectionConnectivityChangedEventHandler connectionConnectivityChangedHandler;

		private INetworkListManagerEvents_ConnectivityChangedEventHandler connectivityChangedHandler;

		private INetworkConnectionEvents_NetworkConnectionPropertyChangedEventHandler connectionPropertyChangedHandler;

		private static NetworkListManagerClass networkListManager;

		internal bool IsConnected
		{
			get
			{
				// Queried on every read; the property itself stores no value.
				return this.GetNetworkListManager().IsConnected;
			}
		}

		internal bool IsConnectedToInternet
		{
			get
			{
				return this.GetNetworkListManager().IsConnectedToInternet;
			}
		}

		protected NetworkMonitor()
		{
			this.isRegistered = false;
		}
	}
}
