#pragma warning disable 1591
namespace FENLENOR.LANDevice.LANHostConfigManagement
{
    /// <summary>
    /// Holds the structure 'GetDNSServersResponse'.
    /// </summary>
    public sealed class GetDNSServersResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewDNSServers' of the structure 'GetDNSServersResponse'.
        /// </summary>
        [System.ComponentModel.Category("LANHostConfigManagement")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewDNSServers
        {
            get
            {
                    System.String result;

                // The server list is held as one string, exactly as received, and is not split
                // into addresses. The value is null until set.
                result = this.m_NewDNSServers;
                return(result);
            }
            set
            {
                // Any text, including null or empty, is stored without a format check.
                this.m_NewDNSServers = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetDNSServersResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewDNSServers'.
        /// </summary>
        private System.String m_NewDNSServers;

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

            // Only a string is held, so disposal releases nothing.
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
