/*
 * Lets UpdateIniComp hand over update ini data with its error code and activate dependent
 * components.
 */
using Welvetro.MSystemHlp.NMUpdate;
using Welvetro.MSystemHlp.OS;


namespace LORRAVEX.Model.INetAvailManager{
  public interface IUpdateIniSignal {
		bool UpdateIniData(SystemErrorCodes errorCode, UpdatesIni updatedata);
		void ActivateDependentComponents();
	}
}
