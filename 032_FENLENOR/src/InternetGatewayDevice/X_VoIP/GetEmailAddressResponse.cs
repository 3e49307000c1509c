#pragma warning disable 1591
namespace FENLENOR.InternetGatewayDevice.X_VoIP
{
    /// <summary>
    /// Holds the structure 'GetEmailAddressResponse'.
    /// </summary>
    public sealed class GetEmailAddressResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewEmailAddress' of the structure 'GetEmailAddressResponse'.
        /// </summary>
        [System.ComponentModel.Category("X_VoIP")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewEmailAddress
        {
            get
            {
                    System.String result;

                // Returns the address text as received. It is null until set, since
                // DefaultValue("") does not assign the field.
                result = this.m_NewEmailAddress;
                return(result);
            }
            set
            {
                // No address format is checked. Null and empty values are stored as given.
                this.m_NewEmailAddress = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetEmailAddressResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewEmailAddress'.
        /// </summary>
        private System.String m_NewEmailAddress;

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

            // The class holds only a string, so there is nothing to release.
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
