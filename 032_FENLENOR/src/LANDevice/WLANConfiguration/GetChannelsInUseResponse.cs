#pragma warning disable 1591
namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// Holds the structure 'GetChannelsInUseResponse'.
    /// </summary>
    public sealed class GetChannelsInUseResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'strNewChannelsInUse' of the structure 'GetChannelsInUseResponse'.
        /// </summary>
        [System.ComponentModel.Category("WLANConfiguration")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String strNewChannelsInUse
        {
            get
            {
                    System.String result;

                // The property is named strNewChannelsInUse while the field is m_NewChannelsInUse.
                // Both names refer to this one value, which is held as received and is null until
                // set.
                result = this.m_NewChannelsInUse;
                return(result);
            }
            set
            {
                // Any text, including null or empty, is stored. It is not parsed into channel
                // numbers.
                this.m_NewChannelsInUse = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetChannelsInUseResponse()
        {
        }


        /// <summary>
        /// Holds the member 'strNewChannelsInUse'.
        /// </summary>
        private System.String m_NewChannelsInUse;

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

            // Repeated calls do nothing further.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
