using System;
using MVShared.MView;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using Xunit;

namespace Project.Tests.MVSharedTests
{
    /// <summary>
    /// View data of connections and devices built from the service's objects: a WLAN row finds the
    /// connection that uses it, a dial-up row is taken from its phonebook entry, and a device of
    /// the network overview from its IP/MAC object on an adapter.
    /// </summary>
    public class ConnectionViewDataTests
    {
        static CMIOB_Connection WlanConnection(string ssid, string profile, string deviceID)
        {
            CMIOB_Connection conn = new CMIOB_Connection();
            conn.eConnectionType = ConnectionType.WLan;
            conn.WLANSSID = ssid;
            conn.WLANProfile = profile;
            conn.WLANorRtrDeviceID = deviceID;
            return conn;
        }

        [Fact]
        public void WlanProfileRowMatchesOnlyItsOwnConnection()
        {
            VMDConnection row = new VMDConnection();
            row.Type = VMConnectionType.WLANProfile;
            row.WLANSSID = "Zuhause";
            row.WLANProfileName = "Zuhause";
            row.DeviceID = "{WLAN-1}";

            Assert.True(row.CompareToWlanCMIOBConnection(WlanConnection("Zuhause", "Zuhause", "{WLAN-1}")));
            Assert.False(row.CompareToWlanCMIOBConnection(WlanConnection("Zuhause", "Zuhause", "{WLAN-2}")));
            Assert.False(row.CompareToWlanCMIOBConnection(WlanConnection("Nachbar", "Zuhause", "{WLAN-1}")));

            CMIOB_Connection lan = WlanConnection("Zuhause", "Zuhause", "{WLAN-1}");
            lan.eConnectionType = ConnectionType.LAN;
            Assert.False(row.CompareToWlanCMIOBConnection(lan));
        }

        [Fact]
        public void DialUpRowIsTakenFromItsPhonebookEntry()
        {
            CMIOB_RASEntry entry = new CMIOB_RASEntry();
            entry.EntryName = "DSL";
            entry.szDeviceName = "WAN Miniport (PPPOE)";
            entry.szDeviceType = "PPPoE";
            entry.Guid = Guid.NewGuid();

            VMDConnection row = new VMDConnection();
            row.FillFromCMIOB_RASEntry(entry);

            Assert.Equal(VMConnectionType.RAS, row.Type);
            Assert.Equal("DSL", row.Name);
            Assert.Equal("WAN Miniport (PPPOE)", row.DeviceName);
            Assert.Equal("PPPoE", row.DeviceID);
            Assert.Equal(entry.Guid, row.RASGuid);
            Assert.True(row.ViewDirty);
        }

        static CMIOB_IPMac Device(Visibility onAdapter)
        {
            CMIOB_IPMac ipmac = new CMIOB_IPMac(MACAddress.Parse("00:1C:4A:01:02:03"), MACAddress.Parse("00:00:00:00:00:00"));
            ipmac.IPAddress = "192.168.178.1";
            ipmac.NBName = "GATEWAY";
            ipmac.NodeTyp = IPMacType.GATEWAY;
            ipmac.HttpInfo = new HttpInfo() { ReqResult = HttpReqResult.OK, Device = HTTPDeviceType.FRITZ_Box, StartPageTitle = "FRITZ!Box" };
            ipmac.Adapter_RefList.Add("{LAN}", DateTime.Now, onAdapter, "", true, "", "192.168.178.20", "255.255.255.0");
            return ipmac;
        }

        [Fact]
        public void NetworkDeviceIsTakenFromItsIPMacOnTheAdapter()
        {
            CMIOB_IPMac ipmac = Device(Visibility.Detected);
            VMDNetworkDevice device = new VMDNetworkDevice();
            device.FillFromCMIOB_IPMac(ipmac, ipmac.Adapter_RefList.adapters[0]);

            Assert.Equal(MVNetworkDeviceType.Router, device.Type);
            Assert.Equal("GATEWAY", device.Name);
            Assert.Equal("{LAN}", device.DeviceID);
            Assert.True(device.IsFritzBox);
            Assert.True(device.IsNetworkInfrastructureDevice);
            Assert.True(device.IsInSameSubnetAsActiveAdapter);
            Assert.True(device.HttpInfo.HttpAvailable);
            Assert.Equal(MVNetworkDeviceListViewGroupHelper.Active, device.ListViewGroupHelper);
            Assert.True(device.GetFilterVisibility());

            // the same device, no longer seen on the adapter
            ipmac.Adapter_RefList.adapters[0].IPMacVisibilityOnAdapter = Visibility.NotDetected;
            VMDNetworkDevice formerDevice = new VMDNetworkDevice();
            formerDevice.FillFromCMIOB_IPMac(ipmac, ipmac.Adapter_RefList.adapters[0]);
            Assert.Equal(MVNetworkDeviceListViewGroupHelper.Validated, formerDevice.ListViewGroupHelper);
            Assert.False(formerDevice.GetFilterVisibility());
            Assert.True(formerDevice.VMDEquals(device));
            Assert.False(formerDevice.VMDViewRelevantEquals(device));
        }
    }
}
