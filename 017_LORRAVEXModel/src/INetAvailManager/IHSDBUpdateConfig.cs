/*
 * Settings for hotspot database updates: last check times, next load interval and the
 * automatic-update switch.
 */
using System;

namespace LORRAVEX.Model.INetAvailManager {
	public interface IHSDBUpdateConfig {
		DateTime HotSpotSettingsLastUpdateCheck { get; set; }
		DateTime LastOnlineUpdateCheck { get; set; }
		uint HSDBUpdateNextLoadInterval { get; set; }
		bool HotSpotSettingsAutoUpdate { get; set; }
	}
}
