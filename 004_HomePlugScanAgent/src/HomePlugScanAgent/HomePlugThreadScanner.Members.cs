using System;
using System.Collections.Generic;
using System.Net;
using MInfraIS2Agents.Scan;
using Welvetro.MInfraIS2.Arp;
using Welvetro.MInfraIS2.HomePlug;
using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.OS;

namespace HomePlugScanAgent
{
    /// <summary>
    /// Thread start parameters of a HomePlug scan: the bridge adapter the powerline devices hang
    /// off, the HomePlug adapter, and whether a disconnected adapter is scanned all the same.
    /// </summary>
    internal sealed class HomePlugStartParams : ThreadScannerStartParams
    {
        internal readonly string cmoBridge;
        internal readonly string cmiobHomeAdapter;
        internal readonly bool ignoreDisconnectStatus;

        internal HomePlugStartParams(string label, IThreadScannerSignals signals, string bridge, string homePlugAdapter, bool ignoreDisconnect)
            : base(label, signals)
        {
            cmoBridge = bridge;
            cmiobHomeAdapter = homePlugAdapter;
            ignoreDisconnectStatus = ignoreDisconnect;
        }
    }

    /// <summary>
    /// The HomePlug scanner thread: the powerline devices on the bridge adapter are the hosts of
    /// the OS ARP table whose MAC address carries the HomePlug chipset OUI (00:B0:52); each is
    /// reported as found, then all of them as one result. The scan is repeated on a forced refresh
    /// and ends on abort.
    /// </summary>
    internal sealed partial class HomePlugThreadScanner
    {
        private const int RescanInterval = 10 * 60 * 1000;

        private IHomePlugScanSignals ScannerSignals;
        private string m_CMIOB_BridgeAdapter;
        private string m_CMIOB_HomePlugAdapter;
        private bool m_IgnoreDisconnectedStatus;
        private SystemErrorCodes m_LastError = SystemErrorCodes.ERROR_SUCCESS;

        private SystemErrorCodes ScanForHomePlugDevices()
        {
            do
            {
                List<HomePlugDevice> devices = new List<HomePlugDevice>();
                foreach (ArpTableRow row in ArpAgent.IpHelperNative.GetArpTable())
                {
                    if (PeekAbortMessage())
                        return SystemErrorCodes.ERROR_SUCCESS;
                    if (row.physicalAddress == null || row.arpEntryType == ArpEntryType.Invalid || !IsHomePlug(row.physicalAddress))
                        continue;
                    HomePlugDevice device = new HomePlugDevice();
                    device.PlcMac = row.physicalAddress;
                    device.AdapterID = m_CMIOB_BridgeAdapter;
                    devices.Add(device);
                    ScannerSignals.OnHomePlugDeviceFound(device);
                }
                HomePlugResult result = new HomePlugResult();
                result.devices = devices;
                ScannerSignals.OnHomePlugResultReceived(result);
            } while (ScannerMsg.Abort != WaitForMessage(RescanInterval, null));
            return SystemErrorCodes.ERROR_SUCCESS;
        }

        private static bool IsHomePlug(MACAddress mac)
        {
            string text = mac.ToString().ToUpperInvariant();
            return text.StartsWith("00:B0:52") || text.StartsWith("00-B0-52");
        }

        /// <summary>
        /// True when code is success; otherwise the failure is logged and kept as the last error.
        /// </summary>
        private bool IsSuccessCode(ref SystemErrorCodes code, string step)
        {
            if (SystemErrorCodes.ERROR_SUCCESS == code)
                return true;
            m_LastError = code;
            WriteLineAndFlush(step + ": " + code);
            return false;
        }

        private SystemErrorCodes GetLastErrorCode()
        {
            return m_LastError;
        }

        private void HandleExceptionMessage(Exception e, string message)
        {
            WriteLineAndFlush(message + ": " + e);
        }

        private void HandleFinalCleanup()
        {
            ScannerSignals = null;
        }

        private void WriteLineAndFlush(string message)
        {
            OutputHelper.WriteLine("HomePlug " + m_CMIOB_BridgeAdapter + ": " + message);
        }
    }

    /// <summary>
    /// Stand-in for the HomePlug agent's hidden string table (the maker's obfuscated strings): it
    /// does not decode them and answers each id with the placeholder "#" + id.
    /// </summary>
    internal static class ResourceLookup
    {
        internal static string GetString(int id)
        {
            return "#" + id.ToString();
        }
    }
}
