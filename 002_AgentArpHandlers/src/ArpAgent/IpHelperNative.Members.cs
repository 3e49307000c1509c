using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using Welvetro.MInfraIS2.Arp;

namespace ArpAgent
{
	/// <summary>
	/// The IP Helper calls of the ARP agent: the OS ARP table (GetIpNetTable) and one ARP request
	/// (SendARP).
	/// </summary>
	internal static partial class IpHelperNative
	{
		private const int NoError = 0;

		[DllImport("IpHlpApi.dll", EntryPoint = "SendARP")]
		private static extern int SendARP(int destIp, int srcIp, byte[] pMacAddr, ref int phyAddrLen);

		/// <summary>
		/// The rows of the ARP table; empty when it cannot be read.
		/// </summary>
		internal static ArpTableRow[] GetArpTable()
		{
			int size = 0;
			int result;
			try
			{
				result = GetIpNetTable(IntPtr.Zero, ref size, true);
			}
			catch (DllNotFoundException)
			{
				// no IP helper (Mono)
				return new ArpTableRow[0];
			}
			if (result != ErrorInsufficientBuffer && result != ErrorMoreData && result != NoError)
				return new ArpTableRow[0];
			IntPtr buffer = IntPtr.Zero;
			try
			{
				do
				{
					if (buffer != IntPtr.Zero)
						Marshal.FreeHGlobal(buffer);
					buffer = Marshal.AllocHGlobal(size);
					result = GetIpNetTable(buffer, ref size, true);
				} while (result == ErrorInsufficientBuffer);
				if (result != NoError)
					return new ArpTableRow[0];
				int count = Marshal.ReadInt32(buffer);
				int rowSize = Marshal.SizeOf(typeof(IpNetRow));
				IntPtr row = new IntPtr(buffer.ToInt64() + 4);
				List<ArpTableRow> rows = new List<ArpTableRow>(count);
				for (int i = 0; i < count; i++)
				{
					IpNetRow r = (IpNetRow)Marshal.PtrToStructure(row, typeof(IpNetRow));
					rows.Add(new ArpTableRow(r.Index, r.PhysAddr, r.Addr, r.Type, r.PhysAddrLen));
					row = new IntPtr(row.ToInt64() + rowSize);
				}
				return rows.ToArray();
			}
			finally
			{
				if (buffer != IntPtr.Zero)
					Marshal.FreeHGlobal(buffer);
			}
		}

		/// <summary>
		/// The MAC address of the host at address, null when it does not answer.
		/// </summary>
		internal static byte[] SendArp(IPAddress address)
		{
			byte[] mac = new byte[MaxPhysAddrLength];
			int length = mac.Length;
			int destination = BitConverter.ToInt32(address.GetAddressBytes(), 0);
			if (SendARP(destination, 0, mac, ref length) != NoError || length < 6)
				return null;
			byte[] result = new byte[6];
			Array.Copy(mac, result, 6);
			return result;
		}
	}
}
