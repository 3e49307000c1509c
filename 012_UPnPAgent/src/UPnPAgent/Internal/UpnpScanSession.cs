using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using MInfraIS2Agents.Scan;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.UPnP;

namespace UPnPAgent.Internal
{
    /// <summary>
    /// The UPnP scanner thread: it sends an SSDP search (M-SEARCH for upnp:rootdevice), reads the
    /// device description behind each answer's LOCATION, and reports the devices found in each round
    /// to its scan context; devices seen for the first time and devices that stopped answering are
    /// reported as added and removed. A round is repeated every RescanInterval, at once on a forced
    /// refresh, and ends on abort. The search goes to the SSDP multicast group unless the setting
    /// UPNP_SSDP_ENDPOINT (environment, "host:port") names another address.
    /// </summary>
    internal sealed class UpnpScanSession : ThreadScannerBase
    {
        internal const string SsdpEndpointSetting = "UPNP_SSDP_ENDPOINT";
        private const string SsdpMulticast = "239.255.255.250:1900";
        private const string DeviceNamespace = "urn:schemas-upnp-org:device-1-0";
        private const int MxSeconds = 2;
        private const int RescanInterval = 5 * 60 * 1000;
        private const int DescriptionTimeout = 5000;
        private const int MissedRoundsUntilRemoved = 2;

        private readonly Dictionary<string, int> missedRounds = new Dictionary<string, int>();

        /// <summary>
        /// The devices of one search round.
        /// </summary>
        internal sealed class UpnpScanEvent
        {
            internal readonly CMIOB_UPnPDevice[] Devices;

            internal UpnpScanEvent(CMIOB_UPnPDevice[] devices)
            {
                Devices = devices;
            }
        }

        protected override int StartScan(ThreadScannerStartParams startParams)
        {
            IUpnpScanEvents events = (IUpnpScanEvents)startParams.ScannerSignals;
            while (!PeekAbortMessage())
            {
                List<CMIOB_UPnPDevice> devices = SearchRound(events);
                if (PeekAbortMessage())
                    break;
                events.OnScanResult(new UpnpScanEvent(devices.ToArray()));
                if (ScannerMsg.Abort == WaitForMessage(RescanInterval, null))
                    break;
            }
            return 0;
        }

        private List<CMIOB_UPnPDevice> SearchRound(IUpnpScanEvents events)
        {
            Dictionary<string, string> answers = Search();
            List<CMIOB_UPnPDevice> devices = new List<CMIOB_UPnPDevice>();
            foreach (KeyValuePair<string, string> answer in answers)
            {
                CMIOB_UPnPDevice device = ReadDescription(answer.Value);
                if (device == null || device.UDN == null)
                    continue;
                if (!missedRounds.ContainsKey(device.UDN))
                    events.OnDeviceAdded(new DeviceAddedEventArgs(device.UDN, answer.Value));
                missedRounds[device.UDN] = 0;
                devices.Add(device);
            }
            foreach (string udn in new List<string>(missedRounds.Keys))
            {
                bool seen = devices.Exists(delegate(CMIOB_UPnPDevice d) { return d.UDN == udn; });
                if (seen)
                    continue;
                if (++missedRounds[udn] >= MissedRoundsUntilRemoved)
                {
                    missedRounds.Remove(udn);
                    events.OnDeviceRemoved(new DeviceRemovedEventArgs(udn));
                }
            }
            return devices;
        }

