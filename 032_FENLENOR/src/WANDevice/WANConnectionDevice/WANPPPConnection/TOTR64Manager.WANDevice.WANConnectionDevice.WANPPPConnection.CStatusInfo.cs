/*
 * Carries three status values as properties over private fields with no checks: a connection
 * status string, the last error string and an uptime count. They are a subset of CInfo's fields
 * under a different Category. Disposing runs an empty release step and leaves the values readable.
 */
namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Runtime.InteropServices;

    public sealed class CStatusInfo : IDisposable
    {
        /// <summary>
        /// The strings start null and upTime starts at 0 until they are set.
        /// </summary>
        private string connectionStatus;
        private string lastConnectionError;
        private uint upTime;

        [Category("NewStatusInfo"), DefaultValue("")]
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
        [DefaultValue(""), Category("NewStatusInfo")]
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
        /// A uint, so the count cannot be negative and tops out at 4294967295.
        /// </summary>
        [DefaultValue(""), Category("NewStatusInfo")]
        public uint NewUpTime
        {
            get
            {
                return this.upTime;
            }
            set
            {
                this.upTime = value;
            }
        }

        private void ReleaseResources()
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseResources();
            }
        }
    }
}
