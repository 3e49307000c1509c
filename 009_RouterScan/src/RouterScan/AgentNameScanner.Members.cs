using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MInfraIS2Agents.Scan;
using TRtrAgentI2;
using Welvetro.MSystemHlp;

namespace RouterScan
{
    /// <summary>
    /// The pool's master: it asks the gateway (AgentName) by SSDP for TR-064 gateway devices and
    /// requests a probe of every device that answers; the search is repeated until the pool stops
    /// it. The SSDP port is 1900 unless the setting TOTR64DEVICE_SSDP_PORT (environment) names
    /// another.
    /// </summary>
    internal sealed partial class AgentNameScanner
    {
        internal const string SsdpPortSetting = "TOTR64DEVICE_SSDP_PORT";
        private const string SearchTarget = "urn:dslforum-org:device:InternetGatewayDevice:1";
        private const int AnswerTime = 3000;
        private const int RescanInterval = 5 * 60 * 1000;

        internal sealed class ProbeRequestArgs : EventArgs
        {
            internal readonly SSDP_Data Ssdp;

            internal ProbeRequestArgs(SSDP_Data ssdp)
            {
                Ssdp = ssdp;
            }
        }

        private ScanOutcome DoScanNBD(AgentNameScanParams startParams)
        {
            IScanRequestSignals pool = Agent as IScanRequestSignals;
            IPAddress gateway;
            if (pool == null || !IPAddress.TryParse(startParams.AgentName, out gateway))
                return ScanOutcome.MissingParameters;
            HashSet<string> requested = new HashSet<string>();
            do
            {
                foreach (string location in Search(gateway))
                {
                    if (!requested.Add(location))
                        continue;
                    SSDP_Data ssdp = new SSDP_Data();
                    ssdp.m_SSDP_Location = location;
                    ssdp.mac = MInfraIS2Agents.ARPLib.HelperSendArp.SendSingleArpRequest(gateway).ToString();
                    pool.NotifyProbeRequested(new ProbeRequestArgs(ssdp));
                }
                if (PeekAbortMessage())
                    return ScanOutcome.Aborted;
            } while (ScannerMsg.Abort != WaitForMessage(RescanInterval, null));
            return ScanOutcome.Aborted;
        }

        private List<string> Search(IPAddress gateway)
        {
            List<string> locations = new List<string>();
            string port = Environment.GetEnvironmentVariable(SsdpPortSetting);
            IPEndPoint target = new IPEndPoint(gateway, string.IsNullOrEmpty(port) ? 1900 : int.Parse(port));
            byte[] request = Encoding.ASCII.GetBytes("M-SEARCH * HTTP/1.1\r\nHOST: 239.255.255.250:1900\r\nMAN: \"ssdp:discover\"\r\nMX: 2\r\nST: " + SearchTarget + "\r\n\r\n");
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
            {
                udp.Client.ReceiveTimeout = 250;
                udp.Send(request, request.Length, target);
                DateTime end = DateTime.UtcNow.AddMilliseconds(AnswerTime);
                while (DateTime.UtcNow < end && !PeekAbortMessage())
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    string answer;
                    try
                    {
                        answer = Encoding.ASCII.GetString(udp.Receive(ref from));
                    }
                    catch (SocketException)
                    {
                        continue;
                    }
                    foreach (string line in answer.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                        if (line.StartsWith("LOCATION:", StringComparison.OrdinalIgnoreCase))
                            locations.Add(line.Substring(9).Trim());
                }
            }
            ScrapDump(string.Format("{0} answered with {1} device(s)", gateway, locations.Count));
            return locations;
        }

        private void ScrapDump(string message)
        {
            OutputHelper.WriteLine("RouterI2 NBD " + WorkerId + ": " + message);
        }
    }
}
