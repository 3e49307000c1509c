#pragma warning disable 1591
namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// Holds the structure 'GetAutoRateFallBackModeResponse'.
    /// </summary>
    public sealed class GetAutoRateFallBackModeResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewAutoRateFallBackEnabled' of the structure 'GetAutoRateFallBackModeResponse'.
        /// </summary>
        [System.ComponentModel.Category("WLANConfiguration")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.Boolean NewAutoRateFallBackEnabled
        {
            // When passed to unmanaged code, the flag is marshalled as one byte. Managed callers
            // see an ordinary Boolean.
            [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            get
            {
                    System.Boolean result;

                // The value is false until set. DefaultValue("") only informs designers and does
                // not assign the field.
                result = this.m_NewAutoRateFallBackEnabled;
                return(result);
            }
            [param: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
            set
            {
                // Any Boolean is accepted. The value is stored and not sent anywhere by this
                // class.
                this.m_NewAutoRateFallBackEnabled = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetAutoRateFallBackModeResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewAutoRateFallBackEnabled'.
        /// </summary>
        private System.Boolean m_NewAutoRateFallBackEnabled;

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

            // Only a Boolean is held, so disposal releases nothing in either case.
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

            // Repeated calls are harmless, since nothing is released.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
