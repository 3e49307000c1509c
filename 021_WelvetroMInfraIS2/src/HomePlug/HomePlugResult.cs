/*
 * Groups the HomePlug devices found for one adapter, which is identified here by a MAC string
 * rather than a MACAddress. devices stays null until a caller assigns a list.
 */
namespace Welvetro.MInfraIS2.HomePlug
{
    using Welvetro.MInfraIS2.Info;
    using Welvetro.MSystemHlp.Container;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public sealed class HomePlugResult
    {
        private string _mac;
        private List<HomePlugDevice> _devices;

        public HomePlugResult()
        {
        }

        [DataMember(Order=1)]
        public string AdapterMac { get { return this._mac; } set { this._mac = value; } }
        [DataMember(Order=2)]
        public List<HomePlugDevice> devices { get { return this._devices; } set { this._devices = value; } }
    }
}
