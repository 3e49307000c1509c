/*
 * Public callback taking a hotspot database update's error code and result for saving to
 * configuration.
 */
using Welvetro.MSystemHlp.HSDB;
using Welvetro.MSystemHlp.OS;

namespace LORRAVEX.Model {
  public interface IHSDBUpdateSignalExternal {
    void SaveHSDBUpdateResultToConfig(SystemErrorCodes rc, HotspotDB.UpdateResultEventArgs args);
  }
}
