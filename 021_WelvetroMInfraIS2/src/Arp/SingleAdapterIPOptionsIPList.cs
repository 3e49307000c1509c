/*
 * Holds adapter scan options that list the addresses to probe one by one. The adapter address and
 * subnet mask are set through members inherited from SingleAdapterIPOptions.
 */
using System.Net;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;


namespace Welvetro.MInfraIS2.Arp
{
	[DataContract]
    public sealed class SingleAdapterIPOptionsIPList : SingleAdapterIPOptions
	{
		private List<IPAddress> Iplist;

		public SingleAdapterIPOptionsIPList(IPAddress adpIp, IPAddress subMask, List<IPAddress> ips)
		{
			AdapterIp = adpIp;
			Subnetmask = subMask;
			AlgoInfoListIps = ips;
		}

		[DataMember(Order=1)]
        public List<IPAddress> AlgoInfoListIps {
			get { return this.Iplist; }
			set { this.Iplist = value; }
		}

		public override string ToString()
		{
			string str = base.ToString();
			// A null list leaves the base text unchanged. Otherwise the count is appended
			// directly, with no separator.
			if (AlgoInfoListIps != null) {
				str += "Count: " + AlgoInfoListIps.Count;
			}
			return str;
		}
	}
}
