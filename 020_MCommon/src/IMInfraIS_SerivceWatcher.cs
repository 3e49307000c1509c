using Welvetro.MInfraIS2;

namespace MCommon
{
    // listener for notifications from the MInfraIS events
    interface IMInfraISSerivceWatcher
    {
        /// <summary>
        /// Listener for the infrastructure service; each member reports one kind of event.
        /// </summary>
        void SignalRequestAlive();

        void InfoServiceState(Welvetro.MInfraIS2.ServiceState ServiceState);
        void SignalPowerEvent(Microsoft.Win32.PowerModes Mode);
    
		void SignalConnected2NewService();
    }

    /// <summary>
    /// This is the callback interface to the main window allowing the dial to inform the 
    /// user about a forced activation of a device specific scanning mode, e.g. for Telekom
    /// starter kit.
    /// </summary>
    public interface IClientInfoMainForceScanMode
    {
        /// <summary>
        /// TriggerScanNow asks for a scan immediately, not only a change of mode.
        /// </summary>
        void ForceScanningMode(Welvetro.MInfraIS2.ServiceScanModeParams scanMode, bool TriggerScanNow);
    }
}
