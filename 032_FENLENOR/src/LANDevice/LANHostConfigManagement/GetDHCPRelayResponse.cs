#pragma warning disable 1591
namespace FENLENOR.LANDevice.LANHostConfigManagement
{
    /// <summary>
    /// Holds the structure 'GetDHCPRelayResponse'.
    /// </summary>
    public sealed class GetDHCPRelayResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewDHCPRelay' of the structure 'GetDHCPRelayResponse'.
        /// </summary>
        [System.ComponentModel.Category("LANHostConfigManagement")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.Boolean NewDHCPRelay
        {
            // MarshalAs U1 gives the flag a one-byte layout for unmanaged callers. Managed callers
            // see an ordinary Boolean.
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                    System.Boolean result;

                // The value is false until set. DefaultValue("") does not assign the field.
                result = this.m_NewDHCPRelay;
                return(result);
            }
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                // The flag is stored as given. Setting it here does not change anything on the
                // device.
                this.m_NewDHCPRelay = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetDHCPRelayResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewDHCPRelay'.
        /// </summary>
        private System.Boolean m_NewDHCPRelay;

        /// <summary>
        /// Disposes references held by this instance.
        /// </summary>
        private void DisposeReferences()
        {

        }


        /// <summary>
        /// Recycles the resources of this instance.
        /// </summary>
        /// <param name="disposing">Specifies whether or not this instance is explicitly disposed.</param>
        protected void Dispose
        (
                [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
                    System.Boolean disposing
        )
        {

            // Only a Boolean is held, so there is nothing to release.
            if(disposing)
            {

                this.DisposeReferences();

            }

        }


        /// <summary>
        /// Recycles the resources of this instance.
        /// </summary>
        public void Dispose()
        {

            // Repeated calls have no further effect.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
