#pragma warning disable 1591
namespace FENLENOR.LANDevice.LANHostConfigManagement
{
    /// <summary>
    /// Holds the structure 'GetAddressRangeResponse'.
    /// </summary>
    public sealed class GetAddressRangeResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewMinAddress' of the structure 'GetAddressRangeResponse'.
        /// </summary>
        [System.ComponentModel.Category("LANHostConfigManagement")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewMinAddress
        {
            // Returns the lower bound as received. It is null until set, since DefaultValue("")
            // does not assign the field.
            get
            {
                    System.String result;

                result = this.m_NewMinAddress;
                return(result);
            }
            // Nothing here checks that the minimum lies at or below the maximum, or that either is
            // a valid address.
            set
            {
                this.m_NewMinAddress = value;
            }
        }

        /// <summary>
        /// The member 'NewMaxAddress' of the structure 'GetAddressRangeResponse'.
        /// </summary>
        [System.ComponentModel.Category("LANHostConfigManagement")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewMaxAddress
        {
            get
            {
                    System.String result;

                result = this.m_NewMaxAddress;
                return(result);
            }
            set
            {
                this.m_NewMaxAddress = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetAddressRangeResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewMinAddress'.
        /// </summary>
        private System.String m_NewMinAddress;

        /// <summary>
        /// Holds the member 'NewMaxAddress'.
        /// </summary>
        private System.String m_NewMaxAddress;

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
                System.Boolean disposing
        )
        {

            // There is nothing to release, whether called from Dispose or otherwise.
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

            // Dispose may be called any number of times, with no effect beyond the first.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
