using System;
using MVShared.MView;
using Welvetro.MSystemHlp.Container;
using System.Windows;

namespace BELVOLIA.Shared
{
    /// <summary>
    /// Interface for receiving dial signals from RtrAgent and implementing action steps
    /// </summary>
    public interface ITAHMDialerSignals
    {
        // for status guarantee -----------
        void SuccessfullDialOccurred(VMConnectionType Type, VMWLanBssidType bssidType, String ProfileName);

        /// <summary>
        /// Reports failure of the current attempt only, with no connection type or profile.
        /// </summary>
        void CurrentDialAttemptFailed();

        // for status guarantee from NM -----------
        void RasConnectionConnectedFromNM(String ProfileName);

        /// <summary>
        /// Carries the adapter and the SSID and BSSID of the connected network.
        /// </summary>
        void WLanConnectionConnectedFromNM(Guid adapterGUID, String wlanssid, MACAddress wlanbssid);

        /// <summary>
        /// Has the same arguments as the WLAN variant but signals a different connection kind.
        /// </summary>
        void TalvoZoConnectionConnectedFromNM(Guid adapterGUID, String wlanssid, MACAddress wlanbssid);

        /// <summary>
        /// The owner window is passed so the wizard error can open relative to it.
        /// </summary>
        void ShowWizAccessError(Window owner);
    }
}
