using Welvetro.MSystemHlp.OS;

namespace MCommon.Dialer
{
    /// <summary>
    /// What a dial engine reports to its Dialer: log entries, errors, progress and state changes.
    /// </summary>
    internal interface IEngineCallback
    {
        void AppendProtokoll(DialerEngineType Type, string Titel, string Value);
        void SetError(DialerEngineType Type, SystemErrorCodes error);
        void SendProgressMsg(DialerEngineType Type, DialState eState);
        void SendProgressText(DialerEngineType Type, string pszProgressMsg);
        void SignalProgressText(DialerEngineType Type, string IDS_Progress_Token, string str1, string str2, string str3);
        void SignalProgressDialNumbernName(DialerEngineType Type, string pcConnectionNumber, string psRASDeviceName);
        void SignalOnlineStateChanged(DialerEngineType Type, OnlineState eOnlineState, DialError DialError, DialResult lDialResult);
        void SignalDialStateChanged(DialerEngineType Type, DialState eDialState);
        void SignalSubentryStateChanged(DialerEngineType Type, SubEntryState eSubentryState);
        void SetDialCOMError(DialerEngineType Type, DialError error);
        void ResetDialCOMError(DialerEngineType Type);
    }
}
