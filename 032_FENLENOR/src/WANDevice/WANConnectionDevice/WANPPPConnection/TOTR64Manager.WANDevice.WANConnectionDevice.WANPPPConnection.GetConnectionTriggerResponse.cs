/*
 * Wraps one connection-trigger string behind a property; it starts null and nothing checks what is
 * stored.
 */
namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Runtime.InteropServices;

    public sealed class GetConnectionTriggerResponse : IDisposable
    {
        private string connectionTrigger;

        /// <summary>
        /// The Category reads NewStatusInfo, as in the status classes; it only groups the property
        /// for tooling.
        /// </summary>
        [Category("NewStatusInfo"), DefaultValue("")]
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

        private void ReleaseResources()
        {
        }
        /// <summary>
        /// Dispose(true) reaches an empty ReleaseResources, so the trigger value stays readable
        /// afterwards.
        /// </summary>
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
