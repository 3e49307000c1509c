/*
 * Describes one HomePlug device seen through a local adapter. It holds the adapter's MAC and id,
 * the device's MAC, and optional info, version, PHY rate and update records. ToString condenses
 * these into one line, falling back through whichever optional records are present.
 */
namespace Welvetro.MInfraIS2.HomePlug
{
    using Welvetro.MInfraIS2.Info;
    using Welvetro.MSystemHlp.Container;
    using System.Runtime.Serialization;

    [DataContract]
    public sealed class HomePlugDevice
    {

        private MACAddress _adapterMac;
        private string _adapterid;
        private MACAddress _plcMac;
        private PlcInfo _plcInfo;
        private PlcVersion _plcVersion;
        private PlcPhyRateList _plcPhyRates;
        private IPMacUpdateInfo _updateInfo;

        public HomePlugDevice()
        {
        }

        [DataMember(Order=1)]
        public MACAddress AdapterMac { get { return this._adapterMac; } set { this._adapterMac = value; } }
        [DataMember(Order=2)]
        public string AdapterID { get { return this._adapterid; } set { this._adapterid = value; } }
        [DataMember(Order=3)]
        public MACAddress PlcMac { get { return this._plcMac; } set { this._plcMac = value; } }
        [DataMember(Order=4)]
        public PlcInfo PlcInfo { get { return this._plcInfo; } set { this._plcInfo = value; } }
        [DataMember(Order=5)]
        public PlcVersion PlcVersion { get { return this._plcVersion; } set { this._plcVersion = value; } }
        [DataMember(Order=6)]
        public PlcPhyRateList PlcPhyRates { get { return this._plcPhyRates; } set { this._plcPhyRates = value; } }
        [DataMember(Order=7)]
        public IPMacUpdateInfo UpdateInfo { get { return this._updateInfo; } set { this._updateInfo = value; } }

        /// <summary>
        /// The label is PlcInfo.mfg when PlcInfo is set, otherwise PlcVersion.hardware when
        /// PlcVersion is set, otherwise "Unknown". The status follows after two spaces only when
        /// PlcVersion is set. With only PlcVersion present the result reads "&lt;mac&gt;
        /// &lt;hardware&gt;  &lt;status&gt;". PlcMac must be non-null here.
        /// </summary>
        public override string ToString()
        {
            return ((this.PlcMac).ToString() + "  " + ((this.PlcInfo == null) ? ((this.PlcVersion == null) ? "Unknown" : this.PlcVersion.hardware) : this.PlcInfo.mfg) + ((this.PlcVersion == null) ? "" : "  ") + ((this.PlcVersion == null) ? "" : this.PlcVersion.status.ToString()));
        }
    }
}
