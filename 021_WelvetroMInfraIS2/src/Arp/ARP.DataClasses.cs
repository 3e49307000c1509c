/*
 * Describes one network adapter to work on by its IP address, subnet mask and a list of addresses
 * to leave out, as an abstract data contract whose members serialize in the order 1 to 3.
 */
using System.ServiceModel;
using System.Runtime.Serialization;
using System.Net;

namespace Welvetro.MInfraIS2.Arp
{
	using Welvetro.MSystemHlp.Container;

	[DataContract]
	public abstract class SingleAdapterIPOptions
	{
		#region Data vars
		private IPAddress _adapterIp;
		private IPAddress _subnetMask;
		private IPAddress[] _blockedIps;
		#endregion

		#region Constructors
		public SingleAdapterIPOptions()
		{
		}
		#endregion

		#region Properties
		[DataMember(Order = 1)]
		public IPAddress AdapterIp
		{
			get { return _adapterIp; }
			set { _adapterIp = value; }
		}

		[DataMember(Order = 2)]
		public IPAddress Subnetmask
		{
			get { return _subnetMask; }
			set { _subnetMask = value; }
		}

		[DataMember(Order = 3)]
		public IPAddress[] BlockedIPs
		{
			get { return _blockedIps; }
			set { _blockedIps = value; }
		}
		#endregion

		/// <summary>
		/// Only the address and mask appear in the text; the blocked list is left out, and a null
		/// address adds nothing to the string.
		/// </summary>
		public override string ToString()
		{
			return "SingleAdapter2Scan.IP=" + this.AdapterIp + ";IPMask=" + this.Subnetmask;
		}
	}
}
