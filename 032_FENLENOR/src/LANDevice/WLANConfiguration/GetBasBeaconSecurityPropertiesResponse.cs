#pragma warning disable 1591
namespace FENLENOR.LANDevice.WLANConfiguration
{
    /// <summary>
    /// Holds the structure 'GetBasBeaconSecurityPropertiesResponse'.
    /// </summary>
    public sealed class GetBasBeaconSecurityPropertiesResponse : System.IDisposable
    {
        /// <summary>
        /// The member 'NewBasicEncryptionModes' of the structure 'GetBasBeaconSecurityPropertiesResponse'.
        /// </summary>
        [System.ComponentModel.Category("NewPortMappingEntry")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewBasicEncryptionModes
        {
            // The encryption modes are returned as one string, exactly as received. The value is
            // null until set, because DefaultValue("") does not assign the field.
            get
            {
                    System.String result;

                result = this.m_NewBasicEncryptionModes;
                return(result);
            }
            // The value is stored without checking it against any list of known modes. Null and
            // empty are accepted.
            set
            {
                this.m_NewBasicEncryptionModes = value;
            }
        }

        /// <summary>
        /// The member 'NewBasicAuthenticationMode' of the structure 'GetBasBeaconSecurityPropertiesResponse'.
        /// </summary>
        [System.ComponentModel.Category("NewPortMappingEntry")]
        [System.ComponentModel.DefaultValueAttribute("")]
        public System.String NewBasicAuthenticationMode
        {
            // The authentication mode is kept separate from the encryption modes. Nothing here
            // checks that the two agree.
            get
            {
                    System.String result;

                result = this.m_NewBasicAuthenticationMode;
                return(result);
            }
            set
            {
                this.m_NewBasicAuthenticationMode = value;
            }
        }

        /// <summary>
        /// The public constructor.
        /// </summary>

        public GetBasBeaconSecurityPropertiesResponse()
        {
        }


        /// <summary>
        /// Holds the member 'NewBasicEncryptionModes'.
        /// </summary>
        private System.String m_NewBasicEncryptionModes;

        /// <summary>
        /// Holds the member 'NewBasicAuthenticationMode'.
        /// </summary>
        private System.String m_NewBasicAuthenticationMode;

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

            // Only two strings are held, so there is nothing to release.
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

            // Dispose may be called repeatedly, and no call releases anything.
            this.Dispose(true);
            System.GC.SuppressFinalize(this);

        }

    }
}
#pragma warning restore 1591
