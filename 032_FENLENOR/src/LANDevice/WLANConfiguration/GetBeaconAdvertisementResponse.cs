#pragma warning disable 1591
namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// Holds the structure 'GetBeaconAdvertisementResponse'.
    /// </summary>
    public sealed class GetBeaconAdvertisementResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewBeaconAdvertisementEnabled' of the structure 'GetBeaconAdvertisementResponse'.
        /// </summary>
        [System.ComponentModel.Category("WLANConfiguration")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.Boolean NewBeaconAdvertisementEnabled
        {
            // MarshalAs U1 gives the flag a one-byte layout for unmanaged callers. Managed use is
            // unchanged.
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                    System.Boolean result;

                // The value is false until set. The DefaultValue attribute does not assign the
                // field.
                result = this.m_NewBeaconAdvertisementEnabled;
                return(result);
            }
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                // The flag is stored as given and is not passed on to the device by this class.
                this.m_NewBeaconAdvertisementEnabled = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetBeaconAdvertisementResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewBeaconAdvertisementEnabled'.
        /// </summary>
        private System.Boolean m_NewBeaconAdvertisementEnabled;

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

            // With only a Boolean held, disposal has no work in either branch.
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
