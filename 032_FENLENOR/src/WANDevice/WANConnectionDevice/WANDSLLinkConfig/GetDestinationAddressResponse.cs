#pragma warning disable 1591
namespace FENLENOR.WANDevice.WANConnectionDevice.WANDSLLinkConfig
{
    /// <summary>
    /// Holds the structure 'GetDestinationAddressResponse'.
    /// </summary>
    public sealed class GetDestinationAddressResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewDestinationAddress' of the structure 'GetDestinationAddressResponse'.
        /// </summary>
        [System.ComponentModel.Category("WANDSLLinkConfig")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewDestinationAddress
        {
            get
            {
                    System.String result;

                // Returns the destination address text as received. It is null until set, since
                // DefaultValue("") does not assign the field.
                result = this.m_NewDestinationAddress;
                return(result);
            }
            set
            {
                // The address format is not checked. Null and empty values are accepted.
                this.m_NewDestinationAddress = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetDestinationAddressResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewDestinationAddress'.
        /// </summary>
        private System.String m_NewDestinationAddress;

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

            // Only a string is held, so neither branch releases anything.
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

            // Dispose may be called any number of times without further effect.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
