/*
 * Wraps one RAS, WLAN hotspot or TalvoZo hotspot engine behind IDialer and acts as that engine's
 * IEngineCallback; the dialer type fixed at construction picks the engine. A caller runs
 * PreCheckDialParam, then Dial, then Hangup or Break, and finally Stop, and Start or Hangup with
 * parameters rebuild the engine after Stop has released it. Engine events come back through the
 * callback methods. They are turned into texts from the "messages" token dictionary, written as
 * XML elements into the current attempt's dial protocol, and passed on to the caller's
 * IDialerCallback. Defining DEBUG_OUT here keeps this file's calls to the Conditional Debugout
 * helper compiled in.
 */
#define DEBUG_OUT

namespace MCommon.Dialer
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;

    using Welvetro.MSystemHlp;
    using Welvetro.MSystemHlp.OS;
    using Welvetro.MSystemHlp.Ras;
    using Welvetro.MSystemHlp.WLAN;

    using ELBEREN.CoreStorage;

    using WlanReasonCode = Welvetro.MSystemHlp.WLAN.WlanReasonCode;
    using WlanHotspotAuthentication = Welvetro.MSystemHlp.WLAN.WlanHotspotAuthentication;

    /// <summary>
    /// implements IDialer
    /// Dialer encapsulates RAS, IE dialers
    /// </summary>
    internal class Dialer : IDialer, IEngineCallback
    {
        #region IDialer

        /// <summary>
        /// type of the dialer
        /// </summary>
        DialerEngineType IDialer.Type
        {
            get
            {
                // Set once in the constructor, so every engine this dialer creates or recreates,
                // through Start or Hangup with parameters, is built for the same type.
                return this._type;
            }
        }

        /// <summary>
        /// Start Dialerthread to check Response from peer and interface
        /// </summary>
        /// <returns>
        /// S_OK if Thread started
        /// otherwise E_INVALIDARG (invalid type) or E_FAIL
        /// </returns>
        DialResult IDialer.Start()
        {
            // Start works whether or not an engine exists. The constructor creates one and Stop
            // releases it, so this method rebuilds it, together with a fresh DialResult, when the
            // field is null.
            Debugout(">>Start typ:" + this._type.ToString());

            // Stays ERROR_SUCCESS unless the factory cannot build an engine for this dialer's
            // type.
            SystemErrorCodes e = SystemErrorCodes.ERROR_SUCCESS;

            if (this._DialENgine == null)
            {
                // A new result object is created before the engine so the ERROR_INVALID_LEVEL case
                // below has a result of the right type to carry it.
                Debugout(" Start -> create engine" + this._type.ToString());
                this._Res = new DialResult(this._type);
                this._DialENgine = this._factoryDialer(this._type);
                if (this._DialENgine == null)
                {
                    // Only reached for a type the factory does not handle. No engine exists to
                    // start, so this error is what the caller receives in the returned result.
                    e = SystemErrorCodes.ERROR_INVALID_LEVEL;
                }
            }
            // When an engine already existed this writes ERROR_SUCCESS into the current result,
            // which the engine's own result then replaces just below.
            this._Res.error = e;

            if (this._DialENgine != null)
            {
                // The engine's result replaces the dialer's result object, so later calls such as
                // Stop, and engine callbacks that copy fields into _Res, work on the object
                // returned here.
                this._Res = this._DialENgine.Start();
            }

            Debugout("<Start " + this._Res.ToString());

            return this._Res;
        }

        /// <summary>
        /// Stop monitor, free ressources
        /// </summary>
        DialResult IDialer.Stop()
        {
            // Stop returns the last known result and adds no status of its own; the object is
            // captured before protocol and engine are released.
            Debugout(">>Stop");

            DialResult res = this._Res;

            lock (this._lock_Protocol)
            {
                // Saving runs under the protocol lock, so CreateProtocolElement and the error
                // block in SignalOnlineStateChanged, which take the same lock, cannot change the
                // document while it is written. Only a file-backed protocol from
                // StartNewProtokolNode is held here; a caller-supplied document is not saved by
                // Stop.
                if (this._dialprotocol != null)
                {
                    Protokoll dialProtokoll = this._dialprotocol;
                    this._dialprotocol = null;
                    dialProtokoll.Save();
                }
            }

            if (this._DialENgine != null)
            {
                // The field is cleared before engine.Stop runs, so a later Start or Hangup with
                // parameters builds a new engine instead of reusing the stopped one.
                IDialerEngine engine = this._DialENgine;
                this._DialENgine = null;
                // Stopping the engine is the last step; the result captured at the start of this
                // method is still returned, whatever the engine reports.
                engine.Stop();
            }

            if (this._Param != null)
            {
                // With the parameters gone, a parameterless Hangup returns ERROR_INVALID_PARAMETER
                // until Dial or Hangup with parameters stores new ones.
                this._Param = null;
            }

            Debugout("<<Stop " + res.ToString());

            return res;
        }

        /// <summary>
        /// Precheck the DialParameter
        /// </summary>		
        /// <param name="param">
        /// struct with connection parameters
        /// </param>	
        /// <param name="Owner">
        /// Owner window handle
        /// </param>	
        /// <returns>
        /// >=0 if success, ErrorCode match Win32 Error codes
        /// </returns>
        DialResult IDialer.PreCheckDialParam(DialParameter param, IntPtr Owner)
        {
            // Validation comes first. When it fails, CheckParameter4Type has already put
            // ERROR_INVALID_PARAMETER into _Res, no protocol node is opened and the engine is not
            // asked.
            Debugout(">>PreCheckDialParam");

            if (this.CheckParameter4Type(param, this._type, true) == SystemErrorCodes.ERROR_SUCCESS)
            {
                // start protocol node
                lock (this._lock_Protocol)
                {
                    // Opens a new "Anwahl" node for this attempt, under which every later protocol
                    // entry, progress lines and error details alike, is appended. The returned
                    // Protokoll is null when the caller supplies its own XmlDocument or the path
                    // fails, so Stop then has nothing to save.
                    this._dialprotocol = this.StartNewProtokolNode(
                        param, "Anwahl", this._type.ToString() + "-Profil: " + param.ProfileName + ", Nutzer: " + Environment.UserName);
                    // Written in the same lock right after the title, so the start entry follows
                    // it directly; the request referer is appended after a '#' to tie the attempt
                    // to its request.
                    this.AppendProtokoll(this._type, "Start", "Anwahl gestartet: " + DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString() + " #" + param.DialRequestReferer);
                }

                // When validation passes, the engine's precheck result replaces the dialer's
                // result and is returned.
                this._Res = this._DialENgine.PreCheckDialParam(param, Owner);
            }

            Debugout("<<PreCheckDialParam " + this._Res.ToString());

            return this._Res;
        }

        /// <summary>
        /// PreCheck and start connect
        /// </summary>
        /// <param name="param">
        /// struct with connection parameters
        /// </param>
        /// <param name="callback">
        /// Callback object
        /// </param>
        /// <returns>
        /// E_INVALIDARG if input parameter invalid
        /// EFAIL if start monitor faild
        /// S_OK if success start
        /// </returns>
        DialResult IDialer.Dial(DialParameter param, IDialerCallback callback)
        {
            Debugout(">>Dial");

            // The callback is stored before validation, so even after a failed check it stays in
            // place and receives later engine events and SetError messages.
            this._callback = callback;

            // Dial and PreCheckDialParam apply the same dial rules, including the TalvoZo
            // credential rule.
            if (this.CheckParameter4Type(param, this._type, true) == SystemErrorCodes.ERROR_SUCCESS)
            {
                // status message begin dialing
                this.SignalProgStatus("IDS_STAT_DIALSTART", "IDS_PRGS_DIALFOR", param.ProfileName);

                // The parameters must be stored before the engine dials: parameterless Hangup
                // checks them, and SignalOnlineStateChanged hands them to VerboseDialError when an
                // OFFLINE state arrives. The SignalProgStatus call just before has already sent
                // the start texts to the callback and logged them as a "Progress" entry.
                this._Param = param;

                // The engine's dial result replaces the dialer's result object, which engine
                // callbacks later update in place.
                this._Res = this._DialENgine.Dial(this._Param);

                // A failure that the engine reports right away is handled like a later drop: the
                // error is recorded and OFFLINE is signalled, which also writes the verbose error
                // block into the protocol. Without a callback nothing is signalled and only the
                // returned result carries the error.
                if (this._Res.HasDialError && this._callback != null)
                {
                    this.SetDialCOMError(this._Res.DialError);
                    // The result passed here is the same _Res object, so the callback sees the
                    // engine's error fields exactly as Dial returns them.
                    this.SignalOnlineStateChanged(OnlineState.OFFLINE, this._Res.DialError, this._Res);
                }
            }

            Debugout("<<Dial " + this._Res.ToString());

            return this._Res;
        }

        /// <summary>
        /// Break pending dial process
        /// @node this method can't be used for dialing maintenance, only for RasDialer effective
        /// </summary>
        DialResult IDialer.Break()
        {
            Debugout(">>Break");

            DialResult res = new DialResult(this._type);

            // Break goes straight to the engine; stored parameters and the dialer's result object
            // stay as they are, so a later parameterless Hangup still finds the dial parameters.
            res = this._DialENgine.Break();

            Debugout("<<Break " + res.ToString());

            return res;
        }

        /// <summary>
        /// wrapper for Hangup
        /// used dialparam in MM4 remote maintenance wasn't set, so that hangup has no effects
        /// </summary>
        DialResult IDialer.Hangup()
        {
            // Uses true for withSignal; callers that need a different value use the overload with
            // the flag.
            return ((IDialer)this).Hangup(true);
        }

        /// <summary>
        /// Hangup
        /// @node doesn't work in dialing maintenance
        /// </summary>
        DialResult IDialer.Hangup(bool withSignal)
        {
            DialResult res = new DialResult(this._type);

            Debugout(">>Hangup");

            // Depends on parameters saved by Dial or Hangup with parameters. Before any dial, or
            // after Stop, it returns ERROR_INVALID_PARAMETER and never reaches the engine.
            if (this._Param == null || string.IsNullOrEmpty(this._Param.ProfileName))
            {
                res.error = SystemErrorCodes.ERROR_INVALID_PARAMETER;
            }
            else
            {
                // withSignal is handed to the engine unchanged; this class gives it no meaning of
                // its own, and the engine's result is returned without being stored in _Res.
                res = this._DialENgine.Hangup(withSignal);
            }

            Debugout("<<Hangup " + res.ToString());

            return res;
        }

        /// <summary>
        /// Hangup with ProfileName parameter
        /// </summary>
        /// <param name="param">
        /// Dialparameter struct with ProfileName
        /// </param>
        /// <returns>
        /// S_OK if Success
        /// </returns>
        DialResult IDialer.Hangup(DialParameter param, IDialerCallback callback)
        {
            Debugout(">>Hangup(" + param.ProfileName);

            // The callback is replaced even when the check then fails, so engine events caused by
            // this hangup go to the new callback.
            this._callback = callback;

            // forDial is false here, so a hotspot hangup does not need the mail credentials or hotspot
            // authentication that dialing needs.
            if (this.CheckParameter4Type(param, this._type, false) == SystemErrorCodes.ERROR_SUCCESS)
            {
                // Mirrors Start: after Stop the engine is gone and is rebuilt here, so a dialer
                // that never dialed, or was stopped, can still hang up a profile.
                if (this._DialENgine == null)
                {
                    this._Res = new DialResult(this._type);

                    this._DialENgine = this._factoryDialer(this._type);
                    if (this._DialENgine == null)
                    {
                        // No engine can exist for this type, so this error stays in _Res and is
                        // returned without a hangup attempt.
                        this._Res.error = SystemErrorCodes.ERROR_INVALID_LEVEL;
                    }
                }

                if (this._DialENgine != null)
                {
                    // Storing the parameters lets a later parameterless Hangup act on the same
                    // profile.
                    this._Param = param;

                    this._Res = this._DialENgine.Hangup(param);
                }
            }

            Debugout("<<Hangup " + this._Res.ToString());

            return this._Res;
        }

        /// <summary>
        /// creates a node in Protokoll
        /// </summary>
        /// <param name="Titel">
        /// e.g.: Start Dial
        /// </param>
        /// <param name="Value">
        /// detail infomation from Dial
        /// </param>
        /// <returns></returns>
        bool IDialer.CreateProtocolElement(string Titel, string Value)
        {
            // Uses the dialer's own type; the entry is only written once PreCheckDialParam has set
            // up a protocol document.
            return this.CreateProtocolElement(this._type, Titel, Value);
        }

        /// <summary>
        /// expand Dict token to message text (germany)
        /// </summary>
        /// <param name="token">
        /// the token, see the app.config
        /// </param>
        /// <param name="args">
        /// parameters for formatstring
        /// </param>
        /// <returns></returns>
        public string ExpandToken(string token, params string[] args)
        {
            // Lookups ignore case because the dictionary keys are stored lowercased and the token
            // is lowercased here. A null token throws inside the try and ends in the fallback with
            // an empty text.
            string tk = string.Empty;

            try
            {
                // first time to check
                if (this.Tokens.TryGetValue(token.ToLower(), out tk))
                {
                    // interpretation of NewLine character
                    tk = tk.Replace("\\r", "\r");
                    // Configuration values hold the two-character sequences backslash-r and
                    // backslash-n; both become real carriage return and line feed characters
                    // before any formatting.
                    tk = tk.Replace("\\n", "\n");

                    if (args != null && args.Length > 0)
                    {
                        // Arguments fill the {0}, {1}, ... placeholders; extra arguments are
                        // ignored, while a text with a placeholder index beyond the arguments
                        // throws a FormatException, which lands in the catch below.
                        return string.Format(tk, args);
                    }

                    return tk;
                }
                else
                {
                    // A miss clears the loaded flag, so the Tokens access just below rereads the
                    // messages configuration, and an entry that is there now but missing at the
                    // first load is still found.
                    this.initialized = false;

                    // 2nd time to check
                    if (this.Tokens.TryGetValue(token.ToLower(), out tk))
                    {
                        // interpretation of NewLine character
                        tk = tk.Replace("\\r", "\r");
                        tk = tk.Replace("\\n", "\n");

                        if (args != null && args.Length > 0)
                        {
                            return string.Format(tk, args);
                        }

                        return tk;
                    }

                    // Reached when the token is missing even after the reload; the fallback text
                    // below is then returned.
                    Debugout("Fehler beim Bestimmen des Nachrichtentexts für Platzhalter " + token);
                }
            }
            catch (Exception ex)
            {
                // Also catches format errors from string.Format and a null token, so callers
                // always get a string back.
                Debugout("Fehler beim Expandieren des Nachrichtentexts für Platzhalter " + ex.Message + " : " + token);
            }

            // Fallback: the token name itself, followed by each argument after a space. For
            // example, an unknown "IDS_X" with arguments "a" and "b" gives "IDS_X a b".
            tk = token ?? "";

            if (args != null && args.Length > 0)
            {
                foreach (string s in args)
                {
                    tk += ' ' + s;
                }
            }

            return tk;
        }

        #endregion

        /// <summary>
        /// UniqueID for any Dialers
        /// </summary>
        private static int __DialerIDCount = 0;

        /// <summary>
        /// UniqueID per Runtime Instance
        /// </summary>
        private string _DialerID;

        /// <summary>
        /// Class Dialer encapsulate subdialers
        /// </summary>
        private IDialerEngine _DialENgine;

        /// <summary>
        /// Actual dial parameter
        /// </summary>
        private DialParameter _Param;

        /// <summary>
        /// return status of dial
        /// </summary>
        private DialResult _Res;

        /// <summary>
        /// type of dialer
        /// </summary>
        private readonly DialerEngineType _type;

        /// <summary>
        /// Protokoll manager
        /// </summary>
        private Protokoll _dialprotocol;

        /// <summary>
        /// xml Element in Protokoll
        /// </summary>
        private XmlElement _ProtocolElement;

        /// <summary>
        /// Protokoll Xml Document
        /// </summary>
        private XmlDocument _Protocol;

        /// <summary>
        /// callback funktions
        /// </summary>
        private IDialerCallback _callback;

        /// <summary>
        /// token dictionary already read
        /// </summary>
        private bool initialized;

        /// <summary>
        /// last status message
        /// </summary>
        private string _StatusMsg;

        /// <summary>
        /// last progress message
        /// </summary>
        private string _ProgressMsg;

        /// <summary>
        /// last error
        /// </summary>
        private long m_lLastError;

        /// <summary>
        /// last HResult
        /// </summary>
        private long m_lLastHResult;

        /// <summary>
        /// last connection result
        /// </summary>
        private DialResult m_lLastConnectionError;

        /// <summary>
        /// last dial state
        /// </summary>
        private DialState m_eLastDialState;

        /// <summary>
        /// last dialer error
        /// </summary>
        private DialError m_lLastDialHRes;

        /// <summary>
        /// check parameter required for de given dialer type, return effectively an errorcode
        /// </summary>
        /// <param name="param"></param>
        /// <param name="type"></param>
        /// <param name="forDial"></param>
        /// <returns></returns>
        private SystemErrorCodes CheckParameter4Type(DialParameter param, DialerEngineType type, bool forDial)
        {
            // Rules: a non-empty profile name is needed for every type, both hotspot types also
            // need a WLAN GUID, and a TalvoZo dial needs e-mail user and password or else a
            // hotspot authentication other than None. The checks use this dialer's own type; the
            // type argument only appears in the debug line.
            bool bRet = true;
            SystemErrorCodes ret = SystemErrorCodes.ERROR_SUCCESS;

            if (param == null || string.IsNullOrEmpty(param.ProfileName))
            {
                bRet = false;
            }
            else
            {
                // for WLanProfiles we need also the GUID for RasEntry
                if ((DialerEngineType.WLanHS == this._type) && !param.WLanGuid.HasValue)
                {
                    bRet = false;
                }
                else if ((DialerEngineType.TalvoZoHS == this._type) && !param.WLanGuid.HasValue)
                {
                    bRet = false;
                }
                else if ((DialerEngineType.TalvoZoHS == this._type) && (forDial))
                {
                    // For example, a TalvoZo dial with an empty password passes only when
                    // HotspotAuth is set to something other than None.
                    if (string.IsNullOrEmpty(param.EMailUser) || string.IsNullOrEmpty(param.EMailKennwort))
                    {
                        if (param.HotspotAuth == WlanHotspotAuthentication.None)
                        {
                            bRet = false;
                        }
                    }
                }
            }

            if (!bRet)
            {
                // A failure must show in _Res; when no result exists yet, one of type invalid is
                // created to carry it.
                if (this._Res == null)
                {
                    this._Res = new DialResult(DialerEngineType.invalid);
                }
                // Also marks the result as a dial error, so it reads as failed although no engine
                // was called. A passing check leaves _Res untouched, including any earlier error
                // in it.
                ret = this._Res.error = SystemErrorCodes.ERROR_INVALID_PARAMETER;
                this._Res.HasDialError = true;
            }

            // some test informations
            Debugout("<>CheckParameter4Type " + type.ToString() + " res: " + this._Res.ToString());

            return ret;
        }

        /// <summary>
        /// helper
        /// </summary>
        /// <param name="Titel"></param>
        /// <param name="Value"></param>
        private void AppendProtokoll(DialerEngineType Type, string Titel, string Value)
        {
            (this as IEngineCallback).AppendProtokoll(Type, Titel, Value);
        }

        /// <summary>
        /// creates a new dialer by dialertype
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private IDialerEngine _factoryDialer(DialerEngineType type)
        {
            // Each engine receives this dialer as its IEngineCallback and shares its ID for
            // tracing. Any other type yields null, which Start and Hangup with parameters report
            // as ERROR_INVALID_LEVEL.
            IDialerEngine engine = null;

            switch (type)
            {
                case DialerEngineType.Ras:
                    engine = new RasDialEngine(this, this._DialerID);
                    break;
                case DialerEngineType.WLanHS:
                    engine = new WLanDialEngine(this, this._DialerID);
                    break;
                case DialerEngineType.TalvoZoHS:
                    engine = new TalvoZoHSDialEngine(this, this._DialerID);
                    break;
            }

            return engine;
        }

        /// <summary>
        /// create new instance of dialer
        /// </summary>
        /// <param name="type"></param>
        internal Dialer(DialerEngineType type)
        {
            // The static counter gives each dialer an ID such as "_DID#1" for the first instance
            // and "_DID#2" for the second; the ID prefixes every debug line and is handed to the
            // engine.
            __DialerIDCount++;
            this._DialerID = "_DID#" + __DialerIDCount;
            this._type = type;
            // A result exists from the start, so Stop and the parameter checks have an object to
            // report before any engine call.
            this._Res = new DialResult(type);

            // The engine is created right away; for an unsupported type it stays null and Start
            // later reports ERROR_INVALID_LEVEL.
            this._DialENgine = this._factoryDialer(type);
        }

        #region IEngineCallback methods

        /// <summary>
        /// callback funktion to append protocol elements
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="Titel"></param>
        /// <param name="Value"></param>
        void IEngineCallback.AppendProtokoll(DialerEngineType Type, string Titel, string Value)
        {
            // Engine entries go through the same locked writer as the dialer's own, under the
            // current attempt node, and are dropped while no protocol document exists.
            this.CreateProtocolElement(Type, Titel, Value);
        }

        /// <summary>
        /// callback funktion to dialer error
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="error"></param>
        void IEngineCallback.SetError(DialerEngineType Type, SystemErrorCodes error)
        {
            // Engine errors are only passed on as a text message, "SetErr: " followed by the
            // error's name; nothing is stored, and with no callback the error is dropped.
            if (this._callback != null)
            {
                this._callback.OnMessage("SetErr: " + error);
            }
        }

        /// <summary>
        /// callback helper to send dial progress message to callback
        /// map DialProgressEvent to IDS_PRGS_DIALSTATE_ ressource ID
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="eState"></param>
        void IEngineCallback.SendProgressMsg(DialerEngineType Type, DialState eState)
        {
            // The engine type is not used; every dial state maps to the same token set in
            // SendProgressMsg.
            this.SendProgressMsg(eState);
        }

        /// <summary>
        /// callback to sent progress text
        /// </summary>
        /// <param name="pszProgressMsg"></param>
        void IEngineCallback.SendProgressText(DialerEngineType Type, string pszProgressMsg)
        {
            // Text from the engine is used as it is, without a token lookup, and is paired with
            // the current status line.
            this.SignalProgressText(pszProgressMsg);
        }

        /// <summary>
        /// callback helper to signal progress message for remote dial event
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="pcConnectionNumber"></param>
        /// <param name="psRASDeviceName"></param>
        void IEngineCallback.SignalProgressDialNumbernName(DialerEngineType Type, string pcConnectionNumber, string psRASDeviceName)
        {
            // The connection number and device name fill placeholders {0} and {1} of the
            // IDS_PROG_DIAL_NUMBERDEVICE text.
            this.SignalProgressText("IDS_PROG_DIAL_NUMBERDEVICE", pcConnectionNumber, psRASDeviceName);
        }

        /// <summary>
        /// callback helper to signal new connection state 
        /// @node only intended for RemoteAccess
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="eOnlineState">
        /// new state, added OFFLINE/ONLINE_OUTOFRANGE or ONLINE_INMANTAINANCE when check server reponse
        /// </param>
        /// <param name="DialError">
        /// last call error state
        /// </param>
        /// <param name="lDialResult">
        /// extended error state, depends on dial method (RAS or IE)
        /// </param>
        void IEngineCallback.SignalOnlineStateChanged(DialerEngineType Type, OnlineState eOnlineState, DialError DialError, DialResult lDialResult)
        {
            switch (Type)
            {
                case DialerEngineType.Ras:
                    string.Concat(eOnlineState.ToString(), " : ", DialError.ToString(), " : ", lDialResult.RasResult.ToString());
                    break;
                case DialerEngineType.WLanHS:
                    string.Concat(eOnlineState.ToString(), " : ", DialError.ToString(), " : ", lDialResult.WLanResult.ToString());
                    break;
                case DialerEngineType.TalvoZoHS:
                    string.Concat(eOnlineState.ToString(), " : ", DialError.ToString(), " : ", lDialResult.TalvoZoHSResult.ToString());
                    break;
                default:
                    string.Concat(eOnlineState.ToString(), " : ", DialError.ToString(), " : ", lDialResult.error.ToString());
                    break;
            }

            // The engine's detail fields are copied into the dialer's result object rather than
            // replacing it, so the object the dialer last handed out shows the new error, engine
            // results and connected BSSID.
            this._Res.ConnectedWLanBssid = lDialResult.ConnectedWLanBssid;

            this._Res.DialError = DialError;
            this._Res.RasResult = lDialResult.RasResult;
            this._Res.WLanResult = lDialResult.WLanResult;
            this._Res.TalvoZoHSResult = lDialResult.TalvoZoHSResult;
            this._Res.error = lDialResult.error;
            // The updated _Res, not the engine's object, is what the callback and VerboseDialError
            // then receive.
            this.SignalOnlineStateChanged(eOnlineState, DialError, this._Res);
        }

        /// <summary>
        /// callback helper to signal new dial state (dialing, connected, ..)
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="eDialState"></param>
        void IEngineCallback.SignalDialStateChanged(DialerEngineType Type, DialState eDialState)
        {
            // The engine type is not used; the state is recorded and forwarded with its progress
            // text.
            this.SignalDialStateChanged(eDialState);
        }

        /// <summary>
        /// callback helper to signal new subentry state of EzConnect
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="eSubentryState"></param>
        void IEngineCallback.SignalSubentryStateChanged(DialerEngineType Type, SubEntryState eSubentryState)
        {
            // Forwarded without being stored.
            this.SignalSubentryStateChanged(eSubentryState);
        }

        /// <summary>
        /// callback helper to reset COM-Dialer error value, used before call RasDial32 or Navigate
        /// </summary>
        /// <param name="Type"></param>
        void IEngineCallback.ResetDialCOMError(DialerEngineType Type)
        {
            // Clears the stored last error and HResult; the dial error stored by SetDialCOMError
            // stays as it is.
            this.ResetDialCOMError();
        }

        /// <summary>
        /// callback to set the error
        /// </summary>
        /// <param name="error">
        /// errorcode to save as lastError
        /// </param>   
        /// <param name="Type"></param>
        void IEngineCallback.SetDialCOMError(DialerEngineType Type, DialError error)
        {
            // Stores the error in the dialer only; nothing is signalled to the callback.
            this.SetDialCOMError(error);
        }

        /// <summary>
        /// callback to signal any message, IDS_Progress_Token muss be in MenuRessource"IDS_PRGS_DIALSTATE_"
        /// </summary>
        /// <param name="IDS_Progress_Token"></param>
        /// <param name="Type"></param>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        /// <param name="str3"></param>
        void IEngineCallback.SignalProgressText(DialerEngineType Type, string IDS_Progress_Token, string str1, string str2, string str3)
        {
            // Up to three arguments fill the placeholders of the token's text; if the token is
            // missing, the token name and the arguments are shown separated by spaces.
            this.SignalProgressText(IDS_Progress_Token, str1, str2, str3);
        }

        #endregion

        #region protected for dervied clases

        /// <summary>
        /// critical section for subdialer progress technique 
        /// </summary>
        private object _lock_Protocol = new object();

        /// <summary>
        /// token dictionary for message text and error handling (XML configuration file messages.xml
        /// </summary>
        private Dictionary<string, string> tokendictionary = new Dictionary<string, string>();

        /// <summary>
        /// lock for reading the token dictionary
        /// </summary>
        private object _tkDict = new object();

        /// <summary>
        /// dictionary
        /// </summary>
        private Dictionary<string, string> Tokens
        {
            // Double-checked loading: the flag is tested once without the lock for the common case
            // and again inside it, so callers racing on the first access read the configuration
            // only once.
            get
            {
                // first time
                if (this.initialized)
                {
                    return this.tokendictionary;
                }

                // critical section for one time getting token dictionary
                lock (this._tkDict)
                {
                    // 2nd time , OR synchronisation connection OR no configuration changes
                    if (this.initialized)
                    {
                        return this.tokendictionary;
                    }

                    try
                    {
                        // The flag is set before reading, so a read that throws or finds no
                        // document is not repeated on each access; only the miss path in
                        // ExpandToken clears it again.
                        this.initialized = true;

                        // When the configuration returns no document or no root element, the
                        // previous dictionary, empty or from an earlier load, is kept.
                        XmlDocument doc = ELBERENCoreStorage.GetConfiguration("messages");

                        if (doc != null && doc.DocumentElement != null)
                        {
                            // A new dictionary replaces the old one, so a reload also drops
                            // entries that are no longer in the configuration.
                            this.tokendictionary = new Dictionary<string, string>();

                            string id;
                            string value;

                            // Only direct "entry" children of the root are read, and each needs
                            // non-empty ID and value attributes. Keys are lowercased to match
                            // ExpandToken, and a repeated ID keeps the later value.
                            foreach (XmlElement node in doc.DocumentElement.SelectNodes("entry"))
                            {
                                id = node.GetAttribute("ID");
                                value = node.GetAttribute("value");

                                if (!string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(value))
                                {
                                    this.tokendictionary[id.ToLower()] = value;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // After an exception in the loop the new dictionary stays as far as it was
                        // filled, and the flag stays set.
                        this.Debugout("Fehler beim Lesen des Wörterbuchs." + ex.Message);
                    }
                }

                return this.tokendictionary;
            }
        }

        /// <summary>
        /// helper to signal progress message
        /// </summary>
        /// <param name="lIDS_Status"></param>
        /// <param name="lIDS_Progress"></param>
        /// <param name="args"></param>
        private void SignalProgStatus(string lIDS_Status, string lIDS_Progress, string args)
        {
            // Sets both lines: the status text without arguments and the progress text with args
            // as its only format argument, for example IDS_PRGS_DIALFOR with the profile name.
            // Both are stored so later progress-only signals can send the same status line again.
            this._StatusMsg = this.ExpandToken(lIDS_Status);
            this._ProgressMsg = this.ExpandToken(lIDS_Progress, args);

            this.SignalOnProgressMsg(this._StatusMsg, this._ProgressMsg);
        }

        /// <summary>
        /// helper to signal OnProgressMessage events add in system protocol
        /// </summary>
        /// <param name="StatusMsg"></param>
        /// <param name="ProgressMsg"></param>
        private void SignalOnProgressMsg(string StatusMsg, string ProgressMsg)
        {
            // Each progress pair is also logged as a "Progress" protocol entry before the callback
            // sees it; the entry is skipped while no protocol document exists.
            this.CreateProtocolElement(this._type, "Progress", StatusMsg + " : " + ProgressMsg);

            if (this._callback != null)
            {
                this._callback.OnProgressMsg(StatusMsg, ProgressMsg);
            }
        }

        /// <summary>
        /// helper to signal OnProgressMessage event
        /// </summary>
        /// <param name="lIDS_Progress"></param>
        /// <param name="args"></param>
        private void SignalProgressText(string lIDS_Progress, params string[] args)
        {
            // Only the progress line changes; the status line last set by SignalProgStatus or
            // SendProgressMsg is sent again unchanged.
            this._ProgressMsg = this.ExpandToken(lIDS_Progress, args);

            this.SignalOnProgressMsg(this._StatusMsg, this._ProgressMsg);
        }

        /// <summary>
        /// helper to signal OnProgressMessage event
        /// </summary>
        /// <param name="pszProgressMsg"></param>
        private void SignalProgressText(string pszProgressMsg)
        {
            // Takes text the engine has already produced, so no token lookup happens.
            this._ProgressMsg = pszProgressMsg;

            this.SignalOnProgressMsg(this._StatusMsg, this._ProgressMsg);
        }

        /// <summary>
        /// helper to signal OnlineStateChanged event
        /// </summary>
        /// <param name="eOnlineState"></param>
        /// <param name="lDialError"></param>
        /// <param name="lConnError"></param>
        private void SignalOnlineStateChanged(OnlineState eOnlineState, DialError lDialError, DialResult lConnError)
        {
            // Set only for OFFLINE, ONLINE, CONNECTING and DISCONNECTING; any other state is
            // recorded and logged but does not reach the callback.
            bool bSignalOK = false;
            string sError = string.Empty;
            string sHint = string.Empty;
            long lRxx = 0;

            Debugout(string.Format(">>IF: SignalOnlineStateChanged eOnlineState: {0} e:{1}, {2}", eOnlineState.ToString(), lDialError.ToString(), lConnError.ToString()));

            // Stored as the last connection result; VerboseDialErrorSub shows it in its debug
            // output.
            this.m_lLastConnectionError = lConnError;

            switch (eOnlineState)
            {
                // OFFLINE and ONLINE also update the last dial state, while CONNECTING and
                // DISCONNECTING are forwarded without changing it.
                case OnlineState.OFFLINE:
                    bSignalOK = true;
                    this.m_eLastDialState = DialState.OFFLINE;

                    // create a formular error element for the dial protocol
                    lock (this._lock_Protocol)
                    {
                        // The error block is built only for a real error, only when a protocol
                        // document exists and only when VerboseDialError resolved its texts;
                        // otherwise OFFLINE is still forwarded without protocol details. The lock
                        // keeps these appends from mixing with other protocol writes.
                        if (lDialError != DialError.S_OK && this._Protocol != null && ((IDialer)this).VerboseDialError(lDialError, this._Param, lConnError, out sError, out sHint, out lRxx))
                        {
                            // The "Fehlermeldung" wrapper records the dialer type and local time
                            // and is added under the current attempt node set by
                            // StartNewProtokolNode.
                            XmlElement element = this._Protocol.CreateElement("Fehlermeldung");
                            if (element != null)
                            {
                                element.SetAttribute("Type", this._type.ToString());
                                element.SetAttribute("Time", DateTime.Now.ToLongTimeString());
                                this._ProtocolElement.AppendChild(element);
                            }
                            else
                            {
                                element = this._ProtocolElement;
                            }

                            // Description and hint become child elements of the wrapper, in the
                            // order description, hint, number.
                            XmlElement elm = this._Protocol.CreateElement("Fehlerbeschreibung");
                            if (elm != null)
                            {
                                elm.InnerText = sError;
                                element.AppendChild(elm);
                            }

                            elm = this._Protocol.CreateElement("Fehlerhinweise");
                            if (elm != null)
                            {
                                elm.InnerText = sHint;
                                element.AppendChild(elm);
                            }

                            elm = this._Protocol.CreateElement("Fehlernummer");
                            if (elm != null)
                            {
                                // The number gets an "R" prefix; for example, a number of 12 is
                                // stored as "R12", and an error without an attribute text gives
                                // "R0".
                                elm.InnerText = "R" + lRxx.ToString();
                                element.AppendChild(elm);
                            }
                        }
                    }

                    break;
                case OnlineState.ONLINE:
                    bSignalOK = true;
                    this.m_eLastDialState = DialState.ONLINE;
                    break;
                case OnlineState.CONNECTING:
                    bSignalOK = true;
                    break;
                case OnlineState.DISCONNECTING:
                    bSignalOK = true;
                    break;
                default:
                    break;
            }

            if (this._callback != null)
            {
                if (bSignalOK)
                {
                    Debugout(string.Format("IF:>>dialcb: OnOnlineStateChanged eOnlineState: {0} e:{1}, {2}", eOnlineState.ToString(), lDialError.ToString(), lConnError.ToString()));

                    try
                    {
                        // The callback receives the dialer's own _Res rather than lConnError;
                        // after an engine callback, _Res has just been filled from the engine's
                        // result. A throwing callback is traced and swallowed so that signalling
                        // can go on.
                        this._callback.OnOnlineStateChanged(eOnlineState, lDialError, this._Res);
                    }
                    catch (Exception ex)
                    {
                        this.TraceUnexpectedException(ex, "callback.OnOnlineStateChange");
                    }

                    Debugout(string.Format("IF:<<dialcb: OnOnlineStateChanged"));
                }
            }

            Debugout("<<IF: SignalOnlineStateChanged bSignalOK: " + bSignalOK.ToString());
        }

        /// <summary>
        /// helper to signal any DialStateChanged event
        /// </summary>
        /// <param name="eDialState"></param>
        private void SignalDialStateChanged(DialState eDialState)
        {
            bool bSignalOK = false;

            Debugout(string.Format(">>IF: SignalDialStateChanged eDialState: {0}. old({1})", eDialState.ToString(), this.m_eLastDialState.ToString()));

            bSignalOK = true;
            // The last dial state is recorded even when no callback is set.
            this.m_eLastDialState = eDialState;

            if (this._callback != null)
            {
                if (bSignalOK)
                {
                    // The matching progress text goes out before OnDialStateChanged, so the
                    // callback gets the new text before the state itself; states without a text
                    // send nothing here.
                    this.SendProgressMsg(eDialState);

                    Debugout(string.Format("IF:>>dialcb: SignalDialStateChanged eDialState: {0}. old({1})", eDialState.ToString(), this.m_eLastDialState.ToString()));

                    try
                    {
                        // A throwing callback is traced and swallowed, so the engine reporting the
                        // state is not interrupted.
                        this._callback.OnDialStateChanged(eDialState);
                    }
                    catch (Exception ex)
                    {
                        this.TraceUnexpectedException(ex, "callback.OnDialStateChanged");
                    }

                    Debugout("IF:<<dialcb: OnDialStateChanged");
                }
            }
        }

        /// <summary>
        /// helper to signal SubentryStateChanged events
        /// </summary>
        /// <param name="eSubentryState"></param>
        private void SignalSubentryStateChanged(SubEntryState eSubentryState)
        {
            Debugout(string.Format(">>IF: SignalSubentryStateChanged eSubentryState: {0}", eSubentryState.ToString()));

            if (this._callback != null)
            {
                Debugout(string.Format("IF:>>dialcb: OnSubentryStateChanged eSubentryState: {0}", eSubentryState.ToString()));

                try
                {
                    // Subentry states are only forwarded; nothing is stored, and a throwing
                    // callback is traced and swallowed.
                    this._callback.OnSubentryStateChanged(eSubentryState);
                }
                catch (Exception ex)
                {
                    this.TraceUnexpectedException(ex, "callback.OnSubentryStateChanged");
                }
                Debugout("IF:<<dialcb: OnSubentryStateChanged");
            }
        }

        /// <summary>
        /// @node return only relevant progress message
        /// </summary>
        /// <param name="eDialState"></param>
        private void SendProgressMsg(DialState eDialState)
        {
            // Maps a dial state to its progress token. PPP_START and WLANAUTH_START also set the
            // status line to IDS_STAT_DIAL; the other listed states keep the previous status line.
            switch (eDialState)
            {
                case DialState.OFFLINE:
                    this._ProgressMsg = this.ExpandToken("IDS_PROG_DIALSTATE_OFFLINE");
                    break;
                case DialState.PPP_START:
                    this._StatusMsg = this.ExpandToken("IDS_STAT_DIAL");
                    this._ProgressMsg = this.ExpandToken("IDS_PRGS_DIALSTATE_PPP_START");
                    break;
                case DialState.PPP_AUTHNAK:
                    this._ProgressMsg = this.ExpandToken("IDS_PROG_DIALSTATE_PPP_AUTHNAK");
                    break;
                case DialState.DNS_ADDR_AVAIL:
                    this._ProgressMsg = this.ExpandToken("IDS_PROG_DIALSTATE_DNS_ADDR_AVAIL");
                    break;
                case DialState.ONLINE:
                    this._ProgressMsg = this.ExpandToken("IDS_PROG_DIALSTATE_ONLINE");
                    break;
                case DialState.WLANAUTH_START:
                    this._StatusMsg = this.ExpandToken("IDS_STAT_DIAL");
                    this._ProgressMsg = this.ExpandToken("IDS_PRGS_DIALSTATE_WLANAUTH_START");
                    break;
                case DialState.WLANAUTH_OK:
                    this._ProgressMsg = this.ExpandToken("IDS_PRGS_DIALSTATE_WLANAUTH_OK");
                    break;
                case DialState.WLANAUTH_NAVIGATE:
                    this._ProgressMsg = this.ExpandToken("IDS_PRGS_DIALSTATE_WLANAUTH_NAVIGATE");
                    break;
                case DialState.WLANAUTH_AUTHNAK:
                    this._ProgressMsg = this.ExpandToken("IDS_PRGS_DIALSTATE_WLANAUTH_AUTHNAK");
                    break;
                case DialState.UNDEF:
                case DialState.PPP_OK:
                case DialState.IP_ADDR_AVAIL:
                case DialState.MAX:
                default:
                    // States without a text, and any value not listed, return before signalling,
                    // so no protocol entry or callback message is made.
                    return;
            }

            // Every listed state ends here and sends the stored status line with the new progress
            // line.
            this.SignalOnProgressMsg(this._StatusMsg, this._ProgressMsg);
        }

        /// <summary>
        /// helper to set the LastDialerError in COM Error format
        /// </summary>
        /// <param name="lDialerError"></param>
        private void SetDialCOMError(DialError lDialerError)
        {
            // Only records the error; nothing is signalled and the value is not cleared by
            // ResetDialCOMError.
            this.m_lLastDialHRes = lDialerError;
        }

        /// <summary>
        /// helper to reset the LastDialerError to 0
        /// </summary>
        private void ResetDialCOMError()
        {
            this.m_lLastError = 0;
            this.m_lLastHResult = 0;
        }

        /// <summary>
        /// creates a new subnode in Protokoll
        /// </summary>
        /// <param name="param"></param>
        /// <param name="nodeName"></param>
        /// <param name="title"></param>
        /// <returns>
        /// Instance of Progokoll if successul to open a protocol file
        /// </returns>
        private Protokoll StartNewProtokolNode(DialParameter param, string nodeName, string title)
        {
            // Returns a Protokoll only for the file-backed case. With a caller document, or after
            // a path error, it returns null, and PreCheckDialParam stores that null in
            // _dialprotocol.
            Protokoll prot = null;

            bool bnew = false;

            string fileName = param.DialProtocolFileName;

            lock (this._lock_Protocol)
            {
                // A document passed in the parameters wins and is used as it is. No file is opened
                // and bnew stays false, so no root element is created for it.
                if (param.Document != null)
                {
                    // use given document
                    this._Protocol = param.Document;
                }
                else
                {
                    if (string.IsNullOrEmpty(param.DialProtocolFileName))
                    {
                        // Without a configured file name the protocol goes to
                        // Netzmanager/Verbindungsprotokolle.xml under the common application data
                        // folder.
                        fileName = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "/Netzmanager/Verbindungsprotokolle.xml";
                    }

                    FileInfo fileInfo = null;

                    try
                    {
                        // Only the path is checked here; each listed exception is logged and
                        // leaves fileInfo null, which selects an in-memory document below.
                        fileInfo = new FileInfo(fileName);
                    }
                    catch (ArgumentNullException ex)
                    {
                        Debugout("StartNewProtokolNode( " + fileName + " ), argument null Exception: " + ex.Message);
                    }
                    catch (System.Security.SecurityException ex)
                    {
                        Debugout("StartNewProtokolNode( " + fileName + " ), Access permission wrong Exception: " + ex.Message);
                    }
                    catch (ArgumentException ex)
                    {
                        Debugout("StartNewProtokolNode( " + fileName + " ), argument invalid Exception: " + ex.Message);
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        Debugout("StartNewProtokolNode( " + fileName + " ), access denied Exception: " + ex.Message);
                    }
                    catch (PathTooLongException ex)
                    {
                        Debugout("StartNewProtokolNode( " + fileName + " ), path too long Exception: " + ex.Message);
                    }
                    catch (NotSupportedException ex)
                    {
                        Debugout("StartNewProtokolNode( " + fileName + " ), unsupported name of file Exception: " + ex.Message);
                    }

                    if (fileInfo != null)
                    {
                        // The return value and the field both receive the new Protokoll, built
                        // with the file and the root name "Verbindungsprotokolle".
                        prot = this._dialprotocol = new Protokoll(fileInfo, "Verbindungsprotokolle");

                        if (this._dialprotocol != null)
                        {
                            // The protocol's document becomes the shared _Protocol that all later
                            // entries are written to.
                            this._Protocol = this._dialprotocol.Document;
                        }
                        else
                        {
                            this._Protocol = new XmlDocument();
                            bnew = true;
                        }
                    }
                    else
                    {
                        // A path error still leaves a working in-memory document for this attempt;
                        // it is not saved, since no Protokoll exists for it.
                        this._Protocol = new XmlDocument();
                        bnew = true;
                    }
                }

                // A node is added only under a "Verbindungsprotokolle" root. A new empty document
                // receives that root here first.
                XmlNode rootelement = this._Protocol.SelectSingleNode("Verbindungsprotokolle");
                // An existing document without this root that was not newly created gets no node,
                // and _ProtocolElement keeps pointing at a previous attempt's node, if there was
                // one.
                if (rootelement == null && bnew)
                {
                    rootelement = this._Protocol.AppendChild(this._Protocol.CreateElement("Verbindungsprotokolle"));
                }
                if (rootelement != null)
                {
                    XmlElement element = this._Protocol.CreateElement(nodeName);
                    if (element != null)
                    {
                        rootelement.AppendChild(element);
                        // The new node is where each entry of this attempt is appended, until the
                        // next PreCheckDialParam replaces it.
                        this._ProtocolElement = element;

                        if (bnew)
                        {
                            // Only a newly created document gets an XML declaration, inserted
                            // before the root element and naming the UTF-8 encoding.
                            XmlDeclaration xmldecl = this._Protocol.CreateXmlDeclaration("1.0", Encoding.UTF8.BodyName, null);
                            this._Protocol.InsertBefore(xmldecl, this._Protocol.DocumentElement);
                        }
                    }

                    element = this._Protocol.CreateElement("Titel");
                    if (element != null)
                    {
                        // The title, for example "Ras-Profil: Home, Nutzer: user1", becomes the
                        // first child of the attempt node.
                        element.InnerText = title;
                        this._ProtocolElement.AppendChild(element);
                    }
                }
            }

            return prot;
        }

        /// <summary>
        /// create element in Protokoll
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="Titel"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        private bool CreateProtocolElement(DialerEngineType Type, string Titel, string Value)
        {
            bool bRet = false;

            lock (this._lock_Protocol)
            {
                // Entries are dropped without notice until a protocol document exists, that is
                // before the first PreCheckDialParam.
                if (this._Protocol != null)
                {
                    // The title becomes the element name with spaces turned into underscores, for
                    // example "Start Dial" becomes <Start_Dial>; otherwise it must be a valid XML
                    // name, or CreateElement throws.
                    XmlElement node = this._Protocol.CreateElement(Titel.Replace(' ', '_'));

                    if (node != null)
                    {
                        // Each entry carries its local time as an attribute and the value as text,
                        // and is appended under the current attempt node.
                        node.SetAttribute("Time", DateTime.Now.ToLongTimeString());

                        node.InnerText = Value;
                        this._ProtocolElement.AppendChild(node);
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// build DialError reason string
        /// should be used RAS 32 API ERROR_PROT_RESTRICTION something similar
        /// </summary>
        /// <param name="DialError"></param>
        /// <param name="param"></param>
        /// <param name="dialres"></param>
        /// <param name="TextDesc"></param>
        /// <param name="TextHint"></param>
        /// <param name="RxxNumber"></param>
        /// <returns></returns>
        bool IDialer.VerboseDialError(DialError DialError, DialParameter param, DialResult dialres, out string TextDesc, out string TextHint, out long RxxNumber)
        {
            // Gives the same texts and number as VerboseDialErrorEx; the error type and action
            // flags are computed but not returned.
            ErrorType eErrType = ErrorType.NONE;

            ErrorActionFlags eErrActionBitFlags = ErrorActionFlags.NONE;
            
            // Passes 0 for the RAS error and for the last connection error, along with the current
            // engine, which is null after Stop and then skips the engine-specific refinements.
            return this.VerboseDialErrorSub(DialError, out TextDesc, out TextHint, out RxxNumber, param, dialres, 0, this._DialENgine, 0, out eErrType, out eErrActionBitFlags);
        }

        /// <summary>
        /// build DialError reason string
        /// should be used RAS 32 API ERROR_PROT_RESTRICTION something similar
        /// </summary>
        /// <param name="DialError"></param>
        /// <param name="param"></param>
        /// <param name="dialres"></param>
        /// <param name="TextDesc"></param>
        /// <param name="TextHint"></param>
        /// <param name="RxxNumber"></param>
        /// <param name="eErrType"></param>
        /// <param name="eErrActionBitFlags"></param>
        /// <returns></returns>
        bool IDialer.VerboseDialErrorEx(DialError DialError, DialParameter param, DialResult dialres, out string TextDesc, out string TextHint, out long RxxNumber, out ErrorType eErrType, out ErrorActionFlags eErrActionBitFlags)
        {
            // Also returns the error type and action flags parsed from the error's attribute text.
            return this.VerboseDialErrorSub(DialError, out TextDesc, out TextHint, out RxxNumber, param, dialres, 0, this._DialENgine, 0, out eErrType, out eErrActionBitFlags);
        }

        /// <summary>
        /// build DialError reason string
        /// should be used RAS 32 API ERROR_PROT_RESTRICTION something similar
        /// </summary>
        /// <param name="DialError"></param>
        /// <param name="param"></param>
        /// <param name="dialres"></param>
        /// <param name="TextDesc"></param>
        /// <param name="TextHint"></param>
        /// <param name="RxxNumber"></param>
        /// <param name="lRASError"></param>
        /// <param name="eErrType"></param>
        /// <param name="eErrActionBitFlags"></param>
        /// <returns></returns>
        private bool VerboseDialErrorSub(DialError DialError, out string TextDesc, out string TextHint, out long RxxNumber, DialParameter param, DialResult dialres, long lRASError, IDialerEngine DialENgine, long m_lLastConnectionError, out ErrorType eErrType, out ErrorActionFlags eErrActionBitFlags)
        {
            // The outputs are reset first, so a failure anywhere before the end returns false with
            // empty texts and number 0.
            TextDesc = string.Empty;
            TextHint = string.Empty;
            RxxNumber = 0;
            eErrType = ErrorType.NONE;
            eErrActionBitFlags = ErrorActionFlags.NONE;

            bool bRet = false;

            try
            {
                Debugout(string.Format(">>VerboseDialErrorsub({0},,, r:{1})", DialError.ToString(), lRASError.ToString()));

                string sTextDesc = string.Empty;
                string sTextHint = string.Empty;
                string uiAttrRCId = string.Empty;

                // Each known error picks three tokens from the messages dictionary: _DESC for the
                // description, _HINT for the advice, and _ATTR for a comma-separated
                // "number,type,flags" attribute parsed at the end.
                switch (DialError)
                {
                    case MCommon.Dialer.DialError.IFT_E_PARAMERROR:
                        sTextDesc = this.ExpandToken("IFT_E_PARAMERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_PARAMERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_PARAMERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_OFFLINE:
                        sTextDesc = this.ExpandToken("IFT_E_OFFLINE_DESC");
                        sTextHint = this.ExpandToken("IFT_E_OFFLINE_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_OFFLINE_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_BREAKREQUEST:
                        sTextDesc = this.ExpandToken("IFT_E_BREAKREQUEST_DESC");
                        sTextHint = this.ExpandToken("IFT_E_BREAKREQUEST_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_BREAKREQUEST_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNACCTERROR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNACCTERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNACCTERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNACCTERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNAUTHFAILS:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNAUTHFAILS_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNAUTHFAILS_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNAUTHFAILS_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNPPPLOOPBACK:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNPPPLOOPBACK_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNPPPLOOPBACK_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNPPPLOOPBACK_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNPPPNOIPADDR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNPPPNOIPADDR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNPPPNOIPADDR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNPPPNOIPADDR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNPPPTIMEOUT:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNPPPTIMEOUT_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNPPPTIMEOUT_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNPPPTIMEOUT_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNPPPNORESP:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNPPPNORESP_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNPPPNORESP_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNPPPNORESP_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNPPPREMTERM:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNPPPREMTERM_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNPPPREMTERM_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNPPPREMTERM_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNPPPNOCONVERG:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNPPPNOCONVERG_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNPPPNOCONVERG_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNPPPNOCONVERG_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNPPPREMERROR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNPPPREMERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNPPPREMERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNPPPREMERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNPPPINVALPAK:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNPPPINVALPAK_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNPPPINVALPAK_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNPPPINVALPAK_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNPPPPROTNOCONF:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNPPPPROTNOCONF_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNPPPPROTNOCONF_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNPPPPROTNOCONF_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNALREADDISCONN:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNALREADDISCONN_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNALREADDISCONN_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNALREADDISCONN_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNDEVSCRIPTERR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNDEVSCRIPTERR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNDEVSCRIPTERR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNDEVSCRIPTERR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNNOTNORMAL:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNNOTNORMAL_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNNOTNORMAL_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNNOTNORMAL_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNPBKINCONSIST:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNPBKINCONSIST_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNPBKINCONSIST_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNPBKINCONSIST_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNNWCONFWRONG:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNNWCONFWRONG_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNNWCONFWRONG_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNNWCONFWRONG_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNPBKERROR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNPBKERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNPBKERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNPBKERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNCONFFILEINVALID:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNCONFFILEINVALID_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNCONFFILEINVALID_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNCONFFILEINVALID_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNUSERBREAK:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNUSERBREAK_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNUSERBREAK_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNUSERBREAK_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNCONFIGINVAL:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNCONFIGINVAL_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNCONFIGINVAL_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNCONFIGINVAL_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNHWCONFINCONSIST:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNHWCONFINCONSIST_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNHWCONFINCONSIST_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNHWCONFINCONSIST_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNPORTDISCONN:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNPORTDISCONN_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNPORTDISCONN_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNPORTDISCONN_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNCONNDROPPED:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNCONNDROPPED_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNCONNDROPPED_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNCONNDROPPED_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNREMOTEDISCONN:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNREMOTEDISCONN_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNREMOTEDISCONN_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNREMOTEDISCONN_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNHWERROR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNHWERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNHWERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNHWERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNMEMERROR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNMEMERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNMEMERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNMEMERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNPORTINUSE:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNPORTINUSE_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNPORTINUSE_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNPORTINUSE_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNTCPCONFERROR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNTCPCONFERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNTCPCONFERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNTCPCONFERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNTCPINSTALL:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNTCPINSTALL_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNTCPINSTALL_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNTCPINSTALL_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNREMSYSERROR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNREMSYSERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNREMSYSERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNREMSYSERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNISDNNOLINEACTIV:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNISDNNOLINEACTIV_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNISDNNOLINEACTIV_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNISDNNOLINEACTIV_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNISDNNOLINEFREE:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNISDNNOLINEFREE_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNISDNNOLINEFREE_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNISDNNOLINEFREE_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNDEVICEERROR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNDEVICEERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNDEVICEERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNDEVICEERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNMODEMBPSERROR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNMODEMBPSERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNMODEMBPSERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNMODEMBPSERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNSERIALOVERRUN:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNSERIALOVERRUN_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNSERIALOVERRUN_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNSERIALOVERRUN_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNTOOMANYLINEERR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNTOOMANYLINEERR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNTOOMANYLINEERR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNTOOMANYLINEERR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNMDMBUSY:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNMDMBUSY_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNMDMBUSY_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNMDMBUSY_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNMDMVOCANSW:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNMDMVOCANSW_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNMDMVOCANSW_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNMDMVOCANSW_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNMDMNOANSWER:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNMDMNOANSWER_DESC");

                        // A no-answer on a PPPoE device gets the ADSL hint instead of the modem
                        // hint; the device ID comes from the passed result.
                        if (RasHelper.RasIsPppoeType(dialres.DeviceID))
                        {
                            sTextHint = this.ExpandToken("IFT_E_MSDUNMDMNOANSWER_ADSL_HINT");
                        }
                        else
                        {
                            sTextHint = this.ExpandToken("IFT_E_MSDUNMDMNOANSWER_HINT");
                        }

                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNMDMNOANSWER_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNMDMNOCARRIER:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNMDMNOCARRIER_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNMDMNOCARRIER_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNMDMNOCARRIER_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNMDMNODIALTONE:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNMDMNODIALTONE_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNMDMNODIALTONE_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNMDMNODIALTONE_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNMISSINGPARAM:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNMISSINGPARAM_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNMISSINGPARAM_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNMISSINGPARAM_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNALREADYDIALING:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNALREADYDIALING_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNALREADYDIALING_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNALREADYDIALING_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNSHARING_ERROR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNSHARING_ERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNSHARING_ERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNSHARING_ERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNSECURITY_ERROR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNSECURITY_ERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNSECURITY_ERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNSECURITY_ERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNLOGON_ERROR:
                        sTextDesc = this.ExpandToken("IFT_E_MSDUNLOGON_ERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_MSDUNLOGON_ERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_MSDUNLOGON_ERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WLANAUTHFAILS:
                        sTextDesc = this.ExpandToken("IFT_E_WLANAUTHFAILS_DESC");
                        sTextHint = this.ExpandToken("IFT_E_WLANAUTHFAILS_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_WLANAUTHFAILS_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WLANNOTNORMAL:
                        sTextDesc = this.ExpandToken("IFT_E_WLANNOTNORMAL_DESC");
                        sTextHint = this.ExpandToken("IFT_E_WLANNOTNORMAL_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_WLANNOTNORMAL_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WLANMEMERROR:
                        sTextDesc = this.ExpandToken("IFT_E_WLANMEMERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_WLANMEMERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_WLANMEMERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WLANUNSPECERR:
                        sTextDesc = this.ExpandToken("IFT_E_WLANUNSPECERR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_WLANUNSPECERR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_WLANUNSPECERR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WLANUSERBREAK:
                        sTextDesc = this.ExpandToken("IFT_E_WLANUSERBREAK_DESC");
                        sTextHint = this.ExpandToken("IFT_E_WLANUSERBREAK_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_WLANUSERBREAK_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WLANTIMEOUT:
                        sTextDesc = this.ExpandToken("IFT_E_WLANTIMEOUT_DESC");
                        sTextHint = this.ExpandToken("IFT_E_WLANTIMEOUT_HINT");
                        // The timeout hint is extended with the association failure addition text,
                        // which OverrideWLanApiErrorVerbose also appends for association failures.
                        string sAddition = this.ExpandToken("ASSOCIATION_FAILURE_ADDITION");
                        sTextHint += sAddition;
                        uiAttrRCId = this.ExpandToken("IFT_E_WLANTIMEOUT_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_NOIPADDR:
                        sTextDesc = this.ExpandToken("IFT_E_NOIPADDR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_NOIPADDR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_NOIPADDR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_IEOFFLINESTATE:
                        sTextDesc = this.ExpandToken("IFT_E_IEOFFLINESTATE_DESC");
                        sTextHint = this.ExpandToken("IFT_E_IEOFFLINESTATE_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_IEOFFLINESTATE_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_PARSING:
                        sTextDesc = this.ExpandToken("IFT_E_PARSING_DESC");
                        sTextHint = this.ExpandToken("IFT_E_PARSING_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_PARSING_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WPAX_INCOMPATIBLE_SETTINGS:
                        sTextDesc = this.ExpandToken("IFT_E_R352_DESC");
                        sTextHint = this.ExpandToken("IFT_E_R352_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_R352_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WPAX_AUTHTIMEOUT:
                        sTextDesc = this.ExpandToken("IFT_E_R353_DESC");
                        sTextHint = this.ExpandToken("IFT_E_R353_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_R353_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_LOGINDATAMISSING:
                        sTextDesc = this.ExpandToken("IFT_E_LOGINDATAMISSING_DESC");
                        sTextHint = this.ExpandToken("IFT_E_LOGINDATAMISSING_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_LOGINDATAMISSING_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_TALVOZO_WRONGCREDENTIALS:
                        sTextDesc = this.ExpandToken("IFT_E_TALVOZO_WRONGCREDENTIALS_DESC");
                        sTextHint = this.ExpandToken("IFT_E_TALVOZO_WRONGCREDENTIALS_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_TALVOZO_WRONGCREDENTIALS_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_TALVOZO_ACCESSNOTGRANTED:
                        sTextDesc = this.ExpandToken("IFT_E_TALVOZO_ACCESSNOTGRANTED_DESC");
                        sTextHint = this.ExpandToken("IFT_E_TALVOZO_ACCESSNOTGRANTED_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_TALVOZO_ACCESSNOTGRANTED_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_TALVOZO_NOMOREACCOUNT:
                        sTextDesc = this.ExpandToken("IFT_E_TALVOZO_NOMOREACCOUNT_DESC");
                        sTextHint = this.ExpandToken("IFT_E_TALVOZO_NOMOREACCOUNT_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_TALVOZO_NOMOREACCOUNT_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_TALVOZO_SYSERROR:
                        sTextDesc = this.ExpandToken("IFT_E_TALVOZO_SYSERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_TALVOZO_SYSERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_TALVOZO_SYSERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_TALVOZO_OTHER:
                        sTextDesc = this.ExpandToken("IFT_E_TALVOZO_OTHER_DESC");
                        sTextHint = this.ExpandToken("IFT_E_TALVOZO_OTHER_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_TALVOZO_OTHER_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WLANDEVNOTEXIST:
                        sTextDesc = this.ExpandToken("IFT_E_WLANDEVNOTEXIST_DESC");
                        sTextHint = this.ExpandToken("IFT_E_WLANDEVNOTEXIST_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_WLANDEVNOTEXIST_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WLANPROVIDERNAVIGATE:
                        sTextDesc = this.ExpandToken("IFT_E_WLANPROVIDERNAVIGATE_DESC");
                        sTextHint = this.ExpandToken("IFT_E_WLANPROVIDERNAVIGATE_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_WLANPROVIDERNAVIGATE_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_PROVIDERHTTPSCERTEXPINVAL:
                        sTextDesc = this.ExpandToken("IFT_E_PROVIDERHTTPSCERTEXPINVAL_ERROR_DESC");
                        sTextHint = this.ExpandToken("IFT_E_PROVIDERHTTPSCERTEXPINVAL_ERROR_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_PROVIDERHTTPSCERTEXPINVAL_ERROR_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_NAVIGATE_NOTOK:
                        sTextDesc = this.ExpandToken("IFT_E_NAVIGATE_NOTOK_DESC");
                        sTextHint = this.ExpandToken("IFT_E_NAVIGATE_NOTOK_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_NAVIGATE_NOTOK_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_EXPECTEDREDIRECTIONMISSES:
                        sTextDesc = this.ExpandToken("IFT_E_EXPECTEDREDIRECTIONMISSES_DESC");
                        sTextHint = this.ExpandToken("IFT_E_EXPECTEDREDIRECTIONMISSES_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_EXPECTEDREDIRECTIONMISSES_ATTR");
                        break;
                    case MCommon.Dialer.DialError.IFT_E_DIAL_PROVSESSHANDLERIDNOTSUPP:
                        sTextDesc = this.ExpandToken("IFT_E_PROVSESSHANDLERIDNOTSUPP_DESC");
                        sTextHint = this.ExpandToken("IFT_E_PROVSESSHANDLERIDNOTSUPP_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_PROVSESSHANDLERIDNOTSUPP_ATTR");
                        break;
                    // WlanAPI Error
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WLANAPIERROR:
                        sTextDesc = this.ExpandToken("IFT_E_R387_DESC");
                        sTextHint = this.ExpandToken("IFT_E_R387_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_R387_ATTR");
                        break;
                    // TalvoZo next best Error
                    case MCommon.Dialer.DialError.IFT_E_DIAL_TALVOZONOTBESTROUTE:
                        sTextDesc = this.ExpandToken("IFT_E_R388_DESC");
                        sTextHint = this.ExpandToken("IFT_E_R388_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_R388_ATTR");
                        break;
                    // Profile not found from WLANAPI
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WLANPROFILENOTFOUND:
                        sTextDesc = this.ExpandToken("IFT_E_R389_DESC");
                        sTextHint = this.ExpandToken("IFT_E_R389_HINT");
                        uiAttrRCId = this.ExpandToken("IFT_E_R389_ATTR");
                        break;
                    // errors without own message texts
                    case MCommon.Dialer.DialError.IFT_E_WLANAPI_CONNECTIONATTEMPTFAIL:
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WLANPROFINVALID:
                    case MCommon.Dialer.DialError.IFT_E_DIAL_WBM_ALREADYASSOCIATED:
                    case MCommon.Dialer.DialError.IFT_E_DIAL_ALREADY_CONNECTED:
                    case MCommon.Dialer.DialError.IFT_E_WLANPROVIDER_UNCONFIGURED:
                    case MCommon.Dialer.DialError.IFT_E_WEBVIEW_REDIRECT_ERROR:
                    default:
                        // Errors without their own texts leave description, hint and attribute
                        // empty; the empty attribute yields number 0 with NONE for type and flags,
                        // and the method still returns true.
                        Debugout(string.Format("  VerboseDialErrorsub: unhandled ERROR value: {0}", DialError.ToString()));
                        break;
                }

                // DialError and DialResult
                if (MCommon.Dialer.DialError.IFT_E_DIAL_MSDUNAUTHFAILS != DialError)
                {
                    // IFT_E_DIAL_MSDUNAUTHFAILS keeps the texts chosen above on every engine. For
                    // the TalvoZo engine the errors below are refined; the first group keeps the
                    // generic texts unchanged.
                    if (DialENgine != null && DialENgine.DialerEngineType == DialerEngineType.TalvoZoHS)
                    {
                        switch (DialError)
                        {
                            case MCommon.Dialer.DialError.IFT_E_DIAL_WLANMEMERROR:
                            case MCommon.Dialer.DialError.IFT_E_DIAL_WLANPROFINVALID:
                            case MCommon.Dialer.DialError.IFT_E_DIAL_WLANPROFREADERR:
                            case MCommon.Dialer.DialError.IFT_E_DIAL_WEP_NOT_CONFIGURED:
                            case MCommon.Dialer.DialError.IFT_E_DIAL_WBM_ALREADYASSOCIATED:
                            case MCommon.Dialer.DialError.IFT_E_DIAL_LOGINDATAMISSING:
                                break;
                            case MCommon.Dialer.DialError.IFT_E_DIAL_TALVOZO_WRONGCREDENTIALS:
                            case MCommon.Dialer.DialError.IFT_E_DIAL_TALVOZO_ACCESSNOTGRANTED:
                            case MCommon.Dialer.DialError.IFT_E_DIAL_TALVOZO_NOMOREACCOUNT:
                            case MCommon.Dialer.DialError.IFT_E_DIAL_TALVOZO_SYSERROR:
                            case MCommon.Dialer.DialError.IFT_E_DIAL_TALVOZO_OTHER:
                                WebExceptionStatus dwTalvoZoError = WebExceptionStatus.Success;
                                string strTalvoZoError;

                                Debugout(string.Format("  VerboseDialErrorsub GetLastErrorExtInfo for: {0}, m_lLastConnectionError: {1} ", DialError.ToString(), this.m_lLastConnectionError.ToString()));

                                // The engine's extended error text replaces {0} in the
                                // description, for example "Login failed: {0}" with "timeout"
                                // gives "Login failed: timeout"; the WebExceptionStatus is only
                                // logged.
                                DialENgine.GetLastErrorExtInfo(out dwTalvoZoError, out strTalvoZoError);

                                Debugout(string.Format("  VerboseDialErrorsub GetLastErrorExtInfo dwTalvoZoError: {0}, strTalvoZoError: {1} ", dwTalvoZoError.ToString(), strTalvoZoError));

                                sTextDesc = string.Format(sTextDesc, strTalvoZoError);
                                break;
                            case MCommon.Dialer.DialError.IFT_E_DIAL_WLANUNSPECERR:
                                // The TalvoZo engine swaps in the _OPEN variant of the hint for
                                // this error and the two below, while the description stays as
                                // chosen above.
                                sTextHint = this.ExpandToken("IFT_E_WLANUNSPECERR_HINT_OPEN");
                                break;
                            case MCommon.Dialer.DialError.IFT_E_DIAL_WLANTIMEOUT:
                                sTextHint = this.ExpandToken("IFT_E_WLANTIMEOUT_HINT_OPEN");
                                break;
                            case MCommon.Dialer.DialError.IFT_E_DIAL_NOIPADDR:
                                sTextHint = this.ExpandToken("IFT_E_NOIPADDR_HINT_OPEN");
                                break;
                            case MCommon.Dialer.DialError.IFT_E_DIAL_WLANAPIERROR:
                                WebExceptionStatus dwRasWLanApiError = WebExceptionStatus.Success;
                                string strRasWLanApiError;

                                DialENgine.GetLastErrorExtInfo(out dwRasWLanApiError, out strRasWLanApiError);

                                // The reason code stored in _Res first adjusts the action flags,
                                // and for an association failure the hint; then the description is
                                // formatted with the extended text as {0} and the reason code as
                                // {1}.
                                this.OverrideWLanApiErrorVerbose(this._Res.WLanDialReason, ref sTextDesc, ref sTextHint, ref uiAttrRCId);

                                sTextDesc = string.Format(sTextDesc, strRasWLanApiError, this._Res.WLanDialReason);
                                break;
                            default:
                                break;
                        }
                    }
                    else if (DialENgine != null && DialENgine.DialerEngineType == DialerEngineType.WLanHS && MCommon.Dialer.DialError.IFT_E_DIAL_WLANAPIERROR == DialError)
                    {
                        // The WLAN hotspot engine refines only the WLAN API error, the same way as
                        // the TalvoZo branch.
                        WebExceptionStatus dwWLanApiError = WebExceptionStatus.Success;
                        string strWLanApiError;

                        DialENgine.GetLastErrorExtInfo(out dwWLanApiError, out strWLanApiError);

                        this.OverrideWLanApiErrorVerbose(this._Res.WLanDialReason, ref sTextDesc, ref sTextHint, ref uiAttrRCId);

                        string description = string.Format(sTextDesc, strWLanApiError, this._Res.WLanDialReason);

                        sTextDesc = description;
                    }
                }

                // The attribute is parsed last, after any override changed its flags. If an _ATTR
                // entry is missing, ExpandToken returns the token name, which cannot be parsed as
                // a number, so the exception is caught below and the method returns false.
                RxxNumber = this.ExtractAttributeRC(uiAttrRCId, out eErrType, out eErrActionBitFlags);
                TextDesc = sTextDesc;
                TextHint = sTextHint;

                bRet = true;

                Debugout(string.Format("  VerboseDialErrorsub: {0}, {1}, {2}", sTextDesc, sTextHint, uiAttrRCId));
            }
            catch (Exception)
            {
            }

            Debugout("<<VerboseDialErrorsub: %s" + (bRet ? "OK" : "FALSE"));

            return bRet;
        }

        /// <summary>
        /// parse error attribute and extract errortyp and ErrorActionflags restore in given values
        /// </summary>
        /// <param name="uiAttrRCId"></param>
        /// <param name="eErrType"></param>
        /// <param name="eErrActionBitFlags"></param>
        /// <returns></returns>
        private long ExtractAttributeRC(string uiAttrRCId, out ErrorType eErrType, out ErrorActionFlags eErrActionBitFlags)
        {
            // Parses an attribute "number,type,flags" as BuildAttributeRC writes it; for example
            // "12,1,4" gives 12, the ErrorType with value 1 and the ErrorActionFlags with value 4.
            // An empty attribute gives 0 with NONE for both.
            long uiRCId = 0;

            eErrType = ErrorType.NONE;
            eErrActionBitFlags = ErrorActionFlags.NONE;

            if (!string.IsNullOrEmpty(uiAttrRCId))
            {
                string[] args = uiAttrRCId.Split(new char[] { ',' });
                if (args != null)
                {
                    // Each field is first converted to UInt32, so a non-numeric or negative field
                    // throws FormatException or OverflowException before Enum.Parse, and fewer
                    // than three fields throw IndexOutOfRangeException; these end in the catch of
                    // VerboseDialErrorSub.
                    uiRCId = Convert.ToUInt32(args[0]);

                    uint uiValue = Convert.ToUInt32(args[1]);
                    eErrType = (ErrorType)Enum.Parse(typeof(ErrorType), args[1]);

                    uiValue = Convert.ToUInt32(args[2]);
                    eErrActionBitFlags = (ErrorActionFlags)Enum.Parse(typeof(ErrorActionFlags), args[2]);
                }
            }

            return uiRCId;
        }

        /// <summary>
        /// build attribute string for RxxId
        /// </summary>
        /// <param name="dwRxxNumber"></param>
        /// <param name="eErrType"></param>
        /// <param name="eErrActionBitFlags"></param>
        /// <returns></returns>
        private string BuildAttributeRC(long dwRxxNumber, ErrorType eErrType, ErrorActionFlags eErrActionBitFlags)
        {
            // Writes both enums as their numeric values so ExtractAttributeRC can read them back;
            // for example 12, type value 1 and flags value 4 give "12,1,4".
            return string.Format("{0},{1},{2}", dwRxxNumber, Convert.ToUInt32(eErrType), Convert.ToUInt32(eErrActionBitFlags));
        }

        /// <summary>
        /// change error action flags in dial parameter error attribute string
        /// </summary>
        /// <param name="uiAttrRCId"></param>
        /// <param name="eErrActionBitFlags"></param>
        /// <returns></returns>
        private bool ChangeErrorActionFlags(ref string uiAttrRCId, ErrorActionFlags eErrActionBitFlags)
        {
            // Returns true only when the flags differ and the attribute was rebuilt; an empty
            // attribute stays empty, so errors without an _ATTR text get no flags.
            bool bFlag = false;

            if (!string.IsNullOrEmpty(uiAttrRCId))
            {
                ErrorType eErrType = ErrorType.NONE;
                ErrorActionFlags oErrActionBitFlags;

                long uiRCId = this.ExtractAttributeRC(uiAttrRCId, out eErrType, out oErrActionBitFlags);

                // Rebuilding keeps number and type, so only the third field changes; for example
                // "12,1,4" with flags value 2 becomes "12,1,2".
                if (eErrActionBitFlags != oErrActionBitFlags)
                {
                    uiAttrRCId = this.BuildAttributeRC(uiRCId, eErrType, eErrActionBitFlags);

                    bFlag = true;
                }
            }

            return bFlag;
        }

        /// <summary>
        /// huge switch to change the action flags and hint for Wlan-specific Error code only for the engine Wlan
        /// </summary>
        /// <param name="WLanDialReason"></param>
        /// <param name="uiDescRCId"></param>
        /// <param name="uiHintRCId"></param>
        /// <param name="uiAttrRCId"></param>
        private void OverrideWLanApiErrorVerbose(WlanReasonCode WLanDialReason, ref string uiDescRCId, ref string uiHintRCId, ref string uiAttrRCId)
        {
            // Each group of WLAN reason codes sets the action flags to NONE, ErrorWIzzard, CONFIG
            // or RETRY. Description and attribute number stay as the caller chose them, and the
            // hint changes only for AssociationFailure. Unlisted reason codes leave all three
            // strings unchanged.
            switch (WLanDialReason)
            {
                // Wlan API specific error codes (please reference from MSDN):
                // http://msdn.microsoft.com/en-us/library/windows/desktop/ms706307(v=vs.85).aspx

                case WlanReasonCode.Success:
                    {
                        // A success reason clears the action flags, so no follow-up action is
                        // offered.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.NONE);
                        break;
                    }

                // general and auto config failures
                case WlanReasonCode.Unknown:
                case WlanReasonCode.NetworkNotCompatible:
                case WlanReasonCode.ProfileNotCompatible:
                case WlanReasonCode.NoAutoConnection:
                case WlanReasonCode.NotVisible:
                case WlanReasonCode.GpDenied:
                    {
                        // General and auto-configuration failures point the user to the error
                        // wizard.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.ErrorWIzzard);
                        break;
                    }

                case WlanReasonCode.UserDenied:
                    {
                        // A denial by the user clears the action flags.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.NONE);
                        break;
                    }

                case WlanReasonCode.BssTypeNotAllowed:
                case WlanReasonCode.InFailedList:
                case WlanReasonCode.InBlockedList:
                case WlanReasonCode.SsidListTooLong:
                case WlanReasonCode.ConnectCallFail:
                    {
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.ErrorWIzzard);
                        break;
                    }

                case WlanReasonCode.ScanCallFail:
                    {
                        // A failed scan call is treated as a configuration issue.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.CONFIG);
                        break;
                    }

                // Network not available or profile changed
                case WlanReasonCode.NetworkNotAvailable:
                case WlanReasonCode.ProfileChangedOrDeleted:
                    {
                        // An unavailable network or a changed or deleted profile points to the
                        // error wizard.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.ErrorWIzzard);
                        break;
                    }

                case WlanReasonCode.KeyMismatch:
                case WlanReasonCode.UserNotRespond:
                    {
                        // A key mismatch or a user who did not respond is treated as a
                        // configuration issue.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.CONFIG);
                        break;
                    }

                // media specific mismatches
                case WlanReasonCode.UnsupportedSecuritySetByOs:
                case WlanReasonCode.UnsupportedSecuritySet:
                case WlanReasonCode.BssTypeUnmatch:
                case WlanReasonCode.PhyTypeUnmatch:
                case WlanReasonCode.DatarateUnmatch:
                    {
                        // Security, BSS, PHY or data-rate mismatches with the network are treated
                        // as configuration issues.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.CONFIG);
                        break;
                    }

                case WlanReasonCode.UserCancelled:
                    {
                        // A cancel by the user offers a retry.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.RETRY);
                        break;
                    }

                // Association failures
                case WlanReasonCode.AssociationFailure:
                    {
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.ErrorWIzzard);
                        // The hint is extended with the same addition text that the WLAN timeout
                        // hint gets in VerboseDialErrorSub.
                        string sAddition = this.ExpandToken("ASSOCIATION_FAILURE_ADDITION");
                        uiHintRCId += sAddition;
                        break;
                    }

                case WlanReasonCode.AssociationTimeout:
                    {
                        // A timed-out association points to the error wizard without an extra
                        // hint.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.ErrorWIzzard);
                        break;
                    }

                // encryption or authentication issues
                case WlanReasonCode.PreSecurityFailure:
                case WlanReasonCode.StartSecurityFailure:
                case WlanReasonCode.SecurityFailure:
                case WlanReasonCode.SecurityTimeout:
                case WlanReasonCode.RoamingFailure:
                case WlanReasonCode.RoamingSecurityFailure:
                case WlanReasonCode.AdhocSecurityFailure:
                    {
                        // Encryption and authentication failures, including those while roaming,
                        // are treated as configuration issues.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.CONFIG);
                        break;
                    }

                // Adapter is disabled
                case WlanReasonCode.DriverDisconnected:
                    {
                        // A disconnected driver points to the error wizard.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.ErrorWIzzard);
                        break;
                    }

                case WlanReasonCode.DriverOperationFailure:
                case WlanReasonCode.IhvNotAvailable:
                case WlanReasonCode.IhvNotResponding:
                case WlanReasonCode.DisconnectTimeout:
                case WlanReasonCode.InternalFailure:
                case WlanReasonCode.UiRequestTimeout:
                case WlanReasonCode.TooManySecurityAttempts:
                    {
                        // Driver, IHV, timeout and internal failures are treated as configuration
                        // issues.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.CONFIG);
                        break;
                    }

                // security settings of the profile
                case WlanReasonCode.MsmsecProfileInvalidKeyIndex:
                case WlanReasonCode.MsmsecProfilePskPresent:
                case WlanReasonCode.MsmsecProfileKeyLength:
                case WlanReasonCode.MsmsecProfilePskLength:
                case WlanReasonCode.MsmsecProfileNoAuthCipherSpecified:
                case WlanReasonCode.MsmsecProfileTooManyAuthCipherSpecified:
                case WlanReasonCode.MsmsecProfileDuplicateAuthCipher:
                case WlanReasonCode.MsmsecProfileRawdataInvalid:
                case WlanReasonCode.MsmsecProfileInvalidAuthCipher:
                case WlanReasonCode.MsmsecProfileOnexDisabled:
                case WlanReasonCode.MsmsecProfileOnexEnabled:
                case WlanReasonCode.MsmsecProfileInvalidPmkcacheMode:
                case WlanReasonCode.MsmsecProfileInvalidPmkcacheSize:
                case WlanReasonCode.MsmsecProfileInvalidPmkcacheTtl:
                case WlanReasonCode.MsmsecProfileInvalidPreauthMode:
                case WlanReasonCode.MsmsecProfileInvalidPreauthThrottle:
                case WlanReasonCode.MsmsecProfilePreauthOnlyEnabled:
                case WlanReasonCode.MsmsecCapabilityNetwork:
                case WlanReasonCode.MsmsecCapabilityNic:
                case WlanReasonCode.MsmsecCapabilityProfile:
                case WlanReasonCode.MsmsecCapabilityDiscovery:
                case WlanReasonCode.MsmsecProfilePassphraseChar:
                case WlanReasonCode.MsmsecProfileKeymaterialChar:
                case WlanReasonCode.MsmsecProfileWrongKeytype:
                case WlanReasonCode.MsmsecMixedCell:
                case WlanReasonCode.MsmsecProfileAuthTimersInvalid:
                case WlanReasonCode.MsmsecProfileInvalidGkeyIntv:
                case WlanReasonCode.MsmsecTransitionNetwork:
                case WlanReasonCode.MsmsecProfileKeyUnmappedChar:
                case WlanReasonCode.MsmsecCapabilityProfileAuth:
                case WlanReasonCode.MsmsecCapabilityProfileCipher:
                    {
                        // Invalid security settings in the profile and capability mismatches are
                        // treated as configuration issues.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.CONFIG);
                        break;
                    }

                // security failures while connecting
                case WlanReasonCode.MsmsecUiRequestFailure:
                case WlanReasonCode.MsmsecAuthStartTimeout:
                case WlanReasonCode.MsmsecAuthSuccessTimeout:
                case WlanReasonCode.MsmsecKeyStartTimeout:
                case WlanReasonCode.MsmsecKeySuccessTimeout:
                case WlanReasonCode.MsmsecM3MissingKeyData:
                case WlanReasonCode.MsmsecM3MissingIe:
                case WlanReasonCode.MsmsecM3MissingGrpKey:
                case WlanReasonCode.MsmsecPrIeMatching:
                case WlanReasonCode.MsmsecSecIeMatching:
                case WlanReasonCode.MsmsecNoPairwiseKey:
                case WlanReasonCode.MsmsecG1MissingKeyData:
                case WlanReasonCode.MsmsecG1MissingGrpKey:
                case WlanReasonCode.MsmsecPeerIndicatedInsecure:
                case WlanReasonCode.MsmsecNoAuthenticator:
                case WlanReasonCode.MsmsecNicFailure:
                case WlanReasonCode.MsmsecCancelled:
                case WlanReasonCode.MsmsecKeyFormat:
                case WlanReasonCode.MsmsecDowngradeDetected:
                case WlanReasonCode.MsmsecPskMismatchSuspected:
                case WlanReasonCode.MsmsecForcedFailure:
                case WlanReasonCode.MsmsecM3TooManyRsnie:
                    {
                        // Security failures during key exchange and authentication are treated as
                        // configuration issues.
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.CONFIG);
                        break;
                    }

                // Profile is either invalid or there is an problem with profile file
                case WlanReasonCode.InvalidProfileSchema:
                case WlanReasonCode.ProfileMissing:
                case WlanReasonCode.InvalidProfileName:
                case WlanReasonCode.InvalidProfileType:
                case WlanReasonCode.InvalidPhyType:
                case WlanReasonCode.MsmSecurityMissing:
                case WlanReasonCode.IhvSecurityNotSupported:
                case WlanReasonCode.IhvOuiMismatch:
                case WlanReasonCode.IhvOuiMissing:
                case WlanReasonCode.IhvSettingsMissing:
                case WlanReasonCode.ConflictSecurity:
                case WlanReasonCode.SecurityMissing:
                case WlanReasonCode.InvalidBssType:
                case WlanReasonCode.InvalidAdhocConnectionMode:
                case WlanReasonCode.NonBroadcastSetForAdhoc:
                case WlanReasonCode.AutoSwitchSetForAdhoc:
                case WlanReasonCode.AutoSwitchSetForManualConnection:
                case WlanReasonCode.IhvSecurityOnexMissing:
                case WlanReasonCode.ProfileSsidInvalid:
                case WlanReasonCode.TooManySsid:
                    {
                        // Config
                        ChangeErrorActionFlags(ref uiAttrRCId, ErrorActionFlags.CONFIG);
                        // Each invalid-profile reason above has its flags set to CONFIG just
                        // before this break.
                        break;
                    }

                default:
                    break;
            }
        }

        /// <summary>
        /// helper to print to debug-out when exception occured
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="str"></param>
        private void TraceUnexpectedException(Exception ex, string str)
        {
            // The full exception text, including the stack trace, goes only to the debug output;
            // nothing is passed to the callback.
            Debugout("unException: " + str.ToString() + " : " + Environment.NewLine + ex.ToString());
        }

        /// <summary>
        /// helper for debugout
        /// </summary>
        /// <param name="str"></param>
        [Conditional("DEBUG_OUT")]
        private void Debugout(string str)
        {
            // Prefixes each line with the dialer ID, for example "Dialer: _DID#1 : ", so output
            // from several dialers can be told apart. Because of the Conditional attribute, calls
            // compile to nothing, argument expressions included, wherever DEBUG_OUT is not
            // defined.
            OutputHelper.WriteLine("Dialer: " + this._DialerID + " : " + str);
        }

        #endregion
    }
}
