using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.OS;

namespace App.Scanning {

	/// <summary>
	/// Start parameters of the system-network scan: label and the sink of its results.
	/// </summary>
	internal sealed class ScanStartArgs : MInfraIS2Agents.Scan.ThreadScannerStartParams {

		internal ScanStartArgs(string label, IScanEventSink sink)
			: base(label, sink) {
		}
	}

	/// <summary>
	/// Stand-in for the scanner's hidden string table (the maker's obfuscated strings): it does not
	/// decode them and answers each id with the placeholder "#" + id.
	/// </summary>
	internal static class ErrorMessages {

		internal static string GetResourceString(int id) {
			return "#" + id.ToString();
		}
	}

	/// <summary>
	/// The scan of this system's network interfaces: each operational or present interface is
	/// reported with its kind, state and IPv4 addresses, with the progress after each one.
	/// </summary>
	internal sealed partial class ScanWorker {

		internal sealed class ScanResult {
			internal readonly string Id;
			internal readonly string Name;
			internal readonly NetworkInterfaceType Type;
			internal readonly OperationalStatus Status;
			internal readonly string[] IPv4;

			internal ScanResult(string id, string name, NetworkInterfaceType type, OperationalStatus status, string[] ipv4) {
				Id = id;
				Name = name;
				Type = type;
				Status = status;
				IPv4 = ipv4;
			}
		}

		internal sealed class ScanProgress {
			internal readonly int Done;
			internal readonly int Total;

			internal ScanProgress(int done, int total) {
				Done = done;
				Total = total;
			}
		}

		private IScanEventSink mSignals;
		private NetworkInterface[] mInterfaces;

		private void ScanBegin() {
			PrintInfoMessage("scan begins");
		}

		private bool PreScan() {
			try {
				mInterfaces = NetworkInterface.GetAllNetworkInterfaces();
			} catch (NetworkInformationException e) {
				PrintInfoMessage(e.Message);
				return false;
			}
			return mSignals != null;
		}

		private SystemErrorCodes ExecuteScan() {
			for (int i = 0; i < mInterfaces.Length; i++) {
				if (PeekAbortMessage())
					return SystemErrorCodes.ERROR_SUCCESS;
				NetworkInterface ni = mInterfaces[i];
				List<string> ipv4 = new List<string>();
				foreach (UnicastIPAddressInformation address in ni.GetIPProperties().UnicastAddresses)
					if (address.Address.AddressFamily == AddressFamily.InterNetwork)
						ipv4.Add(address.Address.ToString());
				mSignals.ReportScanResult(new ScanResult(ni.Id, ni.Name, ni.NetworkInterfaceType, ni.OperationalStatus, ipv4.ToArray()));
				mSignals.ReportScanProgress(new ScanProgress(i + 1, mInterfaces.Length));
			}
			return SystemErrorCodes.ERROR_SUCCESS;
		}

		private void ScanEnd() {
			mInterfaces = null;
			PrintInfoMessage("scan ends");
		}

		private void PrintInfoMessage(string message) {
			OutputHelper.WriteLine("SystemNetworkScan: " + message);
		}
	}
}
