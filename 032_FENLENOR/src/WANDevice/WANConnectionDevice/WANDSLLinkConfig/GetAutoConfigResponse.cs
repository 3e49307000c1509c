#pragma warning disable 1591
namespace FENLENOR.WANDevice.WANConnectionDevice.WANDSLLinkConfig
{
    /// <summary>
    /// Holds the structure 'GetAutoConfigResponse'.
    /// </summary>
    public sealed class GetAutoConfigResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewAutoConfig' of the structure 'GetAutoConfigResponse'.
        /// </summary>
        [System.ComponentModel.Category("NewIPInterface")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.Boolean NewAutoConfig
        {
            // MarshalAs U1 makes the value a one-byte boolean when passed to unmanaged code.
            // Ordinary managed use is unaffected.
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                    System.Boolean result;

                // The value is false until set. The DefaultValue("") attribute does not assign the
                // field.
                result = this.m_NewAutoConfig;
                return(result);
            }
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                this.m_NewAutoConfig = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetAutoConfigResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewAutoConfig'.
        /// </summary>
        private System.Boolean m_NewAutoConfig;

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

            // With a single Boolean field there is nothing to release, so this branch does no
            // work.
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

            // Calling Dispose more than once has no further effect.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
