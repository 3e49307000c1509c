#pragma warning disable 1591
namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// Holds the structure 'GetBSSIDResponse'.
    /// </summary>
    public sealed class GetBSSIDResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewBSSID' of the structure 'GetBSSIDResponse'.
        /// </summary>
        [System.ComponentModel.Category("WLANConfiguration")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewBSSID
        {
            get
            {
                    System.String result;

                // Returns the BSSID as text, exactly as received. It is null until set, because
                // DefaultValue("") does not assign the field.
                result = this.m_NewBSSID;
                return(result);
            }
            set
            {
                // No MAC address format is checked. Any string, including null, is stored.
                this.m_NewBSSID = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetBSSIDResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewBSSID'.
        /// </summary>
        private System.String m_NewBSSID;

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

            // Only a string is held, so neither path releases anything.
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

            // Dispose may be called any number of times without further effect.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