        /// <summary>
        /// Sends one M-SEARCH and collects the answers for MX + 1 seconds: USN → LOCATION.
        /// </summary>
        private Dictionary<string, string> Search()
        {
            Dictionary<string, string> answers = new Dictionary<string, string>();
            IPEndPoint target = SearchEndpoint();
            string request = "M-SEARCH * HTTP/1.1\r\n" +
                             "HOST: " + SsdpMulticast + "\r\n" +
                             "MAN: \"ssdp:discover\"\r\n" +
                             "MX: " + MxSeconds + "\r\n" +
                             "ST: upnp:rootdevice\r\n\r\n";
            byte[] data = Encoding.ASCII.GetBytes(request);
            using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
            {
                udp.Client.ReceiveTimeout = 250;
                udp.Send(data, data.Length, target);
                DateTime end = DateTime.UtcNow.AddSeconds(MxSeconds + 1);
                while (DateTime.UtcNow < end && !PeekAbortMessage())
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] answer;
                    try
                    {
                        answer = udp.Receive(ref from);
                    }
                    catch (SocketException)
                    {
                        continue;
                    }
                    string usn = null, location = null;
                    foreach (string line in Encoding.ASCII.GetString(answer).Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        int colon = line.IndexOf(':');
                        if (colon <= 0)
                            continue;
                        string name = line.Substring(0, colon).Trim().ToUpperInvariant();
                        if (name == "USN")
                            usn = line.Substring(colon + 1).Trim();
                        else if (name == "LOCATION")
                            location = line.Substring(colon + 1).Trim();
                    }
                    if (usn != null && location != null)
                        answers[usn] = location;
                }
            }
            return answers;
        }

        private static IPEndPoint SearchEndpoint()
        {
            string setting = Environment.GetEnvironmentVariable(SsdpEndpointSetting);
            string[] parts = (string.IsNullOrEmpty(setting) ? SsdpMulticast : setting).Split(':');
            return new IPEndPoint(IPAddress.Parse(parts[0]), int.Parse(parts[1]));
        }

        /// <summary>
        /// The root device and its embedded devices from the description at location; null when it
        /// cannot be read.
        /// </summary>
        private static CMIOB_UPnPDevice ReadDescription(string location)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(location);
                request.Timeout = DescriptionTimeout;
                request.Proxy = null;
                using (WebResponse response = request.GetResponse())
                    doc.Load(response.GetResponseStream());
            }
            catch (WebException)
            {
                return null;
            }
            catch (XmlException)
            {
                return null;
            }
            catch (UriFormatException)
            {
                return null;
            }
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("d", DeviceNamespace);
            XmlNode root = doc.SelectSingleNode("/d:root/d:device", ns);
            if (root == null)
                return null;
            List<UPnPEmbeddedDevice> list = new List<UPnPEmbeddedDevice>();
            AddDevice(root, null, null, list, ns);
            CMIOB_UPnPDevice device = new CMIOB_UPnPDevice(Text(root, "d:UDN", ns));
            device.IPAddress = new Uri(location).Host;
            device.DocumentURL = location;
            device.EmbeddedDevices = new UPnPEmbeddedDeviceList();
            device.EmbeddedDevices.Devices = list.ToArray();
            device.Visibility = Visibility.Detected;
            return device;
        }

        private static void AddDevice(XmlNode node, UPnPEmbeddedDevice root, UPnPEmbeddedDevice parent, List<UPnPEmbeddedDevice> list, XmlNamespaceManager ns)
        {
            UPnPEmbeddedDevice device = new UPnPEmbeddedDevice();
            device.DeviceTypeURI = Text(node, "d:deviceType", ns);
            device.FriendlyName = Text(node, "d:friendlyName", ns);
            device.IsRootDevice = (root == null);
            device.RootFriendlyName = root == null ? device.FriendlyName : root.FriendlyName;
            device.ParentFriendlyName = parent == null ? null : parent.FriendlyName;
            device.ManufacturerName = Text(node, "d:manufacturer", ns);
            device.ManufacturerURL = Text(node, "d:manufacturerURL", ns);
            device.ModelName = Text(node, "d:modelName", ns);
            device.ModelNumber = Text(node, "d:modelNumber", ns);
            device.ModelURL = Text(node, "d:modelURL", ns);
            device.PresentationURL = Text(node, "d:presentationURL", ns);
            device.SerialNumber = Text(node, "d:serialNumber", ns);
            device.ProductCode = Text(node, "d:UPC", ns);
            device.DeviceDescr = Text(node, "d:modelDescription", ns);
            List<UPnPService> services = new List<UPnPService>();
            foreach (XmlNode s in node.SelectNodes("d:serviceList/d:service", ns))
            {
                UPnPService service = new UPnPService();
                service.Id = Text(s, "d:serviceId", ns);
                service.ServiceTypeIdentifier = Text(s, "d:serviceType", ns);
                service.SCPDURL = Text(s, "d:SCPDURL", ns);
                service.ControlURL = Text(s, "d:controlURL", ns);
                service.EventSubURL = Text(s, "d:eventSubURL", ns);
                services.Add(service);
            }
            device.Services = new UPnPServiceList();
            device.Services.Services = services.ToArray();
            XmlNodeList children = node.SelectNodes("d:deviceList/d:device", ns);
            device.HasChildren = children.Count > 0;
            list.Add(device);
            foreach (XmlNode child in children)
                AddDevice(child, root ?? device, device, list, ns);
        }

        private static string Text(XmlNode node, string path, XmlNamespaceManager ns)
        {
            XmlNode n = node.SelectSingleNode(path, ns);
            return n == null ? null : n.InnerText.Trim();
        }
    }
}
