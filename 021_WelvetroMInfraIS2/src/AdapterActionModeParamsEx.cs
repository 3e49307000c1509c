/*
 * Wraps an AdapterActionModeParams value and two flags so they travel together as one data
 * contract. The class only stores what callers set and adds no logic of its own.
 */
namespace Welvetro.MInfraIS2
{
    using Welvetro.MInfraIS2.Arp;
using System.Runtime.Serialization;
using System.ServiceModel;

	[DataContract]
	public sealed class AdapterActionModeParamsEx
    {
        private AdapterActionModeParams _pars;
        private bool _isFromScanManager;
        private bool _forceScanStart;

        /// <summary>
        /// Constructor
        /// </summary>
        public AdapterActionModeParamsEx() 
            : base()
        { }

        [DataMember(Order = 1)]
        public AdapterActionModeParams pars { get { return this._pars; } set { this._pars = value; } }
        [DataMember(Order=2)]
        public bool IsFromScanManager { get { return this._isFromScanManager; } set { this._isFromScanManager = value; } }
        /// <summary>
        /// ForceScanStart has the same Order value as IsFromScanManager. The serializer places both
        /// after pars and orders the two of them alphabetically.
        /// </summary>
        [DataMember(Order=2)]
        public bool ForceScanStart { get { return this._forceScanStart; } set { this._forceScanStart = value; } }
	}
}
