#pragma warning disable 1591
namespace FENLENOR.LANDevice.LANHostConfigManagement
{
    /// <summary>
    /// Holds the structure 'GetDHCPServerConfigurableResponse'.
    /// </summary>
    public sealed class GetDHCPServerConfigurableResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewDHCPServerConfigurable' of the structure 'GetDHCPServerConfigurableResponse'.
        /// </summary>
        [System.ComponentModel.Category("LANHostConfigManagement")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.Boolean NewDHCPServerConfigurable
        {
            // When passed to unmanaged code, the flag is marshalled as a single byte. Managed use
            // is unchanged.
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                    System.Boolean result;

                // The value is false until set, because the DefaultValue attribute does not assign
                // the field.
                result = this.m_NewDHCPServerConfigurable;
                return(result);
            }
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                // The value is only stored. Nothing here acts on whether the server is
                // configurable.
                this.m_NewDHCPServerConfigurable = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetDHCPServerConfigurableResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewDHCPServerConfigurable'.
        /// </summary>
        private System.Boolean m_NewDHCPServerConfigurable;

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

            // With a single Boolean field, neither branch has anything to release.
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

            // Dispose may be called any number of times.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
