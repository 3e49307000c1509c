/*
 * Defines the data-contract objects for the infrastructure service: adapter action parameters, the
 * service state, scan start parameters, and the scan mode together with its state. Two of them
 * round-trip through strings: AdapterActionModeParams joins its parts with "#$#", and
 * ServiceScanModeParams joins them with a comma. ServiceState embeds a ServiceScanState, which in
 * turn holds a ServiceScanModeParams. StartScanParams carries the same proxy, SSID and
 * online-check settings that ServiceState holds, plus the scan mode. Every class overrides
 * ToString to produce debug text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using Welvetro.MInfraIS2.DB;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Web;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// The string form is the Action name, then "#$#", then MaxIPMacScans; ToString writes it and
    /// the string constructor reads it back.
    /// </summary>
    [DataContract]
    public sealed class AdapterActionModeParams
    {
        private ActionMode m_action;
        private int m_maxIPMacScan;

        /// <summary>
        /// The defaults are ActionMode.ScanAll and a single IP/MAC scan.
        /// </summary>
        public AdapterActionModeParams()
        {
            this.Action = ActionMode.ScanAll;
            this.MaxIPMacScans = 1;
        }

        public AdapterActionModeParams(string Param)
        {
            string[] pair = { "#$#" };

            // Splitting into at most two parts keeps any later "#$#" inside the count text, where
            // Convert.ToInt32 then rejects it with a FormatException. Example: "ScanAll#$#3" gives
            // Action ScanAll and MaxIPMacScans 3.
            String[] splitted = Param.Split(
                              pair,
                              2,
                              StringSplitOptions.None);

            // Input without the separator yields one part, so reading splitted[1] throws
            // IndexOutOfRangeException. An unknown action name makes Enum.Parse throw
            // ArgumentException, and the name match is case-sensitive.
            Action = (ActionMode)Enum.Parse(typeof(ActionMode), splitted[0]);
            MaxIPMacScans = Convert.ToInt32(splitted[1]);
        }

        [DataMember(Order = 1)]
        public ActionMode Action
        {
            get { return m_action; }
            set { m_action = value; }
        }

        [DataMember(Order = 2)]
        public int MaxIPMacScans
        {
            get { return m_maxIPMacScan; }
            set { m_maxIPMacScan = value; }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(Action.ToString()).Append("#$#").Append(MaxIPMacScans.ToString());
            return sb.ToString();
        }
    }

    /// <summary>
    /// Combines scan activity with the proxy, SSID and online-check settings. It inherits
    /// LastModifiedDateTime from CMIOB_BaseOb, and Merge copies that value too.
    /// </summary>
    [DataContract]
    public sealed class ServiceState : CMIOB_BaseOb, IDBHelper<ServiceState>
    {
        private bool         m_scanActive;
        private DateTime     m_lastScanAt;
        private TimeSpan     m_lastScan;
        private bool         m_autoscan;
        private int          m_clientCount;
        
        private InternetProxySettings m_userProxySettings;
        private Dictionary<string, List<string>> m_HotspotSsids;
        private Dictionary<string, List<string>> m_HotspotSsidsManual;
        private string       m_onlineCheckURI;
        private int          m_onlineCheckInterval;

        private ServiceScanState m_scanningState;


        /// <summary>
        /// ScanningState starts out non-null, but Merge or the setter can replace it with null, so
        /// readers such as ToString check it before use.
        /// </summary>
        public ServiceState()
        {
            ScanningState = new ServiceScanState();
        }

        [DataMember(Order = 1)]
        public bool ScanActive
        {
            get { return m_scanActive; }
            set { m_scanActive = value; }
        }

        /// <summary>
        /// ScanningSince is backed by the m_lastScanAt field, and ToString shows it only while
        /// ScanActive is true.
        /// </summary>
        [DataMember(Order = 2)]
        public DateTime ScanningSince
        {
            get { return m_lastScanAt; }
            set { m_lastScanAt = value; }
        }

        [DataMember(Order = 3)]
        public TimeSpan LastScanDuration
        {
            get { return m_lastScan; }
            set { m_lastScan = value; }
        }

        [DataMember(Order = 4)]
        public bool AutoScan
        {
            get { return m_autoscan; }
            set { m_autoscan = value; }
        }

        [DataMember(Order = 5)]
        public int ClientCount
        {
            get { return m_clientCount; }
            set { m_clientCount = value; }
        }

        [DataMember(Order = 6)]
        public InternetProxySettings UserProxySettings
        {
            get { return m_userProxySettings; }
            set { m_userProxySettings = value; }
        }

        [DataMember(Order = 7)]
        public Dictionary<string, List<string>> HotspotSsidsWhispr
        {
            get { return m_HotspotSsids; }
            set { m_HotspotSsids = value; }
        }

        [DataMember(Order = 8)]
        public Dictionary<string, List<string>> HotspotSsidsManual
        {
            get { return m_HotspotSsidsManual; }
            set { m_HotspotSsidsManual = value; }
        }
		
        [DataMember(Order = 9)]
        public string OnlineCheckURI
        {
            get { return m_onlineCheckURI; }
            set { m_onlineCheckURI = value; }
        }
		
        [DataMember(Order = 10)]
        public int OnlineCheckInterval
        {
            get { return m_onlineCheckInterval; }
            set { m_onlineCheckInterval = value; }
        }

        [DataMember(Order = 10)]
        public ServiceScanState ScanningState
        {
            get { return m_scanningState; }
            set { m_scanningState = value; }
        }

        #region IDBHelper<ServiceState> Members

        /// <summary>
        /// Reports true for any source.
        /// </summary>
        public bool DBEqual(ServiceState source)
        {
            return true;
        }

        /// <summary>
        /// This copies every listed property unconditionally, so source values replace the current
        /// ones even when they are default or null. The dictionaries and ScanningState are assigned
        /// by reference and end up shared with source. The result is always 3, whatever changed.
        /// </summary>
        public int Merge(ServiceState source)
        {
            this.ScanActive           = source.ScanActive;
            this.ScanningSince       = source.ScanningSince;
            this.LastScanDuration     = source.LastScanDuration;
            this.AutoScan             = source.AutoScan;
            this.ClientCount          = source.ClientCount;

            this.UserProxySettings    = source.UserProxySettings;
            this.HotspotSsidsWhispr   = source.HotspotSsidsWhispr;
            this.HotspotSsidsManual   = source.HotspotSsidsManual;
			
            this.OnlineCheckURI       = source.OnlineCheckURI;
            this.OnlineCheckInterval  = source.OnlineCheckInterval;
            
            this.LastModifiedDateTime = source.LastModifiedDateTime;
            
            this.ScanningState        = source.ScanningState;

            return 3;
        }

        #endregion
        /// <summary>
        /// Debug Output
        /// </summary>
        public override string ToString()
        {
            var sb = new StringBuilder();

            // Example: ScanActive false, LastScanDuration of five seconds, AutoScan true,
            // ClientCount 2 and a null ScanModeParams give "LastScanDuration :
            // 00:00:05;AutoScan[TRUE];ClientCount : 2".
            if (ScanActive)
                sb.Append("Scanning since : ").Append(ScanningSince.ToShortTimeString());
            else
                sb.Append("LastScanDuration : ").Append(LastScanDuration.ToString());

            sb.Append((AutoScan) ? ";AutoScan[TRUE];ClientCount : " : ";AutoScan[FALSE];ClientCount : ");
            sb.Append(ClientCount.ToString());
            // Both nested checks must pass before the scan mode is appended, because either object
            // may be null.
            if (ScanningState!=null)
			if (ScanningState.ScanModeParams!=null)
				sb.AppendFormat("; ScanModeParams : {0}  ",ScanningState.ScanModeParams.ScanMode.ToString());

           return sb.ToString();
        }
    }

    /// <summary>
    /// Carries the user name, proxy settings, RAS phonebook, both SSID dictionaries, the
    /// online-check URI and interval, the client data root path and the scan mode.
    /// </summary>
    [DataContract]
    public sealed class StartScanParams
    {
        private string m_userName;
        private InternetProxySettings m_userProxySettings;
        private string m_rasUserPhonebook;
        private Dictionary<string, List<string>> m_HotspotSsidsWhispr;
        private Dictionary<string, List<string>> m_HotspotSsidsManual;
        private string m_onlineCheckURI;
        private int    m_onlineCheckInterval;
        private string m_clientDataRootPath;
        private ServiceScanModeParams m_scanningMode;


        public StartScanParams() { }

        [DataMember(Order = 1)]
        public string UserName
        {
            get { return m_userName; }
            set { m_userName = value; }
        }

        [DataMember(Order = 2)]
        public InternetProxySettings UserProxySettings
        {
            get { return m_userProxySettings; }
            set { m_userProxySettings = value; }
        }

        [DataMember(Order=3)]
        public string RasUserPhonebook
        {
            get { return m_rasUserPhonebook; }
            set { m_rasUserPhonebook = value; }
        }  

        [DataMember(Order = 4)]
        public Dictionary<string, List<string>> HotspotSsidsWhispr
        {
            get { return m_HotspotSsidsWhispr; }
            set { m_HotspotSsidsWhispr = value; }
        }

        [DataMember(Order = 5)]
        public Dictionary<string, List<string>> HotspotSsidsManual
        {
            get { return m_HotspotSsidsManual; }
            set { m_HotspotSsidsManual = value; }
        }
		
        [DataMember(Order = 6)]
        public string OnlineCheckURI
        {
            get { return m_onlineCheckURI; }
            set { m_onlineCheckURI = value; }
        }
		
        [DataMember(Order = 7)]
        public int OnlineCheckInterval
        {
            get { return m_onlineCheckInterval; }
            set { m_onlineCheckInterval = value; }
        }		
		
        [DataMember(Order = 8)]
        public string ClientDataRootPath
        {
            get { return m_clientDataRootPath; }
            set { m_clientDataRootPath = value; }
        }

        [DataMember(Order = 9)]
        public ServiceScanModeParams ScanningMode
        {
            get { return m_scanningMode; }
            set { m_scanningMode = value; }
        }

        public override string ToString()
        {
            var sb = new StringBuilder(@"--Params--");
			// The verbatim string keeps its line breaks and leading whitespace in the output. The
			// proxy column tests the bit with value 2 in Flags: a set bit prints LanProxy, a clear
			// bit prints UserProxy, and a null UserProxySettings prints NO. A null ScanningMode
			// prints NOSCANMODE.
			sb.AppendFormat(@"
			 UserName           : {0}
             UserProxySettings  : {1}
			 OnlineCheckURI     : {2}
			 OnlineCheckInterval: {3}
			 OnlineCheckInterval: {4}
			 ScanningModus      : {5}
             ",
                UserName,
                ((UserProxySettings!=null) ?(((((int)UserProxySettings.Flags) & 2) == 2) ? @"LanProxy"
				                                                                   : @"UserProxy") : @"NO"),
                OnlineCheckURI,
                OnlineCheckInterval.ToString(),
                OnlineCheckInterval,				
				(ScanningMode!=null) ? ScanningMode.ToString() : @"NOSCANMODE"
            );

            return sb.ToString();
        }
    }

    /// <summary>
    /// Pairs a scan mode with a flag that ToString reports as DB_NotInSync when true and DB_InSync
    /// when false; both members are public fields, not properties.
    /// </summary>
    [DataContract]
    public sealed class ServiceScanState
    {
        [DataMember(Order = 1)]
        public ServiceScanModeParams ScanModeParams;
        [DataMember(Order = 2)]
        public bool MasterSetNotInSync;

        public ServiceScanState(){}

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // A null ScanModeParams prints "ScanCommand : #NULL#", so some text always comes
            // before the sync marker.
            if (ScanModeParams!=null)
                sb.Append(ScanModeParams.ToString());
            else
                sb.Append("ScanCommand : #NULL#");

            sb.Append((MasterSetNotInSync) ? " DB_NotInSync" : " DB_InSync");

            return sb.ToString();
        }
    }

    /// <summary>
    /// Holds ScanMode and OnDemandRepeatCount as public fields, which ToString and Parse convert to
    /// and from the comma form.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class ServiceScanModeParams
    {
        [DataMember(Order=1)]
        public ScanningModus ScanMode;
        [DataMember(Order=2)]
        public int           OnDemandRepeatCount;

        public ServiceScanModeParams(){}

        public override string ToString()
        {
            // The form Parse reads: "mode,count"; commands carry it as their parameter.
            return string.Format("{0},{1}",
                                 ((Enum)ScanMode).ToString(),
                                 OnDemandRepeatCount.ToString());
        }

        /// <summary>
        ///  Parses servicescan mode stringkey
        /// </summary>
        public static ServiceScanModeParams Parse(String str)
        {
            ServiceScanModeParams scanningMode = null;

            // String.Split always returns at least one element, so the first check below always
            // passes. An empty string leaves split[0] empty and Enum.Parse throws
            // ArgumentException, and a null str throws NullReferenceException here.
            var split = str.Split(',');

            scanningMode = new ServiceScanModeParams() ;

            if (1 <= split.Length)
                scanningMode.ScanMode = (ScanningModus)Enum.Parse(typeof(ScanningModus), split[0]);

            // Without a comma, OnDemandRepeatCount stays 0, and any parts after the second are
            // ignored. Example: a mode name followed by ",3" sets OnDemandRepeatCount to 3, while
            // a non-numeric count makes Int32.Parse throw a FormatException.
            if (2 <= split.Length)
                scanningMode.OnDemandRepeatCount = Int32.Parse(split[1]);

            return scanningMode;
        }
    }




}
