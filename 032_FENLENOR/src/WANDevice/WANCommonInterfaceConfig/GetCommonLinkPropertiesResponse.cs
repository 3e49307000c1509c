#pragma warning disable 1591
namespace FENLENOR.WANDevice.WANCommonInterfaceConfig
{
    /// <summary>
    /// Holds the structure 'GetCommonLinkPropertiesResponse'.
    /// </summary>
    public sealed class GetCommonLinkPropertiesResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewWANAccessType' of the structure 'GetCommonLinkPropertiesResponse'.
        /// </summary>
        [System.ComponentModel.Category("WANCommonInterfaceConfig")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewWANAccessType
        {
            get
            {
                    System.String result;

                // Returns the access type text as received. It is null until set, since
                // DefaultValue("") does not assign the field.
                result = this.m_NewWANAccessType;
                return(result);
            }
            set
            {
                // The value is not checked against any list of access types. Null and empty are
                // accepted.
                this.m_NewWANAccessType = value;
            }
        }

        /// <summary>
        /// The member 'NewLayer1UpstreamMaxBitRate' of the structure 'GetCommonLinkPropertiesResponse'.
        /// </summary>
        [System.ComponentModel.Category("WANCommonInterfaceConfig")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.UInt32 NewLayer1UpstreamMaxBitRate
        {
            get
            {
                    System.UInt32 result;

                // The upstream rate is unsigned 32-bit, ranging from 0 to 4294967295. It is zero
                // until set.
                result = this.m_NewLayer1UpstreamMaxBitRate;
                return(result);
            }
            set
            {
                // The value is not compared with the downstream rate. The two are stored
                // independently.
                this.m_NewLayer1UpstreamMaxBitRate = value;
            }
        }

        /// <summary>
        /// The member 'NewLayer1DownstreamMaxBitRate' of the structure 'GetCommonLinkPropertiesResponse'.
        /// </summary>
        [System.ComponentModel.Category("WANCommonInterfaceConfig")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.UInt32 NewLayer1DownstreamMaxBitRate
        {
            get
            {
                    System.UInt32 result;

                // The downstream rate has the same 0 to 4294967295 range and is zero until set.
                result = this.m_NewLayer1DownstreamMaxBitRate;
                return(result);
            }
            set
            {
                this.m_NewLayer1DownstreamMaxBitRate = value;
            }
        }

        /// <summary>
        /// The member 'NewPhysicalLinkStatus' of the structure 'GetCommonLinkPropertiesResponse'.
        /// </summary>
        [System.ComponentModel.Category("WANCommonInterfaceConfig")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewPhysicalLinkStatus
        {
            get
            {
                    System.String result;

                // The link status is held as text, exactly as received, and is not mapped to an
                // enumeration. It is null until set.
                result = this.m_NewPhysicalLinkStatus;
                return(result);
            }
            set
            {
                // Any string, including null, is stored.
                this.m_NewPhysicalLinkStatus = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetCommonLinkPropertiesResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewWANAccessType'.
        /// </summary>
        private System.String m_NewWANAccessType;

        /// <summary>
        /// Holds the member 'NewLayer1UpstreamMaxBitRate'.
        /// </summary>
        private System.UInt32 m_NewLayer1UpstreamMaxBitRate;

        /// <summary>
        /// Holds the member 'NewLayer1DownstreamMaxBitRate'.
        /// </summary>
        private System.UInt32 m_NewLayer1DownstreamMaxBitRate;

        /// <summary>
        /// Holds the member 'NewPhysicalLinkStatus'.
        /// </summary>
        private System.String m_NewPhysicalLinkStatus;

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

            // Two strings and two numbers are held, so there is nothing to release.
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
