#pragma warning disable 1591
namespace FENLENOR.LANDevice.LANHostConfigManagement
{
    /// <summary>
    /// Holds the structure 'GetDomainNameResponse'.
    /// </summary>
    public sealed class GetDomainNameResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewDomainName' of the structure 'GetDomainNameResponse'.
        /// </summary>
        [System.ComponentModel.Category("LANHostConfigManagement")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewDomainName
        {
            get
            {
                    System.String result;

                // Returns the domain name as received. It is null until set, since
                // DefaultValue("") does not assign the field.
                result = this.m_NewDomainName;
                return(result);
            }
            set
            {
                // No length or character check is made, and null and empty values are accepted.
                this.m_NewDomainName = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetDomainNameResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewDomainName'.
        /// </summary>
        private System.String m_NewDomainName;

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

            // Dispose may be called more than once, with no further effect.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
