/*
 * Carries the same three status values as CStatusInfo plus the last authentication error text,
 * each a property over one private field with no validation. The two classes share no base type
 * beyond IDisposable, so code that handles both must read each one separately. Disposing runs an
 * empty release step.
 */
namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Runtime.InteropServices;

    public sealed class CStatusInfoEx : IDisposable
    {
        private string connectionStatus;
        private string lastConnectionError;
        private uint upTime;
        /// <summary>
        /// The extra field starts null, so reading it on an instance where it was never set yields
        /// null rather than an empty string.
        /// </summary>
        private string lastAuthErrorInfo;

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
        [Category("NewStatusInfo"), DefaultValue("")]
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
        [Category("NewStatusInfo"), DefaultValue("")]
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
        [Category("NewStatusInfo"), DefaultValue("")]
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

        private void ReleaseResources()
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// With disposing false nothing runs; true reaches the empty ReleaseResources, so disposing
        /// more than once is harmless.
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
