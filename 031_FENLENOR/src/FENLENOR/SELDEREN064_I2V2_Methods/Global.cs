namespace FENLENOR.SELDEREN064_I2V2_Methods
{
    /// <summary>
    /// Namespaces and type names the request classes write into the SOAP body.
    /// </summary>
    public static class Global
    {
        /// <summary>The namespace of the "u" method elements: the service type.</summary>
        public const string xmlNSSpaceu = "urn:dslforum-org:service:SELDEREN064:2";
        /// <summary>Argument elements carry no namespace.</summary>
        public const string xmlNSSpacenone = "";
        public const string xmlEncodingStyle = "http://schemas.xmlsoap.org/soap/encoding/";
        /// <summary>The array type up to the opening bracket; the caller appends the count and "]".</summary>
        public const string xmlArrayType = "xsd:string[";
        public const string xmlMethodResponse_MappingStringType = "string";
        public const string xmlstringType = "http://www.w3.org/2001/XMLSchema";
        public const string xmlNSintance = "http://www.w3.org/2001/XMLSchema-instance";
    }
}
