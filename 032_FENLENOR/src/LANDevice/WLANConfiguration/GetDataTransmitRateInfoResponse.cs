#pragma warning disable 1591
namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// Holds the structure 'GetDataTransmitRateInfoResponse'.
    /// </summary>
    public sealed class GetDataTransmitRateInfoResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewBasicDataTransmitRates' of the structure 'GetDataTransmitRateInfoResponse'.
        /// </summary>
        [System.ComponentModel.Category("WANPPPConnection")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewBasicDataTransmitRates
        {
            get
            {
                    System.String result;

                // The basic rates are held as one string, exactly as received, and are not parsed
                // into numbers. The value is null until set.
                result = this.m_NewBasicDataTransmitRates;
                return(result);
            }
            set
            {
                // Any text is stored. The value is not checked against the possible rates.
                this.m_NewBasicDataTransmitRates = value;
            }
        }

        /// <summary>
        /// The member 'NewOperationalDataTransmitRates' of the structure 'GetDataTransmitRateInfoResponse'.
        /// </summary>
        [System.ComponentModel.Category("WANPPPConnection")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewOperationalDataTransmitRates
        {
            get
            {
                    System.String result;

                // The operational rates are kept apart from the basic rates. Nothing here checks
                // that one list contains the other.
                result = this.m_NewOperationalDataTransmitRates;
                return(result);
            }
            set
            {
                // Null and empty values are accepted.
                this.m_NewOperationalDataTransmitRates = value;
            }
        }

        /// <summary>
        /// The member 'NewPossibleDataTransmitRates' of the structure 'GetDataTransmitRateInfoResponse'.
        /// </summary>
        [System.ComponentModel.Category("WANPPPConnection")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewPossibleDataTransmitRates
        {
            get
            {
                    System.String result;

                // The possible rates are held as received and are null until set. DefaultValue("")
                // does not assign the field.
                result = this.m_NewPossibleDataTransmitRates;
                return(result);
            }
            set
            {
                // The value is stored without any check that it covers the basic or operational
                // rates.
                this.m_NewPossibleDataTransmitRates = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetDataTransmitRateInfoResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewBasicDataTransmitRates'.
        /// </summary>
        private System.String m_NewBasicDataTransmitRates;

        /// <summary>
        /// Holds the member 'NewOperationalDataTransmitRates'.
        /// </summary>
        private System.String m_NewOperationalDataTransmitRates;

        /// <summary>
        /// Holds the member 'NewPossibleDataTransmitRates'.
        /// </summary>
        private System.String m_NewPossibleDataTransmitRates;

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

            // The class holds only strings, so there is nothing to release in either branch.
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

            // Dispose may be called repeatedly, and every call releases nothing.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
