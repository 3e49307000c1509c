#pragma warning disable 1591
namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// Holds the structure 'GetDefaultWEPKeyIndexResponse'.
    /// </summary>
    public sealed class GetDefaultWEPKeyIndexResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewDefaultWEPKeyIndex' of the structure 'GetDefaultWEPKeyIndexResponse'.
        /// </summary>
        [System.ComponentModel.Category("NewPortMappingEntry")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.UInt32 NewDefaultWEPKeyIndex
        {
            get
            {
                    System.UInt32 result;

                // The index is unsigned and zero until set. DefaultValue("") does not assign it.
                result = this.m_NewDefaultWEPKeyIndex;
                return(result);
            }
            set
            {
                // Any UInt32 is stored. No range check ties it to a number of keys.
                this.m_NewDefaultWEPKeyIndex = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetDefaultWEPKeyIndexResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewDefaultWEPKeyIndex'.
        /// </summary>
        private System.UInt32 m_NewDefaultWEPKeyIndex;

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

            // The class holds only a number, so there is nothing to release.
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

            // Calling Dispose more than once does nothing further.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
