#pragma warning disable 1591
namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// Holds the structure 'GetBeaconTypeResponse'.
    /// </summary>
    public sealed class GetBeaconTypeResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewBeaconType' of the structure 'GetBeaconTypeResponse'.
        /// </summary>
        [System.ComponentModel.Category("WLANConfiguration")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewBeaconType
        {
            get
            {
                    System.String result;

                // Returns the beacon type text as received. It is null until set, since
                // DefaultValue("") does not assign the field.
                result = this.m_NewBeaconType;
                return(result);
            }
            set
            {
                // Any text, including null or empty, is stored. It is not checked against known
                // beacon types.
                this.m_NewBeaconType = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetBeaconTypeResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewBeaconType'.
        /// </summary>
        private System.String m_NewBeaconType;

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

            // Calling Dispose more than once does nothing further.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
