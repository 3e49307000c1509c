#pragma warning disable 1591
namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// Holds the structure 'GetChannelInfoResponse'.
    /// </summary>
    public sealed class GetChannelInfoResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewChannel' of the structure 'GetChannelInfoResponse'.
        /// </summary>
        [System.ComponentModel.Category("Hosts")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.UInt32 NewChannel
        {
            get
            {
                    System.UInt32 result;

                // The channel is held as an unsigned number and is zero until set.
                // DefaultValue("") does not assign it.
                result = this.m_NewChannel;
                return(result);
            }
            set
            {
                // The value is not checked against the possible channels below, so any UInt32 is
                // stored.
                this.m_NewChannel = value;
            }
        }

        /// <summary>
        /// The member 'NewPossibleChannels' of the structure 'GetChannelInfoResponse'.
        /// </summary>
        [System.ComponentModel.Category("WANPPPConnection")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewPossibleChannels
        {
            get
            {
                    System.String result;

                // The possible channels are returned as one string, exactly as received, and are
                // not split into numbers. The value is null until set.
                result = this.m_NewPossibleChannels;
                return(result);
            }
            set
            {
                this.m_NewPossibleChannels = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetChannelInfoResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewChannel'.
        /// </summary>
        private System.UInt32 m_NewChannel;

        /// <summary>
        /// Holds the member 'NewPossibleChannels'.
        /// </summary>
        private System.String m_NewPossibleChannels;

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

            // Only a number and a string are held, so disposal releases nothing.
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
