#pragma warning disable 1591
namespace FENLENOR.LANDevice.LANHostConfigManagement
{
    /// <summary>
    /// Holds the structure 'GetAllowedMACAddressesResponse'.
    /// </summary>
    public sealed class GetAllowedMACAddressesResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewAllowedMACAddresses' of the structure 'GetAllowedMACAddressesResponse'.
        /// </summary>
        [System.ComponentModel.Category("LANHostConfigManagement")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewAllowedMACAddresses
        {
            // The addresses are held as one string, exactly as received, and are not split into
            // separate entries. The value is null until set.
            get
            {
                    System.String result;

                result = this.m_NewAllowedMACAddresses;
                return(result);
            }
            // Any text is accepted, including null or empty. No MAC address format is checked.
            set
            {
                this.m_NewAllowedMACAddresses = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetAllowedMACAddressesResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewAllowedMACAddresses'.
        /// </summary>
        private System.String m_NewAllowedMACAddresses;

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
                System.Boolean disposing
        )
        {

            if(disposing)
            {

                // This releases nothing, because the class holds only a string.
                this.DisposeReferences();

            }

        }


        /// <summary>
        /// Recycles the resources of this instance.
        /// </summary>
        public void Dispose()
        {

            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
