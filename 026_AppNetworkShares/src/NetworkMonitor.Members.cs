using NETWORKLIST;

namespace App.NetworkShares
{
	internal partial class NetworkMonitor
	{
		/// <summary>
		/// The one monitor of this process.
		/// </summary>
		internal static NetworkMonitor Instance
		{
			get
			{
				if (NetworkMonitor.instance == null)
				{
					NetworkMonitor.instance = new NetworkMonitor();
				}
				return NetworkMonitor.instance;
			}
		}

		/// <summary>
		/// The Network List Manager, created on first use and shared afterwards.
		/// </summary>
		internal NetworkListManagerClass GetNetworkListManager()
		{
			if (NetworkMonitor.networkListManager == null)
			{
				NetworkMonitor.networkListManager = new NetworkListManagerClass();
			}
			return NetworkMonitor.networkListManager;
		}
	}
}
