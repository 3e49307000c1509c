/*
 * Holds a flat record of connection settings, status, address and credential-rule values as
 * get/set properties, each reading or writing one private field with no checks or conversion.
 * Callers fill an instance by setting properties and read values back the same way. Nothing links
 * one property to another, so values such as a minimum above a maximum are stored as given. The
 * Category and DefaultValue attributes only describe the properties to component-model tooling
 * such as a property grid. Dispose goes through the empty ReleaseResources, so the object owns no
 * resource and disposing leaves its values intact.
 */
namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Runtime.InteropServices;

    public sealed class CInfo : IDisposable
    {
        /// <summary>
        /// Backing fields start at the language defaults, whatever the DefaultValue attributes say:
        /// false for bools, 0 for uints and null for strings. A reader of an unfilled instance must
        /// therefore handle null strings.
        /// </summary>
        private bool enable;
        private string connectionType;
        private string possibleConnectionTypes;
        private string connectionStatus;
        private string name;
        private uint uptime;
        private uint upstreamMaxBitRate;
        private uint downstreamMaxBitRate;
        private string lastConnectionError;
        private string lastAuthErrorInfo;
        private string connectionTrigger;
        private bool rsipAvailable;
        private bool natEnabled;
        private string userName;
        private string externalIPAddress;
        private string macAddress;
        private bool dnsEnabled;
        private bool dnsOverrideAllowed;
        private string dnsServers;
        private string transportType;
        private string pppoeACName;
        private string pppoeServiceName;
        private string routeProtocolRx;
        private uint maxCharsUsername;
        private uint minCharsUsername;
        private string allowedCharsUsername;
        private uint minCharsPassword;
        private uint maxCharsPassword;
        private string allowedCharsPassword;

        /// <summary>
        /// DefaultValue and Category are read only by reflection-based tooling, and neither sets a
        /// starting value, so NewEnable starts false.
        /// </summary>
        [DefaultValue(""), Category("NewDeviceInfo")]
        public bool NewEnable
        {
            // MarshalAs U1 makes the bool a one-byte value wherever it crosses into unmanaged
            // code, and the same marking on the setter's parameter keeps both directions in that
            // layout. Managed callers see an ordinary bool.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.enable;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.enable = value;
            }
        }
        /// <summary>
        /// Stored as given, without checking it against NewPossibleConnectionTypes.
        /// </summary>
        [DefaultValue(""), Category("NewDeviceInfo")]
        public string NewConnectionType
        {
            get
            {
                return this.connectionType;
            }
            set
            {
                this.connectionType = value;
            }
        }
        /// <summary>
        /// One string as received; any list inside it is not split or parsed here.
        /// </summary>
        [DefaultValue(""), Category("NewDeviceInfo")]
        public string NewPossibleConnectionTypes
        {
            get
            {
                return this.possibleConnectionTypes;
            }
            set
            {
                this.possibleConnectionTypes = value;
            }
        }
        [Category("NewDeviceInfo"), DefaultValue("")]
        public string NewConnectionStatus
        {
            get
            {
                return this.connectionStatus;
            }
            set
            {
                this.connectionStatus = value;
            }
        }
        [DefaultValue(""), Category("NewDeviceInfo")]
        public string NewName
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }
        /// <summary>
        /// A plain uint, so the value stays between 0 and 4294967295 and its unit is whatever the
        /// caller supplies; nothing here counts time.
        /// </summary>
        [Category("NewDeviceInfo"), DefaultValue("")]
        public uint NewUptime
        {
            get
            {
                return this.uptime;
            }
            set
            {
                this.uptime = value;
            }
        }
        /// <summary>
        /// Upstream and downstream rates are separate uints with no cross-check between them.
        /// </summary>
        [Category("NewDeviceInfo"), DefaultValue("")]
        public uint NewUpstreamMaxBitRate
        {
            get
            {
                return this.upstreamMaxBitRate;
            }
            set
            {
                this.upstreamMaxBitRate = value;
            }
        }
        [DefaultValue(""), Category("NewDeviceInfo")]
        public uint NewDownstreamMaxBitRate
        {
            get
            {
                return this.downstreamMaxBitRate;
            }
            set
            {
                this.downstreamMaxBitRate = value;
            }
        }
        [DefaultValue(""), Category("NewDeviceInfo")]
        public string NewLastConnectionError
        {
            get
            {
                return this.lastConnectionError;
            }
            set
            {
                this.lastConnectionError = value;
            }
        }
        /// <summary>
        /// Kept apart from NewLastConnectionError, so setting one never clears the other.
        /// </summary>
        [DefaultValue(""), Category("NewDeviceInfo")]
        public string NewLastAuthErrorInfo
        {
            get
            {
                return this.lastAuthErrorInfo;
            }
            set
            {
                this.lastAuthErrorInfo = value;
            }
        }
        [Category("NewDeviceInfo"), DefaultValue("")]
        public string NewConnectionTrigger
        {
            get
            {
                return this.connectionTrigger;
            }
            set
            {
                this.connectionTrigger = value;
            }
        }
        /// <summary>
        /// Like NewEnable, this and the other bool properties carry the one-byte MarshalAs marking
        /// on getter and setter.
        /// </summary>
        [DefaultValue(""), Category("NewDeviceInfo")]
        public bool NewRSIPAvailable
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.rsipAvailable;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.rsipAvailable = value;
            }
        }
        [DefaultValue(""), Category("NewDeviceInfo")]
        public bool NewNATEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.natEnabled;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.natEnabled = value;
            }
        }
        [Category("NewDeviceInfo"), DefaultValue("")]
        public string NewUserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }
        /// <summary>
        /// The address is stored as text with no parsing or format check, so an empty string or any
        /// other text is kept as is.
        /// </summary>
        [Category("NewDeviceInfo"), DefaultValue("")]
        public string NewExternalIPAddress
        {
            get
            {
                return this.externalIPAddress;
            }
            set
            {
                this.externalIPAddress = value;
            }
        }
        [DefaultValue(""), Category("NewDeviceInfo")]
        public string NewMACAddress
        {
            get
            {
                return this.macAddress;
            }
            set
            {
                this.macAddress = value;
            }
        }
        [Category("NewDeviceInfo"), DefaultValue("")]
        public bool NewDNSEnabled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.dnsEnabled;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.dnsEnabled = value;
            }
        }
        [Category("NewDeviceInfo"), DefaultValue("")]
        public bool NewDNSOverrideAllowed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.dnsOverrideAllowed;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this.dnsOverrideAllowed = value;
            }
        }
        /// <summary>
        /// All servers sit in one string, which is not split here.
        /// </summary>
        [DefaultValue(""), Category("NewDeviceInfo")]
        public string NewDNSServers
        {
            get
            {
                return this.dnsServers;
            }
            set
            {
                this.dnsServers = value;
            }
        }
        [Category("NewDeviceInfo"), DefaultValue("")]
        public string NewTransportType
        {
            get
            {
                return this.transportType;
            }
            set
            {
                this.transportType = value;
            }
        }
        /// <summary>
        /// The PPPoE names are free text, stored without any length or character check.
        /// </summary>
        [DefaultValue(""), Category("NewDeviceInfo")]
        public string NewPPPoEACName
        {
            get
            {
                return this.pppoeACName;
            }
            set
            {
                this.pppoeACName = value;
            }
        }
        [Category("NewDeviceInfo"), DefaultValue("")]
        public string NewPPPoEServiceName
        {
            get
            {
                return this.pppoeServiceName;
            }
            set
            {
                this.pppoeServiceName = value;
            }
        }
        /// <summary>
        /// Stored as text and not mapped to any fixed set of values.
        /// </summary>
        [DefaultValue(""), Category("NewDeviceInfo")]
        public string NewRouteProtocolRx
        {
            get
            {
                return this.routeProtocolRx;
            }
            set
            {
                this.routeProtocolRx = value;
            }
        }
        /// <summary>
        /// The username and password limits are four independent uints. Setting NewMinCharsUsername
        /// to 10 and NewMaxCharsUsername to 4 stores both unchanged, so code that enforces them
        /// must check min &lt;= max first.
        /// </summary>
        [DefaultValue(""), Category("NewDeviceInfo")]
        public uint NewMaxCharsUsername
        {
            get
            {
                return this.maxCharsUsername;
            }
            set
            {
                this.maxCharsUsername = value;
            }
        }
        [DefaultValue(""), Category("NewDeviceInfo")]
        public uint NewMinCharsUsername
        {
            get
            {
                return this.minCharsUsername;
            }
            set
            {
                this.minCharsUsername = value;
            }
        }
        /// <summary>
        /// A plain string; nothing here tests a user name against it.
        /// </summary>
        [DefaultValue(""), Category("NewDeviceInfo")]
        public string NewAllowedCharsUsername
        {
            get
            {
                return this.allowedCharsUsername;
            }
            set
            {
                this.allowedCharsUsername = value;
            }
        }
        /// <summary>
        /// As with the username limits, no check ties this value to NewMaxCharsPassword.
        /// </summary>
        [DefaultValue(""), Category("NewDeviceInfo")]
        public uint NewMinCharsPassword
        {
            get
            {
                return this.minCharsPassword;
            }
            set
            {
                this.minCharsPassword = value;
            }
        }
        [Category("NewDeviceInfo"), DefaultValue("")]
        public uint NewMaxCharsPassword
        {
            get
            {
                return this.maxCharsPassword;
            }
            set
            {
                this.maxCharsPassword = value;
            }
        }
        [DefaultValue(""), Category("NewDeviceInfo")]
        public string NewAllowedCharsPassword
        {
            get
            {
                return this.allowedCharsPassword;
            }
            set
            {
                this.allowedCharsPassword = value;
            }
        }

        /// <summary>
        /// Empty, so disposing frees nothing and every property keeps its value.
        /// </summary>
        private void ReleaseResources()
        {
        }
        /// <summary>
        /// Calls the bool overload with true, then SuppressFinalize. Repeated calls run the same
        /// empty path and never throw.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// With disposing false nothing runs; with true only ReleaseResources runs.
        /// </summary>
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseResources();
            }
        }
    }
}
