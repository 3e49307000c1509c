#pragma warning disable 1591
namespace FENLENOR.InternetGatewayDevice.Layer3Forwarding
{
    /// <summary>
    /// Holds the structure 'GetDefaultConnectionServiceResponse'.
    /// </summary>
    public sealed class GetDefaultConnectionServiceResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewDefaultConnectionService' of the structure 'GetDefaultConnectionServiceResponse'.
        /// </summary>
        [System.ComponentModel.Category("Layer3Forwarding")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewDefaultConnectionService
        {
            get
            {
                    System.String result;

                // Returns the service reference text as received. It is null until set, because
                // DefaultValue("") does not assign the field.
                result = this.m_NewDefaultConnectionService;
                return(result);
            }
            set
            {
                // Any string, including null or empty, is stored. Its form is not checked.
                this.m_NewDefaultConnectionService = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetDefaultConnectionServiceResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewDefaultConnectionService'.
        /// </summary>
        private System.String m_NewDefaultConnectionService;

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
