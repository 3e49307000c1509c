/*
 * Holds one router's configuration and connection state in public fields, passing its MacAddress
 * to the ThreadingParams base constructor.
 */
namespace RouterConfigs
{
    using Welvetro.RtrAgent;

    /// <summary>
	/// Configuration data of a router.
	/// </summary>
	internal sealed class RouterConfig : ThreadingParams
	{
		/// <summary>
		/// Starts with no owner, WLAN transfer data or connection name, not active or pending, and
		/// router type UNKNOWN; WlanChannelData and the service and URL strings keep their default
		/// values.
		/// </summary>
		public RouterConfig(MacAddress hw) : base(hw)
		{
			this.Owner              = null;
			this.WlanTransferConfig = null;
			this.ConnectionName     = null;
			this.IsActive           = false;
			this.IsPending          = false;
			this.RouterType         = MTOCFG_ROUTERTYP.UNKNOWN;
		}

		public RouterSession Owner;
		public TWLANTransferConfigData WlanTransferConfig;
		public string        ConnectionName;
		public bool          IsActive;
		public bool          IsPending;

		public TSetWLANChannelData WlanChannelData;

		public MTOCFG_ROUTERTYP   RouterType;
		public string        ServiceType;
		public string        ServiceId;
		public string        ControlUrl;
		public string        EventUrl;
		public string        ScpdUrl;
	}
}
