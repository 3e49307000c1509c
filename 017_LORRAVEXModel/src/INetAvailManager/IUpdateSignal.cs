/*
 * Callback receiving the error code and arguments of a finished online update check.
 */
using static Welvetro.MSystemHlp.NMUpdate.InstallAware;
using Welvetro.MSystemHlp.OS;


namespace LORRAVEX.Model.INetAvailManager {
    public interface IUpdateSignal {
		void CheckUpdateResult(SystemErrorCodes rc, UpdateCheckResultEventArgs args);
  }
}
