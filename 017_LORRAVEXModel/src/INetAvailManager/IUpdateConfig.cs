/*
 * Timing settings for program update checks: the last check time and the next load interval.
 */
using System;

namespace LORRAVEX.Model.INetAvailManager {
  public interface IUpdateConfig {
	  DateTime LastOnlineUpdateCheck { get; set; }
		uint UpdateNextLoadInterval { get; set; }
  }
}
