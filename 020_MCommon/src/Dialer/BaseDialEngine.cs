#define DEBUG_OUT  // create a listener object in different classes for debug output on/off

using System;
using System.Net;
using System.Diagnostics;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;

namespace MCommon.Dialer
{
    /// <summary>
    /// This class is the base implementaion of all common fuctions and values the defacto types need
    /// </summary>
    internal class BaseDialEngine
    {
        /// <summary>
        /// the local adapter IP Address
        /// </summary>
        protected IPAddress _adapterIPAddress;

        /// <summary>
        /// the IP addess of the server 
        /// </summary>
        protected IPAddress _serverIPAddress;

        /// <summary>
        /// First implementations of enum DialerEngineType
        /// </summary>
        protected readonly DialerEngineType _type;

        /// <summary>
        /// the callback to the master dialer
        /// </summary>
        protected readonly IEngineCallback _master;

        /// <summary>
        /// the unique id of the dialer (using to different the dialers in diagnostics)
        /// </summary>
        protected readonly string _DialerID;


        /// <summary>
        /// The result object where the resulting info's are stored
        /// </summary>
        protected DialResult _Res; 

        #region private methods

        /// <summary>
        /// Each wrapper forwards to the master tagged with this engine's _type, so the master can
        /// tell which engine type sent the event. Debug output is compiled in only while DEBUG_OUT
        /// is defined.
        /// </summary>
        protected void cdialer_SignalProgressText(string pszProgressMsg)
        {
            _master.SendProgressText(_type, pszProgressMsg);
            Debugout("<<SignalProgressText: " + pszProgressMsg);
        }

        protected void cdialer_SignalProgressText(string IDS_Progress_Token, string str1, string str2, string str3)
        {
            _master.SignalProgressText(_type, IDS_Progress_Token, str1, str2, str3);
            Debugout("<<SignalProgressText: " + IDS_Progress_Token + " : " + str1 + " : " + str2 + " : " + str3);
        }

        /// <summary>
        /// State changes are forwarded without debug output, unlike the other progress signals.
        /// </summary>
        protected void cdialer_SignalDialStateChanged(DialState eDialState)
        {
            _master.SignalDialStateChanged(_type, eDialState);
        }

        protected void cdialer_SendProgressMsg(DialState eState)
        {
            _master.SendProgressMsg(_type, eState);
            Debugout("<<SendProgressMsg: " + eState.ToString());
        }

        protected void cdialer_ResetDialCOMError()
        {
            _master.ResetDialCOMError(_type);
            Debugout("<<ResetDialCOMError: ");
        }

        protected void cdialer_SetDialCOMError(DialError DialError)
        {
            _master.SetDialCOMError(_type, DialError);
            Debugout("<<SetDialCOMError: " + DialError.ToString());
        }

        protected void cdialer_SignalProgressDialNumbernName(string pcConnectionNumber, string psDeviceName)
        {
            _master.SignalProgressDialNumbernName(_type, pcConnectionNumber, psDeviceName);
        }
        #endregion

        protected string _ProfileName
        {
            get;
            set;
        }
        #region internal API-Methods

        /// <summary>
        /// Get the IP Addresses after dialing.
        /// </summary>
        /// <param name="adapter">Local IP-Addess of Dialer(TCPIP) after dialing was successful</param>
        /// <param name="server">The IP-Address of the remote RAS Server(TCPIP) after dialing was successful</param>
        /// <returns></returns>
        public SystemErrorCodes GetIPaddresses(out IPAddress adapter, out IPAddress server)
        {
            // The out parameters are always assigned, even when dialing is not finished. Callers
            // must check for ERROR_SUCCESS before trusting the addresses, since they may be null
            // or stale.
            SystemErrorCodes ret = SystemErrorCodes.ERROR_INVALID_ADDRESS;
            adapter = _adapterIPAddress;
            server = _serverIPAddress;
            // _Res is created in the constructor, so it is never null here unless a derived class
            // replaces it with null.
            if (_Res.IsDialFinished)
            {
                adapter = _adapterIPAddress;
                server = _serverIPAddress;

                ret = SystemErrorCodes.ERROR_SUCCESS;
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// master is stored without a null check. Every signal method dereferences it, so passing
        /// null fails at the first signal rather than at construction.
        /// </summary>
        internal BaseDialEngine(DialerEngineType type, IEngineCallback master, string DialerID)
        {
            _type = type;
            _master = master;
            _DialerID = DialerID;
            _Res = new DialResult(_type);
        }

        private void SignalSetError(SystemErrorCodes error)
        {
            _master.SetError(_type, error);
            Debugout("<<SignalSetError: " + error.ToString());
        }

        protected void SignalAppendProtokoll(string Titel, string Value)
        {
            _master.AppendProtokoll(_type,Titel,Value);
            Debugout("<<SignalAppendProtokoll: " + Titel + " : " + Value);
        }

        /// <summary>
        /// Calls to these methods, including evaluation of their argument strings, are removed
        /// unless DEBUG_OUT is defined where the call is compiled. The define at the top of this
        /// file only affects calls made within this file.
        /// </summary>
        [Conditional("DEBUG_OUT")]
        protected void TraceUnexpectedException(Exception ex, string str)
        {
            // str.ToString() throws NullReferenceException when str is null.
            Debugout("unException: " + str.ToString() + " : " + System.Environment.NewLine + ex.ToString());
        }

        [Conditional("DEBUG_OUT")]
        protected void Debugout(string str)
        {
            OutputHelper.WriteLine(_DialerID + " : " + str);
        }

    }
}
