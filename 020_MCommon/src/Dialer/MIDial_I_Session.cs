using System;

namespace MCommon.Dialer
{
    /// <summary>
    /// Progress points reported while dialing, roughly in the order a dial passes them.
    /// </summary>
    public enum IDialerProgress
    {
        StartDial,
        WLanApiOpen,
        ProfileSet,
        DialBreak,
        WlanConnect,
        WlanNotify,
        TalvoZoStart,
        RasDial,
        TalvoZoHSDial,
        TalvoZoHSDialEvent,
    }

    public interface IDialerSessionCallback
    {
        void OnDialerHangup();

        // should be used by the exe to notify MainWindow to restart the alivetimer
        void OnSessionAliveMessage();
        /// <summary>
        /// ErrorVal is an integer code; its meaning is left to the implementation.
        /// </summary>
        void OnSessionAliveError(int ErrorVal);
    }

    public interface IDialerSession
    {
        // return the used type
        DialerEngineType Type { get; }

        // attach the callback
        void Attach(IDialerSessionCallback callback);

        // harware connected or disocnnected ?
        void SignalInetAvailability(bool iNetAvail);
    }
}
