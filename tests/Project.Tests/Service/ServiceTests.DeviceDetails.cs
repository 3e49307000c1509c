using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using MInfraIS2Agents;
using MInfraIS2Mgmt;
using TRtrAgentI2;
using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Arp;
using Welvetro.MInfraIS2.Http;
using Welvetro.MInfraIS2.Info;
using Welvetro.MInfraIS2.NetBios;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.SELROLIA.Firmware;
using Welvetro.MSystemHlp.WLAN;
using Xunit;

namespace Project.Tests.Service
{
    /// <summary>
    /// What the agents the service hosts write of a device for the clients to decide on, fed where
    /// Windows (Native WiFi, NetBIOS) or the device would answer, read back over the client's TCP
    /// channel with the conditions the client model (020) reads them by.
    /// </summary>
    public partial class ServiceTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, Private).GetValue(owner);
        }

        /// <summary>
        /// Raises what the agent's worker raises: its handler, given the worker's event arguments.
        /// </summary>
        private static void Raise(object owner, string handler, Type args, params object[] values)
        {
            object e = Activator.CreateInstance(args, Private, null, values, null);
            owner.GetType().GetMethod(handler, Private | BindingFlags.Public).Invoke(owner, new object[] { e });
        }

        private static WlanBssidEntryEx AccessPoint(byte last, string ssid, ushort capability, params byte[] elements)
        {
            return new WlanBssidEntryEx { Bssid = new byte[] { 2, 0, 0, 0, 0, last }, Ssid = ssid, CapabilityInformation = capability, InformationElements = elements, ChannelFrequency = 2412000 };
        }

        private static WLanProfileEx Profile(string name, string ssid)
        {
            return new WLanProfileEx { Name = name, Profile = new WLanProfile { Name = name, SSID = ssid } };
        }

        [Fact]
        public void WlanAccessPointsAndProfilesCarryAvailabilityHotspotEncryptionAndWps()
        {
            RecordingClientCallback callback = new RecordingClientCallback();
            Guid id = Guid.NewGuid();
            IClientInfo client = Registered(callback, id);
            AgentWLanIF agent = new AgentWLanIF();
            try
            {
                client.SetHotspotSsids(id, new Dictionary<string, List<string>> { { "Telekom", new List<string> { "Telekom" } } },
                    new Dictionary<string, List<string>> { { "Cafe", new List<string> { "CafeNet" } } });
                Assert.True(WaitUntil(() => client.GetServiceState(id).HotspotSsidsManual != null));
                Assert.Equal(AgentReturn.OK, agent.Init());
                // No Native WiFi here: the scanner ends at once; its lists are raised as it raises them.
                agent.StartWLanScan(new AgentPrio(1), Guid.NewGuid(), false, "dev-wlan", "WLAN");
                object core = Field(agent, "agent");
                Type scanner = core.GetType().Assembly.GetType("WlanAgentCore.WlanScanner");
                Raise(core, "OnBssidList", scanner.GetNestedType("BssidListEventArgs", BindingFlags.NonPublic), true, null, new[]
                {
                    AccessPoint(1, "Telekom", 0x0001),
                    AccessPoint(2, "HomeNet", 0x0011,
                        48, 18, 1, 0, 0x00, 0x0F, 0xAC, 4, 2, 0, 0x00, 0x0F, 0xAC, 2, 0x00, 0x0F, 0xAC, 4, 0, 0,
                        221, 9, 0x00, 0x50, 0xF2, 0x04, 0x10, 0x4A, 0x00, 0x01, 0x10),
                    AccessPoint(3, "CafeNet", 0x0011, 221, 16, 0x00, 0x50, 0xF2, 0x01, 1, 0, 0x00, 0x50, 0xF2, 2, 1, 0, 0x00, 0x50, 0xF2, 2),
                    AccessPoint(4, "OldNet", 0x0011),
                });
                Raise(core, "OnProfiles", scanner.GetNestedType("ProfileListEventArgs", BindingFlags.NonPublic),
                    (object)new[] { Profile("HomeNet", "HomeNet"), Profile("Telekom", "Telekom"), Profile("Away", "AwayNet") });

                Assert.True(WaitUntil(() => client.GetCMIOB_WLanBssidList().Length == 4 && client.GetCMIOB_WLanProfileList().Length == 3));
                Dictionary<string, CMIOB_WLanBssid> bssids = client.GetCMIOB_WLanBssidList().ToDictionary(b => b.Ssid);
                CMIOB_WLanProfile[] profiles = client.GetCMIOB_WLanProfileList();
                // GetWLanProfiles4Dial: detected and available profiles.
                Assert.Equal(new[] { "HomeNet", "Telekom" }, profiles.Where(p => Visibility.Detected == p.Visibility && p.Availability).Select(p => p.Name).OrderBy(n => n));
                // UserCreatedHotspotProfileExists / ...ProfileExists: hotspot profiles apart.
                Assert.Equal(new[] { "Telekom" }, profiles.Where(p => p.IsHotspot).Select(p => p.Name));
                // GetStrongestHotSpot: WISPr hotspots first, manual ones as fallback; GetStrongestAccesspoint: no hotspot.
                Assert.Equal(new[] { "CafeNet", "Telekom" }, bssids.Values.Where(b => b.IsHotspot).Select(b => b.Ssid).OrderBy(s => s));
                Assert.Equal(WlanHotspotAuthentication.Whispr, bssids["Telekom"].HotspotAuth);
                Assert.Equal(WlanHotspotAuthentication.None, bssids["CafeNet"].HotspotAuth);
                // VMDWLanBssid: encryption (WPA2 = aes_ccm, WPA = tkip, WEP, open) and the WPS offer.
                Assert.Equal(WL802Dot11EcryptType.none, bssids["Telekom"].EncryptType);
                Assert.Equal(WL802Dot11EcryptType.aes_ccm, bssids["HomeNet"].EncryptType);
                Assert.Equal(WL802Dot11EcryptType.tkip, bssids["CafeNet"].EncryptType);
                Assert.Equal(WL802Dot11EcryptType.other_wep, bssids["OldNet"].EncryptType);
                Assert.Equal(new[] { "HomeNet" }, bssids.Values.Where(b => b.IsWPSAvailable).Select(b => b.Ssid));
            }
            finally
            {
                agent.Cleanup();
                Drop(client);
            }
        }

        [Fact]
        public void SharesAndPrintersAHostListsAreStoredInItsRecord()
        {
            RecordingClientCallback callback = new RecordingClientCallback();
            IClientInfo client = Registered(callback, Guid.NewGuid());
            AgentIPMacIF agent = new AgentIPMacIF();
            try
            {
                Assert.Equal(AgentReturn.OK, agent.Init());
                object scanner = Field(agent, "_program");
                MACAddress mac = MACAddress.Parse("00:11:22:33:44:55");
                ShareInfo[] shares =
                {
                    new ShareInfo(NetShareEnumShareType.STYPE_DISKTREE, "Musik", "Lieder"),
                    new ShareInfo(unchecked((NetShareEnumShareType)(int)0x80000000), "ADMIN$", "Remoteverwaltung"),
                    new ShareInfo(NetShareEnumShareType.STYPE_PRINTQ, "Laser", "Drucker im Flur"),
                };
                scanner.GetType().GetMethod("OnSharesListed").Invoke(scanner, new object[] { 3, shares, new IPMACEntry(IPAddress.Loopback, mac, true, 1), mac });

                Assert.True(callback.WaitFor("IPMac"));
                CMIOB_IPMac host = client.GetCMIOB_IPMacList().Single();
                // NetworkShareExists / the shares page: seen disk shares; NetworkPrinterExists: seen printers.
                Assert.Equal(new[] { "Musik" }, host.NBShareList.SharesEx.Where(s => s.IsSeen).Select(s => s.Name));
                Assert.Equal("Lieder", host.NBShareList.SharesEx[0].Comment);
                Assert.Equal(new[] { "Laser" }, host.NBPrinter.SharesEx.Where(s => s.IsSeen).Select(s => s.Name));
            }
            finally
            {
                agent.Cleanup();
                Drop(client);
            }
        }

        [Fact]
        public void HybridRouterKeepsItsLteTunnelAndI2Status()
        {
            RecordingClientCallback callback = new RecordingClientCallback();
            IClientInfo client = Registered(callback, Guid.NewGuid());
            AgentRouterI2IF agent = new AgentRouterI2IF();
            try
            {
                Assert.Equal(AgentReturn.OK, agent.Init());
                object pool = Field(agent, "pool");
                TR64I2DetectResult detect = new TR64I2DetectResult { m_SerialNumber = "SN-HYBRID", m_ModelName = "Speedport Hybrid", m_LocalIP = "127.0.0.1" };
                TR64I2StatusResult status = new TR64I2StatusResult
                {
                    m_ConnectionStatusPPP = "Connected", m_LTE_Exists = true, m_Bonding_Exists = true,
                    m_ServiceStatus_LTE = "AvailableService", m_SIMStatus_LTE = "Ready", m_CurrentUpstreamRate_LTE = "2000", m_CurrentDownstreamRate_LTE = "20000",
                    m_SignalStrengthPercent_LTE = 80, m_Status_Bonding = "Online", m_BondingMode_Bonding = "LTEDSL", m_AvailableBW_Bonding = 50000,
                };
                Raise(pool, "NotifyDeviceFound", pool.GetType().Assembly.GetType("RouterScan.SsdpScanner+DeviceFoundArgs"), new SSDP_Data(), detect, status);

                Assert.True(callback.WaitFor("TR64Router NewData SN-HYBRID"));
                CMIOB_TR64Router router = client.GetCMIOB_TR64RouterList().Single();
                // VMDRouter's hybrid page and the access-error diagnosis.
                Assert.True(router.IsHybrid());
                Assert.Equal("LTEDSL", router.Tunnel_Data.BondingMode);
                Assert.Equal("Online", router.Tunnel_Data.Status);
                Assert.Equal(50000u, router.Tunnel_Data.AvailableBW);
                Assert.Equal("AvailableService", router.LTE_Data.ServiceStatus);
                Assert.Equal("20000", router.LTE_Data.CurrentDownstreamRate);
                Assert.Equal(80, router.LTE_Data.SignalStrengthPercent);
                Assert.Equal(Welvetro.MInfraIS2.Info.RTR_CONNECTION_STATUS.RTR_CONNECTION_STATUS_CONNECTED, router.TR64_I2_Data.Status_DSL_PPP);
            }
            finally
            {
                agent.Cleanup();
                Drop(client);
            }
        }

        /// <summary>
        /// The firmware information as the program downloads it from the stand-in update server
        /// (stubs/UpdateServer/files/update.ini) into its data root.
        /// </summary>
        private string ClientDataRootWithFirmwareInformation()
        {
            string client = Path.Combine(root, "client");
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(stubs, "stubs")))
                stubs = Path.GetDirectoryName(stubs.TrimEnd(Path.DirectorySeparatorChar));
            string update = Manager.Locations.GetUpdateDirectory(new Manager.Locations(client));
            Directory.CreateDirectory(update);
            File.Copy(Path.Combine(stubs, "stubs", "UpdateServer", "files", "update.ini"), Path.Combine(update, Manager.FirmwareInformationFileName));
            return client;
        }

        [Fact]
        public void RepeaterWithOlderFirmwareThanTheUpdateServerOffersIsUpdateable()
        {
            RecordingClientCallback callback = new RecordingClientCallback();
            IClientInfo client = Registered(callback, Guid.NewGuid());
            AgentIPMacIF agent = new AgentIPMacIF();
            try
            {
                CMIOB_Adapter adapter = new CMIOB_Adapter("dev-lan");
                adapter.IPAddressv4 = new[] { "127.0.0.1" };
                adapter.IPSubnetv4 = new[] { "255.255.255.252" };
                Managers.MioDatabase4Signal.Save(adapter);
                Assert.Equal(AgentReturn.OK, agent.Init());
                Assert.Equal(AgentReturn.OK, agent.StartScan("dev-lan", 0, ClientDataRootWithFirmwareInformation()));

                // One round (no ARP answers here); then the repeater answers the special-device
                // probe as a host the ARP scan found.
                object scanner = Field(agent, "_program");
                Assert.True(((System.Threading.Thread)Field(scanner, "scanThread")).Join(60000));
                MACAddress old = MACAddress.Parse("00:1A:2B:00:00:01");
                MACAddress current = MACAddress.Parse("00:1A:2B:00:00:02");
                IDictionary known = (IDictionary)Field(scanner, "knownHosts");
                lock (Field(scanner, "resultLock"))
                {
                    known[old.ToString()] = new IPMACEntry(IPAddress.Parse("127.0.0.2"), old, true, 1);
                    known[current.ToString()] = new IPMACEntry(IPAddress.Parse("127.0.0.3"), current, true, 1);
                }
                MethodInfo found = scanner.GetType().GetMethod("OnSpecialDeviceFound");
                found.Invoke(scanner, new object[] { "127.0.0.2", new HTTPSpecialDevice { HttpReqResult = HttpReqResult.OK, SpecialType = HTTPSpecialDetectType.Repeater, FirmwareVersion = "1.0.2", ModelName = "W100" } });
                found.Invoke(scanner, new object[] { "127.0.0.3", new HTTPSpecialDevice { HttpReqResult = HttpReqResult.OK, SpecialType = HTTPSpecialDetectType.Repeater, FirmwareVersion = "1.1.0", ModelName = "W100" } });

                Assert.True(WaitUntil(() => client.GetCMIOB_IPMacList().Length == 2));
                Dictionary<string, CMIOB_IPMac> repeaters = client.GetCMIOB_IPMacList().ToDictionary(r => r.MacAddress.ToString());
                // GetAvailableUpdateableRepeaters / VMDNetworkDevice.IsFWUpdateable.
                Assert.Equal(HTTPSpecialDetectType.Repeater, repeaters[old.ToString()].HttpInfoSpecial.SpecialType);
                Assert.Equal(FWUpdateState.UpdateAvailable, repeaters[old.ToString()].UpdateInfo.FWUpdateState);
                Assert.Equal("1.1.0", repeaters[old.ToString()].UpdateInfo.FWUpdateDeviceNewVersion);
                Assert.Equal(FWUpdateState.None, repeaters[current.ToString()].UpdateInfo.FWUpdateState);
            }
            finally
            {
                agent.Cleanup();
                Drop(client);
            }
        }
    }
}
