/*
 * Internal callback that receives a hotspot database update's error code and result.
 */
using Welvetro.MSystemHlp.HSDB;
using Welvetro.MSystemHlp.OS;

namespace LORRAVEX.Model {
  internal interface IHSDBUpdateSignal {
    void StartHSDBUpdateResult(SystemErrorCodes rc, HotspotDB.UpdateResultEventArgs args);
  }
}
