/*
 * Services a component obtains from its host: online check parameters, install flags, the
 * installed version string, the program data path, and storing downloaded update ini data together
 * with a do-update argument.
 */
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.NMUpdate;


namespace LORRAVEX.Model.INetAvailManager {

	public interface IINetAvailManagerSignal {
		void SetOnlineCheckParams(string url, int interval);
    bool GetInstallUpgradeFlag();
		bool GetInstallSilentFlag();
		bool GetInitialSignalFlag();
		void ResetInitialSignal();
    string GetInstallVersionString();
	  bool IsFirstSession { set; }
		string GetNMProgramDataPath();
		bool UpdateIniData(SystemErrorCodes errorCode, UpdatesIni updatedata, INetAvailManager.ActionUpdater_DoUpdate doUpdate);
  }
}
