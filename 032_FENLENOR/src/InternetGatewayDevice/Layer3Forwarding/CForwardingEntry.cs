#pragma warning disable 1591
namespace FENLENOR.InternetGatewayDevice.Layer3Forwarding
{
    /// <summary>
    /// Holds the structure 'ForwardingEntry'.
    /// </summary>
    public sealed class CForwardingEntry : System.IDisposable
    {
        /// <summary>
        /// The member 'NewDestIPAddress' of the structure 'ForwardingEntry'.
        /// </summary>
        [System.ComponentModel.Category("NewForwardingEntry")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewDestIPAddress
        {
            // Returns the destination address text exactly as stored. It stays null until set,
            // because DefaultValue("") only guides designers and serializers and does not assign
            // the field.
            get
            {
                    System.String result;

                result = this.m_NewDestIPAddress;
                return(result);
            }
            // No address format is checked. Any text, including empty or null, is stored as is.
            set
            {
                this.m_NewDestIPAddress = value;
            }
        }

        /// <summary>
        /// The member 'NewDestSubnetMask' of the structure 'ForwardingEntry'.
        /// </summary>
        [System.ComponentModel.Category("NewForwardingEntry")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewDestSubnetMask
        {
            get
            {
                    System.String result;

                result = this.m_NewDestSubnetMask;
                return(result);
            }
            // The mask is held as text, separate from the address. Nothing here checks that the
            // two agree.
            set
            {
                this.m_NewDestSubnetMask = value;
            }
        }

        /// <summary>
        /// The member 'NewSourceIPAddress' of the structure 'ForwardingEntry'.
        /// </summary>
        [System.ComponentModel.Category("NewForwardingEntry")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewSourceIPAddress
        {
            // The source pair is independent of the destination pair, and setting one never
            // changes the other. It is also null until set.
            get
            {
                    System.String result;

                result = this.m_NewSourceIPAddress;
                return(result);
            }
            set
            {
                this.m_NewSourceIPAddress = value;
            }
        }

        /// <summary>
        /// The member 'NewSourceSubnetMask' of the structure 'ForwardingEntry'.
        /// </summary>
        [System.ComponentModel.Category("NewForwardingEntry")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewSourceSubnetMask
        {
            get
            {
                    System.String result;

                result = this.m_NewSourceSubnetMask;
                return(result);
            }
            set
            {
                this.m_NewSourceSubnetMask = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public CForwardingEntry()
        {
        }


        /// <summary>
        /// Holds the member 'NewDestIPAddress'.
        /// </summary>
        private System.String m_NewDestIPAddress;

        /// <summary>
        /// Holds the member 'NewDestSubnetMask'.
        /// </summary>
        private System.String m_NewDestSubnetMask;

        /// <summary>
        /// Holds the member 'NewSourceIPAddress'.
        /// </summary>
        private System.String m_NewSourceIPAddress;

        /// <summary>
        /// Holds the member 'NewSourceSubnetMask'.
        /// </summary>
        private System.String m_NewSourceSubnetMask;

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

            // Nothing is held that needs releasing, so neither explicit disposal nor finalization
            // does any work here.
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

            // Repeated calls have no further effect, because each call releases nothing.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
