/*
 * Holds adapter scan options that describe the addresses to probe as a range between two bounds,
 * alongside the inherited adapter address and mask.
 */
using System.Runtime.Serialization;
using System.Net;
using System.ServiceModel;

namespace Welvetro.MInfraIS2.Arp
{
	[DataContract]
    public sealed class SingleAdapterIPOptionsRange : SingleAdapterIPOptions
	{
		private IPAddress RangeMax;
		private IPAddress RangeMin;
		public SingleAdapterIPOptionsRange(IPAddress adpIp, IPAddress subMask, IPAddress rangeMin, IPAddress rangeMax)
		{
			// Stores the bounds exactly as passed and does not compare them.
			MaxIp = rangeMax;
			MinIp = rangeMin;
			AdapterIp = adpIp;
			Subnetmask = subMask;
		}
		[DataMember(Order = 1)]
        public IPAddress MaxIp { get { return this.RangeMax; } set { this.RangeMax = value; } }
		[DataMember(Order = 2)]
        public IPAddress MinIp { get { return this.RangeMin; } set { this.RangeMin = value; } }

		public override string ToString()
		{
			string str = base.ToString();
			// A null bound prints as empty text after its label. MinIp is printed before MaxIp
			// even though MaxIp has the lower serialization order.
			return str + "RangeMin:" + MinIp + "RangeMax:" + MaxIp;
		}
	}
}
