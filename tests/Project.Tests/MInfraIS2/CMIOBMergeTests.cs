using System;
using Welvetro.MInfraIS2.Info;
using Welvetro.MSystemHlp.Container;
using Xunit;

namespace Project.Tests.MInfraIS2
{
    public class CMIOBMergeTests
    {
        private static readonly MACAddress DeviceMac = MACAddress.Parse("00:1A:2B:3C:4D:5E");

        [Fact]
        public void MergeOfChangedCopyReportsChangesAndTakesNewValues()
        {
            CMIOB_IPMac db = new CMIOB_IPMac(DeviceMac, MACAddress.Null);
            db.IPAddress = "192.168.0.10";
            CMIOB_IPMac scan = new CMIOB_IPMac(DeviceMac, MACAddress.Null);
            scan.IPAddress = "192.168.0.10";

            Assert.True(db.DBEqual(scan));
            Assert.Equal(0, db.Merge(scan));

            scan.IPAddress = "192.168.0.11";
            scan.NBName = "NAS";
            Assert.Equal(2, db.Merge(scan));
            Assert.Equal("192.168.0.11", db.IPAddress);
            Assert.Equal("NAS", db.NBName);
            Assert.True(db.isDirty);

            scan.Visibility = Visibility.Detected;
            Assert.NotEqual(0, db.Merge(scan));
            Assert.Equal(Visibility.Detected, db.Visibility);
        }

        [Fact]
        public void ObjectsOfOtherDevicesAreNotTheSameEntry()
        {
            CMIOB_IPMac a = new CMIOB_IPMac(DeviceMac, MACAddress.Null);
            CMIOB_IPMac b = new CMIOB_IPMac(MACAddress.Parse("00:1A:2B:3C:4D:5F"), MACAddress.Null);
            Assert.False(a.DBEqual(b));

            CMIOB_WLanBssid bssid1 = new CMIOB_WLanBssid(DeviceMac, "adapter1");
            CMIOB_WLanBssid bssid2 = new CMIOB_WLanBssid(MACAddress.Parse("00-1a-2b-3c-4d-5e"), "adapter1");
            CMIOB_WLanBssid bssid3 = new CMIOB_WLanBssid(DeviceMac, "adapter2");
            Assert.True(bssid1.DBEqual(bssid2));
            Assert.False(bssid1.DBEqual(bssid3));

            CMIOB_Connection wlan = new CMIOB_Connection(ConnectionType.WLAN, "x");
            Assert.True(wlan.DBEqual(new CMIOB_Connection(ConnectionType.WLan, "x")));
            Assert.False(wlan.DBEqual(new CMIOB_Connection(ConnectionType.RAS, "x")));
        }

        [Fact]
        public void AdapterStateChangeKeepsThePreviousStateAndCountsAsChange()
        {
            CMIOB_Adapter db = new CMIOB_Adapter("dev1");
            db.AdapterState = AdapterStateValues.Disconnected;
            CMIOB_Adapter scan = new CMIOB_Adapter("dev1");
            scan.AdapterState = AdapterStateValues.Connected;
            scan.DefaultIPGatewayIPv4 = new[] { "192.168.0.1" };

            Assert.Equal(2, db.Merge(scan));
            Assert.Equal(AdapterStateValues.Connected, db.AdapterState);
            Assert.Equal(AdapterStateValues.Disconnected, db._LastAdapterState);
            Assert.Equal(new[] { "192.168.0.1" }, db.DefaultIPGatewayIPv4);
        }

        [Fact]
        public void DeviceVisibilityIsTrackedPerNetwork()
        {
            CMIOB_IPMac device = new CMIOB_IPMac(DeviceMac, MACAddress.Null);
            DateTime seen = new DateTime(2020, 1, 2, 3, 4, 5);
            DateTime lost = seen.AddMinutes(10);

            Assert.False(device.ChangeLastVisibleState2NotDetect(lost, "gw1", false));

            device.ChangeLastVisibleState2Detected(seen, "gw1", true);
            Assert.Equal(Visibility.Detected, device.LastVisibleState);
            Assert.Equal(seen, device.LastChangeToDetected);

            Assert.True(device.ChangeLastVisibleState2NotDetect(lost, "gw1", false));
            Assert.Equal(Visibility.NotDetected, device.LastVisibleState);
            Assert.Equal(lost, device.LastActiveChangeToNotDetected);
            Assert.Equal(seen, device.LastChangeToDetected);
        }

        [Fact]
        public void StatusUpTimeOfTheRouterSurvivesTheMerge()
        {
            CMIOB_TR64Router db = new CMIOB_TR64Router("SN1");
            db.DeviceInfo = new DeviceInfo_GetInfo { Modelname = "Speedport", UpTime = 10 };
            CMIOB_TR64Router status = new CMIOB_TR64Router("SN1");
            status.DeviceInfo = new DeviceInfo_GetInfo { Modelname = "Speedport", UpTime = 10 };
            status.UpTime = 20;

            Assert.NotEqual(0, db.Merge(status));
            Assert.Equal(20, db.UpTime);
            Assert.Equal("Speedport", db.Modelname);
        }

        [Fact]
        public void DeviceMissingFromTheScanCountsAsChange()
        {
            CMIOB_IPMac db = new CMIOB_IPMac(DeviceMac, MACAddress.Null);
            db.UPnP_RefList.Add(new UPnP_Ref("uuid:1"));
            db.UPnP_RefList.Add(new UPnP_Ref("uuid:2"));
            CMIOB_IPMac scan = new CMIOB_IPMac(DeviceMac, MACAddress.Null);
            scan.UPnP_RefList.Add(new UPnP_Ref("uuid:1"));

            Assert.NotEqual(0, db.Merge(scan));
            Assert.Equal(0, db.Merge(scan));
        }
    }
}
