namespace Welvetro.MInfraIS2.Arp
{
using System.Runtime.Serialization;
using System.ServiceModel;

    /// <summary>
    /// Holds the result
    /// </summary>
	[DataContract]
    public sealed class ArpScanResult
    {
        /// <summary>
        /// Result may be partial. IsResultComplete tells the receiver whether more entries could
        /// exist.
        /// </summary>
        private IPMACEntry[] _result;
        private bool _isResultComplete;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="res"></param>
        /// <param name="complete"></param>
        public ArpScanResult(IPMACEntry[] res, bool complete) 
            : base()
        {
            Result = res;
            IsResultComplete = complete;
        }

        /// <summary>
        /// Arp results
        /// </summary>
        [DataMember(Order = 1)]
        public IPMACEntry[] Result { get { return this._result; } set { this._result = value; } }
        /// <summary>
        /// Indicates, whether the result is complete.
        /// </summary>
        [DataMember(Order = 2)]
        public bool IsResultComplete { get { return this._isResultComplete; } set { this._isResultComplete = value; } }
	}
}
