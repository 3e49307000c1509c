using System;
using DlgManagerNS.Pages.PageDlgDialConnection;
using MVShared.MView;
using Welvetro.MInfraIS2.Info;
using Xunit;

namespace Project.Tests.Dialogs
{
    /// <summary>
    /// The choose-a-connection dialog marks each listed connection with the state the service
    /// reports for it.
    /// </summary>
    public class DialConnectionMergeTests
    {
        [Fact]
        public void WlanConnectionStateReachesTheEntryOfItsProfileOnTheSameAdapter()
        {
            VMLPageDlgDialConnection page = new VMLPageDlgDialConnection();
            VMDConnection entry = new VMDConnection { Type = VMConnectionType.WLan, Name = "Heimnetz", DeviceID = "{A1}" };
            VMDConnection otherAdapter = new VMDConnection { Type = VMConnectionType.WLan, Name = "Heimnetz", DeviceID = "{B2}" };

            // no profile name: the SSID names the connection
            CMIOB_Connection conn = new CMIOB_Connection
            {
                eConnectionType = ConnectionType.WLAN,
                WLANProfile = "",
                WLANSSID = "Heimnetz",
                WLANorRtrDeviceID = "{A1}",
                WLANConnectedState = WlanConnectionState.Connected,
            };
            page.MergeSingleConnection(conn, ref entry);
            page.MergeSingleConnection(conn, ref otherAdapter);

            Assert.Equal(VMConnectionState.Connected, entry.ConnState);
            Assert.Equal(VMConnectionState.Disconnected, otherAdapter.ConnState);
        }

        [Fact]
        public void RasConnectionStateReachesTheEntryWithItsPhonebookGuid()
        {
            VMLPageDlgDialConnection page = new VMLPageDlgDialConnection();
            Guid dsl = Guid.NewGuid();
            VMDConnection entry = new VMDConnection { Type = VMConnectionType.RAS, Name = "DSL", RASGuid = dsl };
            VMDConnection other = new VMDConnection { Type = VMConnectionType.RAS, Name = "Modem", RASGuid = Guid.NewGuid() };

            CMIOB_Connection conn = new CMIOB_Connection { eConnectionType = ConnectionType.RAS, RASGuidEntry_Key = dsl, RASConnected = true };
            page.MergeSingleConnection(conn, ref entry);
            page.MergeSingleConnection(conn, ref other);
            Assert.Equal(VMConnectionState.Connected, entry.ConnState);
            Assert.Equal(VMConnectionState.Disconnected, other.ConnState);

            conn.RASConnected = false;
            page.MergeSingleConnection(conn, ref entry);
            Assert.Equal(VMConnectionState.Disconnected, entry.ConnState);
        }
    }
}
