#pragma warning disable 1591
namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
    /// <summary>
    /// Holds the structure 'GetConnectionTypeInfoResponse'.
    /// </summary>
    public sealed class GetConnectionTypeInfoResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewConnectionType' of the structure 'GetConnectionTypeInfoResponse'.
        /// </summary>
        [System.ComponentModel.Category("WANDSLLinkConfig")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewConnectionType
        {
            get
            {
                    System.String result;

                // Returns the current connection type as received. It is null until set, because
                // DefaultValue("") does not assign the field.
                result = this.m_NewConnectionType;
                return(result);
            }
            set
            {
                // The value is not checked against the possible types below, so any text is
                // stored.
                this.m_NewConnectionType = value;
            }
        }

        /// <summary>
        /// The member 'NewPossibleConnectionTypes' of the structure 'GetConnectionTypeInfoResponse'.
        /// </summary>
        [System.ComponentModel.Category("WANDSLLinkConfig")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewPossibleConnectionTypes
        {
            get
            {
                    System.String result;

                // The possible types are held as one string, exactly as received, and are not
                // split into entries. The value is null until set.
                result = this.m_NewPossibleConnectionTypes;
                return(result);
            }
            set
            {
                // Null and empty values are accepted.
                this.m_NewPossibleConnectionTypes = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetConnectionTypeInfoResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewConnectionType'.
        /// </summary>
        private System.String m_NewConnectionType;

        /// <summary>
        /// Holds the member 'NewPossibleConnectionTypes'.
        /// </summary>
        private System.String m_NewPossibleConnectionTypes;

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

            // Only two strings are held, so disposal has no work.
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
