namespace Welvetro.MInfraIS2
{
    using Welvetro.MInfraIS2.Arp;
using System.Runtime.Serialization;
using System.ServiceModel;

    /// <summary>
    /// Holds the result
    /// </summary>
	[DataContract]
	public sealed class IPMacResult
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public IPMacResult() 
            : base()
        { }

        /// <summary>
        /// IPMac result
        /// </summary>
        [DataMember(Order = 1)]
        public IPMACEntry IPMac;
        /// <summary>
        /// Device id of adapter the result was scanned on.
        /// </summary>
        [DataMember(Order = 2)]
        public string AdapterDeviceID;
	}
}
