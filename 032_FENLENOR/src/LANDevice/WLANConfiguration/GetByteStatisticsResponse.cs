#pragma warning disable 1591
namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// Holds the structure 'GetByteStatisticsResponse'.
    /// </summary>
    public sealed class GetByteStatisticsResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewTotalBytesSent' of the structure 'GetByteStatisticsResponse'.
        /// </summary>
        [System.ComponentModel.Category("Hosts")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.UInt32 NewTotalBytesSent
        {
            get
            {
                    System.UInt32 result;

                // The sent total is an unsigned 32-bit count, so it ranges from 0 to 4294967295.
                // It is zero until set.
                result = this.m_NewTotalBytesSent;
                return(result);
            }
            set
            {
                // Any UInt32 is stored as given. This class does not compare it with earlier
                // values.
                this.m_NewTotalBytesSent = value;
            }
        }

        /// <summary>
        /// The member 'NewTotalBytesReceived' of the structure 'GetByteStatisticsResponse'.
        /// </summary>
        [System.ComponentModel.Category("Hosts")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.UInt32 NewTotalBytesReceived
        {
            get
            {
                    System.UInt32 result;

                // The received total is independent of the sent total and has the same 0 to
                // 4294967295 range. It is zero until set.
                result = this.m_NewTotalBytesReceived;
                return(result);
            }
            set
            {
                this.m_NewTotalBytesReceived = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetByteStatisticsResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewTotalBytesSent'.
        /// </summary>
        private System.UInt32 m_NewTotalBytesSent;

        /// <summary>
        /// Holds the member 'NewTotalBytesReceived'.
        /// </summary>
        private System.UInt32 m_NewTotalBytesReceived;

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

            // The class holds only two numbers, so there is nothing to release.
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
