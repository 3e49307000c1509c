using System;
using System.Net;
using MCommon;
using MCommon.Helper;
using MCommon.Dialer;

namespace MCommon.Dialer
{
	// callback interface for the diald
	public interface IDialerCallback
	{
		// IMINote: gets called after dialing state changed: MIDial1.DialRasServer(). 
		// see DRIVER_STATE_OF_FLINE_STARTED, DRIVER_STATE_CONNECTED ,DRIVER_STATE_DISCONNECTED  
		void OnDialStateChanged(DialState eDialState);

		// IMINote: gets called after dial connect notification is received, in MIService::GetConnectNotification().
		// It calls diald.OnOnlineStateChanged(eDialError).
		// Online states can be:  ONLINE, OFFLINE, and others
		void OnOnlineStateChanged(OnlineState eOnlineState, DialError lDialError, DialResult DialResult);
		// IMINote: gets called after subentry state changed: MIRAS.OnSubEntry().
		void OnSubentryStateChanged(SubEntryState eSubentryState);

		// IMINote: gets called while dialing is progress switching.
		void OnProgressMsg(string bStatusMsg, string bProgressMsg);
        //
        void OnMessage(string message);
        //
        void OnDialResult(DialResult dialResult);
	}

	// ICallback interface for the engine
	internal interface IDialerEngine
	{
		// the dialer is able to starten and stoppen
		DialResult Start();
		DialResult Stop();

        // control functions for dialing
		DialResult PreCheckDialParam(DialParameter dialParamter, IntPtr Owner);
		DialResult Dial(DialParameter dialParamter);
		DialResult Hangup();

		DialResult Break();

        /// <summary>
        /// Several Hangup overloads exist, so the overload is picked from the argument type.
        /// </summary>
        DialResult Hangup(
            DialParameter param                 // in: the params
            );

        DialResult Hangup(
            bool withSignal                     // in: will EngineState hangup signaled or not
            );

        // get Engine type
		DialerEngineType DialerEngineType { get; }

		// get more detailed error code supplied by IDialerEngine.Dial()
		long GetLastErrorExtInfo( out WebExceptionStatus plExtrror, out string pszBuffer );

        // added 16.12.2011 to support gathering of infos from Dial to provide them later for support cases
        Welvetro.MSystemHlp.OS.SystemErrorCodes GetIPaddresses(out System.Net.IPAddress adapter, out System.Net.IPAddress server);
	}

    // the dialer interface definition
    public interface IDialer
    {
        DialerEngineType Type { get; }
        // dial state funcions

        // Engines are allowed to start and stop
        DialResult Start();
        DialResult Stop();
        // control functions for dialing
        DialResult PreCheckDialParam(DialParameter param, IntPtr Owner);
        /// <summary>
        /// The callback passed in here receives the state and result notifications for this dial.
        /// </summary>
        DialResult Dial(DialParameter param, IDialerCallback callback);

        DialResult Break();
        DialResult Hangup();
        /// <summary>
        /// withSignal decides whether the hangup state is reported to listeners.
        /// </summary>
        DialResult Hangup( bool withSignal );

        DialResult Hangup(
            DialParameter param,                 // in: the params
             IDialerCallback callback             // in: the callback
            );



        // The prototypes use strong typing, so the method's signature expresses the 
        // function's purpose and compile-time errors are detected clearly.
        // Exceptions in function scope are caught and wrapped in a result code, so calling
        // functions never miss an exception.

        bool VerboseDialError(
            DialError DialError,                // in: the error code with get explained
            DialParameter param,                // in
            DialResult dialres,                 // in
            out string TextDesc,                // out: description of the error
            out string TextHint,                // out: hint what can be done to solve
            out Int64 RxxNumber                 // out: the rxxnumber of the error
            );

        // second version, but the text and desc are reveresed for econnection
        bool VerboseDialErrorEx(
            DialError DialError,                // in: the error code with get explained
            DialParameter param,                // in
            DialResult dialres,                 // in
            out string TextDesc,                // out: description of the error
            out string TextHint,                // out: hint what can be done to solve
            out Int64 RxxNumber,                // out: the rxxnumber of the error
            out ErrorType eErrType,             // out: type of type
            out ErrorActionFlags eErrActionBitFlags // out: must be possible actions
            );

        bool CreateProtocolElement(string Titel, string Value);
    }
}
