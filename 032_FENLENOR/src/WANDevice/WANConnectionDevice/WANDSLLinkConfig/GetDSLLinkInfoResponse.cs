#pragma warning disable 1591
namespace FENLENOR.WANDevice.WANConnectionDevice.WANDSLLinkConfig
{
    /// <summary>
    /// Holds the structure 'GetDSLLinkInfoResponse'.
    /// </summary>
    public sealed class GetDSLLinkInfoResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewDSLLinkType' of the structure 'GetDSLLinkInfoResponse'.
        /// </summary>
        [System.ComponentModel.Category("WANDSLLinkConfig")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewDSLLinkType
        {
            get
            {
                    System.String result;

                // Returns the link type text as received. It is null until set, because
                // DefaultValue("") does not assign the field.
                result = this.m_NewDSLLinkType;
                return(result);
            }
            set
            {
                // The value is not checked against any list of link types. Any string is stored.
                this.m_NewDSLLinkType = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetDSLLinkInfoResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewDSLLinkType'.
        /// </summary>
        private System.String m_NewDSLLinkType;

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

            // Only a string is held, so neither branch does any work.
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
