using System;
using System.Net;
using Welvetro.MSystemHlp.Container;

namespace MInfraIS2Agents.ARPLib
{
	/// <summary>
	/// One ARP request for one address (IP Helper SendARP).
	/// </summary>
	internal static class HelperSendArp
	{
		/// <summary>
		/// The MAC address of the host, MACAddress.Null when it does not answer or the request
		/// cannot be sent.
		/// </summary>
		internal static MACAddress SendSingleArpRequest(IPAddress address)
		{
			try
			{
				byte[] mac = ArpAgent.IpHelperNative.SendArp(address);
				return mac == null ? MACAddress.Null : new MACAddress(mac);
			}
			catch (DllNotFoundException)
			{
				return MACAddress.Null;
			}
			catch (EntryPointNotFoundException)
			{
				return MACAddress.Null;
			}
		}
	}
}
